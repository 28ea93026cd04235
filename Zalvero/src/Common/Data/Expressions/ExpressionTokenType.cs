namespace Zalvero.Common.Data.Expressions;

/// <summary>
/// Token kinds produced when an expression is split up; the comments show the matching text.
/// </summary>
public enum ExpressionTokenType
{
    KlammerAuf = 0, // "("
    KlammerZu = 1, // ")"
    And = 2, // "AND"
    Or = 3, // "OR"
    Vergleich = 4, // "=", "<", ">", "<=", ">="
    Plus = 5, // "+"
    Minus = 6, // "-"
    Multiply = 7, // "*"
    Divide = 8, // "/"
    Wert = 9, // konkreter Wert z.B. 5 oder 'duplo'
    Feldname = 10, // z.B. Verweildauer
}
