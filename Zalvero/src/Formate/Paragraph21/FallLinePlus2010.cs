/*
 * Holds one case row of the Plus2010 format as 33 strings. The constructor captures them once and
 * nothing changes them afterwards. Most getters pass the stored text through
 * Paragraph21Line.CleanString on every read, and nothing is cached. The Index properties report
 * the zero-based columns that consumers use to find the patient, postcode, birth and case-number
 * fields in a split line, with -1 for columns this format lacks. Members without a column return
 * fixed values, and ToStringCore writes the raw stored values back out in column order.
 */
namespace Zalvero.Formate.Paragraph21
{
    using System;

    /// <summary>
    /// One case row of the Plus2010 case-data format. Fields are stored as read and cleaned on
    /// access. Members that have no column in this format return a fixed empty or default value.
    /// </summary>
    internal sealed class FallLinePlus2010 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        /// <summary>
        /// The fields are declared in a different order from the columns. The underscore-prefixed
        /// fields are not grouped with their column neighbours. Use the constructor or
        /// ToStringCore, not this list, to see which column a field holds.
        /// </summary>
        private readonly string _belegungstage_anderer_entgeltbereich;
        private readonly string _beurlaubungstage_bpflv_entgeltbereich;
        private readonly string _entgeltbereich;
        private readonly string _fallzusammenführung;
        private readonly string _fallzusammenführungsgrund;
        /// <summary>
        /// Columns 0 to 11 follow from here in constructor order, except that _entgeltbereich
        /// (column 2) is declared above.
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
        private readonly string patientennummer;
        private readonly string interkurrentedialysen;
        private readonly string beatmungsstunden;
        private readonly string behandlungsbeginn_vorstationaer;
        private readonly string behandlungstage_vorstationaer;
        private readonly string behandlungsende_nachstationaer;
        private readonly string behandlungstage_nachstationaer;
        private readonly string ik_verlegungskh;
        /// <summary>
        /// These four fields hold the last columns, 29 to 32, in order: _Hfa301, _Hfa, _TypHfa,
        /// _AnzahlTeilstat.
        /// </summary>
        private readonly string _Hfa301;
        private readonly string _Hfa;
        private readonly string _TypHfa;
        private readonly string _AnzahlTeilstat;

        /// <summary>
        /// The parameter order differs from the field order. Entgeltbereich is the third argument,
        /// and the Fallzusammenführung pair comes after Aufnahmegrund. Callers must pass values in
        /// this order, not in the order of the field list.
        /// </summary>
        public FallLinePlus2010(string ik, string standort, string entgeltbereich, string fallnummer, string krankenkasse, string geburtsjahr, string geburtsmonat, string geschlecht, string plz, string aufnahmedatum, string aufnahmeanlass, string aufnahmegrund, string fallzusammenführung, string fallzusammenführungsgrund, string aufnahmegewicht, string entlassdatum, string entlassgrund, string altertage, string alterjahre, string patientennummer, string interkurrentedialysen, string beatmungsstunden, string behandlungsbeginn_vorstationaer, string behandlungstage_vorstationaer, string behandlungsende_nachstationaer, string behandlungstage_nachstationaer, string ik_verlegungskh, string belegungstage_anderer_entgeltbereich, string beurlaubungstage_bpflv_entgeltbereich, string hfa301, string hfa, string typHfa, string anzahlTeilstat)
        {
            // Arguments are stored unchanged, with no null or length check. A null value reaches
            // the getters as it is. CleanString decides how it is handled in most getters, but HFA
            // dereferences its value directly.
            this.ik = ik;
            this.standort = standort;
            this._entgeltbereich = entgeltbereich;
            this.fallnummer = fallnummer;
            this.krankenkasse = krankenkasse;
            this.geburtsjahr = geburtsjahr;
            this.geburtsmonat = geburtsmonat;
            this.geschlecht = geschlecht;
            this.plz = plz;
            this.aufnahmedatum = aufnahmedatum;
            this.aufnahmeanlass = aufnahmeanlass;
            this.aufnahmegrund = aufnahmegrund;
            // Columns 12 and 13 are stored here, between aufnahmegrund at 11 and aufnahmegewicht
            // at 14.
            this._fallzusammenführung = fallzusammenführung;
            this._fallzusammenführungsgrund = fallzusammenführungsgrund;
            this.aufnahmegewicht = aufnahmegewicht;
            this.entlassdatum = entlassdatum;
            this.entlassgrund = entlassgrund;
            this.altertage = altertage;
            this.alterjahre = alterjahre;
            this.patientennummer = patientennummer;
            this.interkurrentedialysen = interkurrentedialysen;
            this.beatmungsstunden = beatmungsstunden;
            this.behandlungsbeginn_vorstationaer = behandlungsbeginn_vorstationaer;
            this.behandlungstage_vorstationaer = behandlungstage_vorstationaer;
            this.behandlungsende_nachstationaer = behandlungsende_nachstationaer;
            this.behandlungstage_nachstationaer = behandlungstage_nachstationaer;
            this.ik_verlegungskh = ik_verlegungskh;
            // Column 27 is the other-Entgeltbereich occupancy days and column 28 is the BPflV
            // leave days. They come before the four HFA-related columns.
            this._belegungstage_anderer_entgeltbereich = belegungstage_anderer_entgeltbereich;
            this._beurlaubungstage_bpflv_entgeltbereich = beurlaubungstage_bpflv_entgeltbereich;
            this._Hfa301 = hfa301;
            this._Hfa = hfa;
            this._TypHfa = typHfa;
            this._AnzahlTeilstat = anzahlTeilstat;
        }

        /// <summary>
        /// Column positions in the source line are zero-based. They agree with the constructor's
        /// argument order: entgeltbereich third, fallnummer fourth.
        /// </summary>
        public override int IndexEntgeltbereich
        {
            get
            {
                // This must match the constructor's third argument, or code that locates
                // Entgeltbereich by index reads a different column.
                return 2;
            }
        }

        public override int IndexFallnummer
        {
            get
            {
                // Column 3 follows ik (0), standort (1) and entgeltbereich (2).
                return 3;
            }
        }

        /// <summary>
        /// Hex 0x13 is column 19, which is patientennummer's position among the constructor
        /// arguments.
        /// </summary>
        public int IndexPatientenNummer
        {
            get
            {
                return 0x13;
            }
        }

        /// <summary>
        /// -1 marks a column that this format does not have. Consumers must check for it before
        /// indexing a field array.
        /// </summary>
        public int IndexVersichertenID
        {
            get
            {
                return -1;
            }
        }

        public int IndexPLZ
        {
            get
            {
                // Counting ik 0, standort 1, entgeltbereich 2, fallnummer 3, krankenkasse 4,
                // geburtsjahr 5, geburtsmonat 6 and geschlecht 7, plz lands at 8.
                return 8;
            }
        }

        public int IndexWohnort
        {
            get
            {
                // This agrees with the Wohnort property, which returns string.Empty for every
                // instance.
                return -1;
            }
        }

        public int IndexGeburtsjahr
        {
            get
            {
                // Geburtsjahr is column 5, directly after krankenkasse at 4, and Geburtsmonat
                // follows at 6.
                return 5;
            }
        }

        public int IndexGeburtsmonat
        {
            get
            {
                return 6;
            }
        }

        public override Paragraph21Version Paragraph21Version
        {
            get
            {
                // Every instance reports the same version, whatever values it holds.
                return Paragraph21Version.Paragraph21Plus2010;
            }
        }

        public override string IK
        {
            get
            {
                // CleanString runs again on each read, so two reads of IK repeat the work on the
                // same stored text.
                return Paragraph21Line.CleanString(this.ik);
            }
        }

        public override string Standort
        {
            get
            {
                return Paragraph21Line.CleanString(this.standort);
            }
        }

        public override string Entgeltbereich
        {
            get
            {
                return Paragraph21Line.CleanString(this._entgeltbereich);
            }
        }

        /// <summary>
        /// Fallnummer is returned raw, not passed through CleanString. Grouping and duplicate
        /// detection therefore compare the value exactly as stored.
        /// </summary>
        public override string Fallnummer
        {
            get
            {
                // Unlike IK, Standort and Entgeltbereich above, this getter skips CleanString.
                return this.fallnummer;
            }
        }

        public string Krankenkasse
        {
            get
            {
                // Krankenkasse is column 4. This format exposes no index property for it.
                return Paragraph21Line.CleanString(this.krankenkasse);
            }
        }

        public string Geburtsjahr
        {
            get
            {
                return Paragraph21Line.CleanString(this.geburtsjahr);
            }
        }

        public string Geburtsmonat
        {
            get
            {
                return Paragraph21Line.CleanString(this.geburtsmonat);
            }
        }

        public string Geschlecht
        {
            get
            {
                return Paragraph21Line.CleanString(this.geschlecht);
            }
        }

        public string PLZ
        {
            get
            {
                return Paragraph21Line.CleanString(this.plz);
            }
        }

        public string Aufnahmedatum
        {
            get
            {
                return Paragraph21Line.CleanString(this.aufnahmedatum);
            }
        }

        public string Aufnahmeanlass
        {
            get
            {
                return Paragraph21Line.CleanString(this.aufnahmeanlass);
            }
        }

        public string Aufnahmegrund
        {
            get
            {
                return Paragraph21Line.CleanString(this.aufnahmegrund);
            }
        }

        public string Fallzusammenführung
        {
            get
            {
                // This is column 12. Its companion reason field at column 13 is cleaned the same
                // way.
                return Paragraph21Line.CleanString(this._fallzusammenführung);
            }
        }

        public string Fallzusammenführungsgrund
        {
            get
            {
                return Paragraph21Line.CleanString(this._fallzusammenführungsgrund);
            }
        }

        public string Aufnahmegewicht
        {
            get
            {
                return Paragraph21Line.CleanString(this.aufnahmegewicht);
            }
        }

        public string Entlassdatum
        {
            get
            {
                return Paragraph21Line.CleanString(this.entlassdatum);
            }
        }

        public string Entlassgrund
        {
            get
            {
                return Paragraph21Line.CleanString(this.entlassgrund);
            }
        }

        public string AlterTage
        {
            get
            {
                // AlterTage (column 17) and AlterJahre (column 18) are cleaned independently.
                // Nothing here checks that they agree with each other or with the birth fields.
                return Paragraph21Line.CleanString(this.altertage);
            }
        }

        public string AlterJahre
        {
            get
            {
                return Paragraph21Line.CleanString(this.alterjahre);
            }
        }

        /// <summary>
        /// This format has no holiday-days column, so an empty string stands for "not delivered".
        /// </summary>
        public string Urlaubstage
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returned without CleanString, unlike most other fields.
        /// </summary>
        public string Patientennummer
        {
            get
            {
                return this.patientennummer;
            }
        }

        public string InterkurrenteDialysen
        {
            get
            {
                // InterkurrenteDialysen is column 20, directly after patientennummer at 19.
                return Paragraph21Line.CleanString(this.interkurrentedialysen);
            }
        }

        /// <summary>
        /// This returns the literal "0", not empty. Numeric consumers therefore see zero care days
        /// rather than a missing value.
        /// </summary>
        public string Versorgungstage
        {
            get
            {
                return "0";
            }
        }

        public string Beatmungsstunden
        {
            get
            {
                // Beatmungsstunden is column 21. The integer form in
                // IFallLine.Beatmungsstunden_int reads this property, so it converts the cleaned
                // text rather than the raw field.
                return Paragraph21Line.CleanString(this.beatmungsstunden);
            }
        }

        public string BehandlungsbeginnVorstationär
        {
            get
            {
                // Pre-inpatient start and days are columns 22 and 23. The post-inpatient end and
                // days follow at 24 and 25.
                return Paragraph21Line.CleanString(this.behandlungsbeginn_vorstationaer);
            }
        }

        public string BehandlungstageVorstationär
        {
            get
            {
                return Paragraph21Line.CleanString(this.behandlungstage_vorstationaer);
            }
        }

        public string BehandlungsendeNachstationär
        {
            get
            {
                return Paragraph21Line.CleanString(this.behandlungsende_nachstationaer);
            }
        }

        public string BehandlungstageNachstationär
        {
            get
            {
                return Paragraph21Line.CleanString(this.behandlungstage_nachstationaer);
            }
        }

        public string IkVerlegungsKh
        {
            get
            {
                // IkVerlegungsKh is column 26, the last column before the two day counts.
                return Paragraph21Line.CleanString(this.ik_verlegungskh);
            }
        }

        public string BelegungstageAusserhalbKhEntgG
        {
            get
            {
                // The property name differs from the field name. The value comes from
                // _belegungstage_anderer_entgeltbereich, column 27.
                return Paragraph21Line.CleanString(this._belegungstage_anderer_entgeltbereich);
            }
        }

        public string AnzahlEpisoden
        {
            get
            {
                // AnzahlEpisoden and the three Zusammenlegungen counters below return empty text,
                // unlike Versorgungstage's "0". A numeric consumer of these gets no digits at all.
                return string.Empty;
            }
        }

        public string ZusammenlegungenInnerhalb30Tage
        {
            get
            {
                return string.Empty;
            }
        }

        public string ZusammenlegungenKomplikation
        {
            get
            {
                return string.Empty;
            }
        }

        public string ZusammenlegungenRückverlegung
        {
            get
            {
                return string.Empty;
            }
        }

        public string HFA301
        {
            get
            {
                // HFA301 is column 29 and goes through CleanString. The neighbouring HFA at column
                // 30 does not.
                return Paragraph21Line.CleanString(this._Hfa301);
            }
        }

        /// <summary>
        /// Only double quotes are stripped here, not the full CleanString treatment. A null _Hfa
        /// throws NullReferenceException when this is read.
        /// </summary>
        public string HFA
        {
            get
            {
                // For example, a stored "\"A\"" reads back as "A", while any other characters stay
                // as stored.
                return this._Hfa.Replace("\"", "");
            }
        }

        public string TypHFA
        {
            get
            {
                // TypHFA is column 31.
                return Paragraph21Line.CleanString(this._TypHfa);
            }
        }

        public string AnzahlTeilstationäreLeistungen
        {
            get
            {
                // AnzahlTeilstationäreLeistungen is column 32, the last value in the row.
                return Paragraph21Line.CleanString(this._AnzahlTeilstat);
            }
        }

        public string BeurlaubungstageImBpflvEntgeltbereich
        {
            get
            {
                // This getter appears late among the properties, but its field is column 28 and is
                // stored before the four HFA-related columns.
                return Paragraph21Line.CleanString(this._beurlaubungstage_bpflv_entgeltbereich);
            }
        }

        /// <summary>
        /// Explicit interface implementation, so the value is only reachable through IFallLine. It
        /// converts the cleaned Beatmungsstunden text through Paragraph21Helper.ConvertToInt.
        /// </summary>
        int IFallLine.Beatmungsstunden_int
        {
            get
            {
                return Paragraph21Helper.ConvertToInt(this.Beatmungsstunden);
            }
        }

        public string VersichertenID
        {
            get
            {
                // This agrees with IndexVersichertenID returning -1, so the index and the value
                // both report the column as absent.
                return string.Empty;
            }
        }

        public string VertragskennzeichenP64Modell
        {
            get
            {
                // VertragskennzeichenP64Modell has no column here. Every instance returns
                // string.Empty.
                return string.Empty;
            }
        }

        public string Wohnort
        {
            get
            {
                // This returns empty, matching IndexWohnort's -1.
                return string.Empty;
            }
        }

        public string BesondererFallModellvorhaben
        {
            get
            {
                // BesondererFallModellvorhaben, FallStatus and VerweildauerIntensiv all return
                // string.Empty for every instance.
                return string.Empty;
            }
        }

        public string FallStatus
        {
            get
            {
                return string.Empty;
            }
        }

        public string VerweildauerIntensiv
        {
            get
            {
                return string.Empty;
            }
        }

        public string DatumErsteSchlussrechnung
        {
            get
            {
                // Both invoice dates return empty text, so no date value is available to parse
                // from this format.
                return string.Empty;
            }
        }

        public string DatumLetzteRechnungskorrektur
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the 33 values in constructor order, which is also the column order.
        /// </summary>
        protected override string ToStringCore()
        {
            // The stored values are joined, not the cleaned property values, so quotes and
            // whitespace survive exactly as read. The separator is the text of def.ToString().
            // string.Join writes a null element as empty text, so a null field still keeps its
            // column position.
            return string.Join(def.ToString(), new[]
            {
                this.ik, this.standort, this._entgeltbereich, this.fallnummer, this.krankenkasse, this.geburtsjahr, this.geburtsmonat, this.geschlecht, this.plz,
                this.aufnahmedatum, this.aufnahmeanlass, this.aufnahmegrund, this._fallzusammenführung, this._fallzusammenführungsgrund, this.aufnahmegewicht,
                this.entlassdatum, this.entlassgrund, this.altertage, this.alterjahre, this.patientennummer, this.interkurrentedialysen, this.beatmungsstunden,
                this.behandlungsbeginn_vorstationaer, this.behandlungstage_vorstationaer, this.behandlungsende_nachstationaer, this.behandlungstage_nachstationaer, this.ik_verlegungskh,
                this._belegungstage_anderer_entgeltbereich, this._beurlaubungstage_bpflv_entgeltbereich, this._Hfa301, this._Hfa, this._TypHfa, this._AnzahlTeilstat
            });
        }
    }
}
