using System.Collections;
using System.Collections.Generic;

namespace Facet.Combinatorics
{
    /// <summary>
    /// The explicit values 0 and 1 can be stored or compared directly, so they must not change.
    /// </summary>
    public enum GenerateOption
    {
        WithoutRepetition = 0,
        WithRepetition = 1
    }

    /// <summary>
    /// Basis Interface fuer Aufzählungen
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IMetaCollection<T> : IEnumerable<IList<T>>
    {
        /// <summary>
        /// Gibt die Anzahl der Aufzählungen an
        /// <para>Wird bei großen Zahlen durch Long.MaxValue begrenzt</para>
        /// </summary>
        long Count { get; }

        /// <summary>
        /// Die gefordete Aufzählung
        /// </summary>
        GenerateOption Type { get; }

        /// <summary>
        /// Obere Grenze der Aufzählungen
        /// </summary>
        int UpperIndex { get; }

        /// <summary>
        /// Untere Grenze der Aufzählungen
        /// </summary>
        int LowerIndex { get; }
    }
}
