namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Implementiert die Schnittstelle <see cref="IFallLine" />. In dieser Paragraph21V2010-Datei werden die Angaben
    /// des Fall-Abschnitts beschrieben.
    /// </summary>
    /// <seealso cref="FalldatenParagraph21Line" />
    /// <seealso cref="IFallLine" />
    internal sealed class FallLine2010 : FalldatenParagraph21Line, IFallLine
    {
        #region Felder

        /// <summary>
        /// Gibt das IK des Krankenhauses an.
        /// </summary>
        private readonly string ik;

        /// <summary>
        /// Gibt die Standortnummer des Krankenhauses an, für die der Datensatz bestimmt ist.
        /// </summary>
        private readonly string standort;

        /// <summary>
        /// Gibt den Entgeltbereich an, für den dieser Datensatz bestimmt ist.
        /// </summary>
        private readonly string entgeltbereich;

        /// <summary>
        /// Fallnummer.
        /// </summary>
        private readonly string fallnummer;

        /// <summary>
        /// IK der Krankenkasse.
        /// </summary>
        private readonly string krankenkasse;

        /// <summary>
        /// Das Geburtsjahr des Patienten.
        /// </summary>
        private readonly string geburtsjahr;

        /// <summary>
        /// Das Geburtsmonat des Patienten.
        /// </summary>
        private readonly string geburtsmonat;

        /// <summary>
        /// Geschlecht des Patienten.
        /// </summary>
        private readonly string geschlecht;

        /// <summary>
        /// Postleitzahl des Patienten.
        /// </summary>
        private readonly string plz;

        /// <summary>
        /// Datum der Aufnahme des Patienten.
        /// </summary>
        private readonly string aufnahmedatum;

        /// <summary>
        /// Anlass der Aufnahme des Patienten.
        /// </summary>
        private readonly string aufnahmeanlass;

        /// <summary>
        /// Grund für die Aufnahme des Patienten.
        /// </summary>
        private readonly string aufnahmegrund;

        /// <summary>
        /// Kennzeichen, ob eine Fallzusammenführung vorliegt.
        /// </summary>
        private readonly string fallzusammenführung;

        /// <summary>
        /// Grund der Fallzusammenführung (z. B. OG, MD, RU, WR, KO).
        /// </summary>
        private readonly string fallzusammenführungsgrund;

        /// <summary>
        /// Gibt das Körpergewicht des Patienten bei der Aufnahme an (in Gramm).
        /// </summary>
        private readonly string aufnahmegewicht;

        /// <summary>
        /// Das Datum der Entlassung des Patienten.
        /// </summary>
        private readonly string entlassdatum;

        /// <summary>
        /// Grund für Entlassung/Verlegung.
        /// </summary>
        private readonly string entlassgrund;

        /// <summary>
        /// Das Alter des Patienten bei der Aufnahme in Tagen.
        /// </summary>
        private readonly string altertage;

        /// <summary>
        /// Das Alter des Patienten bei der Aufnahme in Jahren.
        /// </summary>
        private readonly string alterjahre;

        /// <summary>
        /// Patientennummer
        /// </summary>
        private readonly string patientennummer;

        /// <summary>
        /// Anzahl der interkurrenten Dialysen.
        /// </summary>
        private readonly string interkurrentedialysen;

        /// <summary>
        /// Anzahl der Beatmungsstunden pro Fall.
        /// </summary>
        private readonly string beatmungsstunden;

        /// <summary>
        /// Beginndatum vorstationäre Behandlung nach § 115a
        /// </summary>
        private readonly string behandlungsbeginn_vorstationaer;

        /// <summary>
        /// Anzahl der Behandlungstage für vorstationäre Behandlung nach § 115a
        /// </summary>
        private readonly string behandlungstage_vorstationaer;

        /// <summary>
        /// Enddatum der nachstationären Behandlung nach § 115a
        /// </summary>
        private readonly string behandlungsende_nachstationaer;

        /// <summary>
        /// Anzahl der Behandlungstage bei nachstationärer Behandlung nach § 115a
        /// </summary>
        private readonly string behandlungstage_nachstationaer;

        /// <summary>
        /// IK des Verlegungskrankenhauses.
        /// </summary>
        private readonly string ik_verlegungskh;

        /// <summary>
        /// Anzahl der Belegungstage in einem anderen Entgeltbereich.
        /// </summary>
        private readonly string belegungstage_anderer_entgeltbereich;

        /// <summary>
        /// Anzahl der Beurlaubungstage im BPflV-Entgeltbereich.
        /// </summary>
        private readonly string beurlaubungstage_bpflv_entgeltbereich;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Zeile in einem FALL-Abschnitt (/03).
        /// </summary>
        /// <param name="fields">Datensatz mit Feldern der Zeile.</param>
        public FallLine2010(string[] fields)
        {
            // A null array is rejected. The 29 positions 0 to 28 below are the full 2010 layout of
            // the case section.
            System.Guard.ThrowIfNull(fields, nameof(fields));

            // The raw values are stored as read. Most properties clean them only when read, so
            // ToStringCore writes out the uncleaned text.
            this.ik = GetField(fields, 0);
            this.standort = GetField(fields, 1);
            this.entgeltbereich = GetField(fields, 2);
            this.fallnummer = GetField(fields, 3);
            // Position 4 is the health insurer's IK; positions 5 to 8 are the patient's year and
            // month of birth, sex and postcode. IndexGeburtsjahr, IndexGeburtsmonat and IndexPLZ
            // must match these positions.
            this.krankenkasse = GetField(fields, 4);
            this.geburtsjahr = GetField(fields, 5);
            this.geburtsmonat = GetField(fields, 6);
            this.geschlecht = GetField(fields, 7);
            this.plz = GetField(fields, 8);
            // Positions 9 to 11 are the admission date, the admission occasion and the admission
            // reason.
            this.aufnahmedatum = GetField(fields, 9);
            this.aufnahmeanlass = GetField(fields, 10);
            this.aufnahmegrund = GetField(fields, 11);
            // Positions 12 and 13 hold the merge flag and the merge reason;
            // FallzusammenführungLineHelper reads them through the properties.
            this.fallzusammenführung = GetField(fields, 12);
            this.fallzusammenführungsgrund = GetField(fields, 13);
            // Position 14 is the admission weight in grams. Positions 15 to 18 are the discharge
            // date, the discharge reason and the age in days and in years.
            this.aufnahmegewicht = GetField(fields, 14);
            this.entlassdatum = GetField(fields, 15);
            this.entlassgrund = GetField(fields, 16);
            this.altertage = GetField(fields, 17);
            this.alterjahre = GetField(fields, 18);
            // Position 19 is the patient number; IndexPatientenNummer returns this same position.
            this.patientennummer = GetField(fields, 19);
            // Positions 20 to 28 are dialyses, ventilation hours, the pre- and post-inpatient
            // treatment dates and days, the transfer hospital, and the days in other billing areas
            // or on leave.
            this.interkurrentedialysen = GetField(fields, 20);
            this.beatmungsstunden = GetField(fields, 21);
            this.behandlungsbeginn_vorstationaer = GetField(fields, 22);
            this.behandlungstage_vorstationaer = GetField(fields, 23);
            this.behandlungsende_nachstationaer = GetField(fields, 24);
            this.behandlungstage_nachstationaer = GetField(fields, 25);
            this.ik_verlegungskh = GetField(fields, 26);
            this.belegungstage_anderer_entgeltbereich = GetField(fields, 27);
            this.beurlaubungstage_bpflv_entgeltbereich = GetField(fields, 28);
        }
        #endregion

        #region Eigenschaften
        #region System-Implementierungen

        /// <summary>
        /// Der Index <see cref="Entgeltbereich" />.
        /// </summary>
        /// <seealso cref="FieldIndexFall" />
        public override int IndexEntgeltbereich => 2;

        /// <summary>
        /// Zugriff auf die <see cref="Fallnummer" />.
        /// </summary>
        /// <seealso cref="FieldIndexFall" />
        public override int IndexFallnummer => 3;

        /// <summary>
        /// Gibt den Index der Patientennummer wieder.
        /// </summary>
        /// <seealso cref="FieldIndexFall" />
        public int IndexPatientenNummer => 19;

        /// <summary>
        /// Wert von VersichertenID liegt nicht im Paragraph21V2010-Format vor.
        /// </summary>
        public int IndexVersichertenID => -1;

        /// <summary>
        /// The postcode is at position 8. Wohnort has no position in this layout, so its index is
        /// -1.
        /// </summary>
        public int IndexPLZ => 8;

        /// <summary>
        /// Wert von Wohnort liegt nicht im Paragraph21V2010-Format vor.
        /// </summary>
        public int IndexWohnort => -1;

        /// <summary>
        /// Gibt den Index des Geburtsjahrs wieder.
        /// </summary>
        /// <seealso cref="FieldIndexFall" />
        public int IndexGeburtsjahr => 5;
        /// <summary>
        /// Gibt den Index des Geburtsmonats wieder.
        /// </summary>
        /// <seealso cref="FieldIndexFall" />
        public int IndexGeburtsmonat => 6;

        /// <summary>
        /// Format-Version.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        /// <summary>
        /// Gibt die Institutionskennzeichnung des Krankenhauses an (IKH).
        /// </summary>
        /// <seealso cref="FieldIndexFall.IKKrankenhaus" />
        public override string IK => Paragraph21Line.CleanString(this.ik);

        /// <summary>
        /// Gibt den Standort an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Standortnummer" />
        public override string Standort => Paragraph21Line.CleanString(this.standort);

        /// <summary>
        /// Gibt den Entgeltbereich an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Bereichsnummer" />
        public override string Entgeltbereich => this.entgeltbereich;

        /// <summary>
        /// Gibt die Fallnummer an (private Fallzählung des Krankenhauses).
        /// </summary>
        /// <seealso cref="FieldIndexFall.Fallnummer" />
        public override string Fallnummer => this.fallnummer;
        #endregion

        #region Paragraph21Version2010

        /// <summary>
        /// Gibt das IK der Krankenkasse an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.IKNKrankenkasse" />
        public string Krankenkasse => Paragraph21Line.CleanString(this.krankenkasse);

        /// <summary>
        /// Gibt das Geburtsjahr des Patienten an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Geburtsjahr" />
        public string Geburtsjahr => Paragraph21Line.CleanString(this.geburtsjahr);

        /// <summary>
        /// Gibt den Geburtsmonat des Patienten an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Geburtsmonat" />
        public string Geburtsmonat => Paragraph21Line.CleanString(this.geburtsmonat);

        /// <summary>
        /// Gibt das Geschlecht des Patienten an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Geschlecht" />
        public string Geschlecht => Paragraph21Line.CleanString(this.geschlecht);

        /// <summary>
        /// Gibt die Postleitzahl des Patienten an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.PLZ" />
        public string PLZ => Paragraph21Line.CleanString(this.plz);

        /// <summary>
        /// Gibt das Aufnahmedatum des Patienten an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Aufnahmedatum" />
        public string Aufnahmedatum => Paragraph21Line.CleanString(this.aufnahmedatum);

        /// <summary>
        /// Gibt den Aufnahmeanlass an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Aufnahmegrund" />
        public string Aufnahmeanlass => Paragraph21Line.CleanString(this.aufnahmeanlass);

        /// <summary>
        /// Gibt den Aufnahmegrund nach § 301 SGB V an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Aufnahmegrund" />
        public string Aufnahmegrund => Paragraph21Line.CleanString(this.aufnahmegrund);

        /// <summary>
        /// Gibt an, ob eine Fallzusammenführung vorliegt.
        /// </summary>
        /// <seealso cref="FieldIndexFall.FallzusammenführungJN" />
        public string Fallzusammenführung => Paragraph21Line.CleanString(this.fallzusammenführung);

        /// <summary>
        /// Gibt den Grund der Fallzusammenführung an (z. B. OG, MD, RU, WR, KO).
        /// </summary>
        /// <seealso cref="FieldIndexFall.Fallzusammenführungsgrund" />
        public string Fallzusammenführungsgrund => Paragraph21Line.CleanString(this.fallzusammenführungsgrund);

        /// <summary>
        /// Gibt das Körpergewicht des Patienten bei der Aufnahme an (in Gramm).
        /// </summary>
        /// <seealso cref="FieldIndexFall.Körpergewicht" />
        public string Aufnahmegewicht => Paragraph21Line.CleanString(this.aufnahmegewicht);

        /// <summary>
        /// Gibt das Entlassungsdatum des Patienten an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Entlassdatum" />
        public string Entlassdatum => Paragraph21Line.CleanString(this.entlassdatum);

        /// <summary>
        /// Gibt den Entlassungsgrund an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Entlassgrund" />
        public string Entlassgrund => Paragraph21Line.CleanString(this.entlassgrund);

        /// <summary>
        /// Das Alter des Patienten bei der Aufnahme in Tagen.
        /// </summary>
        /// <seealso cref="FieldIndexFall.AlterTage" />
        public string AlterTage => Paragraph21Line.CleanString(this.altertage);

        /// <summary>
        /// Das Alter des Patienten bei der Aufnahme in Jahren.
        /// </summary>
        /// <seealso cref="FieldIndexFall.AlterJahre" />
        public string AlterJahre => Paragraph21Line.CleanString(this.alterjahre);

        /// <summary>
        /// In diesem Format nicht enthalten; immer „0“.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Urlaubstage" />
        public string Urlaubstage => "0";

        /// <summary>
        /// Gibt die Patientennummer an.
        /// </summary>
        /// <seealso cref="IndexPatientenNummer" />
        public string Patientennummer => this.patientennummer;

        /// <summary>
        /// Gibt die Anzahl der interkurrenten Dialysen an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.InterkurrenteDialysen" />
        public string InterkurrenteDialysen => Paragraph21Line.CleanString(this.interkurrentedialysen);

        /// <summary>
        /// In diesem Format nicht enthalten; immer „0“.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Versorgungstage" />
        public string Versorgungstage => "0";

        /// <summary>
        /// Gibt die Anzahl der Beatmungsstunden an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.Beatmungsstunden" />
        public string Beatmungsstunden => Paragraph21Line.CleanString(this.beatmungsstunden);

        /// <summary>
        /// Beginn der vorstationären Behandlung nach § 115a SGB V.
        /// </summary>
        /// <seealso cref="FieldIndexFall.BeginnVorstationärenBehandlung" />
        public string BehandlungsbeginnVorstationär => Paragraph21Line.CleanString(this.behandlungsbeginn_vorstationaer);

        /// <summary>
        /// Gibt die Anzahl der Behandlungstage der vorstationären Behandlung nach § 115a SGB V an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.BehandlungstageVorstationär" />
        public string BehandlungstageVorstationär => Paragraph21Line.CleanString(this.behandlungstage_vorstationaer);

        /// <summary>
        /// Gibt das Ende der nachstationären Behandlung nach § 115a SGB V an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.EndeNachstationärenBehandlung" />
        public string BehandlungsendeNachstationär => Paragraph21Line.CleanString(this.behandlungsende_nachstationaer);

        /// <summary>
        /// Gibt die Anzahl der Behandlungstage der nachstationären Behandlung nach § 115a SGB V an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.BehandlungstageNachstationär" />
        public string BehandlungstageNachstationär => Paragraph21Line.CleanString(this.behandlungstage_nachstationaer);

        /// <summary>
        /// Gibt das IK des Verlegungskrankenhauses an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.IKWechselkrankenhaus" />
        public string IkVerlegungsKh => Paragraph21Line.CleanString(this.ik_verlegungskh);

        /// <summary>
        /// Gibt die Anzahl der Belegungstage in einem anderen Entgeltbereich an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.BelegungstageAusserhalbKhEntgG" />
        public string BelegungstageAusserhalbKhEntgG => Paragraph21Line.CleanString(this.belegungstage_anderer_entgeltbereich);

        /// <summary>
        /// Gibt die Anzahl der Beurlaubungstage im BPflV-Entgeltbereich an.
        /// </summary>
        /// <seealso cref="FieldIndexFall.BeurlaubungstageImBpflvEntgeltbereich" />
        public string BeurlaubungstageImBpflvEntgeltbereich => Paragraph21Line.CleanString(this.beurlaubungstage_bpflv_entgeltbereich);

        /// <summary>
        /// In diesem Format nicht enthalten; immer „1“.
        /// </summary>
        public string AnzahlEpisoden => "1";

        /// <summary>
        /// In diesem Format nicht enthalten; immer „0“.
        /// </summary>
        public string ZusammenlegungenInnerhalb30Tage => "0";

        /// <summary>
        /// In diesem Format nicht enthalten; immer „0“.
        /// </summary>
        public string ZusammenlegungenKomplikation => "0";

        /// <summary>
        /// In diesem Format nicht enthalten; immer „0“.
        /// </summary>
        public string ZusammenlegungenRückverlegung => "0";

        /// <summary>
        /// In diesem Format nicht enthalten; leer.
        /// </summary>
        public string HFA301 => string.Empty;

        /// <summary>
        /// In diesem Format nicht enthalten; leer.
        /// </summary>
        public string HFA => string.Empty;

        /// <summary>
        /// In diesem Format nicht enthalten; leer.
        /// </summary>
        public string TypHFA => string.Empty;

        /// <summary>
        /// In diesem Format nicht enthalten; leer.
        /// </summary>
        public string AnzahlTeilstationäreLeistungen => string.Empty;

        #endregion
        #endregion

        #region Paragraph21Version2014
        /// <summary>
        /// The numeric value is converted from the cleaned ventilation-hours text. Empty or invalid
        /// text is handled by ConvertToInt.
        /// </summary>
        int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);

        /// <summary>
        /// Versicherten-ID.
        /// <para>Verwendung im Modell nach § 64b.</para>
        /// </summary>
        public string VersichertenID => string.Empty;

        /// <summary>
        /// Vertragskennzeichen für Modelle nach § 64b.
        /// </summary>
        public string VertragskennzeichenP64Modell => string.Empty;

        /// <summary>
        /// Wohnort.
        /// </summary>
        public string Wohnort => string.Empty;

        /// <summary>
        /// Besonderer Fall im Modellvorhaben.
        /// </summary>
        public string BesondererFallModellvorhaben => string.Empty;

        /// <summary>
        /// Status des Falls.
        /// </summary>
        public string FallStatus => string.Empty;

        /// <summary>
        /// Aufenthaltsdauer auf der Intensivstation.
        /// </summary>
        public string VerweildauerIntensiv => string.Empty;

        /// <summary>
        /// Datum der ersten Schlussrechnung.
        /// </summary>
        public string DatumErsteSchlussrechnung => string.Empty;

        /// <summary>
        /// Datum der letzten Rechnungskorrektur.
        /// </summary>
        public string DatumLetzteRechnungskorrektur => string.Empty;
        #endregion

        #region Methoden

        /// <summary>
        /// The raw fields are written here, not the cleaned property values, so the output keeps
        /// the characters that CleanString removes.
        /// </summary>
        protected override string ToStringCore()
        {
            // The fields are written in the same order as positions 0 to 28. Values that are fixed
            // or empty in this format, such as Urlaubstage or HFA, are not written.
            return this.ik + ";" + this.standort + ";" + this.entgeltbereich + ";" + this.fallnummer + ";" +
              this.krankenkasse + ";" + this.geburtsjahr + ";" + this.geburtsmonat + ";" + this.geschlecht + ";" +
              this.plz + ";" + this.aufnahmedatum + ";" + this.aufnahmeanlass + ";" + this.aufnahmegrund + ";" +
              this.fallzusammenführung + ";" + this.fallzusammenführungsgrund + ";" + this.aufnahmegewicht + ";" +
              this.entlassdatum + ";" + this.entlassgrund + ";" + this.altertage + ";" + this.alterjahre + ";" +
              this.patientennummer + ";" + this.interkurrentedialysen + ";" + this.beatmungsstunden + ";" +
              this.behandlungsbeginn_vorstationaer + ";" + this.behandlungstage_vorstationaer + ";" +
              this.behandlungsende_nachstationaer + ";" + this.behandlungstage_nachstationaer + ";" +
              this.ik_verlegungskh + ";" + this.belegungstage_anderer_entgeltbereich + ";" +
              this.beurlaubungstage_bpflv_entgeltbereich;
        }
        #endregion
    }
}
