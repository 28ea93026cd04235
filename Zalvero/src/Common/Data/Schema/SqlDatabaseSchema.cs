/*
 * Builds a database schema by reading SQL Server's INFORMATION_SCHEMA views over one connection
 * opened from the given builder, whose InitialCatalog becomes the schema name. Tables and views
 * are always read. Columns, primary key names and primary key columns are read only when
 * includeColumns is true, which the one-argument constructor passes. The reads run in a fixed
 * order: tables first, then columns attached to those tables, then primary keys, which are added
 * last once every column is known. GetDataType turns each SQL type name into the CLR type stored
 * on the column.
 */
namespace Zalvero.Common.Data.Schema;

public class SqlDatabaseSchema : DatabaseSchema
{
    /// <summary>
    /// Reads the full schema, including columns and primary keys.
    /// </summary>
    public SqlDatabaseSchema(SqlConnectionStringBuilder connectionStringBuilder)
        : this(connectionStringBuilder, true)
    { }

    public SqlDatabaseSchema(SqlConnectionStringBuilder connectionStringBuilder, bool includeColumns)
        : base(connectionStringBuilder.InitialCatalog)
    {
        // The using blocks dispose the connection and each command and reader, even when a read
        // throws.
        using (var connection = new SqlConnection(connectionStringBuilder.ToString()))
        {
            connection.Open();
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM information_schema.tables";
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var tableName = SqlHelper.ReadString(rdr, "TABLE_NAME");
                        var tableType = SqlHelper.ReadString(rdr, "TABLE_TYPE");
                        // Any TABLE_TYPE other than exactly VIEW, such as BASE TABLE, is stored as
                        // a table.
                        base.AddTable(tableName, tableType == "VIEW" ? TableType.View : TableType.Table);
                    }
                }
            }
            if (includeColumns)
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM information_schema.columns";
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var tableName = SqlHelper.ReadString(rdr, "TABLE_NAME");
                            var columnName = SqlHelper.ReadString(rdr, "COLUMN_NAME");
                            var dataType = SqlHelper.ReadString(rdr, "DATA_TYPE");
                            // CHARACTER_MAXIMUM_LENGTH is null for types without a character
                            // length, and those are stored as length -1, as a DataColumn has.
                            var maxLength = SqlHelper.ReadNullableInt32(rdr, "CHARACTER_MAXIMUM_LENGTH");
                            var nullable = SqlHelper.ReadString(rdr, "IS_NULLABLE");

                            // IS_NULLABLE is compared with YES exactly. Example: a nvarchar(50)
                            // NULL column adds type string, length 50 and allowNull true.
                            base.AddColumn(tableName, columnName, GetDataType(dataType), maxLength ?? -1, (nullable == "YES"));
                        }
                    }
                }

                // Maps each table name to the name of its primary key constraint. A table name
                // returned twice makes Dictionary.Add throw ArgumentException.
                var indexMap = new Dictionary<string, string>();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT table_name, constraint_name from INFORMATION_SCHEMA.TABLE_CONSTRAINTS where Constraint_Type = 'PRIMARY KEY'";
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var tableName = SqlHelper.ReadString(rdr, "table_name");
                            var constraintName = SqlHelper.ReadString(rdr, "constraint_name");
                            indexMap.Add(tableName, constraintName);
                        }
                    }
                }

                // Collects the key columns of each table in the order the reader returns them, so
                // a table with a composite key gets one list entry per column.
                var tableColumnMap = new Dictionary<string, List<string>>();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT Col.Table_Name, Col.Column_Name " +
                                        "FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS Tab, " +
                                        " INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE Col " +
                                        "WHERE  Col.Constraint_Name = Tab.Constraint_Name " +
                                        "AND Col.Table_Name = Tab.Table_Name " +
                                        " AND Constraint_Type = 'PRIMARY KEY'";

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var tableName = SqlHelper.ReadString(rdr, "TABLE_NAME");
                            var columnName = SqlHelper.ReadString(rdr, "COLUMN_NAME");

                            // A table's list is created when its first key column is read.
                            if (!tableColumnMap.ContainsKey(tableName))
                            {
                                tableColumnMap.Add(tableName, new List<string>());
                            }
                            tableColumnMap[tableName].Add(columnName);
                        }
                    }
                }

                // Only tables with key columns get an index, added as primary under its constraint
                // name from indexMap. Example: a table with constraint PK_X over columns A and B
                // adds index PK_X as primary with both columns.
                foreach (var tableName in tableColumnMap.Keys)
                {
                    base.AddIndex(tableName, indexMap[tableName], true, tableColumnMap[tableName]);
                }
            }
        }
    }

    /// <summary>
    /// Maps a SQL Server type name to the CLR type used for the column. float maps to double, as
    /// MsSqlDialect writes double as FLOAT, and time maps to DateTime.
    /// </summary>
    private static Type GetDataType(string dataType)
    {
        // Names are compared case-sensitively with ==, matching the lowercase names
        // INFORMATION_SCHEMA reports. Example: int gives typeof(int), and tinyint gives
        // typeof(byte).
        if (dataType == "bigint")
        {
            return typeof(long);
        }
        if (dataType == "binary")
        {
            return typeof(byte[]);
        }
        if (dataType == "bit")
        {
            return typeof(bool);
        }
        if (dataType == "char")
        {
            return typeof(string);
        }
        // date, datetime and datetime2 all map to DateTime, so the schema does not keep which of
        // them a column had.
        if (dataType == "date")
        {
            return typeof(DateTime);
        }
        if (dataType == "datetime")
        {
            return typeof(DateTime);
        }
        if (dataType == "datetime2")
        {
            return typeof(DateTime);
        }
        if (dataType == "datetimeoffset")
        {
            return typeof(DateTimeOffset);
        }
        // decimal and numeric both give decimal, and precision and scale are not kept.
        if (dataType == "decimal")
        {
            return typeof(decimal);
        }
        if (dataType == "float")
        {
            return typeof(double);
        }
        if (dataType == "image")
        {
            return typeof(byte[]);
        }
        if (dataType == "int")
        {
            return typeof(int);
        }
        if (dataType == "nchar")
        {
            return typeof(string);
        }
        if (dataType == "ntext")
        {
            return typeof(string);
        }
        if (dataType == "numeric")
        {
            return typeof(decimal);
        }
        if (dataType == "nvarchar")
        {
            return typeof(string);
        }
        if (dataType == "smallint")
        {
            return typeof(short);
        }
        if (dataType == "text")
        {
            return typeof(string);
        }
        if (dataType == "time")
        {
            return typeof(DateTime);
        }
        if (dataType == "tinyint")
        {
            return typeof(byte);
        }
        if (dataType == "uniqueidentifier")
        {
            return typeof(Guid);
        }
        if (dataType == "varbinary")
        {
            return typeof(byte[]);
        }
        if (dataType == "varchar")
        {
            return typeof(string);
        }
        if (dataType == "xml")
        {
            return typeof(string);
        }
        // Any other type, such as money, sql_variant or geography, stops the whole schema read
        // with ArgumentException.
        throw new ArgumentException("Unknown data type: " + dataType);
    }
}
