/*
 * Ordered list of column mappings, walked in order by DataRowMapping.CopyValues.
 */
namespace Zalvero.Common.Data.RowMapping;

public class DataColumnMappingCollection : Collection<DataColumnMapping>
{
    public DataColumnMappingCollection() : base()
    { }
}
