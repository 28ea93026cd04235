/*
 * Holds the billing values of one DRG entry as read-only properties that are set once in the
 * constructor. These are six weight values chosen by department type, plus length-of-stay limits,
 * per-day markdowns and markups, transfer deductions and flags, each kept separately for Haupt-
 * and Belegabteilung. The two shorter constructors chain into the longest one, which checks the
 * rates for negatives and assigns everything. Callers pick the Haupt or Beleg variant through the
 * bool-taking methods, where true always selects the Beleg value. Derived members produce the
 * partition letter, the three-character DRG prefix and its description via the optional
 * IDrgSpezifikation, and the Grundstufe state, while IllegalDrg builds a placeholder entry.
 */
using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Marked as an immutable object, and every property is get-only except MedianAbsenkung, which
    /// can be assigned after construction.
    /// </summary>
    [ImmutableObject(true)]
    public sealed class AbrechnungsDRG
    {
        /// <summary>
        /// May be null, as IllegalDrg passes null. DRG3Klartext is its only reader and returns an
        /// empty string in that case.
        /// </summary>
        private IDrgSpezifikation _Spec;
        /// <summary>
        /// Raw value that may be null or empty. HatGrundstufe treats both as "no Grundstufe", while
        /// Grundstufe throws only for null and returns an empty string as it is.
        /// </summary>
        private string _Grundstufe;

        /// <summary>
        /// Takes a single mittlere Verweildauer, lower limit and upper limit and passes each value
        /// twice, so the Haupt and Beleg properties get identical values. The per-day rates,
        /// deductions and flags stay separate. MedianFallzahl and both Pflege weights become null.
        /// </summary>
        public AbrechnungsDRG(IDrgSpezifikation spec, string drg, SGS sgs, string grundstufe, string mdc, Partition partition, string bezeichnung, double bewertungsrelation1, double bewertungsrelation2, double bewertungsrelation3, double bewertungsrelation4, double bewertungsrelation5, double bewertungsrelation6, double mVwd, int ugVwd, double abwertungProTagHaupt, double abwertungProTagBeleg, int ogVwd, double aufwertungProTagHaupt, double aufwertungProTagBeleg, double extVerlAbschlagHaupt, double extVerlAbschlagBeleg, bool verlegungspauschaleHaupt, bool verlegungspauschaleBeleg, bool ausnahmeWiederaufnahmeHaupt, bool ausnahmeWiederaufnahmeBeleg, bool teilstationärAbrechenbar, bool cmiRelevant)
            : this(spec, drg, sgs, grundstufe, mdc, partition, bezeichnung, bewertungsrelation1, bewertungsrelation2, bewertungsrelation3, bewertungsrelation4, bewertungsrelation5, bewertungsrelation6, mVwd, mVwd, ugVwd, ugVwd, abwertungProTagHaupt, abwertungProTagBeleg, ogVwd, ogVwd, aufwertungProTagHaupt, aufwertungProTagBeleg, extVerlAbschlagHaupt, extVerlAbschlagBeleg, verlegungspauschaleHaupt, verlegungspauschaleBeleg, ausnahmeWiederaufnahmeHaupt, ausnahmeWiederaufnahmeBeleg, teilstationärAbrechenbar, cmiRelevant, null, null, null)
        {
        }

        /// <summary>
        /// Takes separate Haupt and Beleg values for every field and passes null for MedianFallzahl
        /// and both Pflege weights.
        /// </summary>
        public AbrechnungsDRG(IDrgSpezifikation spec, string drg, SGS sgs, string grundstufe, string mdc, Partition partition, string bezeichnung, double bewertungsrelation1, double bewertungsrelation2, double bewertungsrelation3, double bewertungsrelation4, double bewertungsrelation5, double bewertungsrelation6, double mVwdHaupt, double mVwdBeleg, int ugVwdHaupt, int ugVwdBeleg, double abwertungProTagHaupt, double abwertungProTagBeleg, int ogVwdHaupt, int ogVwdBeleg, double aufwertungProTagHaupt, double aufwertungProTagBeleg, double extVerlAbschlagHaupt, double extVerlAbschlagBeleg, bool verlegungspauschaleHaupt, bool verlegungspauschaleBeleg, bool ausnahmeWiederaufnahmeHaupt, bool ausnahmeWiederaufnahmeBeleg, bool teilstationärAbrechenbar, bool cmiRelevant)
            : this(spec, drg, sgs, grundstufe, mdc, partition, bezeichnung, bewertungsrelation1, bewertungsrelation2, bewertungsrelation3, bewertungsrelation4, bewertungsrelation5, bewertungsrelation6, mVwdHaupt, mVwdBeleg, ugVwdHaupt, ugVwdBeleg, abwertungProTagHaupt, abwertungProTagBeleg, ogVwdHaupt, ogVwdBeleg, aufwertungProTagHaupt, aufwertungProTagBeleg, extVerlAbschlagHaupt, extVerlAbschlagBeleg, verlegungspauschaleHaupt, verlegungspauschaleBeleg, ausnahmeWiederaufnahmeHaupt, ausnahmeWiederaufnahmeBeleg, teilstationärAbrechenbar, cmiRelevant, null, null, null)
        {
        }

        /// <summary>
        /// Every other constructor ends here, so any validation or new field belongs in this
        /// overload.
        /// </summary>
        public AbrechnungsDRG(IDrgSpezifikation spec, string drg, SGS sgs, string grundstufe, string mdc, Partition partition, string bezeichnung, double bewertungsrelation1, double bewertungsrelation2, double bewertungsrelation3, double bewertungsrelation4, double bewertungsrelation5, double bewertungsrelation6, double mVwdHaupt, double mVwdBeleg, int ugVwdHaupt, int ugVwdBeleg, double abwertungProTagHaupt, double abwertungProTagBeleg, int ogVwdHaupt, int ogVwdBeleg, double aufwertungProTagHaupt, double aufwertungProTagBeleg, double extVerlAbschlagHaupt, double extVerlAbschlagBeleg, bool verlegungspauschaleHaupt, bool verlegungspauschaleBeleg, bool ausnahmeWiederaufnahmeHaupt, bool ausnahmeWiederaufnahmeBeleg, bool teilstationärAbrechenbar, bool cmiRelevant, int? medianFallzahl, decimal? bewertungsrelationPflegeHaupt, decimal? bewertungsrelationPflegeBeleg)
        {
            // Only the six weights, the per-day markdowns and markups and the transfer deductions
            // are checked for negatives. The stay limits, mittlere Verweildauer, MedianFallzahl
            // and Pflege weights are stored unchecked. The checks run before any assignment, so a
            // rejected value stops construction.
            Guard.ThrowIfNegative(bewertungsrelation1, nameof(bewertungsrelation1));
            Guard.ThrowIfNegative(bewertungsrelation2, nameof(bewertungsrelation2));
            Guard.ThrowIfNegative(bewertungsrelation3, nameof(bewertungsrelation3));
            Guard.ThrowIfNegative(bewertungsrelation4, nameof(bewertungsrelation4));
            Guard.ThrowIfNegative(bewertungsrelation5, nameof(bewertungsrelation5));
            Guard.ThrowIfNegative(bewertungsrelation6, nameof(bewertungsrelation6));
            Guard.ThrowIfNegative(abwertungProTagHaupt, nameof(abwertungProTagHaupt));
            Guard.ThrowIfNegative(abwertungProTagBeleg, nameof(abwertungProTagBeleg));
            Guard.ThrowIfNegative(aufwertungProTagHaupt, nameof(aufwertungProTagHaupt));
            Guard.ThrowIfNegative(aufwertungProTagBeleg, nameof(aufwertungProTagBeleg));
            Guard.ThrowIfNegative(extVerlAbschlagHaupt, nameof(extVerlAbschlagHaupt));
            Guard.ThrowIfNegative(extVerlAbschlagBeleg, nameof(extVerlAbschlagBeleg));

            // Stored as passed, and null is accepted here.
            _Spec = spec;

            Drg = drg;
            Mdc = mdc;
            Partition = partition;
            Bezeichnung = bezeichnung;

            Bewertungsrelation1 = bewertungsrelation1;
            Bewertungsrelation2 = bewertungsrelation2;
            Bewertungsrelation3 = bewertungsrelation3;
            Bewertungsrelation4 = bewertungsrelation4;
            Bewertungsrelation5 = bewertungsrelation5;
            Bewertungsrelation6 = bewertungsrelation6;

            MvwdHauptabteilung = mVwdHaupt;
            MvwdBelegabteilung = mVwdBeleg;

            ErsterTagMitKurzliegerAbschlagHauptabteilung = ugVwdHaupt;
            ErsterTagMitKurzliegerAbschlagBelegabteilung = ugVwdBeleg;

            AbwertungProTagHauptabteilung = abwertungProTagHaupt;
            AbwertungProTagBelegabteilung = abwertungProTagBeleg;

            ErsterTagMitLangliegerZuschlagHauptabteilung = ogVwdHaupt;
            ErsterTagMitLangliegerZuschlagBelegabteilung = ogVwdBeleg;

            AufwertungProTagHauptabteilung = aufwertungProTagHaupt;
            AufwertungProTagBelegabteilung = aufwertungProTagBeleg;

            ExtVerlAbschlagHauptabteilung = extVerlAbschlagHaupt;
            ExtVerlAbschlagBelegabteilung = extVerlAbschlagBeleg;

            VerlegungspauschaleHauptabteilung = verlegungspauschaleHaupt;
            VerlegungspauschaleBelegabteilung = verlegungspauschaleBeleg;

            AusnahmeWiederaufnahmeHauptabteilung = ausnahmeWiederaufnahmeHaupt;
            AusnahmeWiederaufnahmeBelegabteilung = ausnahmeWiederaufnahmeBeleg;

            TeilstationärAbrechenbar = teilstationärAbrechenbar;
            CmiRelevant = cmiRelevant;
            MedianFallzahl = medianFallzahl;
            BewertungsrelationPflegeHauptabteilung = bewertungsrelationPflegeHaupt;
            BewertungsrelationPflegeBelegabteilung = bewertungsrelationPflegeBeleg;

            SGS = sgs;
            _Grundstufe = grundstufe;
        }

        public string Drg { get; }

        public string Mdc { get; }

        public string Bezeichnung { get; }

        public Partition Partition { get; }

        /// <summary>
        /// Maps exactly the three partitions A, M and O to their one-letter text. Any other numeric
        /// value of the enum, for example one produced by a cast, raises
        /// InvalidEnumArgumentException.
        /// </summary>
        private static string GetPartitionKlartext(Partition partition)
        {
            switch (partition)
            {
                case Partition.A: return "A";
                case Partition.M: return "M";
                case Partition.O: return "O";
                default:
                    throw new InvalidEnumArgumentException(nameof(partition), (int)partition, typeof(Partition));
            }
        }

        /// <summary>
        /// Computed on every read from Partition, so it throws for the same out-of-range values as
        /// GetPartitionKlartext.
        /// </summary>
        public string PartitionKlartext
        {
            get { return GetPartitionKlartext(Partition); }
        }

        /// <summary>
        /// At most one of these three flags is true. For a partition value other than O, A or M,
        /// all three are false.
        /// </summary>
        public bool OperativeDrg => Partition == Partition.O;

        public bool AndereDrg => Partition == Partition.A;

        public bool MedizinischeDrg => Partition == Partition.M;

        /// <summary>
        /// Besides department type 1, this value is also returned for types 7 and 8.
        /// </summary>
        public double Bewertungsrelation1 { get; }

        public double Bewertungsrelation2 { get; }

        public double Bewertungsrelation3 { get; }

        public double Bewertungsrelation4 { get; }

        public double Bewertungsrelation5 { get; }

        public double Bewertungsrelation6 { get; }

        /// <summary>
        /// Gibt Bewertungsrelation des Abteilungstypen zurück
        /// </summary>
        /// <param name="abteilungstyp">Abteilungstyp</param>
        /// <returns>Wert der Bewertungsrelation</returns>
        public double Bewertungsrelation(Abteilungstyp abteilungstyp)
        {
            // Forwards the type's Nummer to the int overload, so both overloads give the same
            // result for the same number.
            return Bewertungsrelation(abteilungstyp.Nummer);
        }

        /// <summary>
        /// Types 1 to 6 map to the matching property, types 7 and 8 reuse Bewertungsrelation1, and
        /// any other number returns 0 instead of throwing. For example, 3 gives
        /// Bewertungsrelation3, 8 gives Bewertungsrelation1, and 0 or 9 gives 0.
        /// </summary>
        public double Bewertungsrelation(int abteilungsTyp)
        {
            switch (abteilungsTyp)
            {
                case 1: return Bewertungsrelation1;
                case 2: return Bewertungsrelation2;
                case 3: return Bewertungsrelation3;
                case 4: return Bewertungsrelation4;
                case 5: return Bewertungsrelation5;
                case 6: return Bewertungsrelation6;
                case 7: return Bewertungsrelation1;
                case 8: return Bewertungsrelation1;
                default: return 0;
            }
        }

        /// <summary>
        /// Mittlere Verweildauer für funktionale FA-Abteilungsart
        /// </summary>
        public double Mvwd(bool belegAbteilung)
        {
            // All the bool-taking selectors in this class share this pattern: true reads the
            // Belegabteilung property and false reads the Hauptabteilung property.
            return belegAbteilung ? MvwdBelegabteilung : MvwdHauptabteilung;
        }

        /// <summary>
        /// Mittlere Verweildauer der Hauptabteilung
        /// </summary>
        public double MvwdHauptabteilung { get; }

        /// <summary>
        /// Mittlere Verweildauer der Belegabteilung
        /// </summary>
        public double MvwdBelegabteilung { get; }

        /// <summary>
        /// Erster Tag mit Kurzlieger-Abschlag für funktionale FA-Abteilungsart
        /// </summary>
        public int ErsterTagMitKurzliegerAbschlag(bool belegAbteilung)
        {
            return belegAbteilung ? ErsterTagMitKurzliegerAbschlagBelegabteilung : ErsterTagMitKurzliegerAbschlagHauptabteilung;
        }

        /// <summary>
        /// Erster Tag mit Kurzlieger-Abschlag der Hauptabteilung
        /// </summary>
        public int ErsterTagMitKurzliegerAbschlagHauptabteilung { get; }

        /// <summary>
        /// Erster Tag mit Kurzlieger-Abschlag der Belegabteilung
        /// </summary>
        public int ErsterTagMitKurzliegerAbschlagBelegabteilung { get; }

        /// <summary>
        /// Abwertung pro Tag unter der unteren Grenzverweildauer für funktionale FA-Abteilungsart
        /// </summary>
        public double AbwertungProTag(bool belegAbteilung)
        {
            return belegAbteilung ? AbwertungProTagBelegabteilung : AbwertungProTagHauptabteilung;
        }

        /// <summary>
        /// Abwertung pro Tag unter der unteren Grenzverweildauer der Hauptabteilung
        /// </summary>
        public double AbwertungProTagHauptabteilung { get; }

        /// <summary>
        /// Abwertung pro Tag unter der unteren Grenzverweildauer der Belegabteilung
        /// </summary>
        public double AbwertungProTagBelegabteilung { get; }

        /// <summary>
        /// Erster Tag mit Langlieger-Zuschlag für funktionale FA-Abteilungsart
        /// </summary>
        public int ErsterTagMitLangliegerZuschlag(bool belegAbteilung)
        {
            return belegAbteilung
                ? ErsterTagMitLangliegerZuschlagBelegabteilung
                : ErsterTagMitLangliegerZuschlagHauptabteilung;
        }

        /// <summary>
        /// Erster Tag mit Langlieger-Zuschlag der Hauptabteilung
        /// </summary>
        public int ErsterTagMitLangliegerZuschlagHauptabteilung { get; }

        /// <summary>
        /// Erster Tag mit Langlieger-Zuschlag der Belegabteilung
        /// </summary>
        public int ErsterTagMitLangliegerZuschlagBelegabteilung { get; }

        /// <summary>
        /// Aufwertung pro Tag über der oberen Grenzverweildauer für funktionale FA-Abteilungsart
        /// </summary>
        public double AufwertungProTag(bool belegAbteilung)
        {
            return belegAbteilung ? AufwertungProTagBelegabteilung : AufwertungProTagHauptabteilung;
        }

        /// <summary>
        /// Aufwertung pro Tag über der oberen Grenzverweildauer der Hauptabteilung
        /// </summary>
        public double AufwertungProTagHauptabteilung { get; }

        /// <summary>
        /// Aufwertung pro Tag über der oberen Grenzverweildauer der Belegabteilung
        /// </summary>
        public double AufwertungProTagBelegabteilung { get; }

        /// <summary>
        /// Externer Verlegungsabschlag anhand funktionaler FA-Abteilungsart
        /// </summary>
        public double ExtVerlAbschlag(bool belegAbteilung)
        {
            return belegAbteilung ? ExtVerlAbschlagBelegabteilung : ExtVerlAbschlagHauptabteilung;
        }

        /// <summary>
        /// Externer Verlegungsabschlag der Hauptabteilung
        /// </summary>
        public double ExtVerlAbschlagHauptabteilung { get; }

        /// <summary>
        /// Externer Verlegungsabschlag der Belegabteilung
        /// </summary>
        public double ExtVerlAbschlagBelegabteilung { get; }

        /// <summary>
        /// Verlegungspauschale anhand funktionaler FA-Abteilungsart vorhanden
        /// </summary>
        public bool Verlegungspauschale(bool belegAbteilung)
        {
            return belegAbteilung ? VerlegungspauschaleBelegabteilung : VerlegungspauschaleHauptabteilung;
        }

        /// <summary>
        /// Verlegungspauschale der Hauptabteilung vorhanden
        /// </summary>
        public bool VerlegungspauschaleHauptabteilung { get; }

        /// <summary>
        /// Verlegungspauschale der Belegabteilung vorhanden
        /// </summary>
        public bool VerlegungspauschaleBelegabteilung { get; }

        /// <summary>
        /// Ausnahme Wiederaufnahme anhand funktionaler FA-Abteilungsart vorhanden
        /// </summary>
        public bool AusnahmeWiederaufnahme(bool belegAbteilung)
        {
            return belegAbteilung ? AusnahmeWiederaufnahmeBelegabteilung : AusnahmeWiederaufnahmeHauptabteilung;
        }

        /// <summary>
        /// Ausnahme Wiederaufnahme der Hauptabteilung vorhanden
        /// </summary>
        public bool AusnahmeWiederaufnahmeHauptabteilung { get; }

        /// <summary>
        /// Ausnahme Wiederaufnahme der Belegabteilung vorhanden
        /// </summary>
        public bool AusnahmeWiederaufnahmeBelegabteilung { get; }

        public bool TeilstationärAbrechenbar { get; }

        public bool CmiRelevant { get; }

        /// <summary>
        /// Takes the first three characters of Drg, for example "????" gives "???". The substring
        /// call throws if Drg is shorter than three characters, and fails on a null Drg.
        /// </summary>
        public string DRG3
        {
            get { return Drg.Substring(0, 3); }
        }

        /// <summary>
        /// Gibt Klartext des 3-stelligen DRGs zurück,
        /// Klartext ist abhängig von Katalogversionen und Grouperjahr
        /// </summary>
        public string DRG3Klartext
        {
            // Returns an empty string when no specification was supplied. Otherwise it asks the
            // specification for the description of the three-character prefix, so it also needs
            // Drg to have at least three characters.
            get
            {
                return _Spec == null
                    ? string.Empty
                    : _Spec.BasisDrgBezeichnung(DRG3);
            }
        }

        public int? MedianFallzahl { get; }

        /// <summary>
        /// True whenever a MedianFallzahl was passed to the full constructor. The two shorter
        /// constructors always leave it false.
        /// </summary>
        public bool HatMedianFallzahl
        {
            get { return MedianFallzahl.HasValue; }
        }

        public decimal? BewertungsrelationPflegeHauptabteilung { get; }

        public decimal? BewertungsrelationPflegeBelegabteilung { get; }

        /// <summary>
        /// Falls back to the Haupt value unless beleg is true and the Beleg value is present and
        /// positive. For example, with beleg true, a Beleg value of 0 and a Haupt value of 1.2, it
        /// returns 1.2. The result is null when the chosen Haupt value is null.
        /// </summary>
        public decimal? BewertungsrelationPflege(bool beleg)
        {
            if (beleg && BewertungsrelationPflegeBelegabteilung.HasValue && BewertungsrelationPflegeBelegabteilung.Value > 0)
                return BewertungsrelationPflegeBelegabteilung;

            return BewertungsrelationPflegeHauptabteilung;
        }

        /// <summary>
        /// Not set by any constructor, so it stays null until a caller assigns it.
        /// </summary>
        public AbrechnungsDRG MedianAbsenkung { get; set; }

        public SGS SGS { get; }

        /// <summary>
        /// Checks run in order: a null Grundstufe, SGS.na, or an empty string each give false. So
        /// an entry with a non-empty Grundstufe still reports none when its SGS is na.
        /// </summary>
        public bool HatGrundstufe
        {
            get
            {
                if (_Grundstufe == null)
                    return false;

                if (SGS == SGS.na)
                    return false;

                return _Grundstufe.Length > 0;
            }
        }

        /// <summary>
        /// Throws NotSupportedException only for a null value. An empty string is returned even
        /// though HatGrundstufe is false for it, so callers should test HatGrundstufe first.
        /// </summary>
        public string Grundstufe
        {
            get
            {
                if (_Grundstufe == null)
                    throw new NotSupportedException();

                return _Grundstufe;
            }
        }

        /// <summary>
        /// Depends only on SGS and never on the stored Grundstufe text: it is true for SGS.na and
        /// SGS.SGS0 and false for every other level.
        /// </summary>
        public bool DrgDerGrundstufe
        {
            get
            {
                return SGS == SGS.na || 
                       SGS == SGS.SGS0;
            }
        }

        /// <summary>
        /// Builds a new instance on every read through the 31-argument overload. It uses Drg
        /// "????", partition A, SGS.na, a null specification and Grundstufe, and all numeric values
        /// 0. Of the flags, only AusnahmeWiederaufnahmeBelegabteilung and TeilstationärAbrechenbar
        /// are true. Its Grundstufe getter therefore throws and DRG3Klartext is empty.
        /// </summary>
        public static AbrechnungsDRG IllegalDrg
        {
            get
            {
                return new AbrechnungsDRG(null, "????", SGS.na, null, "", Partition.A, "", 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0, 0, 0, 0, 0, 0, 0d, 0d, 0d, 0d, false, false, false, true, true, false);
            }
        }

        /// <summary>
        /// Type 1 returns the code unchanged, and every other number, including 0 or negatives,
        /// appends an underscore and the number. For example, ("ABCD", 1) gives "ABCD" and ("ABCD",
        /// 2) gives "ABCD_2".
        /// </summary>
        public static string GetDrgId(string drg, int typHfa)
        {
            if (typHfa == 1)
                return drg;

            return $"{drg}_{typHfa}";
        }
    }
}
