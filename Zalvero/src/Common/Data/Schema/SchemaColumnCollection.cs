/*
 * Keeps the columns of a table or an index and compares two such sets. Equality looks at each
 * column's name, DataType and Length, does not depend on order, and ignores AllowNull. Remove
 * finds a column by name regardless of case.
 */
using System;
using System.Linq;
using Zalvero.Grouper.Core;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// <see cref="T:System.Collections.CollectionBase"/> of <see cref="T:SchemaColumn"/> objects.
    /// </summary>
    public sealed class SchemaColumnCollection : SchemaItemCollection<SchemaColumn>, IEquatable<SchemaColumnCollection>
    {
        #region PublicMethoden

        /// <summary>
        /// Once the counts are equal, finding every name of this set in the other means both hold
        /// the same names. The type is compared exactly, with no Nullable unwrapping, so Id as int
        /// and Id as int? are not equal here even though MatchErrors treats them as the same.
        /// </summary>
        public bool Equals(SchemaColumnCollection other)
        {
            if (other == null)
            {
                return false;
            }
            if (Count != other.Count)
            {
                return false;
            }
            foreach (string name in Names)
            {
                if (!other.Contains(name))
                {
                    return false;
                }
                if (this[name].DataType != other[name].DataType)
                {
                    return false;
                }
                if (this[name].Length != other[name].Length)
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            // Gives the names separated by commas with no spaces, such as "Id,Name".
            return string.Join(",", Names);
        }

        #endregion
        /// <summary>
        /// Removes the column with the specified name, compared case-insensitively, if present.
        /// </summary>
        /// <param name="columnName">The name of the column to remove.</param>
        public void Remove(string columnName)
        {
            var item = -1;
            for (var i = 0; i < this.Names.Count; i++)
            {
                if (this.Names[i].Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    item = i;
                    break;
                }
            }
            // -1 means no name matched, and then the collection stays unchanged.
            if (item != -1)
            {
                this.RemoveAt(item);
            }
        }
    
    }
}
