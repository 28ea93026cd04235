/*
 * Collection of named schema items with lookup by name ignoring case, a name test and a list of
 * all names. Each lookup scans the items in order.
 */
namespace Zalvero.Common.Data.Schema;

public abstract class SchemaItemCollection<T> : Collection<T> where T : SchemaItem
{
    protected SchemaItemCollection()
    { }

    public T this[string itemName]
    {
        get
        {
            foreach (T item in this)
            {
                if (item.Name.Equals(itemName, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            // A missing name throws here, so call Contains first when absence is expected. With
            // duplicate names, the first match wins.
            throw new ArgumentOutOfRangeException(nameof(itemName), $"Item nicht in dieser Collection vorhanden: {itemName}");
        }
    }

    public bool Contains(string itemName)
    {
        foreach (T item in this)
        {
            if (item.Name.Equals(itemName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    public ReadOnlyCollection<string> Names
    {
        get
        {
            var result = new List<string>();
            foreach (T item in this)
            {
                result.Add(item.Name);
            }
            return result.AsReadOnly();
        }
    }
}
