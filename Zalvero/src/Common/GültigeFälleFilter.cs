/*
 * Checks whether rows of case data, weight data and carry-over data meet the filter criteria
 * inherited from Filter, and writes the same criteria out as SQL conditions. The copy constructor
 * takes over only those criteria that another IFilter has defined. Each Matches overload chains
 * the criterion checks with short-circuit AND, so the first failing criterion ends the test. The
 * department check lives here because each row type stores its department fields differently.
 * ToString is sealed and returns the text of ToStringConditions2, so subclasses extend the
 * conditions there.
 */
using Zalvero.Common.Data;
using static Zalvero.DataStorage.Leistungsdaten;
using System;
using System.Globalization;

namespace Zalvero.Common
{
    /// <summary>
    /// Filter zur Verarbeitung von Kosten- und Leistungsdaten
    /// </summary>
    public class GültigeFälleFilter : Filter
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GültigeFälleFilter"/>-Klasse.
        /// </summary>
        public GültigeFälleFilter()
            : base()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GültigeFälleFilter"/>-Klasse und kopiert die Eigenschaften übergebenen <see cref="IFilter"/> Instanz.
        /// </summary>
        public GültigeFälleFilter(IFilter filter)
            : this()
        {
            // Only defined criteria are copied; the others keep the defaults from the
            // parameterless constructor, so a criterion left undefined in the source also stays
            // undefined here.
            Guard.ThrowIfNull(filter, nameof(filter));
            if (filter.IsDefinedDRG)
                this.DRG = filter.DRG;
            if (filter.IsDefinedBasisDRG)
                this.BasisDRG = filter.BasisDRG;
            if (filter.IsDefinedMDC)
                this.MDC = filter.MDC;
            if (filter.IsDefinedFach)
                this.FachId = filter.FachId;
            if (filter.IsDefinedFehlerDrg)
                this.FehlerDrg = filter.FehlerDrg;
            if (filter.IsDefinedPreMdcDrg)
                this.PreMdcDrg = filter.PreMdcDrg;
            if (filter.IsDefinedTypHaupt)
                this.TypHaupt = filter.TypHaupt;
        }

        private bool FachMatches(GültigeFälleRow row)
        {
            if (!IsDefinedFach)
                return true;

            // A hospital-wide department selects every row, so this test comes before the
            // code-specific comparisons.
            if (FachId.IstKrankenhaus)
                return true;

            if (FachId.IstFach301)
                return FachId.Equals(row.FachId301);

            if (FachId.IstFach3xx)
                return FachId.Equals(row.FachId3xx);

            return FachId.Equals(row.FachId);
        }

        private bool FachMatches(string rowFach, int rowFach301)
        {
            if (!IsDefinedFach)
                return true;

            if (FachId.IstKrankenhaus)
                return true;

            if (FachId.IstFach301)
                return FachId.Fach301 == rowFach301;

            // This overload gets only the department text and the 301 code, so for a 3xx selection
            // it derives the group from the row's 301 code and then compares groups.
            if (FachId.IstFach3xx)
                return FachId.Fach3xx == FachId.CreateFach3xxFrom301(rowFach301).Fach3xx;

            // Text departments are compared ordinally, ignoring case.
            return FachId.Fach.Equals(rowFach, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Prüft, ob die übergebene Zeile der Kosten- und Leistungsdaten den definierten Filterregeln entspricht.
        /// </summary>
        public virtual bool Matches(GültigeFälleRow row)
        {
            Guard.ThrowIfNull(row, nameof(row));

            // The row's DRG serves the DRG, base DRG, error DRG and pre-MDC checks alike, and the
            // main type comes from Abteilungstyp.
            return DrgMatches(row.DRG)
                && BasisDrgMatches(row.DRG)
                && MdcMatches(row.MDC)
                && FachMatches(row)
                && FehlerDrgMatches(row.DRG)
                && PreMdcMatches(row.DRG)
                && TypHauptMatches(row.Abteilungstyp)
            ;
        }

        /// <summary>
        /// Prüft, ob die übergebene Zeile der Fallgewichte den definierten Filterregeln entspricht.
        /// </summary>
        public virtual bool Matches(FallgewichteGSRow row)
        {
            Guard.ThrowIfNull(row, nameof(row));
            // The chain below has no TypHaupt check for this row type, so a defined TypHaupt
            // throws NotSupportedException instead of being ignored.
            if (IsDefinedTypHaupt)
                throw new NotSupportedException("GültigeFälleFilter unterstützt kein Filtern nach TypHaupt in FallgewichteGS");

            return DrgMatches(row.DRG)
                && BasisDrgMatches(row.DRG)
                && MdcMatches(row.MDC)
                && FachMatches(row.Fach, row.Fach301)
                && FehlerDrgMatches(row.DRG)
                && PreMdcMatches(row.DRG)
            ;
        }

        /// <summary>
        /// Prüft, ob die übergebene Zeile der Fallgewichte den definierten Filterregeln entspricht.
        /// </summary>
        public virtual bool Matches(FallgewichteZalveroUeberliegerRow row)
        {
            Guard.ThrowIfNull(row, nameof(row));
            return DrgMatches(row.DRG)
                && BasisDrgMatches(row.DRG)
                && MdcMatches(row.MDC)
                && FachMatches(row.Fach, row.Fach301)
                && FehlerDrgMatches(row.DRG)
                && PreMdcMatches(row.DRG)
                && TypHauptMatches(row.GewTypHaupt)
            ;
        }

        /// <summary>
        /// Formats with invariant culture and doubles single quotes, so a value a'b becomes a''b
        /// inside the quoted SQL literals.
        /// </summary>
        private static string EscapeSqlValue(object value)
            => Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''");

        /// <summary>
        /// Verbindet die SQL-Bedingungen für die Abfrage von Daten aus der Datenbank.
        /// </summary>
        protected virtual SqlConditionBuilder ToStringConditions2()
        {
            var cond = new SqlConditionBuilder();
            if (IsDefinedDRG)
                cond.Add(string.Format(CultureInfo.InvariantCulture, @"DRG='{0}'", EscapeSqlValue(DRG)));
            // The base DRG becomes a prefix match: a base DRG value X yields DRG LIKE 'X*'.
            if (IsDefinedBasisDRG)
                cond.Add(string.Format(CultureInfo.InvariantCulture, @"DRG LIKE '{0}*'", EscapeSqlValue(BasisDRG)));
            if (IsDefinedMDC)
                cond.Add(string.Format(CultureInfo.InvariantCulture, @"MDC='{0}'", EscapeSqlValue(MDC)));
            // A hospital-wide selection adds no condition, in line with FachMatches.
            if (IsDefinedFach && !(FachId.IstKrankenhaus))
            {
                // For a 3xx group of 15 the text reads Fach301>=15*100 AND Fach301<(15+1)*100,
                // which leaves the database to select 301 codes 1500 through 1599.
                if (FachId.IstFach301)
                    cond.Add(string.Format(CultureInfo.InvariantCulture, @"Fach301={0}", FachId.Fach301));
                else if (FachId.IstFach3xx)
                    cond.Add(string.Format(CultureInfo.InvariantCulture, @"Fach301>={0}*100 AND Fach301<({0}+1)*100", FachId.Fach3xx));
                else
                    cond.Add(string.Format(CultureInfo.InvariantCulture, @"Fach='{0}'", EscapeSqlValue(FachId.Fach)));
            }
            // These two conditions take no filter value: error DRGs are those starting with 9, and
            // pre-MDC DRGs are those starting with A.
            if (IsDefinedFehlerDrg)
                cond.Add(@"DRG LIKE '9*'");
            if (IsDefinedPreMdcDrg)
                cond.Add(@"DRG LIKE 'A*'");
            // TypHaupt is inserted without quotes or escaping, as a value compared without quotes.
            if (IsDefinedTypHaupt)
                cond.Add(string.Format(CultureInfo.InvariantCulture, @"TypHaupt={0}", TypHaupt));
            return cond;
        }

        /// <summary>
        /// Verbindet die SQL-Bedingungen für die Abfrage von Daten aus der Datenbank.
        /// </summary>
        public sealed override string ToString()
            => ToStringConditions2().ToString();
    }
}
