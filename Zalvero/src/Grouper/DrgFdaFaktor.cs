/*
 * Pairs an FDA category with an optional factor and derives a deduction factor from it by
 * multiplying by 0.35. Alle is a fixed table of one default factor per category, and GetFaktor,
 * Parse and Keine look up or rebuild entries from it. Range returns a minimum and maximum per
 * category through the separate DrgFdaFaktorRange holder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zalvero.Grouper
{
    public class DrgFdaFaktor
    {
        /// <summary>
        /// Both values are stored as passed, and a null factor is allowed.
        /// </summary>
        public DrgFdaFaktor(decimal? faktor, FdaKategorie kategorie)
        {
            FdaFaktor = faktor;
            Kategorie = kategorie;
        }

        public decimal? FdaFaktor
        {
            get;
            private set;
        }

        /// <summary>
        /// Follows decimal? lifting, so a null FdaFaktor gives null. For example, 1.0 gives 0.35
        /// and 0.5 gives 0.175, which match the minimum bounds Range returns for those categories.
        /// </summary>
        public decimal? Abschlagsfaktor
        {
            get
            {
                return FdaFaktor * 0.35m; // Hard-coded Faktor 35% (=1-0,65) auf Nettoerlös
            }
        }

        public FdaKategorie Kategorie
        {
            get;
            private set;
        }

        /// <summary>
        /// An iterator that creates twelve new instances on each enumeration, one per category
        /// listed. Keine has factor 1.0, NichtMengenanfälligeLeistung and Verlagerung have 0.5, and
        /// the rest have 0.
        /// </summary>
        public static IEnumerable<DrgFdaFaktor> Alle
        {
            get
            {
                yield return new DrgFdaFaktor(1.0m, FdaKategorie.Keine);
                yield return new DrgFdaFaktor(0, FdaKategorie.DrgAbgesenkt);
                yield return new DrgFdaFaktor(0, FdaKategorie.DrgAbgestuft);
                yield return new DrgFdaFaktor(0, FdaKategorie.Frühchen);
                yield return new DrgFdaFaktor(0.5m, FdaKategorie.NichtMengenanfälligeLeistung);
                yield return new DrgFdaFaktor(0, FdaKategorie.Polytrauma);
                yield return new DrgFdaFaktor(0, FdaKategorie.Sachkosten);
                yield return new DrgFdaFaktor(0, FdaKategorie.Schwerbrandverletzte);
                yield return new DrgFdaFaktor(0, FdaKategorie.Transplantation);
                yield return new DrgFdaFaktor(0, FdaKategorie.ZusätzlicherVersorgungsauftrag);
                yield return new DrgFdaFaktor(0, FdaKategorie.Zentrumsleistung);
                yield return new DrgFdaFaktor(0.5m, FdaKategorie.Verlagerung);
            }
        }

        /// <summary>
        /// Gibt Standard-Field-Value Faktor zurück
        /// </summary>
        public static DrgFdaFaktor Keine
        {
            // Returns a fresh instance equal to the Keine entry of Alle, not a shared object.
            get
            {
                return new DrgFdaFaktor(1.0m, FdaKategorie.Keine);
            }
        }

        /// <summary>
        /// Single throws InvalidOperationException when no entry in Alle has the category, or when
        /// more than one does, so a category missing from Alle cannot be looked up.
        /// </summary>
        public static DrgFdaFaktor GetFaktor(FdaKategorie kategorie)
        {
            return Alle.Single(x => x.Kategorie == kategorie);
        }

        /// <summary>
        /// Compares against the enum identifier from ToString, not the display text from
        /// Bezeichnung, and the comparison is case-sensitive. For example, "Polytrauma" matches but
        /// "Abgestufte DRG" throws.
        /// </summary>
        public static DrgFdaFaktor Parse(string kategorie)
        {
            return Alle.Single(x => x.Kategorie.ToString() == kategorie);
        }

        /// <summary>
        /// NichtMengenanfälligeLeistung and Verlagerung share one bound pair, and nine categories
        /// get 0 for both bounds. An enum value not listed here raises
        /// InvalidEnumArgumentException.
        /// </summary>
        public static DrgFdaFaktorRange Range(FdaKategorie kategorie)
        {
            switch (kategorie)
            {
                case FdaKategorie.Keine:
                    return new DrgFdaFaktorRange
                    {
                        Minimum = 0.35m,
                        Maximum = 0.5m
                    };
                case FdaKategorie.NichtMengenanfälligeLeistung:
                case FdaKategorie.Verlagerung:
                    return new DrgFdaFaktorRange
                    {
                        Minimum = 0.175m,
                        Maximum = 0.25m
                    };
                case FdaKategorie.Frühchen:
                case FdaKategorie.Polytrauma:
                case FdaKategorie.Transplantation:
                case FdaKategorie.Schwerbrandverletzte:
                case FdaKategorie.DrgAbgestuft:
                case FdaKategorie.DrgAbgesenkt:
                case FdaKategorie.Sachkosten:
                case FdaKategorie.Zentrumsleistung:
                case FdaKategorie.ZusätzlicherVersorgungsauftrag:
                    return new DrgFdaFaktorRange
                    {
                        Minimum = 0,
                        Maximum = 0
                    };
                default:
                    throw new InvalidEnumArgumentException(nameof(kategorie), (int)kategorie, typeof(FdaKategorie));
            }
        }
    }

    /// <summary>
    /// A plain mutable holder, and each call to Range returns a new one.
    /// </summary>
    public class DrgFdaFaktorRange
    {
        public decimal Minimum
        {
            get;
            set;
        }

        public decimal Maximum
        {
            get;
            set;
        }
    }
}
