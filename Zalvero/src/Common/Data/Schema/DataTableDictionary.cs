/*
 * Maps table names to DataTables and is marked serializable. Add(table) uses the table's TableName
 * as the key, so a second table with the same name makes the dictionary throw ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace Zalvero.Common.Data.Schema
{
    [Serializable]
    public sealed class DataTableDictionary : Dictionary<string, DataTable>
    {
        public DataTableDictionary()
        {
        }

        /// <summary>
        /// The dictionary's serialization constructor is needed when an instance is deserialized.
        /// </summary>
        DataTableDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public void Add(DataTable table)
        {
            Guard.ThrowIfNull(table, "table");
            Add(table.TableName, table);
        }
    }
}
