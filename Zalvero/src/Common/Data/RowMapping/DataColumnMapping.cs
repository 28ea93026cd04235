/*
 * Base for mappings that yield one value for a target column, read from either a DataRow or an
 * IDataReader. Each subclass overrides the four source methods, since the base versions throw
 * AbstractMethodException.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class DataColumnMapping
{
    [DefaultValue("(Target)")]
    public string TargetFieldName { get; set; } = "(Target)";

    public DataColumnMapping()
    { }

    public virtual bool HasSourceValue(DataRow row)
    {
        throw new AbstractMethodException();
    }

    public virtual object? SourceValue(DataRow row)
    {
        throw new AbstractMethodException();
    }

    public virtual bool HasSourceValue(IDataReader row)
    {
        throw new AbstractMethodException();
    }

    public virtual object? SourceValue(IDataReader row)
    {
        throw new AbstractMethodException();
    }
}
