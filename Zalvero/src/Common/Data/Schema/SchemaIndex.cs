/*
 * Describes a named index on a table: whether it is the primary key, which table owns it, and its
 * own collection of columns. Columns added through AddColumn always get length 0. Equality ignores
 * the index name and compares the primary flag, the parent table name and the columns.
 */
using System;
using System.ComponentModel;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// With this converter, a property grid can expand the index to show its properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class SchemaIndex : SchemaItem, IEquatable<SchemaIndex>
    {
        #region KonstruktorMethoden

        /// <summary>
        /// Erstellt eine neue Instanz von <see cref="SchemaIndex"/>.
        /// </summary>
        /// <param name="indexName">Name des Index</param>
        /// <param name="parentTable">Ist der Parent vom Index die Tabelle.</param>
        public SchemaIndex(string indexName, bool isPrimary, SchemaTable parentTable) : base(indexName)
        {
            Guard.ThrowIfNull(parentTable, "parentTable");

            IsPrimary = isPrimary;
            Parent = parentTable;
            Columns = new SchemaColumnCollection();
        }

        #endregion

        #region Eigenschaften und Indexer

        public bool IsPrimary { get; }

        public SchemaTable Parent { get; }

        /// <summary>
        /// Duplicate names are rejected. The column is created with length 0, so Length never
        /// differs between columns added this way.
        /// </summary>
        public void AddColumn(string columnName, Type dataType, bool allowNull)
        {
            Guard.ThrowIfNullOrEmpty(columnName, "columnName");
            if (Columns.Contains(columnName))
            {
                throw new ArgumentException("Index " + Name + " auf Tabelle " + Parent.Name + " enthält bereits eine Spalte namens " + columnName, "columnName");
            }
            Columns.Add(new SchemaColumn(columnName, dataType, 0, allowNull, Parent));
        }

        public SchemaColumnCollection Columns { get; }

        #endregion

        /// <summary>
        /// The index names are not compared, so "PK" and "PrimaryKey" on the same table with the
        /// same columns are equal. The table names are compared without regard to case.
        /// </summary>
        public bool Equals(SchemaIndex other)
        {
            if (other == null)
            {
                return false;
            }
            if (IsPrimary != other.IsPrimary)
            {
                return false;
            }
            if (!Parent.Name.Equals(other.Parent.Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return Columns.Equals(other.Columns);
        }
    }
}
