namespace Zalvero.Common.Data;

/// <summary>
/// Selects all rows and columns of one table.
/// </summary>
public class SelectSqlBuilder : SqlBuilderBase
{
    protected override string ToStringCore(SqlDialect dialect)
    {
        return "SELECT * FROM " + QuotedTableName + ";";
    }
}
