using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    #region Hilfsklasse

    /// <summary>
    /// Hilfsfunktionen für die Arbeit mit <see cref="IFallzusammenführungLine" />.
    /// </summary>
    public static class FallzusammenführungLineHelper
    {
        /// <summary>
        /// Gibt an, ob eine Fallzusammenführung vorliegt.
        /// </summary>
        /// <param name="line">Instanz zur Prüfung.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool Fallzusammenführung_bool(IFallzusammenführungLine line)
        {
            // A null line is rejected. A flag that cannot be read is handled by ConvertToBoolean.
            System.Guard.ThrowIfNull(line, nameof(line));
            // For formats without the merge flag, the property returns an empty string, and the
            // result depends on how ConvertToBoolean treats it.
            return Paragraph21Helper.ConvertToBoolean(line.Fallzusammenführung);
        }

        /// <summary>
        /// Prüft, ob der Fallzusammenführungsgrund eine Zusammenlegung innerhalb von 30 Tagen ist (OG oder MD).
        /// </summary>
        /// <param name="line">Instanz zur Prüfung.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool IstZusammenlegungInnerhalb30Tage(IFallzusammenführungLine line)
        {
            // Merges within 30 days are coded as OG or MD. The comparison ignores case, so "og"
            // also matches.
            System.Guard.ThrowIfNull(line, nameof(line));
            // A null or empty reason matches neither code, so the result is false.
            return (string.Equals(line.Fallzusammenführungsgrund, "OG", StringComparison.OrdinalIgnoreCase)) || (string.Equals(line.Fallzusammenführungsgrund, "MD", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Prüft, ob der Fallzusammenführungsgrund eine Komplikation ist (KO).
        /// </summary>
        /// <param name="line">Instanz zur Prüfung.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool IstZusammenlegungKomplikation(IFallzusammenführungLine line)
        {
            // KO is the only code for a merge because of a complication; the comparison ignores
            // case.
            System.Guard.ThrowIfNull(line, nameof(line));

            return string.Equals(line.Fallzusammenführungsgrund, "KO", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Prüft, ob der Fallzusammenführungsgrund eine Rückverlegung ist (RU oder WR).
        /// </summary>
        /// <param name="line">Instanz zur Prüfung.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool IstZusammenlegungRückverlegung(IFallzusammenführungLine line)
        {
            // Transfers back are coded as RU or WR; the comparison ignores case, and a missing
            // reason gives false.
            System.Guard.ThrowIfNull(line, nameof(line));

            return (string.Equals(line.Fallzusammenführungsgrund, "RU", StringComparison.OrdinalIgnoreCase)) || (string.Equals(line.Fallzusammenführungsgrund, "WR", StringComparison.OrdinalIgnoreCase));
        }


        /// <summary>
        /// Prüft, ob eine der zusammengeführten Zeilen eine Zusammenlegung innerhalb von 30 Tagen ist.
        /// </summary>
        /// <param name="lines">Zeilen eines einzelnen Falls.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException">Wenn die Zeilen unterschiedlich sind.</exception>
        public static bool ZusammenlegungenInnerhalb30Tage(IEnumerable<EntgeltLine> lines)
        {
            // The sequence must not be null, and the next call is expected to reject lines that
            // belong to different cases.
            System.Guard.ThrowIfNull(lines, nameof(lines));
            // This runs before any filtering, so a mixed set of lines fails even if none of them
            // is flagged as merged.
            FalldatenParagraph21Line.NurEinFallInCollection(lines);

            // Only lines flagged as merged are looked at. A reason code on a line without the flag
            // does not count.
            var linien = lines.Where(line => Fallzusammenführung_bool(line));
            // Any one matching line is enough, and an empty set gives false. The sequence may be
            // enumerated more than once, so pass a materialised collection.
            return linien.Any(line => IstZusammenlegungInnerhalb30Tage(line));
        }

        /// <summary>
        /// Prüft, ob eine der zusammengeführten Zeilen eine Komplikation ist.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException">Wenn die Zeilen unterschiedlich sind.</exception>
        public static bool ZusammenlegungenKomplikation(IEnumerable<EntgeltLine> lines)
        {
            // The same preconditions as for the 30-day check: not null, and only one case.
            System.Guard.ThrowIfNull(lines, nameof(lines));
            FalldatenParagraph21Line.NurEinFallInCollection(lines);

            // As above, reason codes count only on lines whose merge flag is set.
            var linien = lines.Where(line => Fallzusammenführung_bool(line));
            // Returns true as soon as one flagged line is coded KO; with no lines or no flagged
            // lines the result is false.
            return linien.Any(line => IstZusammenlegungKomplikation(line));
        }

        /// <summary>
        /// Prüft, ob eine der zusammengeführten Zeilen eine Rückverlegung ist.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException">Wenn die Zeilen unterschiedlich sind.</exception>
        public static bool ZusammenlegungenRückverlegung(IEnumerable<EntgeltLine> lines)
        {
            // The same preconditions: not null, and all lines from one case.
            System.Guard.ThrowIfNull(lines, nameof(lines));
            FalldatenParagraph21Line.NurEinFallInCollection(lines);

            // Lines without the merge flag are skipped, whatever their reason field holds.
            var linien = lines.Where(line => Fallzusammenführung_bool(line));
            // True if any flagged line is coded RU or WR; otherwise false, including for an empty
            // set.
            return linien.Any(line => IstZusammenlegungRückverlegung(line));
        }
    }

    #endregion
}
