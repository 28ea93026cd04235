/*
 * Translates between SQL Server column type names, CLR types and SqlDbType values, and builds SQL
 * Server statement text for primary keys, tables and date literals. TypeName and GetDataType work
 * as a pair: text that TypeName emits, such as "NVARCHAR (255)", is cut back to a bare name by
 * GetDataType and maps to the same CLR type. Primary key statements build their constraint name
 * from the unquoted table name, so the create and drop methods reach the same constraint. The
 * class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;
using System.Data.Common;

namespace Zalvero.Common.Data
{
    public class MsSqlDialect : SqlDialect
    {
        /// <summary>
        /// The name is cut down before matching: text from the first space on is dropped, then
        /// anything from the first parenthesis on. "NVARCHAR (255)" becomes "NVARCHAR" and
        /// "numeric(18,4)" becomes "numeric". Matching ignores case, and any other name throws
        /// ArgumentException.
        /// </summary>
        public override Type GetDataType(string typeName)
        {
            Guard.ThrowIfNullOrEmpty(typeName, "typeName");

            if (typeName.Contains(" "))
            {
                typeName = typeName.Substring(0, typeName.IndexOf(" ")).Trim();
            }
            // varchar(10) -> varchar
            if (typeName.Contains("("))
            {
                typeName = typeName.Substring(0, typeName.IndexOf("("));
            }

            if (typeName.Equals("int", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(int);
            }
            if (typeName.Equals("float", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(double);
            }
            if (typeName.Equals("nvarchar", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(string);
            }
            if (typeName.Equals("bit", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(bool);
            }
            if (typeName.Equals("tinyint", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(byte);
            }
            if (typeName.Equals("datetime", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(DateTime);
            }
            if (typeName.Equals("numeric", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(decimal);
            }
            if (typeName.Equals("decimal", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(decimal);
            }
            throw new ArgumentException("Can't translate type " + typeName + ".", "typeName");
        }

        /// <summary>
        /// Reverses GetDataType for the same seven CLR types. The type must match exactly, so long
        /// or a nullable int throws ArgumentException. Strings get a fixed length of 255 and
        /// decimals a precision of 18 with 4 decimal places.
        /// </summary>
        public override string TypeName(Type type)
        {
            Guard.ThrowIfNull(type, "type");
            if (type == typeof(int))
            {
                return "INT";
            }
            if (type == typeof(double))
            {
                return "FLOAT";
            }
            if (type == typeof(string))
            {
                return "NVARCHAR (255)";
            }
            if (type == typeof(bool))
            {
                return "BIT";
            }
            if (type == typeof(byte))
            {
                return "TINYINT";
            }
            if (type == typeof(DateTime))
            {
                return "DATETIME";
            }
            if (type == typeof(decimal))
            {
                return "NUMERIC (18,4)";
            }
            throw new ArgumentException("Can't translate type " + type.FullName + ".", "type");
        }

        /// <summary>
        /// LIKE patterns use this character to match any run of characters; the next property
        /// returns the character that matches exactly one.
        /// </summary>
        public override char MultipleCharacterWildcard
        {
            get { return '%'; }
        }

        public override char SingleCharacterWildcard
        {
            get { return '_'; }
        }

        /// <summary>
        /// This method is static, so no dialect instance is needed. It maps a CLR type to the
        /// SqlDbType for a command parameter, with the same exact-type matching and
        /// ArgumentException as TypeName.
        /// </summary>
        public static SqlDbType GetDbType(Type type)
        {
            Guard.ThrowIfNull(type, "type");
            if (type == typeof(int))
            {
                return SqlDbType.Int;
            }
            if (type == typeof(double))
            {
                return SqlDbType.Float;
            }
            if (type == typeof(string))
            {
                return SqlDbType.NVarChar;
            }
            if (type == typeof(bool))
            {
                return SqlDbType.TinyInt;
            }
            if (type == typeof(byte))
            {
                return SqlDbType.TinyInt;
            }
            if (type == typeof(DateTime))
            {
                return SqlDbType.DateTime;
            }
            if (type == typeof(decimal))
            {
                return SqlDbType.Decimal;
            }
            throw new ArgumentException("Can't translate type " + type.FullName + ".", "type");
        }

        /// <summary>
        /// indexFields goes in as given, so the caller supplies a column list that is already
        /// quoted and comma-separated. Table "Orders" with fields "[Id]" gives ALTER TABLE [Orders]
        /// ADD CONSTRAINT [PK_Orders] PRIMARY KEY ([Id]);. Passing the table as "[Orders]" gives
        /// the same text.
        /// </summary>
        public override string CreatePrimaryKeySql(string tableName, string indexFields)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNullOrEmpty(indexFields, "indexFields");
            return String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ADD CONSTRAINT [PK_{1}] PRIMARY KEY ({2});",
                SqlHelper.QuoteName(tableName), SqlHelper.UnquoteName(tableName), indexFields);
        }

        public override string CreateIndexSql(string indexName, string tableName, string indexFields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the constraint name the same way CreatePrimaryKeySql does, so it drops a key made
        /// by that method or any key named PK_ plus the table name.
        /// </summary>
        public override string DropPrimaryKeySql(string tableName)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            return String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP CONSTRAINT [PK_{1}];",
                SqlHelper.QuoteName(tableName), SqlHelper.UnquoteName(tableName));
        }

        public override string DropIndexSql(string indexName, string tableName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each column is written as "[name] TYPE", with " NOT NULL" added when the column
        /// disallows DBNull, and then ", ". The last two characters are cut before ");" closes the
        /// list. A column whose type TypeName doesn't know makes the whole call throw.
        /// </summary>
        public override string CreateTableSql(string tableName, DataTable table)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNull(table, "table");
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("CREATE TABLE {0} (", SqlHelper.QuoteName(tableName));
            foreach (DataColumn dc in table.Columns)
            {
                sb.AppendFormat("[{0}] {1}", dc.ColumnName, TypeName(dc.DataType));
                if (!dc.AllowDBNull)
                {
                    sb.Append(" NOT NULL");
                }
                sb.Append(", ");
            }
            return sb.ToString(0, sb.Length - 2) + ");";
        }

        public override string GetDateString(DateTime value)
        {
            // Each part is zero-padded under the invariant culture, the year to four digits and
            // the rest to two, and the string is wrapped in CONVERT so it is parsed as DATETIME.
            // Milliseconds are not written.
            return String.Format(CultureInfo.InvariantCulture, "CONVERT(DATETIME, '{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}', 102)", value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
        }
    }
}
