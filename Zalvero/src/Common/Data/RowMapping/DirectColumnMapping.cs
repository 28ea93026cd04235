/*
 * Maps a target column straight to one named source column, copying its value unchanged from a
 * DataRow or from the current record of an IDataReader.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class DirectColumnMapping : DataColumnMapping
{
    [DefaultValue("(Source)")]
    public string SourceFieldName { get; set; } = "(Source)";

    public DirectColumnMapping() : base()
    { }

    public DirectColumnMapping(string targetFieldName, string sourceFieldName)
    {
        this.TargetFieldName = targetFieldName;
        this.SourceFieldName = sourceFieldName;
    }

    public override bool HasSourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        // A source DBNull counts as no value, so CopyValues writes DBNull to the target.
        return !row.IsNull(SqlHelper.UnquoteName(this.SourceFieldName));
    }

    public override object? SourceValue(DataRow row) 
    {
        Guard.ThrowIfNull(row, nameof(row));
        return row[SqlHelper.UnquoteName(this.SourceFieldName)];
    }

    /// <summary>
    /// Looks up the column ordinal by name on every call.
    /// </summary>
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
        return row.GetValue(index);
    }

    public override string ToString()
    {
        // Gives the form Target=Source, with both names passed through SqlHelper.QuoteName.
        return $"{SqlHelper.QuoteName(this.TargetFieldName)}={SqlHelper.QuoteName(this.SourceFieldName)}";
    }
}
