using System.Linq;

namespace Zalvero.Common.Data;

/// <summary>
/// Conditions of a WHERE clause, each given as SQL text and joined with AND.
/// </summary>
public class SqlConditionBuilder
{
    private readonly List<string> _conditions = new List<string>();

    public bool IsEmpty => _conditions.Count == 0;

    public void Add(string condition)
    {
        _conditions.Add(condition);
    }

    /// <summary>
    /// Each condition is bracketed, so one holding OR keeps its meaning.
    /// </summary>
    public override string ToString()
    {
        return string.Join(" AND ", _conditions.Select(condition => "(" + condition + ")"));
    }
}
