using System.Collections.Generic;
using Zalvero.Common;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Katalog mit Investitionsbewertungsrelationen.
    /// </summary>
    /// <remarks>Vgl. InEK-Katalog I1.8 (Investitionsbewertungsrelation).
    /// Neuer Investitionskatalog (2013-06-28), ehemals Katalog I2 "Berechnungstage Maximalbetrag" des ADG-Grouper.
    /// </remarks>
    public abstract class InvestitionsBewertungsrelationenKatalog
    {
        /// <summary>
        /// Held as passed by the caller, not copied, so later changes to the caller's dictionaries
        /// show up in lookups. Keys are base DRGs for the per-case and per-day maps and
        /// supplementary-fee codes for the third.
        /// </summary>
        private readonly Dictionary<string, double> _IbrJeFall;
        private readonly Dictionary<string, double> _IbrJeTag;
        private readonly Dictionary<string, double> _IbrJeZe;

        /// <summary>
        /// The arguments are taken in the order case, day, supplementary fee but assigned in
        /// reverse. Swapping two arguments at a call site goes unnoticed because all three have the
        /// same type.
        /// </summary>
        protected InvestitionsBewertungsrelationenKatalog(Dictionary<string, double> ibrJeFall, Dictionary<string, double> ibrJeTag, Dictionary<string, double> ibrJeZe)
        {
            this._IbrJeZe = ibrJeZe;
            this._IbrJeTag = ibrJeTag;
            this._IbrJeFall = ibrJeFall;
        }

        /// <summary>
        /// Die Investitionsbewertungsrelation eines Falles entsprechend der Basis-DRG
        /// </summary>
        /// <param name="drg">Letzte gültige Basis-DRG =   3-Steller-DRG des Falls guelt am aufnahmedatum</param>
        public double IbrJeFall(string drg)
        {
            // An unknown DRG yields 0.0 rather than an exception, so "not in catalog" and "weight
            // zero" look the same to callers. A null key still throws from Dictionary.
            if (!this._IbrJeFall.ContainsKey(drg)) return 0.0;
            return this._IbrJeFall[drg];
        }

        /// <summary>
        /// Summe der Investitionsbewertungsrelation pro Tag eines Falles entsprechend der Basis-DRG
        /// </summary>
        /// <param name="drg">Letzte gültige Basis-DRG =  3-Steller-DRG des Falls guelt am aufnahmedatum</param>
        public double IbrJeTag(string drg)
        {
            // Same rule as for the per-case value: a missing base DRG gives 0.0.
            if (!this._IbrJeTag.ContainsKey(drg)) return 0.0;
            return this._IbrJeTag[drg];
        }

        /// <summary>
        /// Summe der Investitionsbewertungsrelation je Zusatzentgelt.
        /// </summary>
        /// <param name="ze">Kode des Zusatzentgelt</param>
        public double IbrJeZe(string ze)
        {
            // A missing supplementary-fee code gives 0.0, so an unknown fee adds no investment
            // weight.
            if(!this._IbrJeZe.ContainsKey(ze)) return 0.0;
            return this._IbrJeZe[ze];
        }
    }

    /// <summary>
    /// Collaborator-Klasse des Entwurfsmusters Null-Objekt
    /// </summary>
    public class LeererInvestitionsBewertungsrelationenKatalog : InvestitionsBewertungsrelationenKatalog
    {
        /// <summary>
        /// Null object: all three maps are empty, so every lookup returns 0.0 and callers need no
        /// null check on the catalog.
        /// </summary>
        public LeererInvestitionsBewertungsrelationenKatalog()
            : base(new Dictionary<string, double>(0), new Dictionary<string, double>(0), new Dictionary<string, double>(0)) { }
    }
}
