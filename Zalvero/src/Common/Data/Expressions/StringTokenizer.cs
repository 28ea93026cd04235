/*
 * Splits an expression string into token strings, one per ReadNext call, by looking at the current
 * character and reading as far as that kind of token allows. It checks in this order for single
 * symbols, bracketed field names with an optional table part, quoted strings, comparison operators
 * and '#' date literals. Anything else falls back to an unquoted run up to a delimiter. The read
 * position and the last token are the only state, and Current reflects the last successful
 * ReadNext. ReadAllTokens drives a fresh instance to the end and collects the results.
 */
using System;
using System.Collections.Generic;

namespace Zalvero.Common.Data.Expressions
{
    public class StringTokenizer
    {
        private readonly string _s;
        /// <summary>
        /// Index of the next unread character. Every path of ReadNext that returns a token leaves
        /// it just past that token.
        /// </summary>
        private int _position;
        private string _current;

        public StringTokenizer(string s)
        {
            Guard.ThrowIfNull(s, nameof(s));
            _s = s;
        }

        /// <summary>
        /// Has no range check; each use follows an EndOfLine or MoveNextReachedEndOfLine test that
        /// found the position still inside the string.
        /// </summary>
        private char CurrentChar => _s[_position];
        private bool EndOfLine => _position >= _s.Length;

        /// <summary>
        /// Advances one character and reports whether that moved past the end, which is how every
        /// loop here stops.
        /// </summary>
        private bool MoveNextReachedEndOfLine()
        {
            _position++;
            return EndOfLine;
        }

        public bool ReadNext()
        {
            // An empty or fully consumed string returns false. Trailing spaces also return false,
            // from the loop below.
            if (EndOfLine)
            {
                return false;
            }

            // (1) Leerzeichen ignorieren
            while (CurrentChar == ' ')
            {
                if (MoveNextReachedEndOfLine())
                {
                    return false;
                }
            }

            // (2) Sonderzeichen erkennen
            if (CurrentChar == '(')
            {
                _current = "(";
                _position++;
                return true;
            }
            if (CurrentChar == ')')
            {
                _current = ")";
                _position++;
                return true;
            }
            if (CurrentChar == '=')
            {
                _current = "=";
                _position++;
                return true;
            }
            if (CurrentChar == '+')
            {
                _current = "+";
                _position++;
                return true;
            }
            if (CurrentChar == '*')
            {
                _current = "*";
                _position++;
                return true;
            }
            if (CurrentChar == '/')
            {
                _current = "/";
                _position++;
                return true;
            }
            // A minus is always its own token, so "-5" reads as "-" and then "5".
            if (CurrentChar == '-')
            {
                _current = "-";
                _position++;
                return true;
            }

            // (3) Zusammengesetze Feldnamen erkennen
            if (CurrentChar == '[')
            {
                // Reads everything up to the next ']' with no escape, keeping both brackets in the
                // token, so "[Order Date]" keeps its space. Reaching the end first throws
                // UnexpectedEndOfLineException.
                _current = "[";
                if (MoveNextReachedEndOfLine())
                {
                    throw new UnexpectedEndOfLineException();
                }
                while (CurrentChar != ']')
                {
                    _current += CurrentChar;
                    if (MoveNextReachedEndOfLine())
                    {
                        throw new UnexpectedEndOfLineException();
                    }
                }
                _current += "]";

                _position++;
                if (EndOfLine)
                {
                    return true;
                }

                // A dot directly after ']' must be followed by a second bracketed part, which
                // gives a single token such as "[t].[f]". Any other character ends the token
                // before it.
                if (CurrentChar == '.')
                {
                    // Zusammengesetze Feldnamen
                    _current += ".";
                    if (MoveNextReachedEndOfLine())
                    {
                        throw new UnexpectedEndOfLineException();
                    }
                    if (CurrentChar != '[')
                    {
                        throw new InvalidExpressionException("Field names with table qualifier must be enclosed in square brackets");
                    }
                    _current += CurrentChar;
                    if (MoveNextReachedEndOfLine())
                    {
                        throw new UnexpectedEndOfLineException();
                    }
                    while (CurrentChar != ']')
                    {
                        _current += CurrentChar;
                        if (MoveNextReachedEndOfLine())
                        {
                            throw new UnexpectedEndOfLineException();
                        }
                    }
                    _current += "]";

                    _position++;
                }

                return true;
            }

            // (4) Zeichenkette
            if (CurrentChar == '\'')
            {
                // The quotes stay in the token and there is no escape sequence, so "'it''s'"
                // yields "'it'" and then "'s'".
                _current = "'";
                if (MoveNextReachedEndOfLine())
                {
                    throw new UnexpectedEndOfLineException();
                }
                while (CurrentChar != '\'')
                {
                    _current += CurrentChar;
                    if (MoveNextReachedEndOfLine())
                    {
                        throw new UnexpectedEndOfLineException();
                    }
                }

                _current += "'";

                _position++;
                return true;
            }

            // (5) Vergleichsoperatoren
            if (CurrentChar == '<')
            {
                // Looks one character ahead. "<>" and "<=" are single tokens; otherwise "<" stands
                // alone and the next character is left for the following call.
                _current = "<";
                if (MoveNextReachedEndOfLine())
                {
                    return true;
                }
                if (CurrentChar == '>')
                {
                    _current = "<>";
                    _position++;
                    return true;
                }
                if (CurrentChar == '=')
                {
                    _current = "<=";
                    _position++;
                    return true;
                }
                return true;
            }
            else if (CurrentChar == '>')
            {
                // Only ">=" combines, so "><" reads as ">" and then "<".
                _current = ">";
                if (MoveNextReachedEndOfLine())
                {
                    return true;
                }
                if (CurrentChar == '=')
                {
                    _current = ">=";
                    _position++;
                    return true;
                }
                return true;
            }

            // (6) Datum
            // 99/99/9999 99:99:99
            if (CurrentChar == '#')
            {
                // Spaces after the opening '#', between date and time, and before the closing '#'
                // are dropped. A time is joined to the date with exactly one space, so "#
                // 01/02/2020   10:00:00 #" becomes "#01/02/2020 10:00:00#". Every part must appear
                // before the input ends.
                _current = "#";
                if (MoveNextReachedEndOfLine())
                {
                    throw new UnexpectedEndOfLineException();
                }
                IgnoreWhiteSpace();
                ReadDigits(2);
                Expect('/');
                ReadDigits(2);
                Expect('/');
                ReadDigits(4);
                IgnoreWhiteSpace();
                if (CurrentChar == '#')
                {
                    _current += "#";
                    _position++;
                    return true;
                }

                _current += " ";
                ReadDigits(2);
                Expect(':');
                ReadDigits(2);
                Expect(':');
                ReadDigits(2);
                IgnoreWhiteSpace();
                if (CurrentChar == '#')
                {
                    _current += "#";
                    _position++;
                    return true;
                }
                throw new InvalidExpressionException($"Expected \"#\" (found \"{CurrentChar}\")");
            }

            // (7) Feldname/Wert ohne Anführungszeichen
            _current = new string(CurrentChar, 1);
            // The first character was taken whatever it is. From here, characters are added until
            // the end or a delimiter from CurrentCharEndsElement, which stays unread. "Name>5"
            // yields "Name" first, and "1.5" stays whole because '.' is not a delimiter.
            if (MoveNextReachedEndOfLine())
            {
                return true;
            }
            while (!CurrentCharEndsElement)
            {
                _current += CurrentChar;
                if (MoveNextReachedEndOfLine())
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Called inside date literals, where input that ends on spaces means the closing '#' is
        /// missing, so it throws instead of returning.
        /// </summary>
        private void IgnoreWhiteSpace()
        {
            while (CurrentChar == ' ')
            {
                if (MoveNextReachedEndOfLine())
                {
                    throw new UnexpectedEndOfLineException();
                }
            }
        }

        /// <summary>
        /// Appends up to maxCount digits and stops at the first non-digit, which may be the very
        /// first character, so zero digits are accepted. One digit too many throws: with maxCount 2
        /// on "123", the counter reaches 3 after appending '3'. Running out of input throws as
        /// well, since a date still needs its closing '#'.
        /// </summary>
        private void ReadDigits(int maxCount)
        {
            if (maxCount < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxCount), maxCount, "Muss mindestens 1 Zeichen lesen");
            }

            int i = 0;
            do
            {
                if (!char.IsDigit(CurrentChar))
                {
                    return;
                }
                _current += CurrentChar;
                i++;
                if (i > maxCount)
                {
                    throw new InvalidExpressionException();
                }
            }
            while (!MoveNextReachedEndOfLine());

            throw new UnexpectedEndOfLineException();
        }

        /// <summary>
        /// On a match the character is appended and the position advanced. The input ending right
        /// after it throws, because more of the date must follow.
        /// </summary>
        private void Expect(char c)
        {
            if (CurrentChar == c)
            {
                _current += c;
                if (MoveNextReachedEndOfLine())
                {
                    throw new UnexpectedEndOfLineException();
                }

                return;
            }

            throw new InvalidExpressionException($"Expected \"{c}\" (found \"{CurrentChar}\")");
        }

        private bool CurrentCharIsMathOperator
        {
            get
            {
                if (CurrentChar == '+')
                {
                    return true;
                }
                if (CurrentChar == '-')
                {
                    return true;
                }
                if (CurrentChar == '*')
                {
                    return true;
                }
                if (CurrentChar == '/')
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The delimiters that end an unquoted token and begin the next one. Characters such as
        /// '.', '#' and ',' are not among them, so they stay inside the token.
        /// </summary>
        private bool CurrentCharEndsElement
        {
            get
            {
                if (CurrentChar == ' ')
                {
                    return true;
                }
                if (CurrentChar == '\'')
                {
                    return true;
                }
                if (CurrentChar == '[')
                {
                    return true;
                }
                if (CurrentChar == ']')
                {
                    return true;
                }
                if (CurrentChar == '(')
                {
                    return true;
                }
                if (CurrentChar == ')')
                {
                    return true;
                }
                if (CurrentChar == '<')
                {
                    return true;
                }
                if (CurrentChar == '>')
                {
                    return true;
                }
                if (CurrentChar == '=')
                {
                    return true;
                }
                if (CurrentCharIsMathOperator)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Throws until a first token has been read. After ReadNext returns false, it still holds
        /// the last token.
        /// </summary>
        public string Current
        {
            get
            {
                if (_current == null)
                {
                    throw new InvalidOperationException("Call ReadNext first");
                }
                return _current;
            }
        }

        /// <summary>
        /// Fills a list before returning, so the whole string is tokenized at once and any
        /// tokenizer exception surfaces on this call.
        /// </summary>
        public static IEnumerable<string> ReadAllTokens(string s)
        {
            Guard.ThrowIfNull(s, nameof(s));

            var ret = new List<string>();
            var t = new StringTokenizer(s);
            while (t.ReadNext())
            {
                ret.Add(t.Current);
            }
            return ret;
        }
    }
}
