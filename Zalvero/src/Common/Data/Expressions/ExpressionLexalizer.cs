/*
 * Turns a list of raw token strings into a typed TokenCollection and rejects malformed filter
 * input before it is built into an expression tree. ReadTokens wraps the strings and types them.
 * ReadTokensAndCheck then removes empty braces, folds negative numbers and runs six independent
 * checks in turn, each throwing FormatException on the first problem it finds.
 */
using System;
using System.Collections.Generic;

namespace Zalvero.Common.Data.Expressions
{
    public class ExpressionLexalizer
    {
        private readonly List<string> _tokens;

        public ExpressionLexalizer(IEnumerable<string> tokens)
        {
            Guard.ThrowIfNull(tokens, "tokens");
            // Copies the input, so later changes to the caller's sequence do not affect reading.
            _tokens = new List<string>(tokens);
        }

        /// <summary>
        /// Each string becomes a Token, and InferType runs in a separate pass only after all tokens
        /// are in the collection.
        /// </summary>
        public TokenCollection ReadTokens()
        {
            var tokenCollection = new TokenCollection();
            foreach (var value in _tokens)
            {
                var token = new Token();
                token.Value = value;
                tokenCollection.Add(token);
            }

            foreach (var token in tokenCollection)
            {
                token.InferType();
            }

            return tokenCollection;
        }

        public TokenCollection ReadTokensAndCheck()
        {
            // Empty braces are removed and negative numbers folded before checking, so the checks
            // see the cleaned sequence; an empty result skips every check and is returned as is.
            var result = TokenCollection.NegativeNumbers(TokenCollection.RemoveEmptyBraces(ReadTokens()));
            if (result.Count > 0)
            {
                Prüfen_VergleichsOperatorenHabenFeldUndWert(result);
                Prüfen_LikeOperatorHatString(result);
                Prüfen_VerknüpfungZwischenVergleich(result);
                Prüfen_KlammerZuNurNachKlammerAuf(result);
                Prüfen_DatumsangabenSindGültig(result);
                Prüfen_MathematischeOperatorenHintereinander(result);
            }

            return result;
        }

        /// <summary>
        /// The parsed date is discarded; GetDateTimeValue is called only so that any exception it
        /// raises for a date value surfaces during checking.
        /// </summary>
        private static void Prüfen_DatumsangabenSindGültig(TokenCollection result)
        {
            foreach (var item in result)
            {
                if (item.Type == TokenType.Wert && item.ValueIsDateTime)
                {
                    item.GetDateTimeValue();
                }
            }
        }

        /// <summary>
        /// Every comparison operator needs a field before it and a token after it. IS must be
        /// followed by a null value, and any other comparison by a field, a value or an opening
        /// brace. Example: a = 1 passes, = 1 fails because the operator comes first, and 1 = a
        /// fails because a value precedes the operator.
        /// </summary>
        private static void Prüfen_VergleichsOperatorenHabenFeldUndWert(TokenCollection result)
        {
            for (var index = 0; index < result.Count; index++)
            {
                var tok = result[index];
                if (tok.Type != TokenType.VergleichOperator)
                {
                    continue;
                }

                if (index == 0)
                {
                    throw new FormatException(ExceptionMessages.ExpressionOperatorCantBeFirst);
                }

                if (index == result.Count - 1)
                {
                    throw new FormatException(ExceptionMessages.ExpressionOperatorCantBeLast);
                }

                if (result[index - 1].Type != TokenType.Feldname)
                {
                    throw new FormatException(ExceptionMessages.ExpressionOperatorMustBeAfterField);
                }

                if (tok.IsIsVergleichOperator)
                {
                    if (!result[index + 1].IsNullValue)
                    {
                        throw new FormatException(ExceptionMessages
                            .ExpressionOperatorIsMustBeBeforeNull);
                    }

                    continue;
                }

                if (result[index + 1].Type != TokenType.Feldname &&
                    result[index + 1].Type != TokenType.Wert &&
                    result[index + 1].Type != TokenType.KlammerAuf)
                {
                    throw new FormatException(ExceptionMessages
                        .ExpressionOperatorMustBeFollowedByValueFieldOrBrace);
                }
            }
        }

        private static void Prüfen_LikeOperatorHatString(TokenCollection result)
        {
            // The loop stops before the last token, so it checks only LIKE operators that have a
            // token after them.
            for (var i = 0; i < result.Count - 1; i++)
            {
                if (result[i].IsLikeVergleichOperator && !result[i + 1].ValueIsString)
                {
                    throw new FormatException(ExceptionMessages
                        .ExpressionOperatorLikeMustBeFollowedByString);
                }
            }
        }

        /// <summary>
        /// Requires comparison and connective operators to alternate, starting and ending with a
        /// comparison, and skips all other tokens. Example: a=1 AND b=2 runs comparison,
        /// connective, comparison and ends expecting a connective, so it passes. a=1 AND ends
        /// expecting a comparison and throws, as does input with no comparison at all.
        /// </summary>
        private static void Prüfen_VerknüpfungZwischenVergleich(TokenCollection result)
        {
            TokenType tokenType = TokenType.VergleichOperator;
            foreach (var tok in result)
            {
                if (tok.Type != TokenType.VergleichOperator &&
                    tok.Type != TokenType.VerknüpfungOperator)
                {
                    continue;
                }

                if (tok.Type != tokenType)
                {
                    // The message names the operator type that was expected at this point.
                    throw new
                        FormatException(string.Format(
                            ExceptionMessages.UnexpectedTokenType,
                            tokenType));
                }

                if (tokenType == TokenType.VergleichOperator)
                {
                    tokenType = TokenType.VerknüpfungOperator;
                    continue;
                }

                tokenType = TokenType.VergleichOperator;
            }

            if (tokenType != TokenType.VerknüpfungOperator)
            {
                throw new FormatException(
                    "Verknüpfung-Operator muss von Vergleich gefolgt werden");
            }
        }

        /// <summary>
        /// Tracks brace depth: dropping below zero means a closing brace came before its opening
        /// brace, and a positive depth at the end means a brace was never closed. Example: (a=1))
        /// goes 1, 0, -1 and throws at the second closing brace.
        /// </summary>
        private static void Prüfen_KlammerZuNurNachKlammerAuf(TokenCollection result)
        {
            var depth = 0;
            foreach (var item in result)
            {
                if (item.Type == TokenType.KlammerAuf)
                {
                    depth++;
                }

                if (item.Type == TokenType.KlammerZu)
                {
                    depth--;
                }

                if (depth < 0)
                {
                    throw new FormatException(ExceptionMessages
                        .FoundClosingBraceWithoutOpenBrace);
                }
            }

            if (depth > 0)
            {
                throw new FormatException(ExceptionMessages
                    .FoundOpenBraceWithoutClosingBrace);
            }
        }

        /// <summary>
        /// Each arithmetic operator must sit between operands. A second operator may follow only if
        /// it is a minus read as a sign, and such a minus is accepted after an operator. Otherwise
        /// the token before it must be a field, a value or a closing brace. Example: tokens a * - 2
        /// pass, a * / 2 throws CantCombineMathOperators, and a leading * throws as first token.
        /// </summary>
        private static void Prüfen_MathematischeOperatorenHintereinander(TokenCollection result)
        {
            for (var index = 0; index < result.Count; index++)
            {
                var tok = result[index];
                if (tok.Type != TokenType.MathOperator)
                {
                    continue;
                }

                if (index == 0)
                {
                    throw new FormatException(ExceptionMessages.MathOperatorCantBeFirst);
                }

                if (index == result.Count - 1)
                {
                    throw new FormatException(ExceptionMessages.MathOperatorCantBeLast);
                }

                var next = result[index + 1];
                if (next.Type == TokenType.MathOperator && next.Value != "-")
                {
                    throw new FormatException(ExceptionMessages.CantCombineMathOperators);
                }

                var previous = result[index - 1];
                if (tok.Type == TokenType.MathOperator && tok.Value == "-" &&
                    previous.Type == TokenType.MathOperator)
                {
                    continue;
                }

                if (previous.Type == TokenType.Feldname || previous.Type == TokenType.Wert ||
                    previous.Type == TokenType.KlammerZu)
                {
                    continue;
                }

                throw new FormatException(
                    ExceptionMessages.MathOperatorMustBeAfterValueFieldOrBrace);
            }
        }
    }
}
