/*
 * Static ADO.NET helpers that quote and unquote bracketed names, read typed values from DataRow
 * and IDataRecord columns, and run commands on a DbConnection. Each reader passes a field name
 * through UnquoteName first, so a name works with or without brackets, and the name-based reader
 * overloads resolve an ordinal and then call the index-based ones. Non-nullable readers turn
 * DBNull into a default (0, 0.0, empty string or DateTime.MinValue), the boolean and byte array
 * readers throw instead, and the Nullable variants return null. Query helpers build SQL with
 * QuoteName and run it through QueryReturns or ExecuteNonQuery.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Zalvero.Common.Data
{
    public static class SqlHelper
    {
        /// <summary>
        /// Quotes a table name with brackets.
        /// </summary>		
        public static string QuoteName(string name)
        {
            // Brackets are added only where they are missing, so "Orders" and "[Orders]" both give
            // "[Orders]" and quoting twice changes nothing. Unlike UnquoteName, this method does
            // not trim the name first.
            Guard.ThrowIfNullOrEmpty(name, "name");
            var quoted = new StringBuilder(name.Length + 2); // extra two chars for the brackets
            if (!StringHelper.StartsWith(name, '['))
            {
                quoted.Append('[');
            }
            quoted.Append(name);
            if (!StringHelper.EndsWith(name, ']'))
            {
                quoted.Append(']');
            }
            return quoted.ToString();
        }

        /// <summary>
        /// Unquotes a table name.
        /// </summary>		
        public static string UnquoteName(string name)
        {
            Guard.ThrowIfNullOrEmpty(name, "name");
            // After trimming, at most one leading '[' and one trailing ']' are removed: " [Orders]
            // " gives "Orders", and "[a]" goes to "a]" and then to "a". Names made only of
            // brackets are rejected first, because stripping them would leave nothing.
            string trimmed = name.Trim();
            if (trimmed == "[" || trimmed == "]" || trimmed == "[]")
            {
                throw new ArgumentException("Can't unquote empty name", "name");
            }
            string unquoted = trimmed;
            if (StringHelper.StartsWith(unquoted, '[') && unquoted.Length > 1)
            {
                unquoted = unquoted.Substring(1);
            }
            if (StringHelper.EndsWith(unquoted, ']') && unquoted.Length > 1)
            {
                unquoted = unquoted.Substring(0, unquoted.Length - 1);
            }
            return unquoted;
        }

        /// <summary>Erstellt einen eindeutigen Indexnamen</summary>		
        public static string CreateUniqueIndexName()
        {
            // Index-Namen müssen mit einem Buchstaben beginnen
            // neue GUID in folgender form: IDXffdb42734b29427c8d8d985ed03f94dd
            return "IDX" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Reads a value from a data row.
        /// </summary>		
        public static int ReadInt32(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            // DBNull reads as 0, so a null column looks the same as a stored zero;
            // ReadNullableInt32 keeps the difference. Convert.ToInt32 also accepts other numeric
            // and string values, and throws on values that are out of range or can't be parsed.
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? 0 : Convert.ToInt32(row[unquoted]);
        }

        /// <summary>
        /// Reads a value from a data row.
        /// </summary>		
        public static int ReadInt32(DataRow row, int columnIndex)
        {
            Guard.ThrowIfNull(row, "row");
            // Same rule as the name overload, but the column index is used directly.
            return row.IsNull(columnIndex) ? 0 : Convert.ToInt32(row[columnIndex]);
        }

        /// <summary>
        /// Reads a value from current row of data reader.
        /// </summary>		
        public static int ReadInt32(IDataRecord reader, string fieldName)
        {
            Guard.ThrowIfNull(reader, "reader");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            // GetOrdinal fails on an unknown name before any value is read.
            return ReadInt32(reader, reader.GetOrdinal(UnquoteName(fieldName)));
        }

        /// <summary>
        /// Reads a value from current row of data reader.
        /// </summary>		
        public static int ReadInt32(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            return reader.IsDBNull(index) ? 0 : Convert.ToInt32(reader.GetValue(index));
        }

        /// <summary>
        /// Reads a value from current row of data reader.
        /// </summary>		
        public static decimal ReadDecimal(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            // DBNull reads as 0m.
            return reader.IsDBNull(index) ? 0 : Convert.ToDecimal(reader.GetValue(index));
        }

        /// <summary>
        /// Reads a value from a data row.
        /// </summary>		
        public static long ReadInt64(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? 0 : Convert.ToInt64(row[unquoted]);
        }

        public static string ReadString(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            // DBNull reads as String.Empty, never null. Callers need no null check, but they can't
            // tell an empty value from a missing one.
            return row.IsNull(unquoted) ? String.Empty : Convert.ToString(row[unquoted]);
        }

        public static string ReadString(IDataRecord reader, string fieldName)
        {
            Guard.ThrowIfNull(reader, "reader");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            return ReadString(reader, reader.GetOrdinal(UnquoteName(fieldName)));
        }

        /// <summary>
        /// Reads a value from current row of data reader.
        /// </summary>		
        public static int? ReadNullableInt32(IDataRecord reader, string fieldName)
        {
            Guard.ThrowIfNull(reader, "reader");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            return ReadNullableInt32(reader, reader.GetOrdinal(UnquoteName(fieldName)));
        }

        public static string ReadString(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            // Uses the same empty-string rule as the DataRow overload.
            return reader.IsDBNull(index) ? String.Empty : Convert.ToString(reader.GetValue(index));
        }

        public static int? ReadNullableInt32(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            // Null is returned only for DBNull; every other value goes through Convert.ToInt32.
            return reader.IsDBNull(index) ? (int?)null : Convert.ToInt32(reader.GetValue(index));
        }

        public static decimal? ReadNullableDecimal(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            return reader.IsDBNull(index) ? (decimal?)null : Convert.ToDecimal(reader.GetValue(index));
        }

        public static double? ReadNullableDouble(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            return reader.IsDBNull(index) ? (double?)null : Convert.ToDouble(reader.GetValue(index));
        }

        #region By Index
        public static string ReadString(DataRow row, int columnIndex)
        {
            Guard.ThrowIfNull(row, "row");
            return row.IsNull(columnIndex) ? String.Empty : Convert.ToString(row[columnIndex]);
        }

        public static double ReadDouble(DataRow row, int index)
        {
            Guard.ThrowIfNull(row, "row");
            return row.IsNull(index) ? 0.0 : Convert.ToDouble(row[index]);
        }

        public static bool ReadBoolean(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            // Unlike the numeric readers, a null boolean has no default: it throws
            // StrongTypingException. Use ReadNullableBoolean for columns that allow null.
            string unquoted = UnquoteName(fieldName);
            if (row.IsNull(unquoted))
            {
                throw new StrongTypingException("Value is null");
            }
            return Convert.ToBoolean(row[unquoted]);
        }

        public static bool ReadBoolean(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            // Throws StrongTypingException on DBNull, the same as the DataRow overload.
            if (reader.IsDBNull(index))
            {
                throw new StrongTypingException("Value is null");
            }
            return Convert.ToBoolean(reader.GetValue(index));
        }

        public static bool? ReadNullableBoolean(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            return reader.IsDBNull(index) ? (bool?)null : Convert.ToBoolean(reader.GetValue(index));
        }

        public static DateTime? ReadNullableDateTime(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            return reader.IsDBNull(index) ? (DateTime?)null : Convert.ToDateTime(reader.GetValue(index));
        }
        #endregion

        public static bool? ReadNullableBoolean(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? (bool?)null : Convert.ToBoolean(row[unquoted]);
        }

        public static byte[] ReadByteArray(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            // Null throws StrongTypingException. The cast below then throws InvalidCastException
            // if the column holds anything but a byte array.
            if (row.IsNull(unquoted))
            {
                throw new StrongTypingException("Value is null");
            }
            return (byte[])row[unquoted];
        }

        public static double ReadDouble(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? 0.0 : Convert.ToDouble(row[unquoted]);
        }

        public static double ReadDouble(IDataRecord reader, string fieldName)
        {
            Guard.ThrowIfNull(reader, "reader");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            return ReadDouble(reader, reader.GetOrdinal(UnquoteName(fieldName)));
        }

        public static double ReadDouble(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            return reader.IsDBNull(index) ? 0.0 : Convert.ToDouble(reader.GetValue(index));
        }

        public static int? ReadNullableInt32(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? (int?)null : Convert.ToInt32(row[unquoted]);
        }

        public static double? ReadNullableDouble(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? (double?)null : Convert.ToDouble(row[unquoted]);
        }

        public static decimal? ReadNullableDecimal(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? (decimal?)null : Convert.ToDecimal(row[unquoted]);
        }

        public static DateTime ReadDateTime(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            // A null date reads as DateTime.MinValue, so callers must test for that value to find
            // a missing date.
            return row.IsNull(unquoted) ? DateTime.MinValue : Convert.ToDateTime(row[unquoted]);
        }

        public static DateTime ReadDateTime(IDataRecord reader, string fieldName)
        {
            Guard.ThrowIfNull(reader, "reader");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            return ReadDateTime(reader, reader.GetOrdinal(UnquoteName(fieldName)));
        }

        public static DateTime ReadDateTime(IDataRecord reader, int index)
        {
            Guard.ThrowIfNull(reader, "reader");
            // Uses the same DateTime.MinValue rule as the DataRow overload.
            return reader.IsDBNull(index) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(index));
        }

        public static DateTime? ReadNullableDateTime(DataRow row, string fieldName)
        {
            Guard.ThrowIfNull(row, "row");
            Guard.ThrowIfNullOrEmpty(fieldName, "fieldName");
            string unquoted = UnquoteName(fieldName);
            return row.IsNull(unquoted) ? (DateTime?)null : Convert.ToDateTime(row[unquoted]);
        }

        public static void LoadQuery(DbProviderFactory providerFactory, DbConnection conn, DataTable dataTable,
            SelectSqlBuilder sql, SqlDialect dialect)
        {
            // The builder is rendered with the dialect, and its TableName names the table whose
            // schema is read.
            LoadQuery(providerFactory, conn, dataTable, sql.ToString(dialect), sql.TableName);
        }

        public static void LoadQuery(DbProviderFactory providerFactory, DbConnection conn, DataTable dataTable, string selectCommandText, string tableName)
        {
            // Since loading data from a remote database can be a very lengthy and
            // costly operation, we'll load data batch-updated.
            dataTable.BeginLoadData();
            try
            {
                using (DbDataAdapter adapter = providerFactory.CreateDataAdapter())
                {
                    adapter.SelectCommand = conn.CreateCommand();
                    adapter.SelectCommand.CommandText = selectCommandText;
                    // Schema is read only when the table belongs to a DataSet. Constraints are
                    // switched on first, and FillSchema then writes the source schema, keys
                    // included, into the DataSet under the unquoted tableName.
                    if (dataTable.DataSet != null)
                    {
                        dataTable.DataSet.EnforceConstraints = true;
                        adapter.FillSchema(dataTable.DataSet, SchemaType.Source, UnquoteName(tableName));
                    }
                    // Fill adds the query's rows to dataTable. When a primary key is in place, a
                    // row with an existing key updates that row instead of adding a new one.
                    adapter.Fill(dataTable);
                }
            }
            finally
            {
                // Turns constraint checks back on, so a duplicate or null key in the loaded rows
                // raises an exception here.
                dataTable.EndLoadData();
            }
        }

        public static void ExecuteQuery(DbConnection conn, DbTransaction trans, string commandText)
        {
            Guard.ThrowIfNull(conn, "conn");
            Guard.ThrowIfNullOrEmpty(commandText, "commandText");
            using (DbCommand command = conn.CreateCommand())
            {
                // trans is assigned as given, so the statement runs in that transaction. The
                // command is disposed after ExecuteNonQuery, and the affected-row count is not
                // returned.
                command.CommandText = commandText;
                command.Transaction = trans;
                command.ExecuteNonQuery();
            }
        }

        public static int QueryReturns(DbConnection conn, SelectSqlBuilder sql, SqlDialect dialect)
        {
            Guard.ThrowIfNull(conn, "conn");
            Guard.ThrowIfNull(sql, "sql");
            Guard.ThrowIfNull(dialect, "dialect");
            return QueryReturns(conn, sql.ToString(dialect));
        }

        public static int QueryReturns(DbConnection conn, string commandText)
        {
            Guard.ThrowIfNull(conn, "conn");
            Guard.ThrowIfNullOrEmpty(commandText, "commandText");
            using (DbCommand command = conn.CreateCommand())
            {
                command.CommandText = commandText;
                return QueryReturns(command);
            }
        }

        public static int QueryReturns(DbCommand command)
        {
            Guard.ThrowIfNull(command, "command");
            // Counts rows by reading the whole result one row at a time, so the cost grows with
            // the size of the result. The reader is closed before returning, and the command stays
            // with the caller.
            int count = 0;
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    ++count;
                }
                reader.Close();
            }
            return count;
        }

        public static bool TableIsEmpty(DbConnection conn, string tableName)
        {
            Guard.ThrowIfNull(conn, "conn");
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            using (DbCommand command = conn.CreateCommand())
            {
                // Counts every row of SELECT *, so a table is empty only when QueryReturns gives
                // 0. A table with 3 rows has all 3 read before false is returned.
                command.CommandText = String.Format(CultureInfo.InvariantCulture, "SELECT * FROM {0};", QuoteName(tableName));
                return QueryReturns(command) == 0;
            }
        }

        public static void ThrowIfTableIsEmpty(DbConnection conn, string tableName)
        {
            Guard.ThrowIfNull(conn, "conn");
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            if (TableIsEmpty(conn, tableName))
            {
                // Reports a table that must not be empty by throwing InvalidConstraintException;
                // the message includes the name as it was passed.
                throw new InvalidConstraintException("Tabelle " + tableName + " darf nicht leer sein");
            }
        }

        public static void DeleteAllRows(DbConnection conn, DbTransaction trans, string tableName)
        {
            Guard.ThrowIfNull(conn, "conn");
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            // Removes every row in one statement under the given transaction; the table itself
            // stays.
            ExecuteQuery(conn, trans, "DELETE FROM " + QuoteName(tableName) + ";");
        }
    }
}
