/*
 * Holds the tokens of a filter expression as a list and gives the steps that read and rewrite that
 * list. Parse builds a collection by passing the text through StringTokenizer and then
 * ExpressionLexalizer. The instance methods query the list or change it in place.
 * RemoveEmptyBraces and NegativeNumbers copy the input into a new list and leave the caller's
 * collection as it is. Each rewriting loop changes one spot, restarts the scan from the start
 * because indexes have shifted, and stops after a full pass that changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Common.Data.Expressions
{
    public class TokenCollection : List<Token>
    {
        public TokenCollection()
        {
        }

        public TokenCollection(IEnumerable<Token> collection) : base(collection)
        {
        }

        public TokenCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Returns true as soon as any token is a comparison operator, so an empty collection gives
        /// false.
        /// </summary>
        public bool EnthältVergleichOperator()
        {
            return this.Any(item => item.IsVergleichOperator);
        }

        public string ConvertToString()
        {
            // Joins the token values with one space each, so the tokens "a", "=", "5" give "a =
            // 5", and an empty collection gives an empty string.
            return string.Join(" ", this.Select(token => token.Value));
        }

        /// <summary>
        /// Returns the index of the ')' that matches the '(' at index. The counter starts at 1 for
        /// that bracket, goes up at each '(' and down at each ')', and the first position where it
        /// reaches 0 is the match. For "( a ( b ) )" and index 0 the counter runs 1, 2, 2, 1, 0, so
        /// the result is 5. If the end comes first, InvalidExpressionException is thrown.
        /// </summary>
        public int IndexOfKlammerZu(int index)
        {
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "Index liegt außerhalb des Collection");
            }

            if (this[index].Type != TokenType.KlammerAuf)
            {
                throw new ArgumentException("An der angebenenen Stelle ist keine öffnende Klammer", "index");
            }

            int klammerCounter = 1;
            for (int i = index + 1; i < Count; i++)
            {
                if (this[i].Type == TokenType.KlammerAuf)
                {
                    klammerCounter++;
                }

                if (this[i].Type == TokenType.KlammerZu)
                {
                    klammerCounter--;
                }

                if (klammerCounter == 0)
                {
                    return i;
                }
            }

            throw new InvalidExpressionException("')' expected");
        }

        /// <summary>
        /// Puts a field-name token with the given name in front of each comparison operator that
        /// has no field name directly before it. For "= 5" and the name "x" the result is "x = 5".
        /// The loop ends because the operator that just got a field name in front is skipped on the
        /// next pass.
        /// </summary>
        public void FeldnamenVorOperatorEinfügen(string feldName)
        {
            var feldNameToken = new Token
                                    {
                                        Type = TokenType.Feldname,
                                        Value = feldName
                                    };
            bool done;
            do
            {
                done = true;
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].IsVergleichOperator)
                    {
                        // Suche ob vor dem Vergleichsoperator schon ein Feldname 
                        // kommt sonst füge direkt davor ein Feldname mit der angegebenen Bezeichnung ein
                        if (i == 0 || this[i - 1].Type != TokenType.Feldname)
                        {
                            Insert(i, feldNameToken);
                            done = false;
                            // Insert has shifted every later index by one, so the scan restarts
                            // from the start.
                            break;
                        }
                    }
                }
            } while (!done);
        }

        public static TokenCollection Parse(string s)
        {
            var tokens = StringTokenizer.ReadAllTokens(s);
            var lexer = new ExpressionLexalizer(tokens);
            return lexer.ReadTokens();
        }

        /// <summary>
        /// Drops each "(" that is directly followed by ")". Repeating the pass also clears nested
        /// pairs: "( ( ) )" becomes "( )" and then becomes empty.
        /// </summary>
        public static TokenCollection RemoveEmptyBraces(TokenCollection tokens)
        {
            Guard.ThrowIfNull(tokens, "tokens");
            var theList = new List<Token>(tokens);
            bool done;
            do
            {
                done = true;
                for (int i = 0; i < theList.Count - 1; i++)
                {
                    if (theList[i].Type == TokenType.KlammerAuf
                        && theList[i + 1].Type == TokenType.KlammerZu)
                    {
                        // Removing i + 1 first keeps index i pointing at the "(" for the second
                        // RemoveAt.
                        theList.RemoveAt(i + 1);
                        theList.RemoveAt(i);
                        done = false;
                        break;
                    }
                }
            } while (!done);

            return new TokenCollection(theList);
        }

        /// <summary>
        /// Merges a minus operator with the value after it into one negative value, e.g. "- 5"
        /// becomes "-5", unless a field name, a value or ')' comes before the minus. Before a field
        /// the sign is kept as "(-1 * b)".
        /// </summary>
        public static TokenCollection NegativeNumbers(TokenCollection tokens)
        {
            Guard.ThrowIfNull(tokens, "tokens");
            var theList = new List<Token>(tokens);
            bool done;
            do
            {
                done = true;
                for (int i = 0; i < theList.Count - 1; i++)
                {
                    if (theList[i].Type == TokenType.MathOperator
                        && theList[i].IsMinus
                        && (theList[i + 1].Type == TokenType.Wert || theList[i + 1].Type == TokenType.Feldname))
                    {
                        // A minus after a field name, a value or ')' is a subtraction and kept
                        // apart; a minus at the very start always merges.
                        if (i <= 0 || (theList[i - 1].Type != TokenType.Feldname && theList[i - 1].Type != TokenType.Wert && theList[i - 1].Type != TokenType.KlammerZu))
                        {
                            // Each merge removes one minus operator and adds none, because "-1" is
                            // a value and "*" is not a minus, so the loop ends. For example "= -
                            // 5" becomes "= -5", while "a - 5" stays as it is.
                            var num = theList[i + 1];
                            theList.RemoveAt(i + 1);
                            theList.RemoveAt(i);
                            if (num.Type == TokenType.Feldname)
                            {
                                // A field cannot take the sign into its text, so "- b" is replaced
                                // by the five tokens "( -1 * b )".
                                theList.InsertRange(i, new[] { new Token(TokenType.KlammerAuf, "("), new Token(TokenType.Wert, "-1"), new Token(TokenType.MathOperator, "*"), num, new Token(TokenType.KlammerZu, ")") });
                            }
                            else
                            {
                                theList.Insert(i, new Token(TokenType.Wert, "-" + num.Value));
                            }
                            done = false;
                            break;
                        }
                    }
                }
            } while (!done);

            return new TokenCollection(theList);
        }
    }
}
