/*
 * Maps a numeric source column to a boolean target value, read from a DataRow or an IDataReader
 * record. The value is converted to Int32, and only 1 becomes true.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class ZeroOneToBooleanColumnMapping : DataColumnMapping
{
    [DefaultValue("(Source)")]
    public string SourceFieldName { get; set; } = "(Source)";

    public ZeroOneToBooleanColumnMapping() : base()
    { }

    public ZeroOneToBooleanColumnMapping(string targetFieldName, string sourceFieldName)
    {
        this.TargetFieldName = targetFieldName;
        this.SourceFieldName = sourceFieldName;
    }

    public override bool HasSourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        return !row.IsNull(SqlHelper.UnquoteName(this.SourceFieldName));
    }

    public override object? SourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        // Example: 1 gives true, while 0 and 2 give false. A string such as 1 is parsed, a double
        // 1.4 is rounded to 1 and gives true, and a value beyond Int32 range makes Convert.ToInt32
        // throw OverflowException.
        var sourceValue = Convert.ToInt32(row[SqlHelper.UnquoteName(this.SourceFieldName)]);
        return (sourceValue == 1);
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
        var sourceValue = Convert.ToInt32(row.GetValue(index));
        return (sourceValue == 1);
    }

    public override string ToString()
    {
        // Uses the same text form as TrueFalseToBooleanColumnMapping, so ToString does not tell
        // the two apart.
        return $"{SqlHelper.QuoteName(this.TargetFieldName)}=ToBool({SqlHelper.QuoteName(this.SourceFieldName)})";
    }
}
