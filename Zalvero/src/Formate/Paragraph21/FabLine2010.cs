namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Implementiert die Schnittstelle <see cref="IFabLine" />. Diese Klasse beschreibt den FAB-Teil des
    /// Format Paragraph21 V2010.
    /// </summary>
    /// <seealso cref="FalldatenParagraph21Line" />
    /// <seealso cref="IFabLine" />
    internal sealed class FabLine2010 : FalldatenParagraph21Line, IFabLine
    {
        #region Felder

        /// <summary>
        /// Institutionskennzeichnung des Krankenhauses (IKH).
        /// </summary>
        private readonly string _ik;

        /// <summary>
        /// Gibt den Standort zur Zuordnung der Patienten an.
        /// </summary>
        private readonly string _standort;

        /// <summary>
        /// Entgeltbereich.
        /// </summary>
        private readonly string _entgeltbereich;

        /// <summary>
        /// Gibt die Fallnummer an (private Fallzählung des Krankenhauses).
        /// </summary>
        private readonly string _fallnummer;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Zeile in einem FAB-Abschnitt (/02).
        /// </summary>
        /// <param name="fields">Datensatz mit Feldern der Zeile.</param>
        /// <exception cref="ArgumentNullException" />
        /// <seealso cref="FieldIndexFab" />
        public FabLine2010(string[] fields)
        {
            // A null array is rejected. Positions 0 to 6 are the full 2010 layout of the
            // department section.
            System.Guard.ThrowIfNull(fields, nameof(fields));

            // Positions 0 to 3 form the common case prefix; the index properties below (2 and 3)
            // must stay in line with them.
            _ik = GetField(fields, 0);
            _standort = GetField(fields, 1);
            _entgeltbereich = GetField(fields, 2);
            _fallnummer = GetField(fields, 3);
            // Position 4 is the department name. Abteilungsname returns this same value, so both
            // properties always agree.
            InternerName_Echt = GetField(fields, 4);
            // Admission and discharge dates for the department stay are kept as text, with no date
            // parsing.
            Aufnahmedatum = GetField(fields, 5);
            Entlassdatum = GetField(fields, 6);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// The billing area is at position 2 of the field array, the same as in every other
        /// case-data line.
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        /// <summary>
        /// Fallnummer.
        /// </summary>
        public override int IndexFallnummer => 3;

        /// <summary>
        /// Format-Version
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        /// <summary>
        /// Gibt die Institutionskennzeichnung des Krankenhauses an (IKH).
        /// </summary>
        public override string IK => _ik;

        /// <summary>
        /// Gibt den Standort zur Zuordnung der Patienten an.
        /// </summary>
        public override string Standort => _standort;

        /// <summary>
        /// Gibt den Entgeltbereich an.
        /// </summary>
        public override string Entgeltbereich => _entgeltbereich;

        /// <summary>
        /// Gibt die Fallnummer an (private Fallzählung des Krankenhauses).
        /// </summary>
        public override string Fallnummer => _fallnummer;

        /// <summary>
        /// Standortnummer des Behandlungsorts; in diesem Format leer.
        /// </summary>
        public string StandortnummerBehandlungsort => string.Empty;

        /// <summary>
        /// Name der Abteilung. Entspricht <see cref="InternerName_Echt" />.
        /// </summary>
        public string Abteilungsname => InternerName_Echt;

        /// <summary>
        /// Datum der Aufnahme in die Abteilung.
        /// </summary>
        public string Aufnahmedatum { get; }

        /// <summary>
        /// Datum der Entlassung aus der Abteilung.
        /// </summary>
        public string Entlassdatum { get; }

        /// <summary>
        /// Gibt den internen Namen der Abteilung an.
        /// </summary>
        public string InternerName_Echt { get; }

        /// <summary>
        /// Station; in diesem Format leer.
        /// </summary>
        public string Station => string.Empty;

        /// <summary>
        /// FAB-Typ; in diesem Format leer.
        /// </summary>
        public string FabTyp => string.Empty;

        /// <summary>
        /// Kennung Intensivbett; in diesem Format leer.
        /// </summary>
        public string KennungIntensivbett => string.Empty;

        /// <summary>
        /// Ventilation hours are not given per department in this layout; the value for the whole
        /// case is in the case section.
        /// </summary>
        public string Beatmungsstunden => string.Empty;

        #endregion

        #region Methoden

        /// <summary>
        /// The seven fields are written in read order; the properties that are always empty in this
        /// format are left out.
        /// </summary>
        protected override string ToStringCore()
        {
            // The output can be split again with the same positions 0 to 6.
            return _ik + ";" + _standort + ";" + _entgeltbereich + ";" + _fallnummer + ";" +
              InternerName_Echt + ";" + Aufnahmedatum + ";" + Entlassdatum;
        }

        #endregion
    }
}
