/*
 * Maps a target column to the product of two numeric source columns, read from a DataRow or an
 * IDataReader record. HasSourceValue returns true only if neither factor is DBNull. SourceValue
 * reads both factors as double and returns their product as a boxed double.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class MultiplicationColumnMapping : DataColumnMapping
{
    [DefaultValue("(Value1)")]
    public string Multiplier1 { get; set; } = "(Value1)";

    [DefaultValue("(Value2)")]
    public string Multiplier2 { get; set; } = "(Value2)";

    public MultiplicationColumnMapping() : base()
    { }

    public override bool HasSourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));

        if (row.IsNull(SqlHelper.UnquoteName(this.Multiplier1)))
        {
            return false;
        }
        if (row.IsNull(SqlHelper.UnquoteName(this.Multiplier2)))
        {
            return false;
        }
        return true;
    }

    public override object? SourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));

        // Example: Multiplier1 holding 2.5 and Multiplier2 holding 4 gives 10.0; the order of the
        // factors does not change the result.
        double multiplier2 = SqlHelper.ReadDouble(row, SqlHelper.UnquoteName(this.Multiplier1));
        double multiplier1 = SqlHelper.ReadDouble(row, SqlHelper.UnquoteName(this.Multiplier2));
        return multiplier2 * multiplier1;
    }

    private int GetReaderIndexMultiplier1(IDataReader reader)
    {
        return reader.GetOrdinal(SqlHelper.UnquoteName(this.Multiplier1));
    }

    private int GetReaderIndexMultiplier2(IDataReader reader)
    {
        return reader.GetOrdinal(SqlHelper.UnquoteName(this.Multiplier2));
    }

    public override bool HasSourceValue(IDataReader row)
    {
        Guard.ThrowIfNull(row, nameof(row));

        var index1 = this.GetReaderIndexMultiplier1(row);
        if (row.IsDBNull(index1))
        {
            return false;
        }

        var index2 = this.GetReaderIndexMultiplier2(row);
        if (row.IsDBNull(index2))
        {
            return false;
        }
        return true;
    }

    public override object? SourceValue(IDataReader row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        var index1 = this.GetReaderIndexMultiplier1(row);
        var index2 = this.GetReaderIndexMultiplier2(row);

        double multiplier2 = Convert.ToDouble(row.GetValue(index1));
        double multiplier1 = Convert.ToDouble(row.GetValue(index2));
        return multiplier2 * multiplier1;
    }

    public override string ToString()
    {
        // Gives the form Target=Value1*Value2 with quoted names.
        return $"{SqlHelper.QuoteName(this.TargetFieldName)}={SqlHelper.QuoteName(this.Multiplier1)}*{SqlHelper.QuoteName(this.Multiplier2)}";
    }
}
