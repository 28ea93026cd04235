/*
 * Maps a target column to a quotient of two source columns, ZählerFieldName over NennerFieldName,
 * computed by MathHelper.Quotient from a DataRow or an IDataReader record. HasSourceValue is false
 * when either column is DBNull. CopyValues then writes DBNull instead of calling SourceValue.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class QuotientColumnMapping : DataColumnMapping
{
    [DefaultValue("(Zähler)")]
    public string ZählerFieldName { get; set; } = "(Zähler)";

    [DefaultValue("(Nenner)")]
    public string NennerFieldName { get; set; } = "(Nenner)";

    public QuotientColumnMapping() : base()
    { }

    public override bool HasSourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));

        if (row.IsNull(SqlHelper.UnquoteName(this.ZählerFieldName)))
        {
            return false;
        }
        if (row.IsNull(SqlHelper.UnquoteName(this.NennerFieldName)))
        {
            return false;
        }
        return true;
    }

    public override object? SourceValue(DataRow row)
    {
        Guard.ThrowIfNull(row, nameof(row));

        // The ZählerFieldName value goes first into MathHelper.Quotient and the NennerFieldName
        // value second; for example, 9 and 3 give Quotient(9, 3).
        double multiplier2 = SqlHelper.ReadDouble(row, SqlHelper.UnquoteName(this.ZählerFieldName));
        double multiplier1 = SqlHelper.ReadDouble(row, SqlHelper.UnquoteName(this.NennerFieldName));
        return MathHelper.Quotient(multiplier2, multiplier1);
    }

    private int GetReaderIndexZähler(IDataReader reader)
    {
        return reader.GetOrdinal(SqlHelper.UnquoteName(this.ZählerFieldName));
    }

    private int GetReaderIndexNenner(IDataReader reader)
    {
        return reader.GetOrdinal(SqlHelper.UnquoteName(this.NennerFieldName));
    }

    /// <summary>
    /// Both columns are resolved by name, and a column name the reader lacks makes GetOrdinal throw
    /// rather than return false.
    /// </summary>
    public override bool HasSourceValue(IDataReader row)
    {
        Guard.ThrowIfNull(row, nameof(row));

        var index1 = this.GetReaderIndexZähler(row);
        if (row.IsDBNull(index1))
        {
            return false;
        }

        var index2 = this.GetReaderIndexNenner(row);
        if (row.IsDBNull(index2))
        {
            return false;
        }
        return true;
    }

    public override object? SourceValue(IDataReader row)
    {
        Guard.ThrowIfNull(row, nameof(row));
        var index1 = this.GetReaderIndexZähler(row);
        var index2 = this.GetReaderIndexNenner(row);

        // Both values are widened to double, so integer columns are passed on as floating point
        // values.
        double zaehler = Convert.ToDouble(row.GetValue(index1));
        double nenner = Convert.ToDouble(row.GetValue(index2));
        return MathHelper.Quotient(zaehler, nenner);
    }

    public override string ToString()
    {
        // Gives the form Target=Zähler/Nenner with quoted names.
        return $"{SqlHelper.QuoteName(this.TargetFieldName)}={SqlHelper.QuoteName(this.ZählerFieldName)}/{SqlHelper.QuoteName(this.NennerFieldName)}";
    }
}
