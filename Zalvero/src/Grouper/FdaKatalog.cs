/*
 * Looks up FDA factor lists and fixed-cost shares by DRG code in a dictionary supplied at
 * construction. A bool argument selects the Beleg or Haupt side of the stored DrgFda row. Unknown
 * codes fall back to a single Keine factor or a null share. ParseBezeichnung turns display text
 * back into a category using the constants from FdaExtensions.
 */
using System;
using System.Collections.Generic;

namespace Zalvero.Grouper
{
    /// <summary>
    /// FDA: FallwertDAten
    /// </summary>
    public class FdaKatalog
    {
        /// <summary>
        /// May be null, and both lookups then behave as if every code were unknown.
        /// </summary>
        private readonly Dictionary<string, DrgFda> _katalog;

        public FdaKatalog(Dictionary<string, DrgFda> katalog)
        {
            _katalog = katalog;
        }

        /// <summary>
        /// Gibt FDA-Fallwertindikatoren anhand des übergebenen FDA-DRG-Codes zurück
        /// </summary>
        public IEnumerable<DrgFdaFaktor> Kategorien(string drg, bool beleg)
        {
            // A null code is rejected through Guard before any lookup.
            Guard.ThrowIfNull(drg, nameof(drg));

            // This literal code returns the whole Alle table for both beleg values and is checked
            // before the dictionary, so a stored row under this key is never read here. Fixkosten
            // has no such case.
            if (drg == "Überlieger")
                return DrgFdaFaktor.Alle;

            // A missing catalog or code yields one Keine factor (1.0) instead of an empty
            // sequence.
            if (_katalog == null || !_katalog.ContainsKey(drg))
                return new[] { DrgFdaFaktor.Keine };

            // Returns the stored sequence as it is, so a row built with null lists gives null
            // here.
            return beleg ? _katalog[drg].KategorienBa : _katalog[drg].Kategorien;
        }

        public decimal? Fixkosten(string drg, bool beleg)
        {
            Guard.ThrowIfNull(drg, nameof(drg));

            // Unlike Kategorien, an unknown code gives null rather than a default, and the literal
            // "Überlieger" code is only found if it is stored in the dictionary.
            if (_katalog == null || !_katalog.ContainsKey(drg))
                return null;

            return beleg ? _katalog[drg].FixKostenBa : _katalog[drg].FixKosten;
        }

        /// <summary>
        /// Parst string und gibt passendes Enum-Element zurück
        /// </summary>
        public static FdaKategorie ParseBezeichnung(string s)
        {
            // An exact, case-sensitive match against the display texts, the reverse of
            // Bezeichnung.
            switch (s)
            {
                case FdaExtensions.FdaKategorie_Keine: return FdaKategorie.Keine;
                case FdaExtensions.FdaKategorie_Frühchen: return FdaKategorie.Frühchen;
                case FdaExtensions.FdaKategorie_Polytrauma: return FdaKategorie.Polytrauma;
                case FdaExtensions.FdaKategorie_Transplantation: return FdaKategorie.Transplantation;
                case FdaExtensions.FdaKategorie_Schwerbrandverletzte: return FdaKategorie.Schwerbrandverletzte;
                case FdaExtensions.FdaKategorie_NichtMengenanfälligeLeistung: return FdaKategorie.NichtMengenanfälligeLeistung;
                case FdaExtensions.FdaKategorie_DrgAbgestuft: return FdaKategorie.DrgAbgestuft;
                case FdaExtensions.FdaKategorie_DrgAbgesenkt: return FdaKategorie.DrgAbgesenkt;
                case FdaExtensions.FdaKategorie_Sachkosten: return FdaKategorie.Sachkosten;
                case FdaExtensions.FdaKategorie_Verlagerung: return FdaKategorie.Verlagerung;
                case FdaExtensions.FdaKategorie_Zentrumsleistung: return FdaKategorie.Zentrumsleistung;
                case FdaExtensions.FdaKategorie_ZusätzlicherVersorgungsauftrag: return FdaKategorie.ZusätzlicherVersorgungsauftrag;
                // Any unmatched text, including null, ends up here because no case label is null.
                default: throw new ArgumentException($"Ungültige FDA-Kategorie {s}", nameof(s));
            }
        }
    }
}
