/*
 * Describes one table or view of a database schema: its parent database, type, columns and
 * indexes. AddColumn and AddIndex refuse names that the column or index collection already
 * contains. An index may only use columns the table already has, so columns must be added before
 * any index that uses them. The primary key is the index named by the index collection's
 * PrimaryIndexName.
 */
namespace Zalvero.Common.Data.Schema;

/// <summary>
/// ExpandableObjectConverter lets a property grid expand the table to show its members.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class SchemaTable : SchemaItem
{
    public SchemaTable(string tableName, TableType type, SchemaDatabase parentDatabase) : base(tableName)
    {
        Guard.ThrowIfNull(parentDatabase, nameof(parentDatabase));
        this.Parent = parentDatabase;
        this.Type = type;
        this.Columns = new SchemaColumnCollection();
        this.Indexes = new SchemaIndexCollection();
    }

    public TableType Type { get; }

    public bool IsTable => this.Type == TableType.Table;

    public bool IsView => this.Type == TableType.View;

    public SchemaDatabase Parent { get; }

    public void AddColumn(string columnName, Type dataType, int length, bool allowNull)
    {
        Guard.ThrowIfNullOrEmpty(columnName, nameof(columnName));
        Guard.ThrowIfNull(dataType, nameof(dataType));
        if (this.Columns.Contains(columnName))
        {
            throw new ArgumentException("Tabelle " + this.Name + " enthält bereits eine Spalte namens " + columnName, nameof(columnName));
        }
        this.Columns.Add(new SchemaColumn(columnName, dataType, length, allowNull, this));
    }

    public void AddIndex(string indexName, bool isPrimary, IEnumerable<string> columns)
    {
        Guard.ThrowIfNullOrEmpty(indexName, nameof(indexName));
        if (this.Indexes.Contains(indexName))
        {
            throw new ArgumentException($"Tabelle {Name} enthält bereits einen Index namens {indexName}", nameof(indexName));
        }
        SchemaIndex index = new SchemaIndex(indexName, isPrimary, this);
        foreach (string columnName in columns)
        {
            if (!this.Columns.Contains(columnName))
            {
                throw new MissingColumnException(this.Name, columnName, "Index kann nur Spalten enthalten, die in der Tabelle vorhanden sind");
            }
            // Each index column takes its data type and nullability from the table's column. The
            // name is trimmed for the index but looked up untrimmed.
            index.AddColumn(columnName.Trim(), this.Columns[columnName].DataType, this.Columns[columnName].AllowNull);
        }
        // The index is added only after all its columns pass, so a failing column leaves Indexes
        // unchanged.
        this.Indexes.Add(index);
    }

    public SchemaColumnCollection Columns { get; }

    public SchemaIndexCollection Indexes { get; }

    public bool HasPrimaryKey => this.Indexes.HasPrimaryKey;

    public SchemaIndex PrimaryKey
    {
        get
        {
            if (!this.HasPrimaryKey)
            {
                throw new InvalidOperationException("Table has no primary key");
            }
            return this.Indexes[this.Indexes.PrimaryIndexName];
        }
    }

    public void DropPrimaryKey()
    {
        if (!this.HasPrimaryKey)
        {
            throw new InvalidOperationException("Table has no primary key");
        }
        this.Indexes.Remove(this.PrimaryKey);
    }

    public void DropColumn(string columnName)
    {
        this.Columns.Remove(columnName);
    }
}
