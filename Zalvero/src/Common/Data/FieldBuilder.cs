using System.Linq;

namespace Zalvero.Common.Data;

/// <summary>
/// Comma-separated list of field names, e.g. the columns of an index.
/// </summary>
public class FieldBuilder
{
    private readonly List<string> _fieldNames = new List<string>();

    public bool QuoteFieldnames { get; set; }

    public static FieldBuilder PrimaryKeyFields(DataTable table)
    {
        var builder = new FieldBuilder();
        builder._fieldNames.AddRange(table.PrimaryKey.Select(column => column.ColumnName));
        return builder;
    }

    public override string ToString()
    {
        return string.Join(", ", QuoteFieldnames ? _fieldNames.Select(SqlHelper.QuoteName) : _fieldNames);
    }
}
