using System;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// Column description; DataType may be a Nullable type, and callers compare it after unwrapping
    /// where needed.
    /// </summary>
    public sealed class SchemaColumn : SchemaItem
    {
        #region KonstruktorMethoden

        /// <summary>
        /// Erstellt eine neue Instanz von <see cref="SchemaColumn"/>.
        /// </summary>
        public SchemaColumn(string columnName, System.Type dataType, int length, bool allowNull, SchemaTable parentTable) : base( columnName)
        {
            Guard.ThrowIfNull(columnName, "columnName");
            Guard.ThrowIfNull(parentTable, "parentTable");
            Parent = parentTable;
            DataType = dataType;
            Length = length;
            AllowNull = allowNull;
        }

        #endregion

        #region Eigenschaften und Indexer

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The table that owns this column.</value>
        public SchemaTable Parent { get; }

		public System.Type DataType { get; }

		public int Length{ get; }

		public bool AllowNull { get; }
        #endregion
    }
}
