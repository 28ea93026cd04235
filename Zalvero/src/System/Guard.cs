using System.Collections.Generic;
using System.Linq;

namespace System
{
    /// <summary>
    /// Klasse, die bestehende "Guard"-Funktion für .NET Framework bereitstellt,
    /// abgekupfert aus .NET 6.0.401
    /// https://github.com/dotnet/runtime/blob/c331de6024ff0b3c2488f8e903cf307b3c6d4382/src/libraries/System.Private.CoreLib/src/System/ArgumentException.cs
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Wirft eine Exception wenn angegebenes Argument null ist
        /// </summary>
        public static void ThrowIfNull(this object value, string argumentName = null)
        {
            if (value == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebenes Argument null ist
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        [Obsolete("Keine message angeben, neue Hilfsmethode in .NET 6 unterstützt dies nicht")]
        public static void ThrowIfNull(object value, string argumentName, string message)
        {
            if (value == null)
            {
                // A given message replaces the default text; the parameter name is still appended
                // by ArgumentException.
                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn einfacher String angegeben ist
        /// </summary>
        public static void ThrowIfNullOrEmpty(string value, string argumentName)
        {
            if (string.IsNullOrEmpty(value))
            {
                // An empty string also raises ArgumentNullException, which derives from
                // ArgumentException, so a catch for either type still catches it.
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn einfacher String angegeben ist
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        public static void ThrowIfNullOrEmpty(string value, string argumentName, string message)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn einfacher String angegeben ist
        /// </summary>
        public static void ThrowIfNullOrWhiteSpace(string value, string argumentName)
        {
            // Whitespace-only input such as "  " or "\t" counts as missing here, unlike
            // ThrowIfNullOrEmpty.
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn einfacher String angegeben ist
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        public static void ThrowIfNullOrWhiteSpace(string value, string argumentName, string message)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn Dictionary null ist oder bei Dictionaryleer ist
        /// </summary>
        public static void ThrowIfEmpty<TKey, TValue>(IDictionary<TKey, TValue> dictionary, string argumentName)
        {
            // The null check must come before Count, which would otherwise throw
            // NullReferenceException on a null dictionary.
            if (dictionary == null)
            {
                // Null and empty throw different types: ArgumentNullException for null,
                // ArgumentException for zero entries.
                throw new ArgumentNullException(argumentName, $"Dictionary ist null");
            }
            if (dictionary.Count == 0)
            {
                throw new ArgumentException($"Dictionary ist leer", argumentName);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn Dictionary null ist oder bei Dictionaryleer ist
        /// </summary>
        public static void ThrowIfEmpty<TKey, TValue>(IDictionary<TKey, TValue> dictionary, string argumentName, string message)
        {
            if (dictionary == null)
            {
                // The same message is used for both the null and the empty case.
                throw new ArgumentNullException(argumentName, message);
            }
            if (dictionary.Count == 0)
            {
                throw new ArgumentException(message, argumentName);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn bei angegebener Liste Any() == false
        /// </summary>
        public static void ThrowIfEmpty<T>(IEnumerable<T> collection, string argumentName, string message)
        {
            //Linq-übliche Lösung für GetCount()==0, wenn statt IList<T> nur nur IEnumerable<T> vorliegt
            if (System.Linq.Enumerable.Any(collection) == true)
            {
                return;
            }

            // A null collection is rejected inside Enumerable.Any, which throws
            // ArgumentNullException with parameter name "source" rather than argumentName.
            throw new ArgumentException(message, argumentName);
        }

        /// <summary>
        /// Abkürzung Exception wenn Array leer oder null ist
        /// </summary>
        public static void ThrowIfEmpty<T>(T[] array, string argumentName)
        {
            if (array == null)
            {
                throw new ArgumentNullException(argumentName, "Array ist null");
            }
            if (array.Length == 0)
            {
                throw new ArgumentException("Array ist leer", argumentName);
            }
        }

        /// <summary>
        /// Abkürzung Exception wenn Array leer oder null ist
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        public static void ThrowIfEmpty<T>(T[] array, string argumentName, string message)
        {
            if (array == null)
            {
                // The null case always uses the fixed text; message is used only for the empty
                // array.
                throw new ArgumentNullException(argumentName, "Array ist null");
            }
            if (array.Length == 0)
            {
                throw new ArgumentException(message, argumentName);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebener Wert &lt; 0
        /// </summary>
        public static void ThrowIfNegative(int number, string argumentName)
        {
            if (number < 0)
            {
                // Zero passes; only values below 0 throw, and no actual value is recorded.
                throw new ArgumentOutOfRangeException(argumentName);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebener Wert &lt; 0
        /// </summary>
        public static void ThrowIfNegative(double number, string argumentName)
        {
            // NaN and -0.0 both compare false against 0, so neither is rejected.
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebener Wert &lt; 0
        /// </summary>
        public static void ThrowIfNegative(decimal number, string argumentName)
        {
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebener Wert &lt; 0
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        public static void ThrowIfNegative(int number, string argumentName, string message)
        {
            if (number < 0)
            {
                // This constructor stores number as ActualValue, which appears in Message after
                // the given text, e.g. -3 for number = -3.
                throw new ArgumentOutOfRangeException(argumentName, number, message);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebener Wert &lt; 0
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        public static void ThrowIfNegative(double number, string argumentName, string message)
        {
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, number, message);
            }
        }

        /// <summary>
        /// Wirft eine Exception wenn angegebener Wert &lt; 0
        /// Warnung message sollte geleert sein, da sie ansonsten die automatische Argumention in der message aushebelt
        /// </summary>
        public static void ThrowIfNegative(decimal number, string argumentName, string message)
        {
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, number, message);
            }
        }
    }
}
