using System.ComponentModel;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// <see cref="T:System.Collections.CollectionBase"/> of <see cref="T:SchemaIndex"/> objects.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class SchemaIndexCollection : SchemaItemCollection<SchemaIndex>
    {
        #region Eigenschaften und Indexer

        /// <summary>
        /// Gets a <code>Boolean</code> value indicating whether the table has a primary key.
        /// </summary>
        /// <value>
        /// 	<code>true</code> if the table has a primary key; otherwise, <code>false</code>.
        /// </value>
        public bool HasPrimaryKey
        {
            get
            {
                foreach (SchemaIndex index in this)
                {
                    if (index.IsPrimary)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gives the name of the first primary index, or null if there is none.
        /// </summary>
        public string PrimaryIndexName
        {
            get
            {
                foreach (var index in this)
                {
                    if (index.IsPrimary)
                    {
                        return index.Name;
                    }
                }
                return null;
            }
        }

        #endregion
    }
}
