namespace Zalvero.Grouper
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Common.Kataloge;
    using Formate;
    using System.Linq;

    /// <summary>
    /// Abstrakte Basisklasse für Zusatzentgelt-Regeln
    /// </summary>
    public abstract class ZusatzentgeltManager
    {
        private static readonly object SyncRoot = new object();
        // key is the cleaned OPS code
        private static readonly ConcurrentDictionary<string, Regex> _regexCache = new ConcurrentDictionary<string, Regex>();
        private readonly Dictionary<string, double?> _erlöse;

        /// <summary>
        /// Calls the abstract getters from the base constructor, so overrides run before the
        /// derived constructor body and must not rely on fields it sets.
        /// </summary>
        protected ZusatzentgeltManager()
        {
            Bezeichnung = GetZeListe();
            _erlöse = GetErlöse();
        }

        protected abstract Dictionary<string, string> GetZeListe();
        protected abstract string MöglichesZusatzentgelt(IFall fall, ProzedurCode OPSKode, string drg);
        protected abstract Dictionary<string, double?> GetErlöse();
        /// <summary>
        ///     Gibt den OPS-Code für eine Ergänzungsrate zurück (gemäß Anlage 5 KEPt).
        /// </summary>
        /// <param name="ze">Die Ergänzungsrate</param>
        /// <returns>Die zu der Ergänzungsrate gehörenden OPS Kode</returns>
        /// <remarks>
        ///     Beispiel: "Z64A+" kann erbracht worden sein, wenn eine der
        ///     folgenden OPS Kode aufgeführt ist ( 8-839.8*, 8-839.8-, 8-839.9*, 8-839.9-).
        ///     In diesem Fall gibt die Methode für diesen Fall ein
        ///     Liste mit „8-839.8*“, „8-839.8-„, „8-839.9*“ und „8-839.9-„zurück.
        /// </remarks>
        public abstract string OpsFürZusatzentgelt(string ze);

        /// <summary>
        ///     Liste der erkannten Zusatz-Entgeltcodes bezogen auf Ihre
        ///     übergebenen Kriterien.
        /// </summary>
        public Dictionary<string, string> Bezeichnung { get; }

        /// <summary>
        ///     Prüft, ob der übergebenen Zusatzentgeltcode bekannt ist!
        /// </summary>
        /// <param name="ze"> Der zu prüfende Code der Zusatzentgegltmethode.</param>
        /// <returns>
        ///     True, wenn die übergebene Zusatzentgeltregel bekannt ist bzw.
        ///     False, falls diese Zusatzentgeltregel nicht von der Methode <see cref="OpsFürZusatzentgelt"/> unterstützt wird.
        /// </returns>
        public bool IsValid(string ze) => Bezeichnung.ContainsKey(ze);

        public IEnumerable<string> AlleZE => Bezeichnung.Keys;

        public ZusatzentgeltResult MöglicheEntgelte(IGroupableFall fall)
        {
            Guard.ThrowIfNull(fall, nameof(fall));
            // Possible fees depend on the final DRG, so an ungrouped case is rejected instead of
            // yielding an empty result.
            if (!fall.IsGrouped)
            {
                throw new ArgumentException("Fall muss gruppiert sein", nameof(fall));
            }
            var all = new List<ZusatzentgeltResultItem>(fall.Prozeduren.Count);

            // Part-stay clone cases, marked by a "$TS" case number prefix, never get fees, but
            // still return an empty result.
            if (!TeilstationärerKlon(fall))
            {
                var currentDrg = CleanDrg(fall.DRG);

                // Procedures without a date are skipped; each dated procedure can add at most one
                // fee, and an empty string from MöglichesZusatzentgelt means none.
                foreach (var prozedur in fall.Prozeduren.Where(x => x.HatDatum))
                {
                    var entgelt = MöglichesZusatzentgelt(fall, prozedur, currentDrg);
                    if (entgelt.Length > 0)
                    {
                        all.Add(new ZusatzentgeltResultItem(prozedur, entgelt));
                    }
                }
            }
            return new ZusatzentgeltResult(all, this);
        }

        /// <summary>
        /// Der bundeseinheitliche Erlös für ein Zusatzentgelt.
        /// </summary>
        /// <param name="zusatzentgelt">Das Entgelt.</param>
        /// <returns>Der Erlös. Für Zusatzgeltlte ggf. <see langword="null"/>.</returns>
        /// <exception cref="ArgumentException">Wenn das Zusatzentgelt nicht bekannt ist.</exception>
        public double? BundeseinheitlicherErlös(string zusatzentgelt)
        {
            Guard.ThrowIfNull(zusatzentgelt, nameof(zusatzentgelt));
            // Only codes from GetErlöse are accepted; a known code may still have a null amount.
            if (!_erlöse.ContainsKey(zusatzentgelt))
            {
                throw new ArgumentException("Unbekanntes Zusatzentgelt: " + zusatzentgelt, nameof(zusatzentgelt));
            }
            return _erlöse[zusatzentgelt];
        }

        private static string CleanOpsCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }
            // Blanks are also removed here, so "8-839.8 " and "88398" give the same key.
            return code.Replace("-", "").Replace(".", "").Replace(" ", "").ToLowerInvariant();
        }

        protected static string CleanDrg(string drg)
        {
            if (string.IsNullOrEmpty(drg))
            {
                return string.Empty;
            }
            return drg.Replace(" ", "").ToUpperInvariant();
        }

        private static Regex GetRegex(string opsCode)
        {
            var key = CleanOpsCode(opsCode);
            // Double-checked insert: the outer check reads without the lock, which the concurrent
            // Dictionary allows while another thread writes under the lock.
            if (!_regexCache.ContainsKey(key))
            {
                lock (SyncRoot)
                {
                    if (!_regexCache.ContainsKey(key))
                    {
                        // After escaping, only '*' is turned back into a single-character wildcard
                        // "."; a pattern like "88398*" matches exactly one more character, not any
                        // suffix. The pattern is anchored, so it must match the whole cleaned
                        // code.
                        var pattern = Regex.Escape(key).Replace("\\*", ".");
                        var regex = new Regex(string.Format("^{0}$", pattern));
                        _regexCache[key] = regex;
                    }
                }
            }
            return _regexCache[key];
        }

        private static bool FallHatProzedur(IEnumerable<ProzedurCode> prozeduren, string opsCode)
        {
            Guard.ThrowIfNull(prozeduren, nameof(prozeduren));
            // An empty pattern throws here instead of matching every procedure.
            Guard.ThrowIfNullOrEmpty(opsCode, nameof(opsCode));
            var regex = GetRegex(opsCode);
            foreach (var prozedurCode in prozeduren)
            {
                var ops = CleanOpsCode(prozedurCode.Code);
                if (regex.IsMatch(ops))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws on a null diagnosis code; comparison is ordinal after removing dots and
        /// upper-casing, so "I10.0" matches "I100".
        /// </summary>
        private static string CleanIcdCode(string s) => s.Replace(".", "").ToUpperInvariant();

        protected static bool FallHatDiagnose(IFall fall, string icdCode)
        {
            Guard.ThrowIfNull(fall, nameof(fall));
            Guard.ThrowIfNull(icdCode, nameof(icdCode));
            var code = CleanIcdCode(icdCode);
            foreach (var d in fall.Diagnosen)
            {
                if (CleanIcdCode(d.Code).Equals(code))
                {
                    return true;
                }
            }
            return false;
        }

        protected static bool FallHatEineProzedur(IFall fall, DateTime datum, params string[] opsCodes)
        {
            Guard.ThrowIfNull(fall, nameof(fall));
            Guard.ThrowIfNull(opsCodes, nameof(opsCodes));

            foreach (var opsCode in opsCodes)
            {
                // Only procedures with a date on the same calendar day as datum count, and the
                // time of day is ignored; the filter is evaluated again for each code.
                var relevanteProzeduren = fall.Prozeduren.Where(px => px.HatDatum && px.Datum.Date == datum.Date);
                if (FallHatProzedur(relevanteProzeduren, opsCode))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool TeilstationärerKlon(IFall fall) => fall.Fallnummer.StartsWith("$TS", StringComparison.OrdinalIgnoreCase);
    }
}
