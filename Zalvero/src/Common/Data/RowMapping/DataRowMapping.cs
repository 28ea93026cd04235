/*
 * Copies values from a source row into a DataRow through its list of column mappings. For each
 * mapping, CopyValues resolves the target column name and writes the mapping's computed value, or
 * DBNull when the mapping reports no source value. Two overloads take a DataRow or an IDataReader
 * source and behave alike.
 */
using System.ComponentModel;

namespace Zalvero.Common.Data.RowMapping;

public class DataRowMapping : Component
{
    public DataRowMapping() : base()
    {
        this.ColumnMappings = new DataColumnMappingCollection();
    }

    /// <summary>
    /// Content serialization lets the designer save the mappings inside the collection, since the
    /// property has no setter.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor("Zalvero.Common.Data.RowMapping.Design.ColumnMappingsCollectionEditor, Zalvero.Common.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    public DataColumnMappingCollection ColumnMappings { get; }

    public void CopyValues(DataRow sourceRow, DataRow targetRow)
    {
        Guard.ThrowIfNull(sourceRow, nameof(sourceRow));
        Guard.ThrowIfNull(targetRow, nameof(targetRow));
        foreach (var columnMapping in this.ColumnMappings)
        {
            var targetFieldName = SqlHelper.UnquoteName(columnMapping.TargetFieldName);
            // Mappings are applied in collection order, so if two share a target column the later
            // one wins.
            if (columnMapping.HasSourceValue(sourceRow))
            {
                targetRow[targetFieldName] = columnMapping.SourceValue(sourceRow);
            }
            else
            {
                targetRow[targetFieldName] = DBNull.Value;
            }
        }
    }

    /// <summary>
    /// The reader must already be positioned on a record, as each mapping reads the current record.
    /// </summary>
    public void CopyValues(IDataReader sourceRow, DataRow targetRow)
    {
        Guard.ThrowIfNull(sourceRow, nameof(sourceRow));
        Guard.ThrowIfNull(targetRow, nameof(targetRow));
        foreach (var columnMapping in this.ColumnMappings)
        {
            var targetFieldName = SqlHelper.UnquoteName(columnMapping.TargetFieldName);
            if (columnMapping.HasSourceValue(sourceRow))
            {
                targetRow[targetFieldName] = columnMapping.SourceValue(sourceRow);
            }
            else
            {
                targetRow[targetFieldName] = DBNull.Value;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing)
            {
                this.ColumnMappings?.Clear();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }
}
