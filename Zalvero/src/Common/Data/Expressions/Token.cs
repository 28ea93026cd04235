/*
 * Holds one piece of an expression and classifies it. InferType sorts the raw text into brackets,
 * operators, field names or literal values, and the typed getters then turn value tokens into
 * Boolean, Int32, Double, string or DateTime. ExpressionOperator maps comparison and link tokens
 * to operators, but only after Type says the token is one of them. Type must therefore be set, by
 * the constructor or by InferType, before that property is read. Keyword checks ignore case and
 * accept English or German words.
 */
using System;
using System.Globalization;
using Zalvero.Formate.Paragraph21;
using System.Text.RegularExpressions;
using Zalvero.Common.Data.Expressions;

namespace Zalvero.Common.Data.Expressions
{
	public class Token
	{
		#region Constructors and Destructors

		public Token()
		{
			this.Type = TokenType.Unknown;
		}

		public Token(TokenType type, string value)
		{
			this.Type = type;
			this.Value = value;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Fallback type for text InferType cannot classify; because it is static, changing it
		/// affects every token inferred afterwards.
		/// </summary>
		public static TokenType InferTypeDefault { get; set; } = TokenType.Feldname;

		public TokenType Type { get; set; }

		public string Value { get; set; }

		/// <summary>
		/// Matches NULL in any casing; a null Value gives false here, since the comparison runs on
		/// the literal.
		/// </summary>
		public bool IsNullValue => "NULL".Equals(this.Value, StringComparison.OrdinalIgnoreCase);

		#endregion

		#region Operators

		public bool IsLikeVergleichOperator => Value.Equals("LIKE", StringComparison.OrdinalIgnoreCase);

		public bool IsIsVergleichOperator => Value.Equals("IS", StringComparison.OrdinalIgnoreCase);

		public bool IsVergleichOperator => IsLikeVergleichOperator || IsIsVergleichOperator || this.Value == "=" || this.Value == "<" || this.Value == "<=" || this.Value == ">" || this.Value == ">=" || this.Value == "<>";

		public bool IsMathOperator => this.Value == "+" || this.Value == "-" || this.Value == "*" || this.Value == "/";

		public bool IsMinus => this.Value == "-";

		public override string ToString()
		{
			return this.Value;
		}

		#endregion

		#region Verbindungen

		public bool IsVerbindungsOperator => this.IsAndVerknüpfung || this.IsOrVerknüpfung;

		public bool IsAndVerknüpfung => Value.Equals("AND", StringComparison.OrdinalIgnoreCase) || Value.Equals("UND", StringComparison.OrdinalIgnoreCase);

		public bool IsOrVerknüpfung => Value.Equals("OR", StringComparison.OrdinalIgnoreCase) || Value.Equals("ODER", StringComparison.OrdinalIgnoreCase);

		#endregion

		#region Numbers

		public bool ValueIsNumeric => this.ValueIsInt32 || this.ValueIsDouble;

		public bool ValueIsInt32
		{
			get
			{
				// Text with a dot, such as "5.0", is never Int32 and is left to ValueIsDouble.
				if (Value.Contains("."))
				{
					return false;
				}

				return Int32.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
			}
		}

		public int GetInt32Value()
		{
			return Int32.Parse(Value, CultureInfo.InvariantCulture);
		}

		public bool ValueIsDouble
		{
			get
			{
				// NumberStyles.Float with the invariant culture accepts a dot and an exponent, so
				// "2.5" and "1e3" count, while "2,5" does not.
				return Double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
			}
		}

		public double GetDoubleValue()
		{
			return Double.Parse(Value, CultureInfo.InvariantCulture);
		}

		#endregion

		#region Boolean

		public bool ValueIsBoolean => Value.Equals("true", StringComparison.OrdinalIgnoreCase) || Value.Equals("false", StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Throws unless ValueIsBoolean holds; "true" in any casing gives true and "false" gives
		/// false.
		/// </summary>
		public bool GetBooleanValue()
		{
			if (!this.ValueIsBoolean)
			{
				throw new InvalidOperationException();
			}

			return Value.Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region String

		private const char SingleQuote = '\'';

		public bool ValueIsString => StringHelper.StartsWith(Value, SingleQuote);

		/// <summary>
		/// Requires a leading quote, then strips at most one quote from each end: "'abc'" and
		/// "'abc" both give "abc", and quotes inside stay as they are.
		/// </summary>
		public string GetStringValue()
		{
			if (!this.ValueIsString)
			{
				throw new InvalidOperationException();
			}

			string result = Value;
			if (result.StartsWith("'"))
			{
				result = result.Substring(1);
			}

			if (result.EndsWith("'"))
			{
				result = result.Substring(0, result.Length - 1);
			}

			return result;
		}

		#endregion

		#region DateTime

		/// <summary>
		/// Both patterns put the month first, so "12/31/2020 13:05:00" reads as year 2020, month
		/// 12, day 31; every part but the four-digit year has one or two digits.
		/// </summary>
		private static readonly Regex dateTimeRegex = new Regex("^(?<monat>\\d{1,2})/(?<tag>\\d{1,2})/(?<jahr>\\d{4})\\s(?<stunde>\\d{1,2}):(?<minute>\\d{1,2}):(?<sekunde>\\d{1,2})$");
		private static readonly Regex dateRegex = new Regex("^(?<monat>\\d{1,2})/(?<tag>\\d{1,2})/(?<jahr>\\d{4})$");

		public bool ValueIsDateTime => StringHelper.StartsWith(Value, '#') && StringHelper.EndsWith(Value, '#');

		public DateTime GetDateTimeValue()
		{
			// Removes every # sign, not only the outer ones. A space then selects the
			// date-and-time pattern, and its absence the date-only pattern. For "#1/5/2021#" the
			// parts 2021, 1 and 5 go in as year, month and day, with the time at midnight. Text
			// that matches neither pattern reaches the FormatException.
			string value = Value.Replace("#", String.Empty);
			if (value.Contains(" "))
			{
				// Zeitangabe
				if (dateTimeRegex.IsMatch(value))
				{
					// Identifiziere die einzelnen Daten-Teile
					Match match = dateTimeRegex.Match(value);
					if (match != null)
					{
						string year = match.Groups["jahr"].Value;
						string month = match.Groups["monat"].Value;
						string day = match.Groups["tag"].Value;
						string hour = match.Groups["stunde"].Value;
						string minute = match.Groups["minute"].Value;
						string second = match.Groups["sekunde"].Value;

						return new DateTime
							(
								Paragraph21Helper.ConvertToInt(year),
								Paragraph21Helper.ConvertToInt(month),
								Paragraph21Helper.ConvertToInt(day),
								Paragraph21Helper.ConvertToInt(hour),
								Paragraph21Helper.ConvertToInt(minute),
								Paragraph21Helper.ConvertToInt(second)
							);
					}
				}
			}
			else
			{
				//Datumsangabe
				if (dateRegex.IsMatch(value))
				{
					// Identifiziere die einzelnen Daten-Teile
					Match match = dateRegex.Match(value);
					if (match != null)
					{
						string year = match.Groups["jahr"].Value;
						string month = match.Groups["monat"].Value;
						string day = match.Groups["tag"].Value;

						return new DateTime
							(
								Paragraph21Helper.ConvertToInt(year),
								Paragraph21Helper.ConvertToInt(month),
								Paragraph21Helper.ConvertToInt(day)
							);
					}
				}
			}

			throw new FormatException("Invalid DateTime: \"" + Value + "\"");
		}

		#endregion

		#region Value

		/// <summary>
		/// Checks run in a fixed order: Boolean first, then Int32 before Double, so "5" is Int32
		/// and "5.5" is Double, then a quoted string, then a #-delimited date. NULL and field names
		/// match none of these and throw.
		/// </summary>
		public Type GetValueType()
		{
			if (this.ValueIsBoolean)
			{
				return typeof(Boolean);
			}
			else if (this.ValueIsInt32)
			{
				return typeof(Int32);
			}
			else if (this.ValueIsDouble)
			{
				return typeof(Double);
			}
			else if (this.ValueIsString)
			{
				return typeof(String);
			}
			else if (this.ValueIsDateTime)
			{
				return typeof(DateTime);
			}
			else
			{
				throw new InvalidOperationException("Not a value token, or unknown type");
			}
		}

		#endregion

		#region ExpressionOperator

		public ExpressionOperator ExpressionOperator
		{
			get
			{
				// Only OR/ODER and AND/UND map among the links. Input is upper-cased first, so "like" also
				// works.
				if (Type != TokenType.VergleichOperator && Type != TokenType.VerknüpfungOperator)
				{
					// The check uses Type, not Value, so a token whose Type is still Unknown
					// throws here even if its text is "=".
					throw new InvalidOperationException("Muss Verknüpfung oder Vergleich sein");
				}

				switch (Value.ToUpperInvariant())
				{
					case "OR":
					case "ODER":
						return ExpressionOperator.Or;
					case "AND":
					case "UND":
						return ExpressionOperator.And;

					case "LIKE":
						return Common.Data.Expressions.ExpressionOperator.Like;

					case "IS":
						return Common.Data.Expressions.ExpressionOperator.Is;

					case "=":
						return ExpressionOperator.Equal;
					case "<":
						return ExpressionOperator.LessThan;
					case ">":
						return ExpressionOperator.GreaterThan;

					case "<=":
						return ExpressionOperator.LessOrEqual;
					case ">=":
						return ExpressionOperator.GreaterOrEqual;

					case "<>":
						return ExpressionOperator.NotEqual;

					// Reached when Type says comparison or link but the text is outside the mapped
					// set, for example "!=".
					default:
						throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid value: {0}", this.Value));
				}
			}
		}

		#endregion

		#region TokenType

		/// <summary>
		/// Stops at the first rule that matches, so the order decides the result. NULL becomes a
		/// value before any other rule can claim it. Operators are tested before literals, so "-"
		/// is MathOperator while "-5" is a numeric value. A leading "[" marks a field name ahead of
		/// the literal checks. A bare word falls through to InferTypeDefault.
		/// </summary>
		public void InferType()
		{
			if (this.Value == "(")
			{
				this.Type = TokenType.KlammerAuf;
				return;
			}

			if (this.Value == ")")
			{
				this.Type = TokenType.KlammerZu;
				return;
			}

			if (IsNullValue)
			{
				this.Type = TokenType.Wert;
				return;
			}

			if (IsVergleichOperator)
			{
				this.Type = TokenType.VergleichOperator;
				return;
			}

			if (IsVerbindungsOperator)
			{
				this.Type = TokenType.VerknüpfungOperator;
				return;
			}

			if (IsMathOperator)
			{
				this.Type = TokenType.MathOperator;
				return;
			}

			if (StringHelper.StartsWith(Value, '['))
			{
				Type = TokenType.Feldname;
				return;
			}

			if (ValueIsBoolean)
			{
				this.Type = TokenType.Wert;
				return;
			}

			if (ValueIsNumeric)
			{
				this.Type = TokenType.Wert;
				return;
			}

			if (ValueIsString)
			{
				this.Type = TokenType.Wert;
				return;
			}

			if (ValueIsDateTime)
			{
				this.Type = TokenType.Wert;
				return;
			}

			this.Type = InferTypeDefault;
		}

		#endregion
	}
}
