/*
 * Logical, comparison and arithmetic operators of an expression, with codes 0 to 13. Its values
 * differ from ComparisonOperator, so the two enums must not be cast into each other.
 */
namespace Zalvero.Common.Data.Expressions;

public enum ExpressionOperator
{
    And = 0,
    Or = 1,
    Like = 2,
    Is = 3,
    Equal = 4, // =
    LessThan = 5, // <
    GreaterThan = 6, // >
    LessOrEqual = 7, // <=
    GreaterOrEqual = 8, // >=
    NotEqual = 9, // <>
    Plus = 10,
    Minus = 11,
    Division = 12,
    Multiplication = 13,
}
