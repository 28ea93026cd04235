using System;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// Root of the schema; table names in it are unique.
    /// </summary>
    public sealed class SchemaDatabase : SchemaItem
    {
        #region KonstruktorMethoden

        public SchemaDatabase(string databaseName) : base(databaseName)
        {
            Tables = new SchemaTableCollection();
        }

        #endregion

        #region Eigenschaften und Indexer

        public SchemaTableCollection Tables { get; }

        #endregion

        #region PublicMethoden

        /// <summary>
        /// Adds a table to the schema.
        /// </summary>
        /// <param name="tableName">The name of the new table must be unique and not empty.</param>
        public void AddTable(string tableName, TableType type)
        {
            Guard.ThrowIfNullOrEmpty(tableName,"tableName");
            // A duplicate table name throws instead of replacing the existing table.
            if (Tables.Contains(tableName))
            {
                throw new System.ArgumentException($"Datenbank enthält bereits eine Tabelle namens {tableName}", "tableName");
            }

            Tables.Add(new SchemaTable(tableName, type, this));
        }

        #endregion
    }
}
