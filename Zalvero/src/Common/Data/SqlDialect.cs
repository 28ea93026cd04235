/*
 * Produces SQL text and type names for one database dialect. It maps type names to CLR types and
 * back, and builds operator strings, index, primary key and table statements, and date literals.
 * Most members are virtual so a derived dialect can replace single pieces. Non-virtual helpers
 * such as CreatePrimaryKeySql with a DataTable and CreateIndexSql with a FieldBuilder route
 * through the virtual ones. Table and key names are quoted through SqlHelper.QuoteName in most
 * statements, while field lists are inserted as the caller built them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using JetBrains.Annotations;

namespace Zalvero.Common.Data;

[PublicAPI]
public class SqlDialect
{
        public SqlDialect() { }

        [DebuggerStepThrough]
        public virtual Type GetDataType(string typeName)
        {
            Guard.ThrowIfNullOrEmpty(typeName, "typeName");
            if (typeName.Contains(" "))
            {
                typeName = typeName.Substring(0, typeName.IndexOf(" ")).Trim();
            }
            if (typeName.Equals("short", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(short);
            }
            if (typeName.Equals("long", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(int);
            }
            if (typeName.Equals("double", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(double);
            }
            if (typeName.Equals("text", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(string);
            }
            if (typeName.Equals("bit", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(bool);
            }
            if (typeName.Equals("byte", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(byte);
            }
            if (typeName.Equals("date", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(DateTime);
            }
            if (typeName.Equals("decimal", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(decimal);
            }
            throw new ArgumentException(string.Format("Can't translate type {0}.", typeName), "typeName");
        }

        [DebuggerStepThrough]
        public virtual string TypeName([JetBrains.Annotations.NotNull] Type type)
        {
            Guard.ThrowIfNull(type, "type");
            if (type == typeof(short))
            {
                return "SHORT";
            }
            if (type == typeof(int))
            {
                return "LONG";
            }
            if (type == typeof(double))
            {
                return "DOUBLE";
            }
            if (type == typeof(string))
            {
                return "TEXT (255)";
            }
            if (type == typeof(bool))
            {
                return "BIT";
            }
            if (type == typeof(byte))
            {
                return "BYTE";
            }
            if (type == typeof(DateTime))
            {
                return "DATE";
            }
            if (type == typeof(decimal))
            {
                return "DECIMAL (18,4)";
            }
            if (type == typeof(TimeSpan))
            {
                return "TEXT (255)";
            }
            throw new ArgumentException(string.Format("Can't translate type {0}.", type.FullName), "type");
        }

        /// <summary>
        /// String columns get their size from MaxLength. Above 255 gives MEMO, below 1 (DataColumn
        /// uses -1 for no limit) falls back to TEXT (255), and otherwise the length is used, so 50
        /// gives TEXT (50). Columns of other types go to TypeName(Type).
        /// </summary>
        public string TypeName(DataColumn column)
        {
            if (column.DataType != typeof(string))
            {
                return TypeName(column.DataType);
            }
            if (column.MaxLength > 255)
            {
                return "MEMO";
            }
            if (column.MaxLength < 1)
            {
                return TypeName(typeof(string));
            }
            return string.Format("TEXT ({0})", column.MaxLength);
        }

        /// <summary>
        /// These are the wildcard characters a LIKE pattern uses in this dialect; a derived dialect
        /// can override them.
        /// </summary>
        public virtual char MultipleCharacterWildcard => '%';

        public virtual char SingleCharacterWildcard => '?';

        [DebuggerStepThrough]
        public virtual string ComparisonOperatorString(ComparisonOperator comparisonOperator)
        {
            switch (comparisonOperator)
            {
                case ComparisonOperator.Equals: return "=";
                case ComparisonOperator.GreaterEquals: return ">=";
                case ComparisonOperator.GreaterThan: return ">";
                case ComparisonOperator.LessEquals: return "<=";
                case ComparisonOperator.LessThan: return "<";
                case ComparisonOperator.NotEquals: return "<>";
                case ComparisonOperator.Like: return " LIKE ";
                default:
                    throw new InvalidEnumArgumentException("comparisonOperator", (int)comparisonOperator, typeof(ComparisonOperator));
            }
        }

        [DebuggerStepThrough]
        public virtual string CreatePrimaryKeySql(string tableName, string indexFields)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNullOrEmpty(indexFields, "indexFields");
            return string.Format("CREATE UNIQUE INDEX idxPrimary ON {0} ({1}) WITH PRIMARY;", SqlHelper.QuoteName(tableName), indexFields);
        }

        [DebuggerStepThrough]
        public string CreateIndexSql(string indexName, string tableName, FieldBuilder indexFields)
        {
            return CreateIndexSql(indexName, tableName, indexFields.ToString());
        }

        [DebuggerStepThrough]
        public virtual string CreateIndexSql(string indexName, string tableName, string indexFields)
        {
            Guard.ThrowIfNullOrEmpty(indexName, "indexName");
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNullOrEmpty(indexFields, "indexFields");
            return string.Format("CREATE INDEX {0} ON {1} ({2});", indexName, tableName, indexFields);
        }

        [DebuggerStepThrough]
        public virtual string DropPrimaryKeySql(string tableName)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            return string.Format("DROP INDEX idxPrimary ON {0};", SqlHelper.QuoteName(tableName));
        }

        [DebuggerStepThrough]
        public virtual string DropIndexSql(string indexName, string tableName)
        {
            Guard.ThrowIfNullOrEmpty(indexName, "indexName");
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            return string.Format("DROP INDEX {0} ON {1};", SqlHelper.QuoteName(indexName), SqlHelper.QuoteName(tableName));
        }

        [DebuggerStepThrough]
        public virtual string CreateTableSql(string tableName, DataTable table)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNull(table, "table");
            return string.Format("CREATE TABLE {0} ({1});", SqlHelper.QuoteName(tableName), FieldNames(table, true));
        }

        [DebuggerStepThrough]
        public string CreatePrimaryKeySql(string tableName, DataTable table)
        {
            Guard.ThrowIfNullOrEmpty(tableName, "tableName");
            Guard.ThrowIfNull(table, "table");
            FieldBuilder fieldBuilder = FieldBuilder.PrimaryKeyFields(table);
            fieldBuilder.QuoteFieldnames = true;
            return CreatePrimaryKeySql(tableName, fieldBuilder.ToString());
        }

        [DebuggerStepThrough]
        public string FieldNames(DataTable table, bool withTypes)
        {
            Guard.ThrowIfNull(table, "table");
            var builder = new StringBuilder();
            foreach (DataColumn column in table.Columns)
            {
                builder.AppendFormat("[{0}]", column.ColumnName);
                if (withTypes)
                {
                    builder.AppendFormat(" {0}", TypeName(column));
                    if (!column.AllowDBNull)
                    {
                        builder.Append(" NOT NULL");
                    }
                }
                builder.Append(", ");
            }
            return builder.ToString(0, builder.Length - 2);
        }

        [DebuggerStepThrough]
        public virtual string GetDateString(DateTime value)
        {
            return string.Format("#{0:00}/{1:00}/{2:0000} {3:00}:{4:00}:{5:00}#", value.Month, value.Day, value.Year, value.Hour, value.Minute, value.Second);
        }
}
