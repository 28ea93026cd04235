namespace Zalvero.Common
{
    /// <summary>
    /// Zeichenketten-Hilfen; null wird wie eine leere Zeichenkette behandelt.
    /// </summary>
    public static class StringHelper
    {
        public static bool StartsWith(string value, char c)
        {
            return !string.IsNullOrEmpty(value) && value[0] == c;
        }

        public static bool EndsWith(string value, char c)
        {
            return !string.IsNullOrEmpty(value) && value[value.Length - 1] == c;
        }

        public static string MaxLengthString(string value, int maximumLength)
        {
            if (value == null || value.Length <= maximumLength)
                return value;
            return value.Substring(0, maximumLength);
        }

        /// <summary>
        /// Entfernt <paramref name="quote"/> am Anfang und am Ende, wenn der Wert davon umschlossen ist.
        /// </summary>
        public static string Unquote(string value, string quote)
        {
            if (value == null || value.Length < 2 * quote.Length || !value.StartsWith(quote, StringComparison.Ordinal) || !value.EndsWith(quote, StringComparison.Ordinal))
                return value;
            return value.Substring(quote.Length, value.Length - 2 * quote.Length);
        }

        /// <summary>
        /// string.Contains mit Vergleichsart, die es in .NET Framework nicht gibt.
        /// </summary>
        public static bool Contains(this string value, string fragment, StringComparison comparisonType)
        {
            return value.IndexOf(fragment, comparisonType) >= 0;
        }
    }
}
