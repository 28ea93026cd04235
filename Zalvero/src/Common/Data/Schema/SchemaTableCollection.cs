/*
 * Collection of SchemaTable items, looked up by name ignoring case.
 */
namespace Zalvero.Common.Data.Schema;

public sealed class SchemaTableCollection : SchemaItemCollection<SchemaTable>
{
    public SchemaTableCollection() : base()
    { }
}
