/*
 * Comparison operators with fixed codes 0 to 6, each comment giving its SQL spelling.
 */
namespace Zalvero.Common.Data;

public enum ComparisonOperator
{
    Equals = 0, // =
    GreaterThan = 1, // >
    GreaterEquals = 2, // >=
    LessThan = 3, // <
    LessEquals = 4, // <=
    NotEquals = 5, // <>
    Like = 6, // LIKE
}
