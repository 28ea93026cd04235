namespace Zalvero.Common.Data;

/// <summary>
/// Name of a field in an expression; names are equal, hashed and sorted ignoring case.
/// </summary>
public sealed class FieldName : IEquatable<FieldName>, IComparable<FieldName>
{
    private readonly string _name;

    public FieldName(string name)
    {
        _name = name;
    }

    public bool Equals(FieldName other)
    {
        return other != null && StringComparer.OrdinalIgnoreCase.Equals(_name, other._name);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as FieldName);
    }

    public override int GetHashCode()
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(_name);
    }

    public int CompareTo(FieldName other)
    {
        return other == null ? 1 : StringComparer.OrdinalIgnoreCase.Compare(_name, other._name);
    }
}
