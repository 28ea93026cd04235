/*
 * Holds the factor lists and fixed-cost shares of one catalog row, separately for Haupt- and
 * Belegabteilung. Three convenience constructors wrap a single factor into a one-element array and
 * chain into the array constructor, which assigns all four values.
 */
using System.Collections.Generic;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Eine Zeile des InEK-Katalog AA (Fallwertindikatoren)
    /// </summary>
    public class DrgFda
    {
        /// <summary>
        /// Each single factor becomes a one-element array, so readers always receive a sequence
        /// even for the simplest row.
        /// </summary>
        public DrgFda(DrgFdaFaktor kategorieHa, decimal? anteilFixKostenHa, DrgFdaFaktor kategorieBa, decimal? anteilFixKostenBa)
            : this(new DrgFdaFaktor[] { kategorieHa }, anteilFixKostenHa, new DrgFdaFaktor[] { kategorieBa }, anteilFixKostenBa)
        {
        }

        public DrgFda(DrgFdaFaktor[] kategorienHa, decimal? anteilFixKostenHa, DrgFdaFaktor kategorieBa, decimal? anteilFixKostenBa)
            : this(kategorienHa, anteilFixKostenHa, new DrgFdaFaktor[] { kategorieBa }, anteilFixKostenBa)
        {
        }

        public DrgFda(DrgFdaFaktor kategorieHa, decimal? anteilFixKostenHa, DrgFdaFaktor[] kategorienBa, decimal? anteilFixKostenBa)
            : this(new DrgFdaFaktor[] { kategorieHa }, anteilFixKostenHa, kategorienBa, anteilFixKostenBa)
        {
        }

        public DrgFda(DrgFdaFaktor[] kategorienHa, decimal? anteilFixKostenHa, DrgFdaFaktor[] kategorienBa, decimal? anteilFixKostenBa)
        {
            // Arrays and nullable shares are stored as passed, with no null or empty check. The
            // private setters mean nothing changes them after construction.
            Kategorien = kategorienHa;
            FixKosten = anteilFixKostenHa;
            KategorienBa = kategorienBa;
            FixKostenBa = anteilFixKostenBa;
        }

        /// <summary>
        /// FDA-Kategorie Hauptabteilung
        /// </summary>
        public IEnumerable<DrgFdaFaktor> Kategorien
        {
            get;
            private set;
        }

        /// <summary>
        /// Anteil der fixen Kosten Hauptabteilung
        /// </summary>
        public decimal? FixKosten
        {
            get;
            private set;
        }

        /// <summary>
        /// FDA-Kategorie Belegabteilung
        /// </summary>
        public IEnumerable<DrgFdaFaktor> KategorienBa
        {
            get;
            private set;
        }

        /// <summary>
        /// Anteil der fixen Kosten Belegabteilung
        /// </summary>
        public decimal? FixKostenBa
        {
            get;
            private set;
        }
    }
}
