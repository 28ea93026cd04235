/*
 * Describes a database as a SchemaDatabase of tables, columns and indexes that subclasses fill
 * through AddTable, AddColumn and AddIndex. The main work is comparing this schema with an
 * expected one. MatchErrors yields one German message for each difference. Matches and AssertMatch
 * reduce that list to a bool or to an InvalidSchemaException. The comparison runs one way only:
 * what the expected schema has must be present here, but extra tables or columns here are never
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Zalvero.Common.Data.Schema
{
    public abstract class DatabaseSchema
    {
        #region KonstruktorMethoden

        protected DatabaseSchema(string databaseName)
        {
            Schema = new SchemaDatabase(databaseName);
        }

        /// <summary>
        /// SchemaDatabase rejects an empty name and a name already in use, so each table can be
        /// added once only.
        /// </summary>
        protected void AddTable(string tableName, TableType type)
        {
            Schema.AddTable(tableName, type);
        }

        /// <summary>
        /// The table must already be added, because the column goes through
        /// Schema.Tables[tableName].
        /// </summary>
        public void AddColumn(string tableName, string columnName, Type dataType, int length, bool allowNull)
        {
            Schema.Tables[tableName].AddColumn(columnName, dataType, length, allowNull);
        }

        /// <summary>
        /// Unlike AddColumn, an unknown table name makes this return without doing anything.
        /// </summary>
        protected void AddIndex(string tableName, string indexName, bool isPrimary, IEnumerable<string> columnNames)
        {
            if (!Schema.Tables.Contains(tableName))
            {
                return;
            }
            Schema.Tables[tableName].AddIndex(indexName, isPrimary, columnNames);
        }

        #endregion

        #region Eigenschaften und Indexer

        public SchemaDatabase Schema { get; }

        public SchemaTableCollection Tables => Schema.Tables;

        public SchemaColumnCollection Columns(string tableName)
        {
            return Tables[tableName].Columns;
        }

        public bool TableHasColumn(string tableName, string columnName)
        {
            return Schema.Tables[tableName].Columns.Contains(columnName);
        }

        public bool TableHasPrimaryIndex(string tableName)
        {
            return Schema.Tables[tableName].Indexes.HasPrimaryKey;
        }

        /// <summary>
        /// Gives the name of the first index marked primary, or null if the table has none.
        /// </summary>
        public string PrimaryIndexName(string tableName)
        {
            return Schema.Tables[tableName].Indexes.PrimaryIndexName;
        }

        #endregion

        #region PublicMethoden

        /// <summary>
        /// Lists each table as "Name(col1, col2), ". For example, tables A(x, y) and B(z) give
        /// "A(x, y), B(z), " with the trailing separator kept, and an empty schema gives "".
        /// </summary>
        public override string ToString()
        {
            var ret = new StringBuilder();
            foreach (SchemaTable table in Tables)
            {
                ret.Append(table.Name);
                ret.Append("(");
                ret.Append(string.Join(", ", table.Columns.Select(column => column.Name)));
                ret.Append("), ");
            }
            return ret.ToString();
        }

        public IEnumerable<string> MatchErrors(DatabaseSchema expectedSchema)
        {
            return MatchErrors(expectedSchema, SchemaCheckExclusion.None);
        }

        /// <summary>
        /// Because this is an iterator, nothing runs when it is called, including the null guard.
        /// The checks happen only as the result is enumerated, so a caller that never enumerates
        /// sees no exception.
        /// </summary>
        public IEnumerable<string> MatchErrors(DatabaseSchema expectedSchema, SchemaCheckExclusion exclude)
        {
            Guard.ThrowIfNull(expectedSchema, "expectedSchema");
            
            foreach (SchemaTable expectedTable in expectedSchema.Tables)
            {
               
                // When a table is missing, one message is given and its columns and key are not
                // checked.
                if (!Tables.Contains(expectedTable.Name))
                {
                    yield return "Tabelle fehlt: " + expectedTable.Name;
                    continue;
                }

                foreach (SchemaColumn expectedColumn in expectedTable.Columns)
                {
                    if (!TableHasColumn(expectedTable.Name, expectedColumn.Name))
                    {
                        yield return "Spalte " + expectedColumn.Name + " in Tabelle " + expectedTable.Name + " fehlt";
                    }
                    else if ((exclude & SchemaCheckExclusion.ColumnDataTypes) == 0)
                    {
                        // The ColumnDataTypes flag skips this whole block, so with it set, only
                        // the presence of each column is checked.
                        SchemaColumn thisColumn = Tables[expectedTable.Name].Columns[expectedColumn.Name];
                        if (expectedColumn.AllowNull != thisColumn.AllowNull)
                        {
                            yield return String.Format("{0}.{1} - Nullable: {2} erwartet", expectedTable.Name, expectedColumn.Name, expectedColumn.AllowNull);
                        }
                        // Nullable wrappers are stripped on both sides, so int? and int count as
                        // the same type here.
                        if (UnwrapNullable(expectedColumn.DataType) != UnwrapNullable(thisColumn.DataType))
                        {
                            yield return expectedTable.Name + "." + expectedColumn.Name + " - Datentyp: " + expectedColumn.DataType.Name + " erwartet, " + thisColumn.DataType.Name + " gefunden";
                        }
                        if (expectedColumn.Length != thisColumn.Length)
                        {
                            yield return String.Format("{0}.{1} - MaxLength: {2} erwartet, {3} gefunden", expectedTable.Name, expectedColumn.Name, expectedColumn.Length, thisColumn.Length);
                        }
                    }
                }
                
                // A mismatch in whether the tables have a key gives one message. When both have a
                // key, the two are compared with SchemaIndex.Equals, which looks at the parent
                // table name and at the names, types and lengths of the key columns.
                if ((exclude & SchemaCheckExclusion.PrimaryKey) == 0)
                {
                    if (expectedTable.HasPrimaryKey!= Tables[expectedTable.Name].HasPrimaryKey)
                    {
                        yield return expectedTable.Name + " mit/ohne Primärschlüssel";
                    }
                    else if (expectedTable.HasPrimaryKey)
                    {
                        SchemaIndex expectedPrimaryKey = expectedTable.PrimaryKey;
                        SchemaIndex primaryKey = Tables[expectedTable.Name].PrimaryKey;
                        if (!expectedPrimaryKey.Equals(primaryKey))
                        {
                            yield return "Spalten des Primärschlüssels in Tabelle " + expectedTable.Name + " stimmen nicht überein";
                        }
                    }
                }
            }
        }

        private static Type UnwrapNullable(Type t)
        {
            return Nullable.GetUnderlyingType(t) ?? t;
        }

        public bool Matches(DatabaseSchema expectedSchema)
        {
            Guard.ThrowIfNull(expectedSchema, "expectedSchema");
            return Matches(expectedSchema, SchemaCheckExclusion.None, false);
        }

        /// <summary>
        /// ToList runs every check, but on a mismatch with throwOnMismatch set, only the first
        /// message goes into the InvalidSchemaException.
        /// </summary>
        public bool Matches(DatabaseSchema expectedSchema, SchemaCheckExclusion exclude, bool throwOnMismatch = false)
        {
            Guard.ThrowIfNull(expectedSchema, "expectedSchema");
            var errors = MatchErrors(expectedSchema, exclude).ToList();
            if (errors.Count == 0)
            {
                return true;
            }
            if (throwOnMismatch)
            {
                throw new InvalidSchemaException(errors.First());
            }
            return false;
        }

        /// <summary>
        /// Checks everything and throws on the first difference found.
        /// </summary>
        public void AssertMatch(DatabaseSchema expectedSchema)
        {
            Guard.ThrowIfNull(expectedSchema, "expectedSchema");
            Matches(expectedSchema, SchemaCheckExclusion.None, true);
        }
        [Obsolete("Call Matches with throwOnMismatch=true")]
        public void AssertMatch(DatabaseSchema expectedSchema, SchemaCheckExclusion exclude)
        {
            Matches(expectedSchema, exclude, true);
        }

        /// <summary>
        /// Adds the table and its columns, but unlike DataSetSchema.LoadTable it does not add the
        /// table's primary key.
        /// </summary>
        public void AddTable(DataTable table)
        {
            Guard.ThrowIfNull(table, "table");
            Schema.AddTable(table.TableName, TableType.Table);
            foreach (DataColumn column in table.Columns)
            {
                AddColumn(table.TableName, column.ColumnName, column.DataType, column.MaxLength, column.AllowDBNull);
            }
        }

        #endregion

        public void DropColumn( string tableName, string columnName)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNullOrEmpty(columnName, "columnName");
            Schema.Tables[tableName].DropColumn(columnName);
        }

        public void DeletePrimaryKey(string tableName)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Schema.Tables[tableName].DropPrimaryKey();
        }
    }
}
