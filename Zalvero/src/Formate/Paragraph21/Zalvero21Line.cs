using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Zeile (= Falldatensatz einer Fallnummer) einer Paragraph21-Datei als ZALVERO-Format
    /// </summary>
    public sealed class Zalvero21Line : FalldatenParagraph21Line
    {
        #region Felder

        /// <summary>
        /// Every field is kept as the raw text of its column. Several getters cut the value to a
        /// maximum length only when it is read.
        /// </summary>
        private readonly string _ik;
        private readonly string _fallnummer;
        private readonly string _patnr;
        private readonly string _verweildauerintensiv;
        private readonly string _hauptfachabteilung;
        private readonly string _hauptfachabteilung301;
        private readonly string _typhauptfachabteilung;
        private readonly string _aufnehmendefachabteilung;
        private readonly string _aufnehmendefachabteilung301;
        private readonly string _entlassendefachabteilung;
        private readonly string _entlassendefachabteilung301;
        private readonly string _abgerechnetedrg;
        private readonly string _abgerechnetemdc;
        private readonly string _abgerechneterpccl;
        private readonly string _entgeltdrg;
        private readonly string _effektivgewicht;
        private readonly string _tagekurzliegerabschlag;
        private readonly string _tagelangliegerzuschlag;
        private readonly string _tageverlegungsabschlag;
        private readonly string _fallzusammenführung;
        private readonly string _zusatzentgelt1bezeichnung;
        private readonly string _zusatzentgelt1betrag;
        private readonly string _zusatzentgelt1anzahl;
        private readonly string _zusatzentgelt2bezeichnung;
        private readonly string _zusatzentgelt2betrag;
        private readonly string _zusatzentgelt2anzahl;
        private readonly string _zusatzentgelt3bezeichnung;
        private readonly string _zusatzentgelt3betrag;
        private readonly string _zusatzentgelt3anzahl;
        private readonly string _zusatzentgelt4bezeichnung;
        private readonly string _zusatzentgelt4betrag;
        private readonly string _zusatzentgelt4anzahl;
        private readonly string _zusatzentgelt5bezeichnung;
        private readonly string _zusatzentgelt5betrag;
        private readonly string _zusatzentgelt5anzahl;
        private readonly string _datumop;
        private readonly string _plz5;
        private readonly string _einweisenderarzt;
        private readonly string _ikaufnehmendeskrankenhaus;
        private readonly string _voraufenthaltbis24h;
        /// <summary>
        /// The Effektivgewicht text must be one or two digits, a comma and exactly three decimals.
        /// "1,234" and "12,345" match; "1,23", "123,456" and "1.234" do not.
        /// </summary>
        readonly Regex effGewRegex = new Regex(@"^\d{1,2}\,\d{3}$");

        #endregion Felder

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="s">Zeile aus Paragraph21-Datei als String</param>
        public Zalvero21Line(string s)
        {
            // Any failure while splitting or reading the fields is rethrown as
            // Paragraph21FileException, with the original exception as the inner one.
            try
            {
                // The file layout has forty columns, indexes 0 to 39. IndexFallnummer must stay at
                // 1 to match the column read into _fallnummer.
                string[] fields = Paragraph21Line.GetFields(s);
                _ik = Paragraph21Line.GetField(fields, 0);
                _fallnummer = Paragraph21Line.GetField(fields, 1);
                _patnr = Paragraph21Line.GetField(fields, 2);
                _verweildauerintensiv = Paragraph21Line.GetField(fields, 3);
                _hauptfachabteilung = Paragraph21Line.GetField(fields, 4);
                _hauptfachabteilung301 = Paragraph21Line.GetField(fields, 5);
                _typhauptfachabteilung = Paragraph21Line.GetField(fields, 6);
                _aufnehmendefachabteilung = Paragraph21Line.GetField(fields, 7);
                _aufnehmendefachabteilung301 = Paragraph21Line.GetField(fields, 8);
                _entlassendefachabteilung = Paragraph21Line.GetField(fields, 9);
                _entlassendefachabteilung301 = Paragraph21Line.GetField(fields, 10);
                _abgerechnetedrg = Paragraph21Line.GetField(fields, 11);
                _abgerechnetemdc = Paragraph21Line.GetField(fields, 12);
                _abgerechneterpccl = Paragraph21Line.GetField(fields, 13);
                _entgeltdrg = Paragraph21Line.GetField(fields, 14);
                _effektivgewicht = Paragraph21Line.GetField(fields, 15);
                _tagekurzliegerabschlag = Paragraph21Line.GetField(fields, 16);
                // In the file, the Verlegungsabschlag days (column 17) come before the
                // Langliegerzuschlag days (column 18). The constructors take their parameters in
                // the other order, so keep the columns and the parameters mapped by name, not by
                // position.
                _tageverlegungsabschlag = Paragraph21Line.GetField(fields, 17);
                _tagelangliegerzuschlag = Paragraph21Line.GetField(fields, 18);
                _fallzusammenführung = Paragraph21Line.GetField(fields, 19);
                _zusatzentgelt1bezeichnung = Paragraph21Line.GetField(fields, 20);
                _zusatzentgelt1betrag = Paragraph21Line.GetField(fields, 21);
                _zusatzentgelt1anzahl = Paragraph21Line.GetField(fields, 22);
                _zusatzentgelt2bezeichnung = Paragraph21Line.GetField(fields, 23);
                _zusatzentgelt2betrag = Paragraph21Line.GetField(fields, 24);
                _zusatzentgelt2anzahl = Paragraph21Line.GetField(fields, 25);
                _zusatzentgelt3bezeichnung = Paragraph21Line.GetField(fields, 26);
                _zusatzentgelt3betrag = Paragraph21Line.GetField(fields, 27);
                _zusatzentgelt3anzahl = Paragraph21Line.GetField(fields, 28);
                _zusatzentgelt4bezeichnung = Paragraph21Line.GetField(fields, 29);
                _zusatzentgelt4betrag = Paragraph21Line.GetField(fields, 30);
                _zusatzentgelt4anzahl = Paragraph21Line.GetField(fields, 31);
                _zusatzentgelt5bezeichnung = Paragraph21Line.GetField(fields, 32);
                _zusatzentgelt5betrag = Paragraph21Line.GetField(fields, 33);
                _zusatzentgelt5anzahl = Paragraph21Line.GetField(fields, 34);
                _datumop = Paragraph21Line.GetField(fields, 35);
                _plz5 = Paragraph21Line.GetField(fields, 36);
                _einweisenderarzt = Paragraph21Line.GetField(fields, 37);
                _ikaufnehmendeskrankenhaus = Paragraph21Line.GetField(fields, 38);
                _voraufenthaltbis24h = Paragraph21Line.GetField(fields, 39);
            }
            catch (Exception e)
            {
                throw new Paragraph21FileException("Fehler beim Lesen von ZALVERO-Datei.", e);
            }
        }

        /// <summary>
        /// Konstruktor mit Feldwerten als Text
        /// </summary>
        /// <param name="ik">IK-Nummer</param>
        /// <param name="fallnummer">Interne Fallnummer</param>
        /// <param name="patnr">Pseudonymisierte PatientenID</param>
        /// <param name="vwdi">Verweildauer Intensiv</param>
        /// <param name="hfa">Hauptfachabteilung alt</param>
        /// <param name="hfa301">Hauptfachabteilung 301</param>
        /// <param name="typhfa">Typ der Hauptfachabteilung</param>
        /// <param name="afa">aufnehmende Fachabteilung alt</param>
        /// <param name="afa301">aufnehmende Fachabteilung 301</param>
        /// <param name="efa">entlassende Fachabteilung alt</param>
        /// <param name="efa301">entlassende Fachabteilung 301</param>
        /// <param name="drg">abgerechnete DRG</param>
        /// <param name="mdc">abgerechnete MDC</param>
        /// <param name="pccl">abgerechnetem PCCL</param>
        /// <param name="entgelt">Entgelt DRG-Fallpauschale</param>
        /// <param name="effgewicht">Effektivgewicht</param>
        /// <param name="tagekurz">Tage des Kurzliegerabschlags</param>
        /// <param name="tagelang">Tage des Langliegerzuschlags</param>
        /// <param name="tageverl">Tage des Verlegungsabschlags</param>
        /// <param name="fallzusammen">Flag "Ist eine Fallzusammenführung"</param>
        /// <param name="ze1a">Zusatzentgelt1Bezeichnung</param>
        /// <param name="ze1b">Zusatzentgelt1Betrag</param>
        /// <param name="ze1c">Zusatzentgelt1Anzahl</param>
        /// <param name="ze2a">Zusatzentgelt2Bezeichnung</param>
        /// <param name="ze2b">Zusatzentgelt2Betrag</param>
        /// <param name="ze2c">Zusatzentgelt2Anzahl</param>
        /// <param name="ze3a">Zusatzentgelt3Bezeichnung</param>
        /// <param name="ze3b">Zusatzentgelt3Betrag</param>
        /// <param name="ze3c">Zusatzentgelt3Anzahl</param>
        /// <param name="ze4a">Zusatzentgelt4Bezeichnung</param>
        /// <param name="ze4b">Zusatzentgelt4Betrag</param>
        /// <param name="ze4c">Zusatzentgelt4Anzahl</param>
        /// <param name="ze5a">Zusatzentgelt5Bezeichnung</param>
        /// <param name="ze5b">Zusatzentgelt5Betrag</param>
        /// <param name="ze5c">Zusatzentgelt5Anzahl</param>
        /// <param name="datumop">Datum der vorherrschenden OP-Prozedur</param>
        /// <param name="plz5">Die ersten 5 Stellen der Postleitzahl</param>
        /// <param name="arzt">Kennzeichen des einweisenden Arztes</param>
        /// <param name="ikaufn">IK des aufnehmenden Krankenhaus</param>
        /// <param name="flag24h">Voraufenthalt bis 24h</param>
        public Zalvero21Line(string ik, string fallnummer, string patnr, string vwdi,
            string hfa, string hfa301, string typhfa,
            string afa, string afa301, string efa, string efa301,
            string drg, string mdc, string pccl, string entgelt, string effgewicht,
            string tagekurz, string tagelang, string tageverl, string fallzusammen,
            string ze1a, string ze1b, string ze1c,
            string ze2a, string ze2b, string ze2c,
            string ze3a, string ze3b, string ze3c,
            string ze4a, string ze4b, string ze4c,
            string ze5a, string ze5b, string ze5c,
            string datumop, string plz5, string arzt, string ikaufn, string flag24h)
        {
            // The values are stored exactly as given, with no check and no conversion, so null
            // stays null until a getter reads it.
            _ik = ik;
            _fallnummer = fallnummer;
            _patnr = patnr;
            _verweildauerintensiv = vwdi;
            _hauptfachabteilung = hfa;
            _hauptfachabteilung301 = hfa301;
            _typhauptfachabteilung = typhfa;
            _aufnehmendefachabteilung = afa;
            _aufnehmendefachabteilung301 = afa301;
            _entlassendefachabteilung = efa;
            _entlassendefachabteilung301 = efa301;
            _abgerechnetedrg = drg;
            _abgerechnetemdc = mdc;
            _abgerechneterpccl = pccl;
            _entgeltdrg = entgelt;
            _effektivgewicht = effgewicht;
            _tagekurzliegerabschlag = tagekurz;
            _tagelangliegerzuschlag = tagelang;
            _tageverlegungsabschlag = tageverl;
            _fallzusammenführung = fallzusammen;
            _zusatzentgelt1bezeichnung = ze1a;
            _zusatzentgelt1betrag = ze1b;
            _zusatzentgelt1anzahl = ze1c;
            _zusatzentgelt2bezeichnung = ze2a;
            _zusatzentgelt2betrag = ze2b;
            _zusatzentgelt2anzahl = ze2c;
            _zusatzentgelt3bezeichnung = ze3a;
            _zusatzentgelt3betrag = ze3b;
            _zusatzentgelt3anzahl = ze3c;
            _zusatzentgelt4bezeichnung = ze4a;
            _zusatzentgelt4betrag = ze4b;
            _zusatzentgelt4anzahl = ze4c;
            _zusatzentgelt5bezeichnung = ze5a;
            _zusatzentgelt5betrag = ze5b;
            _zusatzentgelt5anzahl = ze5c;
            _datumop = datumop;
            _plz5 = plz5;
            _einweisenderarzt = arzt;
            _ikaufnehmendeskrankenhaus = ikaufn;
            _voraufenthaltbis24h = flag24h;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="ik">IK-Nummer</param>
        /// <param name="fallnummer">Interne Fallnummer</param>
        /// <param name="patnr">Pseudonymisierte PatientenID</param>
        /// <param name="vwdi">Verweildauer Intensiv</param>
        /// <param name="hfa">Hauptfachabteilung alt</param>
        /// <param name="hfa301">Hauptfachabteilung 301</param>
        /// <param name="typhfa">Typ der Hauptfachabteilung</param>
        /// <param name="afa">aufnehmende Fachabteilung alt</param>
        /// <param name="afa301">aufnehmende Fachabteilung 301</param>
        /// <param name="efa">entlassende Fachabteilung alt</param>
        /// <param name="efa301">entlassende Fachabteilung 301</param>
        /// <param name="drg">abgerechnete DRG</param>
        /// <param name="mdc">abgerechnete MDC</param>
        /// <param name="pccl">abgerechnetem PCCL</param>
        /// <param name="entgelt">Entgelt DRG-Fallpauschale</param>
        /// <param name="effgewicht">Effektivgewicht</param>
        /// <param name="tagekurz">Tage des Kurzliegerabschlags</param>
        /// <param name="tagelang">Tage des Langliegerzuschlags</param>
        /// <param name="tageverl">Tage des Verlegungsabschlags</param>
        /// <param name="fallzusammen">Flag "Ist eine Fallzusammenführung"</param>
        /// <param name="ze1a">Zusatzentgelt1Bezeichnung</param>
        /// <param name="ze1b">Zusatzentgelt1Betrag</param>
        /// <param name="ze1c">Zusatzentgelt1Anzahl</param>
        /// <param name="ze2a">Zusatzentgelt2Bezeichnung</param>
        /// <param name="ze2b">Zusatzentgelt2Betrag</param>
        /// <param name="ze2c">Zusatzentgelt2Anzahl</param>
        /// <param name="ze3a">Zusatzentgelt3Bezeichnung</param>
        /// <param name="ze3b">Zusatzentgelt3Betrag</param>
        /// <param name="ze3c">Zusatzentgelt3Anzahl</param>
        /// <param name="ze4a">Zusatzentgelt4Bezeichnung</param>
        /// <param name="ze4b">Zusatzentgelt4Betrag</param>
        /// <param name="ze4c">Zusatzentgelt4Anzahl</param>
        /// <param name="ze5a">Zusatzentgelt5Bezeichnung</param>
        /// <param name="ze5b">Zusatzentgelt5Betrag</param>
        /// <param name="ze5c">Zusatzentgelt5Anzahl</param>
        /// <param name="datumop">Datum der vorherrschenden OP-Prozedur nach Prozedurenkatalog § 301 SGB V</param>
        /// <param name="plz5">Die ersten 5 Stellen der Postleitzahl nach PLZ-Verzeichnis gemäß § 219 SGB V</param>
        /// <param name="arzt">Kennzeichen des einweisenden Arztes nach § 301 Absatz 1 SGB V</param>
        /// <param name="ikaufn">IK des aufnehmenden Krankenhaus</param>
        /// <param name="flag24h">Voraufenthalt bis 24h</param>
        public Zalvero21Line(int ik, string fallnummer, string patnr, int vwdi,
            string hfa, int hfa301, int typhfa,
            string afa, int afa301, string efa, int efa301,
            string drg, string mdc, int pccl, double entgelt, double effgewicht,
            int tagekurz, int tagelang, int tageverl, int fallzusammen,
            string ze1a, double ze1b, int ze1c,
            string ze2a, double ze2b, int ze2c,
            string ze3a, double ze3b, int ze3c,
            string ze4a, double ze4b, int ze4c,
            string ze5a, double ze5b, int ze5c,
            DateTime datumop, string plz5, string arzt, string ikaufn, int flag24h)
        {
            // ToString() without a format provider uses the current culture. The text of the
            // double values (Entgelt, Beträge) therefore depends on the culture of the running
            // thread. Effektivgewicht is written with a comma and three decimals, because
            // EffektivgewichtGültig checks the stored text against a comma pattern.
            _ik = ik.ToString(); ;
            _fallnummer = fallnummer;
            _patnr = patnr;
            _verweildauerintensiv = vwdi.ToString();
            _hauptfachabteilung = hfa;
            _hauptfachabteilung301 = hfa301.ToString();
            _typhauptfachabteilung = typhfa.ToString();
            _aufnehmendefachabteilung = afa;
            _aufnehmendefachabteilung301 = afa301.ToString();
            _entlassendefachabteilung = efa;
            _entlassendefachabteilung301 = efa301.ToString();
            _abgerechnetedrg = drg;
            _abgerechnetemdc = mdc;
            _abgerechneterpccl = pccl.ToString();
            _entgeltdrg = entgelt.ToString();
            _effektivgewicht = effgewicht.ToString("0.000", new NumberFormatInfo { NumberDecimalSeparator = "," });
            _tagekurzliegerabschlag = tagekurz.ToString();
            _tagelangliegerzuschlag = tagelang.ToString();
            _tageverlegungsabschlag = tageverl.ToString();
            _fallzusammenführung = fallzusammen.ToString();
            _zusatzentgelt1bezeichnung = ze1a;
            _zusatzentgelt1betrag = ze1b.ToString();
            _zusatzentgelt1anzahl = ze1c.ToString();
            _zusatzentgelt2bezeichnung = ze2a;
            _zusatzentgelt2betrag = ze2b.ToString();
            _zusatzentgelt2anzahl = ze2c.ToString();
            _zusatzentgelt3bezeichnung = ze3a;
            _zusatzentgelt3betrag = ze3b.ToString();
            _zusatzentgelt3anzahl = ze3c.ToString();
            _zusatzentgelt4bezeichnung = ze4a;
            _zusatzentgelt4betrag = ze4b.ToString();
            _zusatzentgelt4anzahl = ze4c.ToString();
            _zusatzentgelt5bezeichnung = ze5a;
            _zusatzentgelt5betrag = ze5b.ToString();
            _zusatzentgelt5anzahl = ze5c.ToString();
            // The date is turned into the text form of the file by the helper, so DatumOP has the
            // same shape as a value read from a file.
            _datumop = Paragraph21Helper.ConvertFromDate(datumop);
            _plz5 = plz5;
            _einweisenderarzt = arzt;
            _ikaufnehmendeskrankenhaus = ikaufn;
            _voraufenthaltbis24h = flag24h.ToString();
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// Spaltenindex für Entgeltbereich (im ZALVERO-Format nicht vorhanden)
        /// </summary>
        public override int IndexEntgeltbereich { get { return -1; } }

        /// <summary>
        /// Spaltenindex für Fallnummer
        /// </summary>
        public override int IndexFallnummer { get { return 1; } }

        /// <summary>
        /// Zeilenformat als Paragraph21.Version
        /// </summary>
        public override Paragraph21Version Paragraph21Version { get { throw new NotSupportedException(); } }

        /// <summary>
        /// IK-Nummer
        /// </summary>
        public override string IK { get { return _ik; } }

        /// <summary>
        /// Interne Fallnummer
        /// </summary>
        public override string Fallnummer { get { return Paragraph21Helper.MaxLenString(_fallnummer, 255); } }

        /// <summary>
        /// Standort (für Paragraph21-ZALVERO immer leer, für OPS-Datei Standort)
        /// </summary>
        public override string Standort { get { return String.Empty; } }

        /// <summary>
        /// Entgeltbereich
        /// </summary>
        public override string Entgeltbereich { get { return "DRG"; } }

        /// <summary>
        /// Pseudonymisierte PatientenID
        /// </summary>
        public string PatientNummer { get { return Paragraph21Helper.MaxLenString(_patnr, 255); } }

        /// <summary>
        /// Dauer der reinen Intensivbehandlungszeit (PEPP + Nicht-PEPP OPS-Kodes)
        /// </summary>
        public string VerweildauerIntensiv { get { return _verweildauerintensiv; } }

        /// <summary>
        /// Hauptfachabteilung
        /// </summary>
        public string Hauptfachabteilung { get { return Paragraph21Helper.MaxLenString(_hauptfachabteilung, 255); } }

        /// <summary>
        /// Hauptfachabteilung nach §301 SGB V
        /// </summary>
        public string Hauptfachabteilung301 { get { return _hauptfachabteilung301; } }

        /// <summary>
        /// Typ der Hauptfachabteilung
        /// </summary>
        public string TypHauptfachabteilung { get { return _typhauptfachabteilung; } }

        /// <summary>
        /// Aufnehmende Fachabteilung als Text (vor 2019: lt. deutschlandweitem Fachabteilungsschlüssel § 2a FPV, ab 2019: Fachabteilungsschlüssel gemäß § 17b KHG)
        /// </summary>
        public string AufnehmendeFachabteilung { get { return Paragraph21Helper.MaxLenString(_aufnehmendefachabteilung, 255); } }

        /// <summary>
        /// Aufnehmende Fachabteilung nach §301 SGB V
        /// </summary>
        public string AufnehmendeFachabteilung301 { get { return _aufnehmendefachabteilung301; } }

        /// <summary>
        /// Entlassende Fachabteilung als Text (vor 2019: lt. deutschlandweitem Fachabteilungsschlüssel § 2a FPV, ab 2019: Fachabteilungsschlüssel gemäß § 17b KHG)
        /// </summary>
        public string EntlassendeFachabteilung { get { return Paragraph21Helper.MaxLenString(_entlassendefachabteilung, 255); } }

        /// <summary>
        /// Entlassende Fachabteilung nach §301 SGB V
        /// </summary>
        public string EntlassendeFachabteilung301 { get { return _entlassendefachabteilung301; } }

        /// <summary>
        /// Es liegt eine abgerechnete DRG vor
        /// </summary>
        public bool HatAbgerechneteDRG
        {
            // The result depends on the text returned by MaxLenString. A null or empty DRG column
            // both count as "no DRG".
            get
            {
                if (AbgerechneteDRG == null)
                    return false;
                if (AbgerechneteDRG.Length <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// ggf. DRG-Code, immer 4-stellig (abgerechnete DRG)
        /// </summary>
        public string AbgerechneteDRG { get { return Paragraph21Helper.MaxLenString(_abgerechnetedrg, 4); } }

        /// <summary>
        /// ggf. MDC-Code, immer 3-stellig (abgerechnete MDC)
        /// </summary>
        public string AbgerechneteMDC { get { return Paragraph21Helper.MaxLenString(_abgerechnetemdc, 3); } }

        /// <summary>
        /// PCCL mit 0 (für 0), 1, 2, 3 oder 4 (abgerechneter PCCL)
        /// </summary>
        public string AbgerechneterPCCL { get { return _abgerechneterpccl; } }

        /// <summary>
        /// DRG-Fallpauschale
        /// </summary>
        public string EntgeltDRG { get { return _entgeltdrg; } }

        /// <summary>
        /// Effektivgewicht (ohne Abschläge)
        /// </summary>
        public string Effektivgewicht { get { return _effektivgewicht; } }

        /// <summary>
        /// Tage des Kurzliegerabschlags (gemäß Kurzlieger-Definition des InEK)
        /// </summary>
        public string TageKurzliegerAbschlag { get { return _tagekurzliegerabschlag; } }

        /// <summary>
        /// Tage des Langliegerzuschlags (nach Länger-Liegen-Regel des InEK)
        /// </summary>
        public string TageLangliegerZuschlag { get { return _tagelangliegerzuschlag; } }

        /// <summary>
        /// Tage des Verlegungsabschlags nach § 4 Absatz 3 FPV
        /// </summary>
        public string TageVerlegungsAbschlag { get { return _tageverlegungsabschlag; } }

        /// <summary>
        /// Flag Fallzusammenführung (JA oder NEIN)
        /// </summary>
        public string FlagFallzusammenführung { get { return _fallzusammenführung; } }

        /// <summary>
        /// Zusatzentgelt1Bezeichnung
        /// </summary>
        public string Zusatzentgelt1Bezeichnung { get { return Paragraph21Helper.MaxLenString(_zusatzentgelt1bezeichnung, 4); } }

        /// <summary>
        /// Zusatzentgelt1Betrag
        /// </summary>
        public string Zusatzentgelt1Betrag { get { return _zusatzentgelt1betrag; } }

        /// <summary>
        /// Zusatzentgelt1Anzahl
        /// </summary>
        public string Zusatzentgelt1Anzahl { get { return _zusatzentgelt1anzahl; } }

        /// <summary>
        /// Zusatzentgelt2Bezeichnung
        /// </summary>
        public string Zusatzentgelt2Bezeichnung { get { return Paragraph21Helper.MaxLenString(_zusatzentgelt2bezeichnung, 4); } }

        /// <summary>
        /// Zusatzentgelt2Betrag
        /// </summary>
        public string Zusatzentgelt2Betrag { get { return _zusatzentgelt2betrag; } }

        /// <summary>
        /// Zusatzentgelt2Anzahl
        /// </summary>
        public string Zusatzentgelt2Anzahl { get { return _zusatzentgelt2anzahl; } }

        /// <summary>
        /// Zusatzentgelt3Bezeichnung
        /// </summary>
        public string Zusatzentgelt3Bezeichnung { get { return Paragraph21Helper.MaxLenString(_zusatzentgelt3bezeichnung, 4); } }

        /// <summary>
        /// Zusatzentgelt3Betrag
        /// </summary>
        public string Zusatzentgelt3Betrag { get { return _zusatzentgelt3betrag; } }

        /// <summary>
        /// Zusatzentgelt3Anzahl
        /// </summary>
        public string Zusatzentgelt3Anzahl { get { return _zusatzentgelt3anzahl; } }

        /// <summary>
        /// Zusatzentgelt4Bezeichnung
        /// </summary>
        public string Zusatzentgelt4Bezeichnung { get { return Paragraph21Helper.MaxLenString(_zusatzentgelt4bezeichnung, 4); } }

        /// <summary>
        /// Zusatzentgelt4Betrag
        /// </summary>
        public string Zusatzentgelt4Betrag { get { return _zusatzentgelt4betrag; } }

        /// <summary>
        /// Zusatzentgelt4Anzahl
        /// </summary>
        public string Zusatzentgelt4Anzahl { get { return _zusatzentgelt4anzahl; } }

        /// <summary>
        /// Zusatzentgelt5Bezeichnung
        /// </summary>
        public string Zusatzentgelt5Bezeichnung { get { return Paragraph21Helper.MaxLenString(_zusatzentgelt5bezeichnung, 4); } }

        /// <summary>
        /// Zusatzentgelt5Betrag
        /// </summary>
        public string Zusatzentgelt5Betrag { get { return _zusatzentgelt5betrag; } }

        /// <summary>
        /// Zusatzentgelt5Anzahl
        /// </summary>
        public string Zusatzentgelt5Anzahl { get { return _zusatzentgelt5anzahl; } }

        /// <summary>
        /// Datum der vorherrschenden OP-Prozedur nach Prozedurenkatalog § 301 SGB V
        /// </summary>
        public string DatumOP { get { return _datumop; } }

        /// <summary>
        /// Die ersten 5 Stellen der Postleitzahl nach PLZ-Verzeichnis gemäß § 219 SGB V
        /// </summary>
        public string PLZ5 { get { return Paragraph21Helper.MaxLenString(_plz5, 5); } }

        /// <summary>
        /// Kennzeichen des einweisenden Arztes nach § 301 Absatz 1 SGB V
        /// </summary>
        public string EinweisenderArzt { get { return Paragraph21Helper.MaxLenString(_einweisenderarzt, 10); } }

        /// <summary>
        /// IK des aufnehmenden Krankenhaus
        /// </summary>
        public string IkAufnehmendesKrankenhaus { get { return Paragraph21Helper.MaxLenString(_ikaufnehmendeskrankenhaus, 9); } }

        /// <summary>
        /// Voraufenthalt bis 24h (1 für JA, 0 für NEIN)
        /// </summary>
        public string VoraufenthaltBis24h { get { return _voraufenthaltbis24h; } }

        /// <summary>
        /// Gibt an, ob die Effektivgewicht-Angabe korrekt ist
        /// </summary>
        public bool EffektivgewichtGültig 
        {
            get 
            {
                // An empty value counts as valid, so missing weights are accepted.
                if (String.IsNullOrEmpty(Effektivgewicht))
                    return true;
                // A value that parses to zero in any form counts as valid even if it does not
                // match the pattern. "0" and "0,000" are accepted; "2,5" is rejected by the
                // pattern.
                double x = -1;
                if (Double.TryParse(this.Effektivgewicht, out x) && x == 0)
                    return true;
                return this.effGewRegex.IsMatch(Effektivgewicht);
            }
        }

        /// <summary>
        /// Abteilungstyp aus dem Typ der Hauptfachabteilung (0, wenn leer oder ungültig)
        /// </summary>
        public int Abteilungstyp
        {
            get
            {
                // The result is 0 when the type is empty, not an integer, or rejected by
                // Abteilungstyp.IsValid. Callers cannot tell these cases apart from each other.
                string typhfa = this.TypHauptfachabteilung;
                if (String.IsNullOrEmpty(typhfa))
                    return 0;
                int x; 
                if (Int32.TryParse(typhfa, out x) && Zalvero.Common.Abteilungstyp.IsValid(x))
                    return x;
                return 0;
            }
        }

        #endregion Eigenschaften

        /// <summary>
        /// Writes the forty fields in file order (column 17 Verlegungsabschlag before column 18
        /// Langliegerzuschlag).
        /// </summary>
        protected override string ToStringCore()
        {
            return string.Join(def.ToString(), new[]
            {
                _ik, _fallnummer, _patnr, _verweildauerintensiv, _hauptfachabteilung, _hauptfachabteilung301, _typhauptfachabteilung,
                _aufnehmendefachabteilung, _aufnehmendefachabteilung301, _entlassendefachabteilung, _entlassendefachabteilung301,
                _abgerechnetedrg, _abgerechnetemdc, _abgerechneterpccl, _entgeltdrg, _effektivgewicht,
                _tagekurzliegerabschlag, _tageverlegungsabschlag, _tagelangliegerzuschlag, _fallzusammenführung,
                _zusatzentgelt1bezeichnung, _zusatzentgelt1betrag, _zusatzentgelt1anzahl,
                _zusatzentgelt2bezeichnung, _zusatzentgelt2betrag, _zusatzentgelt2anzahl,
                _zusatzentgelt3bezeichnung, _zusatzentgelt3betrag, _zusatzentgelt3anzahl,
                _zusatzentgelt4bezeichnung, _zusatzentgelt4betrag, _zusatzentgelt4anzahl,
                _zusatzentgelt5bezeichnung, _zusatzentgelt5betrag, _zusatzentgelt5anzahl,
                _datumop, _plz5, _einweisenderarzt, _ikaufnehmendeskrankenhaus, _voraufenthaltbis24h
            });
        }

        /// <summary>
        /// Methode zum parsen von ZALVERO-Zeilen
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static System.Collections.Generic.IEnumerable<Zalvero21Line> ParseCollection(System.Collections.Generic.IEnumerable<string> lines)
        {
            // The lines are parsed eagerly into a list. The first unreadable line throws a
            // Paragraph21FileException, and no partial list is returned.
            System.Collections.Generic.List<Zalvero21Line> list = new System.Collections.Generic.List<Zalvero21Line>();
            foreach (string line in lines)
            {
                // Each line goes through the text constructor, so it needs the forty-column layout
                // read above.
                Zalvero21Line zeile = new Zalvero21Line(line);
                list.Add(zeile);
            }
            return list;
        }

   }
}
