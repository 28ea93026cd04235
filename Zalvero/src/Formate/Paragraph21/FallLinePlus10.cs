/*
 * Wraps one case line of the Paragraph21Plus1_0 layout: 34 semicolon-separated columns kept as
 * given in private fields, read from a split field array or passed in one by one. Most public
 * getters run the stored text through Paragraph21Line.CleanString on every read. ToStringCore
 * joins the unmodified fields, so output carries the stored values rather than the cleaned ones.
 * Interface members for columns this layout lacks return empty strings or fixed values, and the
 * Index properties give the column positions of selected fields, with -1 where no column exists.
 * The line also implements IFallzusammenführungLine, though both of its values are empty here.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    internal sealed class FallLinePlus10 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine
    {
        /// <summary>
        /// Fields are declared in column order 0 to 33, and the array constructor, the positional
        /// constructor and ToStringCore all rely on this same order.
        /// </summary>
        private readonly string ik;
        private readonly string standort;
        private readonly string fallnummer;
        private readonly string krankenkasse;
        private readonly string geburtsjahr;
        private readonly string geburtsmonat;
        private readonly string geschlecht;
        private readonly string plz;

        private readonly string aufnahmedatum;
        private readonly string aufnahmeanlass;
        private readonly string aufnahmegrund;
        private readonly string aufnahmegewicht;

        private readonly string entlassdatum;
        private readonly string entlassgrund;
        private readonly string altertage;
        private readonly string alterjahre;
        private readonly string urlaubstage;

        private readonly string patientennummer;
        private readonly string interkurrentedialysen;
        private readonly string beatmungsstunden;

        private readonly string behandlungsbeginn_vorstationaer;
        private readonly string behandlungstage_vorstationaer;
        private readonly string behandlungsende_nachstationaer;
        private readonly string behandlungstage_nachstationaer;
        private readonly string ik_verlegungskh;
        private readonly string belegungstage_ausserhalb_khentgg;

        /// <summary>
        /// Columns 26 to 33 come after the stay and treatment columns and are read and written in
        /// the same order as they are declared here.
        /// </summary>
        private readonly string _AnzahlEpisoden;
        private readonly string _Regel1;
        private readonly string _Regel2;
        private readonly string _Regel3;
        private readonly string _Hfa301;
        private readonly string _Hfa;
        private readonly string _TypHfa;
        private readonly string _AnzahlTeilstat;

        /// <summary>
        /// Each GetField index is the column position; for example, column 17 goes to
        /// patientennummer, which is why IndexPatientenNummer returns 17.
        /// </summary>
        public FallLinePlus10(string[] fields)
        {
            fields.ThrowIfNull(nameof(fields));
            this.ik = GetField(fields, 0);
            this.standort = GetField(fields, 1);
            this.fallnummer = GetField(fields, 2);
            this.krankenkasse = GetField(fields, 3);
            this.geburtsjahr = GetField(fields, 4);
            this.geburtsmonat = GetField(fields, 5);
            this.geschlecht = GetField(fields, 6);

            this.plz = GetField(fields, 7);

            this.aufnahmedatum = GetField(fields, 8);
            this.aufnahmeanlass = GetField(fields, 9);
            this.aufnahmegrund = GetField(fields, 10);
            this.aufnahmegewicht = GetField(fields, 11);
            this.entlassdatum = GetField(fields, 12);
            this.entlassgrund = GetField(fields, 13);
            this.altertage = GetField(fields, 14);
            this.alterjahre = GetField(fields, 15);
            this.urlaubstage = GetField(fields, 16);
            this.patientennummer = GetField(fields, 17);
            this.interkurrentedialysen = GetField(fields, 18);
            this.beatmungsstunden = GetField(fields, 19);

            this.behandlungsbeginn_vorstationaer = GetField(fields, 20);
            this.behandlungstage_vorstationaer = GetField(fields, 21);
            this.behandlungsende_nachstationaer = GetField(fields, 22);
            this.behandlungstage_nachstationaer = GetField(fields, 23);
            this.ik_verlegungskh = GetField(fields, 24);
            this.belegungstage_ausserhalb_khentgg = GetField(fields, 25);

            this._AnzahlEpisoden = GetField(fields, 26);
            this._Regel1 = GetField(fields, 27);
            this._Regel2 = GetField(fields, 28);
            this._Regel3 = GetField(fields, 29);
            this._Hfa301 = GetField(fields, 30);
            this._Hfa = GetField(fields, 31);
            this._TypHfa = GetField(fields, 32);
            this._AnzahlTeilstat = GetField(fields, 33);
        }

        /// <summary>
        /// Values are stored without checks or cleaning, and cleaning happens only when a getter is
        /// read.
        /// </summary>
        public FallLinePlus10(string ik, string standort, string fallnummer, string krankenkasse, string geburtsjahr, string geburtsmonat, string geschlecht, string plz, string aufnahmedatum, string aufnahmeanlass, string aufnahmegrund, string aufnahmegewicht, string entlassdatum, string entlassgrund, string altertage, string alterjahre, string urlaubstage, string patientennummer, string interkurrentedialysen, string beatmungsstunden, string behandlungsbeginn_vorstationaer, string behandlungstage_vorstationaer, string behandlungsende_nachstationaer, string behandlungstage_nachstationaer, string ik_verlegungskh, string belegungstage_ausserhalb_khentgg, string anzahlEpisoden, string regel1, string regel2, string regel3, string hfa301, string hfa, string typHfa, string anzahlTeilstat)
        {
            this.ik = ik;
            this.standort = standort;
            this.fallnummer = fallnummer;
            this.krankenkasse = krankenkasse;
            this.geburtsjahr = geburtsjahr;
            this.geburtsmonat = geburtsmonat;
            this.geschlecht = geschlecht;
            this.plz = plz;
            this.aufnahmedatum = aufnahmedatum;
            this.aufnahmeanlass = aufnahmeanlass;
            this.aufnahmegrund = aufnahmegrund;
            this.aufnahmegewicht = aufnahmegewicht;
            this.entlassdatum = entlassdatum;
            this.entlassgrund = entlassgrund;
            this.altertage = altertage;
            this.alterjahre = alterjahre;
            this.urlaubstage = urlaubstage;
            this.patientennummer = patientennummer;
            this.interkurrentedialysen = interkurrentedialysen;
            this.beatmungsstunden = beatmungsstunden;
            this.behandlungsbeginn_vorstationaer = behandlungsbeginn_vorstationaer;
            this.behandlungstage_vorstationaer = behandlungstage_vorstationaer;
            this.behandlungsende_nachstationaer = behandlungsende_nachstationaer;
            this.behandlungstage_nachstationaer = behandlungstage_nachstationaer;
            this.ik_verlegungskh = ik_verlegungskh;
            this.belegungstage_ausserhalb_khentgg = belegungstage_ausserhalb_khentgg;
            this._AnzahlEpisoden = anzahlEpisoden;
            this._Regel1 = regel1;
            this._Regel2 = regel2;
            this._Regel3 = regel3;
            this._Hfa301 = hfa301;
            this._Hfa = hfa;
            this._TypHfa = typHfa;
            this._AnzahlTeilstat = anzahlTeilstat;
        }

        /// <summary>
        /// Entgeltbereich has no column here, so this is -1 and the getter below returns the
        /// constant "DRG".
        /// </summary>
        public override int IndexEntgeltbereich => -1;

        public override int IndexFallnummer => 2;

        /// <summary>
        /// These positions must stay in step with the array constructor: 17, 7, 4 and 5 are the
        /// indices read into patientennummer, plz, geburtsjahr and geburtsmonat.
        /// </summary>
        public int IndexPatientenNummer => 17;

        /// <summary>
        /// -1 says the layout has no column for this value, matching the empty VersichertenID and
        /// Wohnort getters.
        /// </summary>
        public int IndexVersichertenID => -1;

        public int IndexPLZ => 7;

        public int IndexWohnort => -1;

        public int IndexGeburtsjahr => 4;

        public int IndexGeburtsmonat => 5;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus1_0;

        /// <summary>
        /// IK and Standort are cleaned before use, so UniqueKey in the base class is built from the
        /// cleaned IK and the raw Fallnummer.
        /// </summary>
        public override string IK => Paragraph21Line.CleanString(this.ik);

        public override string Standort => Paragraph21Line.CleanString(this.standort);

        public override string Entgeltbereich => "DRG";

        /// <summary>
        /// Fallnummer is returned uncleaned, unlike most other columns, so checks such as the "$WK"
        /// test in the base class see the text exactly as stored.
        /// </summary>
        public override string Fallnummer => this.fallnummer;

        /// <summary>
        /// Each of these getters calls CleanString again on every read rather than caching the
        /// result.
        /// </summary>
        public string Krankenkasse => CleanString(this.krankenkasse);

        public string Geburtsjahr => CleanString(this.geburtsjahr);

        public string Geburtsmonat => CleanString(this.geburtsmonat);

        public string Geschlecht => CleanString(this.geschlecht);

        public string PLZ => CleanString(this.plz);

        public string Aufnahmedatum => CleanString(this.aufnahmedatum);

        public string Aufnahmeanlass => CleanString(this.aufnahmeanlass);

        public string Aufnahmegrund => CleanString(this.aufnahmegrund);

        /// <summary>
        /// The layout carries no case-merge columns, so both values are empty even though the
        /// interface is implemented.
        /// </summary>
        public string Fallzusammenführung => string.Empty;

        public string Fallzusammenführungsgrund => string.Empty;

        public string Aufnahmegewicht => CleanString(this.aufnahmegewicht);

        public string Entlassdatum => CleanString(this.entlassdatum);

        public string Entlassgrund => CleanString(this.entlassgrund);

        /// <summary>
        /// The two age values come from separate columns, 14 and 15, and are returned as cleaned
        /// text; nothing here checks them against each other.
        /// </summary>
        public string AlterTage => CleanString(this.altertage);

        public string AlterJahre => CleanString(this.alterjahre);

        public string Urlaubstage => CleanString(this.urlaubstage);

        /// <summary>
        /// Returned raw, like Fallnummer, without CleanString.
        /// </summary>
        public string Patientennummer => this.patientennummer;

        public string InterkurrenteDialysen => CleanString(this.interkurrentedialysen);

        /// <summary>
        /// No column supplies this value, so it is always "0".
        /// </summary>
        public string Versorgungstage => "0";

        public string Beatmungsstunden => CleanString(this.beatmungsstunden);

        /// <summary>
        /// The pre- and post-inpatient columns 20 to 23 are passed through as text, and no date or
        /// number parsing happens in this class.
        /// </summary>
        public string BehandlungsbeginnVorstationär => CleanString(this.behandlungsbeginn_vorstationaer);

        public string BehandlungstageVorstationär => CleanString(this.behandlungstage_vorstationaer);

        public string BehandlungsendeNachstationär => CleanString(this.behandlungsende_nachstationaer);

        public string BehandlungstageNachstationär => CleanString(this.behandlungstage_nachstationaer);

        public string IkVerlegungsKh => CleanString(this.ik_verlegungskh);

        public string BelegungstageAusserhalbKhEntgG => CleanString(this.belegungstage_ausserhalb_khentgg);

        public string AnzahlEpisoden => CleanString(this._AnzahlEpisoden);

        /// <summary>
        /// The three rule columns _Regel1, _Regel2 and _Regel3 (positions 27 to 29) are exposed
        /// under these three names, in that order.
        /// </summary>
        public string ZusammenlegungenInnerhalb30Tage => CleanString(this._Regel1);

        public string ZusammenlegungenKomplikation => CleanString(this._Regel2);

        public string ZusammenlegungenRückverlegung => CleanString(this._Regel3);

        public string HFA301 => CleanString(this._Hfa301);

        /// <summary>
        /// Only double quotes are stripped here instead of calling CleanString, so a stored A01
        /// wrapped in double quotes comes out as A01 and every other character passes through.
        /// </summary>
        public string HFA => this._Hfa.Replace("\"", "");

        public string TypHFA => CleanString(this._TypHfa);

        public string AnzahlTeilstationäreLeistungen => CleanString(this._AnzahlTeilstat);

        /// <summary>
        /// Fixed at "0", as no column holds it.
        /// </summary>
        public string BeurlaubungstageImBpflvEntgeltbereich => "0";

        /// <summary>
        /// Explicit interface member: the cleaned Beatmungsstunden text is converted with
        /// Paragraph21Helper.ConvertToInt, and the member can only be reached through an IFallLine
        /// reference.
        /// </summary>
        int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(this.Beatmungsstunden);

        /// <summary>
        /// These members exist for the interface only; the layout has no such columns, so each
        /// returns an empty string.
        /// </summary>
        public string VersichertenID => string.Empty;

        public string VertragskennzeichenP64Modell => string.Empty;

        public string Wohnort => string.Empty;

        public string BesondererFallModellvorhaben => string.Empty;

        public string FallStatus => string.Empty;

        public string VerweildauerIntensiv => string.Empty;

        public string DatumErsteSchlussrechnung => string.Empty;

        public string DatumLetzteRechnungskorrektur => string.Empty;

        /// <summary>
        /// Joins the raw fields, not the cleaned getter values, in column order 0 to 33, so the
        /// output holds exactly what the constructors stored.
        /// </summary>
        protected override string ToStringCore()
        {
            return string.Join(";", new[]
            {
                this.ik, this.standort, this.fallnummer, this.krankenkasse, this.geburtsjahr, this.geburtsmonat, this.geschlecht, this.plz,
                this.aufnahmedatum, this.aufnahmeanlass, this.aufnahmegrund, this.aufnahmegewicht,
                this.entlassdatum, this.entlassgrund, this.altertage, this.alterjahre, this.urlaubstage,
                this.patientennummer, this.interkurrentedialysen, this.beatmungsstunden,
                this.behandlungsbeginn_vorstationaer, this.behandlungstage_vorstationaer, this.behandlungsende_nachstationaer, this.behandlungstage_nachstationaer, this.ik_verlegungskh, this.belegungstage_ausserhalb_khentgg,
                this._AnzahlEpisoden, this._Regel1, this._Regel2, this._Regel3, this._Hfa301, this._Hfa, this._TypHfa, this._AnzahlTeilstat
            });
        }
    }
}
