/*
 * Builds a schema description from ADO.NET DataTables, taken either from a DataSet or from a name
 * plus a list of tables. Each table is registered as a plain table. Its columns follow with
 * DataType, MaxLength and AllowDBNull, and then its primary key is added as an index.
 */
using System.Collections.Generic;
using System.Data;

namespace Zalvero.Common.Data.Schema
{
    public sealed class DataSetSchema : DatabaseSchema
    {
        #region KonstruktorMethoden

        public DataSetSchema(DataSet dataSet) : base(dataSet.DataSetName)
        {
            Guard.ThrowIfNull(dataSet,"dataSet");
            foreach (DataTable table in dataSet.Tables)
            {
                LoadTable(table);
            }
        }

        public DataSetSchema(string dataSetName, IEnumerable<DataTable> tableList) : base(dataSetName)
        {
            Guard.ThrowIfNull(tableList,"tableList");

            foreach (DataTable table in tableList)
            {
                LoadTable(table);
            }
        }

        #endregion

        #region PrivateMethoden

        /// <summary>
        /// The order matters: the table must exist before AddColumn looks it up by name, and the
        /// key is added last.
        /// </summary>
        private void LoadTable(DataTable table)
        {
            AddTable(table.TableName, TableType.Table);
            foreach (DataColumn column in table.Columns)
            {
                AddColumn(table.TableName, column.ColumnName, column.DataType, column.MaxLength, column.AllowDBNull);
            }
            LoadPrimaryKey(table);
        }

        #endregion

        #region PrimaryKey

        /// <summary>
        /// Registers the key under the fixed name "PrimaryKey"; a table without key columns gets no
        /// primary index.
        /// </summary>
        private void LoadPrimaryKey(DataTable table)
        {

            if (table.PrimaryKey.Length == 0)
            {
                return;
            }

            // The names are collected in the order of DataTable.PrimaryKey and are passed to
            // AddIndex with isPrimary set to true.
            var columnNames = new List<string>();
            foreach (DataColumn column in table.PrimaryKey)
            {
                columnNames.Add(column.ColumnName);
            }
            AddIndex(table.TableName, "PrimaryKey", true, columnNames);
        }

        #endregion
    }
}
