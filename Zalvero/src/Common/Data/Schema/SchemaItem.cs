/*
 * Serves as the base for each named schema element. The name must be non-empty when the item is
 * built and cannot change afterwards. ToString is sealed to return that name, so every subclass
 * prints as its name.
 */
namespace Zalvero.Common.Data.Schema
{
    public abstract class SchemaItem
    {
        #region KonstruktorMethoden

        protected SchemaItem(string name)
        {
            Guard.ThrowIfNullOrEmpty(name,"name");
            Name = name;
        }

        #endregion

        #region Eigenschaften und Indexer

        public string Name { get; }

        public sealed override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
