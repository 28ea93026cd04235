/*
 * Serves as the shared base for yearly DRG grouper specifications. Derived classes supply the
 * catalogs through the abstract Build and Create methods, and this class wraps each one in a Lazy
 * so it is built on first access and then reused. Lookup methods turn codes into display text,
 * retrying with a leading zero where a key may lack it and returning a marker such as "?" for
 * unknown codes. GetGewTypHaupt follows the derived fallback rule until it finds a department type
 * with a nonzero relative weight. The public GetEffektivGewicht resolves the DRG, or its
 * median-lowered variant, and then hands off to the derived overload.
 */
namespace Zalvero.Grouper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common;
    using Common.Kataloge;
    using Formate;
    using Formate.Paragraph21;

    /// <summary>
    /// Abstrakte Basisklasse für DRG-Spezifikationen
    /// </summary>
    public abstract class AbstractDrgSpezifikation : IDrgSpezifikation
    {
        /// <summary>
        /// Each catalog field holds a factory set in the constructor. The value is built once, on
        /// the first read of the matching property or method, so derived constructors have already
        /// run when an abstract Build method is called.
        /// </summary>
        private readonly Lazy<BasisDrgs> _basisDrgs;
        private readonly Lazy<Dictionary<string, AbrechnungsDRG>> _drgListe;
        private readonly Lazy<Dictionary<string, string>> _gadmwListe;
        private readonly Lazy<Dictionary<string, string>> _ghmvListe;
        private readonly Lazy<Dictionary<string, string>> _gstListe;
        private readonly Lazy<Dictionary<string, string>> _mdcListe;

        /// <summary>
        /// Caches the UnterstütztSGS result; null means it has not been computed yet.
        /// </summary>
        private bool? unterstütztGrundstufe;

        /// <summary>
        /// The FDA catalog and the surcharge manager use the same build-on-first-read pattern as
        /// the catalogs above.
        /// </summary>
        private readonly Lazy<FdaKatalog> _fdaKatalog;
        private readonly Lazy<ZusatzentgeltManager> _ze;

        protected AbstractDrgSpezifikation(SpezifikationEnum specEnum)
        {
            this.SpecEnum = specEnum;
            // ToDictionary keys each DRG by its Drg code exactly as given. Two entries with the
            // same code make it throw ArgumentException on the first access of DrgListe, and in
            // the default Lazy mode that exception is cached and rethrown on every later access.
            // IsValidDrg and GetDRG upper-case the requested code, so keys that are not upper case
            // are never found.
            _drgListe = new Lazy<Dictionary<string, AbrechnungsDRG>>(() => BuildDrgListe().ToDictionary(x => x.Drg, x => x));
            _gadmwListe = new Lazy<Dictionary<string, string>>(() => this.BuildGadmwListe());
            _ghmvListe = new Lazy<Dictionary<string, string>>(() => this.BuildGhmvListe());
            _gstListe = new Lazy<Dictionary<string, string>>(() => this.BuildGstListe());
            _mdcListe = new Lazy<Dictionary<string, string>>(() => this.BuildMdcListe());
            // The string from BasisDRGs is passed unchanged to the BasisDrgs constructor, which
            // BasisDrgBezeichnung then queries.
            _basisDrgs = new Lazy<BasisDrgs>(() => new BasisDrgs(BasisDRGs()));
            _ze = new Lazy<ZusatzentgeltManager>(() => CreateZe());
            // Unless GetFda is overridden, the FdaKatalog is constructed from null.
            _fdaKatalog = new Lazy<FdaKatalog>(() => new FdaKatalog(GetFda()));
        }

        /// <summary>
        /// <see cref="IDrgSpezifikation.Fda">IDrgSpezifikation.Fda</see>
        /// </summary>
        public FdaKatalog Fda => _fdaKatalog.Value;

        /// <summary>
        /// Default for specifications without FDA data; an override supplies the entries that Fda
        /// wraps.
        /// </summary>
        protected virtual Dictionary<string, DrgFda> GetFda() => null;

        /// <summary>Führt eine kaufmännische Kürzung durch</summary>
        /// <param name="value">Der zu kürzende Wert</param>
        /// <returns>Der gerundete Wert als <see cref="int" /></returns>
        protected internal static int Round(double value) => checked((int)Math.Round(value, MidpointRounding.AwayFromZero));

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IstOffiziell">IDrgSpezifikation.IstOffiziell</see>
        /// </summary>
        public virtual bool IstOffiziell => true;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGewTypHaupt(AbrechnungsDRG, int, string)">
        ///         IDrgSpezifikation.GetGewTypHaupt
        ///     </see>
        /// </summary>
        public int GetGewTypHaupt(AbrechnungsDRG drg, int typHfa, string mdc)
        {
            // Both arguments are required, even though mdc is only used when a fallback is needed.
            Guard.ThrowIfNull(drg, "drg");
            Guard.ThrowIfNull(mdc, "mdc");

            // An out-of-range department type is replaced by type 1 before any weight is read.
            if (!Abteilungstyp.IsValid(typHfa))
            {
                typHfa = 1;
            }

            // True only when the last fallback changed the type; it keeps the loop going.
            bool nextFallback;
            do
            {
                nextFallback = false;
                // A relative weight of 0 means the DRG has no valuation for this department type,
                // so the derived fallback rule picks another.
                if (drg.Bewertungsrelation(typHfa) == 0)
                {
                    int hfaAlt = typHfa;
                    typHfa = this.TypHauptFallback(typHfa, mdc);
                    // If TypHauptFallback returns the type it was given, no further fallback is
                    // possible and the loop ends on that zero-weight type.
                    nextFallback = typHfa != hfaAlt;
                }
            } while (drg.Bewertungsrelation(typHfa) == 0 && nextFallback);
            // The returned type can still have weight 0 when the fallback chain ends without
            // reaching a valued type.
            return typHfa;
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.CmiRelevant(string)">IDrgSpezifikation.CmiRelevant</see>
        /// </summary>
        public bool CmiRelevant(string drg) => this.GetDRG(drg).CmiRelevant;

        /// <summary>
        ///     <see cref="IGrouperSpezifikation.EntlasstagZähltImmer">IGrouperSpezifikation.EntlasstagZähltImmer</see>
        /// </summary>
        bool IGrouperSpezifikation.EntlasstagZähltImmer => false;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.BasisDrgBezeichnung(string)">
        ///         IDrgSpezifikation.BasisDrgBezeichnung
        ///     </see>
        /// </summary>
        public string BasisDrgBezeichnung(string drg3) => _basisDrgs.Value.GetKlartext(drg3);

        /// <summary>
        /// Supplies the raw source for the base-DRG catalog, which is read once through the lazy
        /// BasisDrgs field.
        /// </summary>
        protected abstract string BasisDRGs();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.UnterstütztSGS">IDrgSpezifikation.UnterstütztSGS</see>
        /// </summary>
        public virtual SgsSupportMode UnterstütztSGS
        {
            get
            {
                // Computed once per instance on first read; later reads reuse the cached flag.
                if (!this.unterstütztGrundstufe.HasValue)
                {
                    // Forces the DRG catalog to be built. An empty catalog yields false, and so
                    // NotSupported.
                    this.unterstütztGrundstufe = this.DrgListe.Values.Any(drg => drg.HatGrundstufe);
                }
                // This base getter yields only DirectMapping or NotSupported.
                return this.unterstütztGrundstufe.Value ? SgsSupportMode.DirectMapping : SgsSupportMode.NotSupported;
            }
        }

        /// <summary>
        ///     <see cref="IGrouperSpezifikation.SpecEnum">IGrouperSpezifikation.SpecEnum</see>
        /// </summary>
        public SpezifikationEnum SpecEnum { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetMdcKlartext(string)">IDrgSpezifikation.GetMdcKlartext</see>
        /// </summary>
        public string GetMdcKlartext(string mdc)
        {
            // Null, empty or whitespace-only input gives an empty string rather than an error.
            if (mdc == null)
            {
                return string.Empty;
            }
            // Trimming lets padded input such as " 05 " match the key "05".
            string mdcString = mdc.Trim();
            if (mdcString.Length == 0)
            {
                return string.Empty;
            }
            if (this.MdcListe.ContainsKey(mdcString))
            {
                   return this.MdcListe[mdcString];
            }
           // Retries with a leading zero: "5" is not found, so "05" is tried.
           var withZero = "0" + mdcString;
            if (this.MdcListe.ContainsKey(withZero))
            {
                return this.MdcListe[withZero];
            }
            // Unknown codes produce this readable marker instead of throwing, whereas
            // GetGstKlartext returns "?".
            return "<Ungültige MDC>";
        }

        /// <summary>
        /// GetGewTypHaupt calls this repeatedly while a DRG has weight 0 for the current type;
        /// returning the input type unchanged makes that loop stop.
        /// </summary>
        protected abstract int TypHauptFallback(int typHfa, string mdc);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.MdcListe">IDrgSpezifikation.MdcListe</see>
        /// </summary>
        public Dictionary<string, string> MdcListe => _mdcListe.Value;

        /// <summary>
        /// GetMdcKlartext looks keys up as the trimmed code, or as that code with one leading zero.
        /// </summary>
        protected abstract Dictionary<string, string> BuildMdcListe();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGstKlartext(string)">IDrgSpezifikation.GetGstKlartext</see>
        /// </summary>
        public string GetGstKlartext(string gst)
        {
            // gst is neither null-checked nor trimmed. A null argument throws on this Length read,
            // and surrounding spaces prevent a match.
            if (gst.Length == 0)
            {
                return string.Empty;
            }
            var dictionary = _gstListe.Value;
            if (dictionary.ContainsKey(gst))
            {
                return dictionary[gst];
            }
            // Same leading-zero retry as for MDC codes: "3" falls back to "03".
            var withZero = "0" + gst;
            if (dictionary.ContainsKey(withZero))
            {
                return dictionary[withZero];
            }
            return "?";
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GstListe">IDrgSpezifikation.GstListe</see>
        /// </summary>
        public Dictionary<string, string> GstListe => _gstListe.Value;

        /// <summary>
        /// Built once, on the first use of GstListe or GetGstKlartext.
        /// </summary>
        protected abstract Dictionary<string, string> BuildGstListe();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.DrgListe">IDrgSpezifikation.DrgListe</see>
        /// </summary>
        public Dictionary<string, AbrechnungsDRG> DrgListe => _drgListe.Value;

        /// <summary>
        /// Every DRG returned here becomes a DrgListe entry keyed by its Drg code, so codes must be
        /// unique.
        /// </summary>
        protected abstract IEnumerable<AbrechnungsDRG> BuildDrgListe();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IsValidDrg(string)">IDrgSpezifikation.IsValidDrg</see>
        /// </summary>
        public bool IsValidDrg(string drg)
        {
            // Null and empty codes are reported as invalid instead of throwing, unlike GetDRG.
            if (string.IsNullOrEmpty(drg))
            {
                return false;
            }
            // Upper-casing lets lower-case input such as "b70a" match a key stored as "B70A".
            var realDrg = drg.ToUpper();
            return this.DrgListe.ContainsKey(realDrg);
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetDRG(string)">IDrgSpezifikation.GetDRG</see>
        /// </summary>
        public AbrechnungsDRG GetDRG(string drg)
        {
            // Unlike IsValidDrg, a null or empty code is an argument error here.
            if (string.IsNullOrEmpty(drg))
            {
                throw new ArgumentException("drg is null or empty.", nameof(drg));
            }
            var realDrg = drg.ToUpper();
            // IsValidDrg upper-cases again, which leaves realDrg unchanged.
            if (!this.IsValidDrg(realDrg))
            {
                // Unknown codes map to the IllegalDrg object instead of throwing, so callers such
                // as CmiRelevant and GetEffektivGewicht always get an object to read.
                return AbrechnungsDRG.IllegalDrg;
            }
            return this.DrgListe[realDrg];
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GadmwListe">IDrgSpezifikation.GadmwListe</see>
        /// </summary>
        public Dictionary<string, string> GadmwListe => _gadmwListe.Value;

        /// <summary>
        /// A fixed table, not supplied by derived classes. Each key has two characters, and
        /// GetGadmwKlartext pads one-character input to match.
        /// </summary>
        protected Dictionary<string, string> BuildGadmwListe() =>
            new Dictionary<string, string>
            {
                {"00", "gültig, aber nicht benutzt"},
                {"01", "ungültig, nicht benutzt"},
                {"02", "Konflikt zu Alter"},
                {"10", "gültig und benutzt"},
                {"11", "ungültig, aber benutzt"},
                {"12", "Konflikt zu Alter"},
                {"20", "gültig, jedoch Standardwert (2500g) benutzt"},
                {"21", "ungültig, Standardwert (2500g) benutzt"},
                {"22", "Konflikt zu Alter"}
            };

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGadmwKlartext(string)">
        ///         IDrgSpezifikation.GetGadmwKlartext
        ///     </see>
        /// </summary>
        public string GetGadmwKlartext(string gadmw)
        {
            // A null argument throws on this Length read; an empty string yields empty text.
            if (gadmw.Length == 0)
            {
                return string.Empty;
            }
            var realKey = gadmw;
            // Single-digit codes get a leading zero: "1" becomes "01" and maps to "ungültig, nicht
            // benutzt".
            if (realKey.Length == 1)
            {
                realKey = "0" + realKey;
            }
            // Anything not in the table, including input of three or more characters, gives "?".
            if (!this.GadmwListe.ContainsKey(realKey))
            {
                return "?";
            }
            return this.GadmwListe[realKey];
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGhmvKlartext(string)">
        ///         IDrgSpezifikation.GetGhmvKlartext
        ///     </see>
        /// </summary>
        public string GetGhmvKlartext(string ghmv)
        {
            // Unlike GST and GADMW codes, there is no leading-zero retry here; the key must match
            // exactly.
            if (ghmv.Length == 0)
            {
                return string.Empty;
            }
            if (!this.GhmvListe.ContainsKey(ghmv))
            {
                return "?";
            }
            return this.GhmvListe[ghmv];
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GhmvListe">IDrgSpezifikation.GhmvListe</see>
        /// </summary>
        public Dictionary<string, string> GhmvListe => _ghmvListe.Value;

        /// <summary>
        /// Built once, on the first use of GhmvListe or GetGhmvKlartext.
        /// </summary>
        protected abstract Dictionary<string, string> BuildGhmvListe();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetEffektivGewicht(string, string, int, int, int, int, bool, bool, string, bool)">
        ///         IDrgSpezifikation.GetEffektivGewicht
        ///     </see>
        /// </summary>
        public GewichtungsErgebnis GetEffektivGewicht(string drg, string mdc, int vwd, int entlGrund, int typHfa, int aufArt,
            bool behandlungImVerlegendenHausUnter24h, bool teilstationär, string fallzusammenführungsgrund, bool medianAbsenkung)
        {
            AbrechnungsDRG d;
            // The median-lowered variant is used only when it is requested and the DRG has a
            // median case count. Otherwise the DRG itself is weighted, including unknown codes
            // that resolve to IllegalDrg. A null or empty drg throws ArgumentException from
            // GetDRG.
            if (medianAbsenkung && this.GetDRG(drg).HatMedianFallzahl)
            {
                d = this.GetDRG(drg).MedianAbsenkung;
            }
            else
            {
                d = this.GetDRG(drg);
            }
            // The derived overload receives the resolved DRG object and no longer sees the
            // medianAbsenkung flag.
            return this.GetEffektivGewicht(d, mdc, vwd, entlGrund, typHfa, aufArt, behandlungImVerlegendenHausUnter24h,
                teilstationär, fallzusammenführungsgrund);
        }

        /// <summary>
        /// Does the weighting for an already resolved DRG; the public overload has already made the
        /// median choice.
        /// </summary>
        protected abstract GewichtungsErgebnis GetEffektivGewicht(AbrechnungsDRG drg, string mdc, int vwd, int entlGrund,
            int typHfa, int aufArt, bool behandlungImVerlegendenHausUnter24h, bool teilstationär,
            string fallzusammenführungsgrund);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.TypHfa(IGroupableFall, ReadOnlyCollection{IFabLine}, ReadOnlyCollection{IOpsLine})">IDrgSpezifikation.TypHfa</see>
        /// </summary>
        public int TypHfa(IGroupableFall fall, ReadOnlyCollection<IFabLine> fabLines, ReadOnlyCollection<IOpsLine> opsLines) => TypHauptAlgorithmus.TypHfa(this, fall, fabLines, opsLines);

        public abstract int Datenjahr { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.BelegAbteilung(int)">IDrgSpezifikation.BelegAbteilung</see>
        /// </summary>
        public bool BelegAbteilung(int abteilungstyp)
        {
            // Department types 3 through 6 return true. Types 1, 2, 7 and 8, and every other value
            // including invalid ones, return false.
            switch (abteilungstyp)
            {
                case 1: return false;
                case 2: return false;
                case 3: return true;
                case 4: return true;
                case 5: return true;
                case 6: return true;
                case 7: return false;
                case 8: return false;
                default: return false;
            }
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.CompareTo(IDrgSpezifikation)">IDrgSpezifikation.CompareTo</see>
        /// </summary>
        public int CompareTo(IDrgSpezifikation other)
        {
            // A null other sorts before this instance.
            if (other == null)
            {
                return 1;
            }
            // Orders specifications by certification date, earliest first. Equal dates compare as
            // 0, whatever the other properties are.
            return DateTime.Compare(Zertifizierungsdatum, other.Zertifizierungsdatum);
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IstOhnePflege">IDrgSpezifikation.IstOhnePflege</see>
        /// </summary>
        public virtual bool IstOhnePflege => false;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.Zusatzentgelte">IDrgSpezifikation.Zusatzentgelte</see>
        /// </summary>
        public virtual ZusatzentgeltManager Zusatzentgelte(bool inoffiziell) => _ze.Value;

        /// <summary>
        /// Called at most once, through the Lazy field. The base Zusatzentgelte ignores its
        /// inoffiziell flag and always returns this one instance.
        /// </summary>
        protected abstract ZusatzentgeltManager CreateZe();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.EuroErloes(string)">IDrgSpezifikation.EuroErloes</see>
        /// </summary>
        public virtual decimal? EuroErloes(string drg) => null;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGageKlartext(string)">IDrgSpezifikation.GetGageKlartext</see>
        /// </summary>
        public abstract string GetGageKlartext(string gage);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGDEPT(string, int)">IDrgSpezifikation.GetGDEPT</see>
        /// </summary>
        public IGdeptInfo GetGDEPT(string gdept, int codeNr) => null;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGDX(string, int)">IDrgSpezifikation.GetGDX</see>
        /// </summary>
        public abstract IGdxInfo GetGDX(string gdx, int codeNr);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGdept1Klartext(char)">IDrgSpezifikation.GetGdept1Klartext</see>
        /// </summary>
        public string GetGdept1Klartext(char c)
        {
            // Not supported by this base class; every call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGdept2Klartext(char)">IDrgSpezifikation.GetGdept2Klartext</see>
        /// </summary>
        public string GetGdept2Klartext(char c)
        {
            // Not supported by this base class; every call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGdx1Klartext(char)">IDrgSpezifikation.GetGdx1Klartext</see>
        /// </summary>
        public virtual string GetGdx1Klartext(char Used)
        {
            // A blank means no value and gives an empty string; '0' and '1' map to "N" and "J",
            // and any other character to "?".
            if (Used == ' ')
                return string.Empty;
            if (Used == '0')
                return "N";
            if (Used == '1')
                return "J";
            return "?";
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGdx2Klartext(char)">IDrgSpezifikation.GetGdx2Klartext</see>
        ///     <br />     </summary>
        public virtual string GetGdx2Klartext(char Status)
        {
            // Status codes '0' to '4' map to fixed texts, a blank to an empty string, and any
            // other character to "?".
            if (Status == ' ')
                return string.Empty;
            if (Status == '0')
                return "gültig";
            if (Status == '1')
                return "ungültig";
            if (Status == '2')
                return "Duplikat Hauptdiagnose";
            if (Status == '3')
                return "Konflikt zu Geschlecht";
            if (Status == '4')
                return "Konflikt zu Alter";
            return "?";
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.Name">IDrgSpezifikation.Name</see>
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.ValidSeekerVersion">IDrgSpezifikation.ValidSeekerVersion</see>
        /// </summary>
        public virtual string ValidSeekerVersion => Name;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGsrg1Klartext(char)">IDrgSpezifikation.GetGsrg1Klartext</see>
        /// </summary>
        public virtual string GetGsrg1Klartext(char c)
        {
            // Unlike GetGdx1Klartext, a blank returns a single space rather than an empty string.
            if (c == ' ')
                return " ";
            if (c == '0')
                return "N";
            if (c == '1')
                return "J";
            return "?";
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGsrg2Klartext(char)">IDrgSpezifikation.GetGsrg2Klartext</see>
        ///     <br />     </summary>
        public virtual string GetGsrg2Klartext(char Status)
        {
            // Same scheme as GetGdx2Klartext, but with codes up to '5' and different texts for '2'
            // and '5'.
            if (Status == ' ')
                return string.Empty;
            if (Status == '0')
                return "gültig";
            if (Status == '1')
                return "ungültig";
            if (Status == '2')
                return "nicht benutzt";
            if (Status == '3')
                return "Konflikt zu Geschlecht";
            if (Status == '4')
                return "Konflikt zu Alter";
            if (Status == '5')
                return "nicht spezifizierte OR-Prozedur";
            return "?";
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGsrg3Klartext(char)">IDrgSpezifikation.GetGsrg3Klartext</see>
        ///     <br />     </summary>
        public virtual string GetGsrg3Klartext(char OrStatus)
        {
            // Three procedure-class codes, '0' to '2'. A blank gives an empty string and any other
            // character "?".
            if (OrStatus == ' ')
                return string.Empty;
            if (OrStatus == '0')
                return "SRG";
            if (OrStatus == '1')
                return "OR-Proz.";
            if (OrStatus == '2')
                return "NonOR-Proz.";
            return "?";
        }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.FpKatalog">IDrgSpezifikation.FpKatalog</see>
        /// </summary>
        public abstract FpKatalogEnum FpKatalog { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.TypHauptAlgorithmus">IDrgSpezifikation.TypHauptAlgorithmus</see>
        /// </summary>
        public abstract TypHauptAlgorithmus TypHauptAlgorithmus { get; set; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.DiagnosenKatalog()">IDrgSpezifikation.DiagnosenKatalog</see>
        /// </summary>
        public abstract IDiagnosenKatalog DiagnosenKatalog();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.ProzedurenKatalog()">IDrgSpezifikation.ProzedurenKatalog</see>
        /// </summary>
        public abstract IProzedurenKatalog ProzedurenKatalog();

        /// <summary>
        ///     <see cref="IDrgSpezifikation.CmFormatString">IDrgSpezifikation.CmFormatString</see>
        /// </summary>
        public string CmFormatString => "0.000";

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GageListe">IDrgSpezifikation.GageListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GageListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGSRG(string, int)">IDrgSpezifikation.GetGSRG</see>
        /// </summary>
        public abstract IGsrgInfo GetGSRG(string gsrg, int codeNr);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGleaveKlartext(string)">IDrgSpezifikation.GetGleaveKlartext</see>
        /// </summary>
        public abstract string GetGleaveKlartext(string glos);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGlosKlartext(string)">IDrgSpezifikation.GetGlosKlartext</see>
        /// </summary>
        public abstract string GetGlosKlartext(string glos);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGsdfKlartext(string)">IDrgSpezifikation.GetGsdfKlartext</see>
        /// </summary>
        public abstract string GetGsdfKlartext(string gsdf);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGsepKlartext(string)">IDrgSpezifikation.GetGsepKlartext</see>
        /// </summary>
        public abstract string GetGsepKlartext(string gsep);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGsexKlartext(string)">IDrgSpezifikation.GetGsexKlartext</see>
        /// </summary>
        public abstract string GetGsexKlartext(string gsex);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGpdxKlartext(string)">IDrgSpezifikation.GetGpdxKlartext</see>
        /// </summary>
        public abstract string GetGpdxKlartext(string gpdx);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GlosListe">IDrgSpezifikation.GlosListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GlosListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IstAufnahmeverlegung(int, int, bool)">IDrgSpezifikation.IstAufnahmeverlegung</see>
        /// </summary>
        public abstract bool IstAufnahmeverlegung(int entlassgrund, int aufnahmeart,
            bool behandlungImVerlegendenHausUnter24h);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IstEntlassverlegung(int, int, bool)">IDrgSpezifikation.IstEntlassverlegung</see>
        /// </summary>
        public abstract bool IstEntlassverlegung(int entlassgrund, int aufnahmeart,
            bool behandlungImVerlegendenHausUnter24h);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetVerlegungskategorie(int, int, bool, string)">IDrgSpezifikation.GetVerlegungskategorie</see>
        ///     <br />     </summary>
        public abstract Verlegungskategorie GetVerlegungskategorie(int entlassgrund, int aufnahmeart,
            bool behandlungImVerlegendenHausUnter24h, string fallzusammenführungsgrund);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GsdfListe">IDrgSpezifikation.GsdfListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GsdfListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GsepListe">IDrgSpezifikation.GsepListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GsepListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GsexListe">IDrgSpezifikation.GsexListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GsexListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.Mindestmengen(bool)">IDrgSpezifikation.Mindestmengen</see>
        /// </summary>
        public abstract ReadOnlyCollection<MindestmengenManager> Mindestmengen(bool nativeOnly);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.Zertifizierungsdatum">IDrgSpezifikation.Zertifizierungsdatum</see>
        /// </summary>
        public abstract DateTime Zertifizierungsdatum { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.ZertifizierungInput(string)">IDrgSpezifikation.ZertifizierungInput</see>
        /// </summary>
        public abstract GrouperInput ZertifizierungInput(string s);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.ZertifizierungOutput(GrouperInput, GrouperOutput)">IDrgSpezifikation.ZertifizierungOutput</see>
        ///     <br />     </summary>
        public abstract string ZertifizierungOutput(GrouperInput input, GrouperOutput output);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IstOhneVarSachkosten">IDrgSpezifikation.IstOhneVarSachkosten</see>
        /// </summary>
        public virtual bool IstOhneVarSachkosten => false;

        /// <summary>
        ///     <see cref="IDrgSpezifikation.MitMutterAbgerechnetesNeugeborenes(string,bool,string)">IDrgSpezifikation.MitMutterAbgerechnetesNeugeborenes</see>
        /// </summary>
        public abstract bool MitMutterAbgerechnetesNeugeborenes(string drg, bool kurz24Std,
            string aufnahmeAnlass);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GEntryListe">IDrgSpezifikation.GEntryListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GEntryListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GAdmModeListe">IDrgSpezifikation.GAdmModeListe</see>
        /// </summary>
        public abstract Dictionary<string, string> GAdmModeListe { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGentryKlartext(string)">IDrgSpezifikation.GetGentryKlartext</see>
        /// </summary>
        public abstract string GetGentryKlartext(string gentry);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.GetGadmmodeKlartext(string)">IDrgSpezifikation.GetGadmmodeKlartext</see>
        /// </summary>
        public abstract string GetGadmmodeKlartext(string gadmmode);

        /// <summary>
        ///     <see cref="IDrgSpezifikation.BehandlungTeilstationäre">IDrgSpezifikation.BehandlungTeilstationäre</see>
        /// </summary>
        public abstract BehandlungTeilstationäreEnum BehandlungTeilstationäre { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IstÜbergangsgrouper">IDrgSpezifikation.IstÜbergangsgrouper</see>
        /// </summary>
        public abstract bool IstÜbergangsgrouper { get; }

        /// <summary>
        ///     <see cref="IDrgSpezifikation.IBR">IDrgSpezifikation.IBR</see>
        /// </summary>
        public abstract InvestitionsBewertungsrelationenKatalog IBR { get; }
    }
}
