/*
 * Reads one case record of the Version2014 layout from a field array that is already split, and
 * stores each field as the raw string at its position, index 0 to 30. Most properties return their
 * value through CleanString, a few return it unchanged, and values this layout does not carry come
 * back as constants. That lets code written against IFallLine and its sibling interfaces treat
 * this layout like the others. The Index properties give field positions to code that works on
 * split arrays, and ToStringCore writes the raw values back out in read order.
 */
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Internal and sealed, so only this assembly creates it and no subclass can change how the 31
    /// positions map to properties.
    /// </summary>
    internal sealed class FallLine2014 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        /// <summary>
        /// Each field keeps the text exactly as GetField returned it; cleaning happens only when a
        /// property is read, so ToStringCore can reproduce the input values.
        /// </summary>
        private readonly string ik;
        private readonly string standort;
        private readonly string entgeltbereich;
        private readonly string fallnummer;
        private readonly string versichertenId;
        private readonly string vertragskennzeichenP64Modell;
        private readonly string krankenkasse;
        private readonly string geburtsjahr;
        private readonly string geburtsmonat;
        private readonly string geschlecht;
        private readonly string plz;
        private readonly string aufnahmedatum;
        private readonly string aufnahmeanlass;
        private readonly string aufnahmegrund;
        private readonly string fallzusammenführung;
        private readonly string fallzusammenführungsgrund;
        private readonly string aufnahmegewicht;
        private readonly string entlassdatum;
        private readonly string entlassgrund;
        private readonly string altertage;
        private readonly string alterjahre;
        private readonly string patientennummer;
        private readonly string interkurrentedialysen;
        private readonly string beatmungsstunden;
        private readonly string behandlungsbeginn_vorstationaer;
        private readonly string behandlungstage_vorstationaer;
        private readonly string behandlungsende_nachstationaer;
        private readonly string behandlungstage_nachstationaer;
        private readonly string ik_verlegungskh;
        private readonly string belegungstage_anderer_entgeltbereich;
        private readonly string beurlaubungstage_bpflv_entgeltbereich;
        public FallLine2014(string[] fields)
        {
            // A null array fails the guard before any field is read; an array with fewer entries
            // is handled by GetField.
            Guard.ThrowIfNull(fields, "fields");
            // Positions are fixed by the Version2014 layout, with 0 to 3 identifying the case. The
            // Index properties below repeat some of these numbers, for example IndexPLZ 10 matches
            // the plz read here, so the two must change together.
            ik = Paragraph21Line.GetField(fields, 0);
            standort = Paragraph21Line.GetField(fields, 1);
            entgeltbereich = Paragraph21Line.GetField(fields, 2);
            fallnummer = Paragraph21Line.GetField(fields, 3);
            versichertenId = Paragraph21Line.GetField(fields, 4);
            vertragskennzeichenP64Modell = Paragraph21Line.GetField(fields, 5);
            krankenkasse = Paragraph21Line.GetField(fields, 6);
            geburtsjahr = Paragraph21Line.GetField(fields, 7);
            geburtsmonat = Paragraph21Line.GetField(fields, 8);
            geschlecht = Paragraph21Line.GetField(fields, 9);
            plz = Paragraph21Line.GetField(fields, 10);
            aufnahmedatum = Paragraph21Line.GetField(fields, 11);
            aufnahmeanlass = Paragraph21Line.GetField(fields, 12);
            aufnahmegrund = Paragraph21Line.GetField(fields, 13);
            fallzusammenführung = Paragraph21Line.GetField(fields, 14);
            fallzusammenführungsgrund = Paragraph21Line.GetField(fields, 15);
            aufnahmegewicht = Paragraph21Line.GetField(fields, 16);
            entlassdatum = Paragraph21Line.GetField(fields, 17);
            entlassgrund = Paragraph21Line.GetField(fields, 18);
            altertage = Paragraph21Line.GetField(fields, 19);
            alterjahre = Paragraph21Line.GetField(fields, 20);
            patientennummer = Paragraph21Line.GetField(fields, 21);
            interkurrentedialysen = Paragraph21Line.GetField(fields, 22);
            beatmungsstunden = Paragraph21Line.GetField(fields, 23);
            behandlungsbeginn_vorstationaer = Paragraph21Line.GetField(fields, 24);
            behandlungstage_vorstationaer = Paragraph21Line.GetField(fields, 25);
            behandlungsende_nachstationaer = Paragraph21Line.GetField(fields, 26);
            behandlungstage_nachstationaer = Paragraph21Line.GetField(fields, 27);
            ik_verlegungskh = Paragraph21Line.GetField(fields, 28);
            belegungstage_anderer_entgeltbereich = Paragraph21Line.GetField(fields, 29);
            beurlaubungstage_bpflv_entgeltbereich = Paragraph21Line.GetField(fields, 30);
        }

        /// <summary>
        /// Each position matches the GetField index used in the constructor for the same column.
        /// </summary>
        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;
        public int IndexPatientenNummer => 21;
        public int IndexVersichertenID => 4;
        public int IndexPLZ => 10;
        /// <summary>
        /// Minus one can never be an array position; it goes with Wohnort returning an empty
        /// string, because this layout has no Wohnort column.
        /// </summary>
        public int IndexWohnort => -1;
        public int IndexGeburtsjahr => 7;
        public int IndexGeburtsmonat => 8;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2014;
        /// <summary>
        /// IK and Standort pass through CleanString, while Entgeltbereich and Fallnummer below
        /// return exactly what was read.
        /// </summary>
        public override string IK => CleanString(ik);
        public override string Standort => CleanString(standort);
        public override string Entgeltbereich => entgeltbereich;
        public override string Fallnummer => fallnummer;
        /// <summary>
        /// VersichertenID, VertragskennzeichenP64Modell and, further down, Patientennummer also
        /// skip CleanString and return the stored text unchanged.
        /// </summary>
        public string VersichertenID => versichertenId;
        public string VertragskennzeichenP64Modell => vertragskennzeichenP64Modell;
        public string Krankenkasse => CleanString(krankenkasse);
        public string Geburtsjahr => CleanString(geburtsjahr);
        public string Geburtsmonat => CleanString(geburtsmonat);
        public string Geschlecht => CleanString(geschlecht);
        public string PLZ => CleanString(plz);
        public string Aufnahmedatum => CleanString(aufnahmedatum);
        public string Aufnahmeanlass => CleanString(aufnahmeanlass);
        public string Aufnahmegrund => CleanString(aufnahmegrund);
        public string Fallzusammenführung => CleanString(fallzusammenführung);
        public string Fallzusammenführungsgrund => CleanString(fallzusammenführungsgrund);
        public string Aufnahmegewicht => CleanString(aufnahmegewicht);
        public string Entlassdatum => CleanString(entlassdatum);
        public string Entlassgrund => CleanString(entlassgrund);
        public string AlterTage => CleanString(altertage);
        public string AlterJahre => CleanString(alterjahre);
        /// <summary>
        /// Urlaubstage and Versorgungstage have no column in this layout and always read as "0".
        /// </summary>
        public string Urlaubstage => "0";
        public string Patientennummer => patientennummer;
        public string InterkurrenteDialysen => CleanString(interkurrentedialysen);
        public string Versorgungstage => "0";
        public string Beatmungsstunden => CleanString(beatmungsstunden);
        public string BehandlungsbeginnVorstationär => CleanString(behandlungsbeginn_vorstationaer);
        public string BehandlungstageVorstationär => CleanString(behandlungstage_vorstationaer);
        public string BehandlungsendeNachstationär => CleanString(behandlungsende_nachstationaer);
        public string BehandlungstageNachstationär => CleanString(behandlungstage_nachstationaer);
        public string IkVerlegungsKh => CleanString(ik_verlegungskh);
        public string BelegungstageAusserhalbKhEntgG => CleanString(belegungstage_anderer_entgeltbereich);
        public string BeurlaubungstageImBpflvEntgeltbereich => CleanString(beurlaubungstage_bpflv_entgeltbereich);
        /// <summary>
        /// Each record of this layout reports a single episode and no merges: AnzahlEpisoden is "1"
        /// and every Zusammenlegungen count is "0".
        /// </summary>
        public string AnzahlEpisoden => "1";
        public string ZusammenlegungenInnerhalb30Tage => "0";
        public string ZusammenlegungenKomplikation => "0";
        public string ZusammenlegungenRückverlegung => "0";
        /// <summary>
        /// These properties, and those after Beatmungsstunden_int, have no source column here and
        /// always return an empty string.
        /// </summary>
        public string HFA301 => string.Empty;
        public string HFA => string.Empty;
        public string TypHFA => string.Empty;
        public string AnzahlTeilstationäreLeistungen => string.Empty;
        /// <summary>
        /// Explicit interface member, reachable only through an IFallLine reference; it converts
        /// the cleaned Beatmungsstunden text with Paragraph21Helper.ConvertToInt, so that helper
        /// decides how non-numeric text is treated.
        /// </summary>
        int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);

        public string Wohnort => string.Empty;
        public string BesondererFallModellvorhaben => string.Empty;
        public string FallStatus => string.Empty;
        public string VerweildauerIntensiv => string.Empty;
        public string DatumErsteSchlussrechnung => string.Empty;
        public string DatumLetzteRechnungskorrektur => string.Empty;

        protected override string ToStringCore()
        {
            // Joins the 31 stored raw values with semicolons in constructor order, not the cleaned
            // property values, so a line that is read and then written keeps its text. Constant
            // properties such as Urlaubstage are not written.
            return ik + ";" + standort + ";" + entgeltbereich + ";" + fallnummer + ";" + versichertenId + ";" + vertragskennzeichenP64Modell + ";" + krankenkasse + ";" + geburtsjahr + ";" + geburtsmonat + ";" + geschlecht + ";" + plz + ";" + aufnahmedatum + ";" + aufnahmeanlass + ";" + aufnahmegrund + ";" + fallzusammenführung + ";" + fallzusammenführungsgrund + ";" + aufnahmegewicht + ";" + entlassdatum + ";" + entlassgrund + ";" + altertage + ";" + alterjahre + ";" + patientennummer + ";" + interkurrentedialysen + ";" + beatmungsstunden + ";" + behandlungsbeginn_vorstationaer + ";" + behandlungstage_vorstationaer + ";" + behandlungsende_nachstationaer + ";" + behandlungstage_nachstationaer + ";" + ik_verlegungskh + ";" + belegungstage_anderer_entgeltbereich + ";" + beurlaubungstage_bpflv_entgeltbereich;
        }
    }
}
