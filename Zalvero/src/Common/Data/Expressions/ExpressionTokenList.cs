/*
 * Turns a flat TokenCollection into one Expression tree in two phases. Load walks the tokens once
 * and keeps parentheses, AND, OR and arithmetic operators as marker tokens. It collapses each
 * comparison, together with its left field and its right operand, into a single Vergleich token
 * and records which source indices it consumed. IntoExpression then removes redundant parentheses,
 * folds innermost groups through IntoExpressionCore, and finally folds the flat remainder by
 * operator rank. A comparison's right operand is built by GetComplexLeafExpression, which fills a
 * fresh list and runs the same IntoExpression on it.
 */
using System;
using System.Collections.Generic;
using Zalvero.Common.Data.Expressions;

namespace Zalvero.Common.Data.Expressions
{
    /// <summary>
    /// The list is changed in place. Each folding step removes tokens and inserts a replacement, so
    /// the original token sequence is gone after IntoExpression.
    /// </summary>
    public class ExpressionTokenList : List<ExpressionToken>
    {
        public ExpressionTokenList()
            : base()
        {
        }

        public ExpressionTokenList(TokenCollection tokens)
            : base()
        {
            Load(tokens);
        }

        /// <summary>
        /// Finds the matching ')' by counting depth. The counter starts at 1 for the '(' at index,
        /// rises on each '(' and falls on each ')'. For "( ( a ) b )" from 0, it goes to 2, then 1,
        /// then 0 at index 5, which is returned. Throws ArgumentException if index holds no '(',
        /// and InvalidExpressionException if the list ends first.
        /// </summary>
        public int IndexOfKlammerZu(int index)
        {
            if (this[index].Type != ExpressionTokenType.KlammerAuf)
            {
                throw new ArgumentException("An der angebenenen Stelle ist keine öffnende Klammer", nameof(index));
            }

            var offeneKlammern = 1;
            for (var i = index + 1; i < Count; i++)
            {
                if (this[i].Type == ExpressionTokenType.KlammerAuf)
                {
                    offeneKlammern++;
                }
                if (this[i].Type == ExpressionTokenType.KlammerZu)
                {
                    offeneKlammern--;
                }
                if (offeneKlammern == 0)
                {
                    return i;
                }
            }

            throw new InvalidExpressionException("')' expected");
        }

        /// <summary>
        /// Decides by the first parenthesis after index: a '(' means another group is nested
        /// inside, and a ')' means this group is innermost. Throws if no parenthesis follows.
        /// </summary>
        public bool IstInnersteKlammer(int index)
        {
            if (this[index].Type != ExpressionTokenType.KlammerAuf)
            {
                throw new ArgumentException("An der angebenenen Stelle ist keine öffnende Klammer", nameof(index));
            }

            for (var i = index + 1; i < Count; i++)
            {
                if (this[i].Type == ExpressionTokenType.KlammerAuf)
                {
                    return false;
                }
                if (this[i].Type == ExpressionTokenType.KlammerZu)
                {
                    return true;
                }
            }

            throw new InvalidExpressionException("')' expected");
        }

        /// <summary>
        /// Removes pairs that enclose nothing or exactly one token and repeats until a full pass
        /// removes nothing. Returns whether any pair was removed. For "( ( x ) )", the first pass
        /// strips the inner pair and the second strips the outer one, leaving "x".
        /// </summary>
        public bool UnnötigeKlammernEntfernen()
        {
            bool gefunden = false;
            bool fertig;
            do
            {
                fertig = true;

                for (var i = 0; i < Count; i++)
                {
                    if (this[i].Type == ExpressionTokenType.KlammerAuf)
                    {
                        var z = IndexOfKlammerZu(i);
                        if (z == i + 1 || z == i + 2)
                        {
                            // () leer oder nur ein Wert/Verknüpfung/Vergleich/Klammer
                            RemoveAt(z);
                            // The ')' at z is removed first because it lies after i. Removing i
                            // first would shift it to z - 1.
                            RemoveAt(i);
                            gefunden = true;
                            fertig = false; // erneut suchen
                            break;
                        }
                    }
                }
            }
            while (!fertig);

            return gefunden;
        }

        /// <summary>
        /// Replaces the first innermost group, parentheses included, with one Vergleich token built
        /// from its contents by IntoExpressionCore. Returns false if the list has no '('. When
        /// called from IntoExpression, UnnötigeKlammernEntfernen has already run, so the group
        /// holds at least two tokens.
        /// </summary>
        public bool InnersteKlammerAuflösen()
        {
            for (var i = 0; i < Count; i++)
            {
                if (this[i].Type == ExpressionTokenType.KlammerAuf && IstInnersteKlammer(i))
                {
                    var klammerZu = IndexOfKlammerZu(i);
                    var r = new ExpressionTokenList();
                    for (var j = i + 1; j < klammerZu; j++)
                    {
                        r.Add(this[j]);
                    }
                    // Removes the '(', the r.Count inner tokens and the ')', so "( a + b )" at i
                    // shrinks to a single slot at i.
                    RemoveRange(i, r.Count + 2);
                    Insert(i, ExpressionToken.Vergleich(r.IntoExpressionCore()));
                    return true;
                }
            }

            return false;
        }

        public bool EnthältKlammern()
        {
            foreach (var t in this)
            {
                if (t.Type == ExpressionTokenType.KlammerAuf)
                {
                    return true;
                }
                if (t.Type == ExpressionTokenType.KlammerZu)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Folds a list without parentheses down to one token. Each pass reduces the first
        /// occurrence of the highest-ranked operator present, in the order AND, OR, * and /, + and
        /// -. For example, "a OR b AND c" becomes "a OR (b AND c)" and "a - b + c" becomes
        /// "(a - b) + c". Throws if no operator can be reduced while more than one token remains.
        /// </summary>
        public Expression IntoExpressionCore()
        {
            // The folds below only look at direct neighbours, so parentheses must already be gone.
            // IntoExpression resolves them first.
            if (EnthältKlammern())
            {
                throw new InvalidOperationException("Darf keine Klammern mehr enthalten");
            }

            // Each successful fold shrinks the list by two, so the loop ends. For "a * b + c * d",
            // the first * folds, then the second *, then the +. With zero tokens the loop is
            // skipped and this[0] throws ArgumentOutOfRangeException.
            while (Count > 1)
            {
                if (ErsteVerknüpfungDurchExpressionErsetzen(ExpressionTokenType.And, ExpressionOperator.And))
                {
                    continue;
                }
                if (ErsteVerknüpfungDurchExpressionErsetzen(ExpressionTokenType.Or, ExpressionOperator.Or))
                {
                    continue;
                }
                if (ErsteVerknüpfungDurchExpressionErsetzen(ExpressionTokenType.Multiply, ExpressionOperator.Multiplication, ExpressionTokenType.Divide, ExpressionOperator.Division))
                {
                    continue;
                }
                if (ErsteVerknüpfungDurchExpressionErsetzen(ExpressionTokenType.Plus, ExpressionOperator.Plus, ExpressionTokenType.Minus, ExpressionOperator.Minus))
                {
                    continue;
                }

                // Reached when tokens remain but no operator sits between two neighbours, for
                // example the adjacent operands "a b" or the dangling "a +".
                throw new InvalidExpressionException(ExceptionMessages.ExpressionCantBeSimplified);
            }

            return this[0].Expression;
        }

        /// <summary>
        /// Replaces the leftmost "left op right" triple with one Vergleich token. The loop skips
        /// the first and last positions so that both neighbours exist. An operator at either end is
        /// therefore never reduced. With a second type, the leftmost of both is reduced.
        /// </summary>
        private bool ErsteVerknüpfungDurchExpressionErsetzen(ExpressionTokenType tokenType, ExpressionOperator expressionOperator)
        {
            return ErsteVerknüpfungDurchExpressionErsetzen(tokenType, expressionOperator, tokenType, expressionOperator);
        }

        private bool ErsteVerknüpfungDurchExpressionErsetzen(ExpressionTokenType tokenType, ExpressionOperator expressionOperator, ExpressionTokenType tokenType2, ExpressionOperator expressionOperator2)
        {
            for (var i = 1; i < Count - 1; i++)
            {
                if (this[i].Type == tokenType || this[i].Type == tokenType2)
                {
                    // The neighbours' Expressions become the children, so a neighbour that is
                    // itself a folded Vergleich token brings its whole subtree. The operator comes
                    // from whichever of the two types matched.
                    var other = ExpressionToken.Vergleich(new Expression { Operator = this[i].Type == tokenType ? expressionOperator : expressionOperator2, Left = this[i - 1].Expression, Right = this[i + 1].Expression });
                    // The triple is replaced in place by one token. This shrinks the list by two,
                    // and the next call rescans from the start.
                    RemoveRange(i - 1, 3);
                    Insert(i - 1, other);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null for an empty list and, for a single token, that token's Expression without
        /// further checks. Otherwise each pass takes one step in a fixed order: remove redundant
        /// pairs, then fold one innermost group, then, once no parenthesis remains, fold the rest.
        /// </summary>
        public Expression IntoExpression()
        {
            while (Count > 1)
            {
                // Runs before InnersteKlammerAuflösen so that the groups handed to
                // IntoExpressionCore are never empty.
                if (UnnötigeKlammernEntfernen())
                {
                    continue;
                }

                if (EnthältKlammern() && InnersteKlammerAuflösen())
                {
                    continue;
                }

                // Reached only when ')' tokens remain with no '('. Any '(' would either be
                // resolved above or make IndexOfKlammerZu throw. The tokens are written to the
                // console before the exception.
                if (EnthältKlammern())
                {
                    Console.WriteLine(ExceptionMessages.ExpressionTooComplex);
                    foreach (var t in this)
                    {
                        Console.WriteLine(t);
                    }
                    throw new InvalidExpressionException(ExceptionMessages.ExpressionTooComplex);
                }

                return IntoExpressionCore();
            }

            return Count == 0 ? null : this[0].Expression;
        }

        /// <summary>
        /// Feldname tokens become a FieldExpressionLeaf with the raw text. Wert tokens are tested
        /// in the order null, boolean, DateTime, double, Int32, string, and the first test that
        /// holds picks the leaf. A token that reports both ValueIsDouble and ValueIsInt32 therefore
        /// yields a double. A Wert token that passes no test keeps its raw Value.
        /// </summary>
        internal static Expression GetLeaf(Token token)
        {
            if (token.Type == TokenType.Feldname)
            {
                return new FieldExpressionLeaf(token.Value);
            }
            else if (token.Type == TokenType.Wert)
            {
                if (token.IsNullValue)
                {
                    return new NullValueExpressionLeaf();
                }
                if (token.ValueIsBoolean)
                {
                    return new ValueExpressionLeaf(token.GetBooleanValue());
                }
                if (token.ValueIsDateTime)
                {
                    return new ValueExpressionLeaf(token.GetDateTimeValue());
                }
                if (token.ValueIsDouble)
                {
                    return new ValueExpressionLeaf(token.GetDoubleValue());
                }
                if (token.ValueIsInt32)
                {
                    return new ValueExpressionLeaf(token.GetInt32Value());
                }
                if (token.ValueIsString)
                {
                    return new ValueExpressionLeaf(token.GetStringValue());
                }

                return new ValueExpressionLeaf(token.Value);
            }
            else
            {
                throw new ArgumentException("Token muss Feldname oder Wert sein", nameof(token));
            }
        }

        public void Load(TokenCollection tokens)
        {
            Clear();

            // Acts as a set of source indices that have already become list entries. The count
            // check at the end relies on every index becoming a key here.
            var tokensInExpression = new Dictionary<int, bool>();
            // Holds the index of the closing parenthesis of each enclosing group, with
            // int.MaxValue at the bottom for the top level. A comparison reads the top of the
            // stack to know where its right operand must stop.
            var maxIndexStack = new Stack<int>();
            maxIndexStack.Push(int.MaxValue);

            // Field and value tokens match no branch here and stay unmarked. A field before a
            // comparison operator is marked later, when that operator consumes it as its left
            // side.
            for (var index = 0; index < tokens.Count; index++)
            {
                if (tokensInExpression.ContainsKey(index))
                {
                    // Bereits behandelt
                    continue;
                }

                if (tokens[index].Type == TokenType.KlammerAuf)
                {
                    Add(ExpressionToken.KlammerAuf);
                    tokensInExpression[index] = true;
                    maxIndexStack.Push(tokens.IndexOfKlammerZu(index));
                }
                else if (tokens[index].Type == TokenType.KlammerZu)
                {
                    Add(ExpressionToken.KlammerZu);
                    tokensInExpression[index] = true;
                    maxIndexStack.Pop();
                }
                else if (tokens[index].Type == TokenType.VerknüpfungOperator)
                {
                    if (tokens[index].IsAndVerknüpfung)
                    {
                        Add(ExpressionToken.And);
                        tokensInExpression[index] = true;
                    }
                    else if (tokens[index].IsOrVerknüpfung)
                    {
                        Add(ExpressionToken.Or);
                        tokensInExpression[index] = true;
                    }
                    else
                    {
                        throw new ArgumentException("Unbekannte Verknüpfung");
                    }
                }
                else if (tokens[index].Type == TokenType.MathOperator)
                {
                    Add(ExpressionToken.MathOperator(tokens[index]));
                    tokensInExpression[index] = true;
                }
                else if (tokens[index].Type == TokenType.VergleichOperator)
                {
                    // Consumes the field before the operator, the operator itself and the
                    // right-operand tokens. Their indices are marked so the loop skips them, which
                    // also keeps parentheses inside the operand off the stack.
                    var ex = GetVergleich(tokens, index, maxIndexStack.Peek());
                    Add(ExpressionToken.Vergleich(ex.Expression));
                    foreach (var i in ex.HandledTokens)
                    {
                        tokensInExpression[i] = true;
                    }
                }
            }

            // Any field or value that no comparison consumed, such as a lone "A" between two AND
            // operators, leaves its index unmarked and fails this check.
            if (tokensInExpression.Keys.Count != tokens.Count)
            {
                throw new InvalidExpressionException("Analyse fehlgeschlagen: Unbehandelte Tokens");
            }
        }

        /// <summary>
        /// Needs a Feldname directly before the operator and a Feldname, Wert or '(' directly after
        /// it. The left side is a single leaf, while the right side may span several tokens.
        /// </summary>
        private static HandledTokensExpression GetVergleich(TokenCollection tokens, int i, int maxIndex)
        {
            if (tokens[i - 1].Type != TokenType.Feldname)
            {
                throw new InvalidExpressionException("Vor einem Vergleichsoperator wird ein Feldname erwartet");
            }

            var right = tokens[i + 1];
            if (right.Type != TokenType.Feldname &&
                right.Type != TokenType.Wert &&
                right.Type != TokenType.KlammerAuf)
            {
                throw new InvalidExpressionException("Nach einem Vergleichsoperator wird ein Feldname, ein Wert oder Klammer auf erwartet");
            }

            var expression = new Expression
            {
                Operator = tokens[i].ExpressionOperator,
                Left = GetLeaf(tokens[i - 1])
            };

            var rightTokens = GetComplexLeaf(tokens, i + 1, maxIndex);
            expression.Right = rightTokens.Expression;

            var tokensHandled = new List<int> { i - 1, i };
            tokensHandled.AddRange(rightTokens.HandledTokens);

            return new HandledTokensExpression(expression, tokensHandled);
        }

        /// <summary>
        /// Takes every token from startIndex up to the next comparison or logical operator, or to
        /// the end, but never past maxIndex. Indexing the example below from 0: for "&gt;" at 2,
        /// the scan stops at OR (5) and maxIndex, the enclosing ')' at 4, clips it, so only "100"
        /// is taken. For "=" at 7, no group is open, so tokens 8 to 14 form "( 11 + 7 + 3 )".
        /// </summary>
        private static HandledTokensExpression GetComplexLeaf(TokenCollection tokens, int startIndex, int maxIndex)
        {
            // z. B. (MitarbeiterNr > 100) OR MitarbeiterNr = (11 + 7 + 3)

            var i = startIndex;

            while (tokens[i].Type != TokenType.VergleichOperator &&
                tokens[i].Type != TokenType.VerknüpfungOperator)
            {
                i++;

                if (i == tokens.Count)
                {
                    // Alle Tokens ab startIndex können zu einem Ausdruck zusammengefasst werden
                    break;
                }
            }

            // Clipping here keeps the enclosing group's ')' and everything after it out of the
            // operand.
            i = Math.Min(i, maxIndex);

            var ret = new List<int>();
            var tokenCollection = new TokenCollection();
            for (var tokenIndex = startIndex; tokenIndex < i; tokenIndex++)
            {
                tokenCollection.Add(tokens[tokenIndex]);
                ret.Add(tokenIndex);
            }
            return new HandledTokensExpression(GetComplexLeafExpression(tokenCollection), ret);
        }

        /// <summary>
        /// Rejects tokens flagged IsVerbindungsOperator or IsVergleichOperator, so the operand
        /// consists only of parentheses, arithmetic operators, fields and values. It is then
        /// reduced by the same IntoExpression. An empty collection throws through Guard.
        /// </summary>
        public static Expression GetComplexLeafExpression(TokenCollection tokens)
        {
            Guard.ThrowIfEmpty(tokens, nameof(tokens), "TokenCollection darf nicht leer sein");

            var exprTokens = new ExpressionTokenList();
            foreach (var token in tokens)
            {
                if (token.IsVerbindungsOperator)
                {
                    throw new ArgumentException("Invalid token type (IsVerbindungsOperator)");
                }

                if (token.IsVergleichOperator)
                {
                    throw new ArgumentException("Invalid token type (IsVergleichOperator)");
                }

                if (token.Type == TokenType.KlammerAuf)
                {
                    exprTokens.Add(ExpressionToken.KlammerAuf);
                }
                else if (token.Type == TokenType.KlammerZu)
                {
                    exprTokens.Add(ExpressionToken.KlammerZu);
                }
                else if (token.IsMathOperator)
                {
                    exprTokens.Add(ExpressionToken.MathOperator(token));
                }
                else if (token.Type == TokenType.Feldname)
                {
                    exprTokens.Add(ExpressionToken.Feldname(token));
                }
                else if (token.Type == TokenType.Wert)
                {
                    exprTokens.Add(ExpressionToken.Wert(token));
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid token type: {0}", token.Type));
                }
            }
            return exprTokens.IntoExpression();
        }
    }
}
