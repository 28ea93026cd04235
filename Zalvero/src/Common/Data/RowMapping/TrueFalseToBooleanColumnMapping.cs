/*
 * Maps a text column holding TRUE or FALSE to a boolean target value, read from a DataRow or an
 * IDataReader record. The value is turned into a string and compared with TRUE, ignoring case. Any
 * other non-empty text maps to false, and an empty string maps to DBNull.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class TrueFalseToBooleanColumnMapping : DataColumnMapping
{
    [DefaultValue("(Source)")]
    public string SourceFieldName { get; set; } = "(Source)";

    public TrueFalseToBooleanColumnMapping() : base()
    { }

    public TrueFalseToBooleanColumnMapping(string targetFieldName, string sourceFieldName)
    {
        this.TargetFieldName = targetFieldName;
        this.SourceFieldName = sourceFieldName;
    }

    public override bool HasSourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        // Only a database null counts as no value. An empty string still maps, but to DBNull.
        return !row.IsNull(SqlHelper.UnquoteName(this.SourceFieldName));
    }

    public override object? SourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        // Convert.ToString turns a non-string value into its text, so a bool true becomes True and
        // still maps to true.
        var sourceValue = Convert.ToString(row[SqlHelper.UnquoteName(this.SourceFieldName)]);
        if (string.IsNullOrEmpty(sourceValue))
        {
            return DBNull.Value;
        }
        else
        {
            // Example: true and True give true, while yes, 1 or TRUE with a leading space give
            // false.
            return sourceValue.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
        }
    }

    private int GetReaderIndex(IDataReader reader)
    {
        return reader.GetOrdinal(SqlHelper.UnquoteName(this.SourceFieldName));
    }

    public override bool HasSourceValue(IDataReader row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        var index = this.GetReaderIndex(row);
        return !row.IsDBNull(index);
    }

    public override object? SourceValue(IDataReader row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        var index = this.GetReaderIndex(row);
        var sourceValue = Convert.ToString(row.GetValue(index));
        if (string.IsNullOrEmpty(sourceValue))
        {
            return DBNull.Value;
        }
        else
        {
            return sourceValue.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
        }
    }

    public override string ToString()
    {
        // Shows the conversion as ToBool(Source) with quoted names.
        return $"{SqlHelper.QuoteName(this.TargetFieldName)}=ToBool({SqlHelper.QuoteName(this.SourceFieldName)})";
    }
}
