/*
 * Wraps the items of a parenthesis-aware expression list. A token is either a bare marker (a
 * parenthesis, AND, OR or an arithmetic operator) or a carrier of an Expression that is already
 * built. The four markers that never vary are shared static instances. Arithmetic operators and
 * expression carriers come from factory methods that check their input Token. ExpressionTokenList
 * builds lists of these tokens and keeps replacing groups of them with Vergleich tokens that hold
 * the combined Expression.
 */
using System;
using System.ComponentModel;
using Zalvero.Common.Data.Expressions;

namespace Zalvero.Common.Data.Expressions
{
    public class ExpressionToken
    {
        private ExpressionToken(ExpressionTokenType type, Expression expression)
        {
            Type = type;
            Expression = expression;
        }

        /// <summary>
        /// One instance of each marker serves every list. With a null Expression, these markers
        /// only mark position and operator kind for ExpressionTokenList.
        /// </summary>
        public static readonly ExpressionToken Or = new ExpressionToken(ExpressionTokenType.Or, null);
        public static readonly ExpressionToken And = new ExpressionToken(ExpressionTokenType.And, null);
        public static readonly ExpressionToken KlammerAuf = new ExpressionToken(ExpressionTokenType.KlammerAuf, null);
        public static readonly ExpressionToken KlammerZu = new ExpressionToken(ExpressionTokenType.KlammerZu, null);

        public ExpressionTokenType Type { get; private set; }
        public Expression Expression { get; private set; }

        public override string ToString()
        {
            switch (Type)
            {
                case ExpressionTokenType.KlammerAuf:
                    return "(";
                case ExpressionTokenType.KlammerZu:
                    return ")";
                case ExpressionTokenType.Plus:
                    return "+";
                case ExpressionTokenType.Minus:
                    return "-";
                case ExpressionTokenType.Multiply:
                    return "*";
                case ExpressionTokenType.Divide:
                    return "/";
                case ExpressionTokenType.And:
                    // The shared And instance has a null Expression, so it prints "AND". The same
                    // holds for Or below.
                    return Expression?.ToString() ?? "AND";
                case ExpressionTokenType.Or:
                    return Expression?.ToString() ?? "OR";
                case ExpressionTokenType.Vergleich:
                case ExpressionTokenType.Wert:
                case ExpressionTokenType.Feldname:
                    return Expression?.ToString() ?? "(null)";
                default:
                    // Reached for any enum member that has no case here, so a new
                    // ExpressionTokenType needs its own branch.
                    throw new InvalidEnumArgumentException("Type", (int)Type, typeof(ExpressionTokenType));
            }
        }

        /// <summary>
        /// ExpressionTokenList also uses this to hold any reduced subexpression, not only
        /// comparisons, so the type here means "already an operand".
        /// </summary>
        public static ExpressionToken Vergleich(Expression vergleichExpression)
        {
            return new ExpressionToken(ExpressionTokenType.Vergleich, vergleichExpression);
        }

        public static ExpressionToken MathOperator(Token token)
        {
            Guard.ThrowIfNull(token, nameof(token));
            if (!token.IsMathOperator)
            {
                throw new ArgumentException("Token muss MathOperator sein", nameof(token));
            }

            // Matches the whole Value string. "+" maps to Plus, while any longer value throws
            // below even though IsMathOperator held.
            switch (token.Value)
            {
                case "+":
                    return new ExpressionToken(ExpressionTokenType.Plus, null);
                case "-":
                    return new ExpressionToken(ExpressionTokenType.Minus, null);
                case "*":
                    return new ExpressionToken(ExpressionTokenType.Multiply, null);
                case "/":
                    return new ExpressionToken(ExpressionTokenType.Divide, null);
                default:
                    throw new ArgumentException($"Ungültiger Wert für MathOperator-Token: \"{token.Value}\"", nameof(token));
            }
        }

        public static ExpressionToken Feldname(Token token)
        {
            Guard.ThrowIfNull(token, nameof(token));
            // GetLeaf picks the leaf class from token.Type and throws ArgumentException for a
            // token that is neither Feldname nor Wert.
            return new ExpressionToken(ExpressionTokenType.Feldname, ExpressionTokenList.GetLeaf(token));
        }

        public static ExpressionToken Wert(Token token)
        {
            Guard.ThrowIfNull(token, nameof(token));
            return new ExpressionToken(ExpressionTokenType.Wert, ExpressionTokenList.GetLeaf(token));
        }
    }
}
