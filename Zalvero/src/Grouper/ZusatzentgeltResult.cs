/*
 * Holds the surcharge items found for a case together with the manager that produced them. It
 * counts how often each surcharge code occurs across the manager's full code list.
 */
namespace Zalvero.Grouper
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common.Kataloge;

    /// <summary>
    /// Das Ergebnis der Prüfung auf mögliche Zusatzentgelte.
    /// </summary>
    public sealed class ZusatzentgeltResult
    {
        private readonly ZusatzentgeltManager _zusatzentgeltManager;

        internal ZusatzentgeltResult(IEnumerable<ZusatzentgeltResultItem> result, ZusatzentgeltManager zusatzentgeltManager)
        {
            Guard.ThrowIfNull(result, nameof(result));
            Guard.ThrowIfNull(zusatzentgeltManager, nameof(zusatzentgeltManager));
            // Copies the elements into a new read-only list, so later changes to the source
            // sequence do not alter the result.
            this.Zusatzentgelte = new List<ZusatzentgeltResultItem>(result).AsReadOnly();
            _zusatzentgeltManager = zusatzentgeltManager;
        }

        /// <summary>
        /// Liste der gefundenen Zusatzentgelte bzw. leer. Parallele Zusatzentgelte sind nach allen Serienzusatzentgelten angeordnet.
        /// </summary>
        public ReadOnlyCollection<ZusatzentgeltResultItem> Zusatzentgelte { get; }

        public IDictionary<string, int> EntgelteZählen()
        {
            // Every known code starts at 0, so codes without any items still appear in the result.
            var dict = _zusatzentgeltManager.AlleZE.ToDictionary(s => s, s => 0);
            foreach (var item in Zusatzentgelte.Select(item => item.ZusatzEntgelt))
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Empty codes are skipped; a code outside AlleZE throws KeyNotFoundException
                    // here.
                    dict[item]++;
                }
            }
            return dict;
        }

        /// <summary>
        /// Returns the procedure of the first matching item in list order, or null when no item has
        /// that code.
        /// </summary>
        public ProzedurCode ProzedurVonZusatzentgelt(string ze) => this.Zusatzentgelte.FirstOrDefault(x => x.ZusatzEntgelt == ze)?.Prozedur;
    }
}
