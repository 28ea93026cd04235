namespace Zalvero.Common.Data;

/// <summary>
/// Base for the statement builders: a table name and the SQL text written for a dialect.
/// </summary>
public abstract class SqlBuilderBase
{
    public string TableName { get; set; }

    public string QuotedTableName => SqlHelper.QuoteName(TableName);

    public string ToString(SqlDialect dialect)
    {
        return ToStringCore(dialect);
    }

    protected abstract string ToStringCore(SqlDialect dialect);
}
