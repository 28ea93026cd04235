namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Fälle für Modellvorhaben nach § 64b SGB V
    /// </summary>
    /// <seealso cref="FalldatenParagraph21Line" />
    /// <seealso cref="IModellvorhabenLine" />
    /// <seealso cref="IParagraph21Line" />
    /// <seealso cref="IFalldatenParagraph21Line" />
    public class ModellvorhabenLine2014 : FalldatenParagraph21Line, IModellvorhabenLine
    {
        #region Felder

        /// <summary>
        /// IK.
        /// </summary>
        private readonly string _ik;

        /// <summary>
        /// Standort.
        /// </summary>
        private readonly string _standort;

        /// <summary>
        /// Entgeltbereich.
        /// </summary>
        private readonly string _Entgeltbereich;

        /// <summary>
        /// Fallnummer.
        /// </summary>
        private readonly string _fallnummer;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Zeile in einem Modellvorhaben-Abschnitt.
        /// </summary>
        /// <param name="fields">Datensatz mit Feldern der Zeile.</param>
        /// <exception cref="ArgumentNullException" />
        public ModellvorhabenLine2014(string[] fields)
        {
            // A null array is rejected at once. Shorter arrays are left to GetField, which is
            // called with fixed positions 0 to 7.
            System.Guard.ThrowIfNull(fields, nameof(fields));

            // The first four positions (IK, location, billing area, case number) are the same in
            // every case-data section; IndexEntgeltbereich and IndexFallnummer below must stay in
            // line with positions 2 and 3.
            _ik = GetField(fields, 0);
            _standort = GetField(fields, 1);
            _Entgeltbereich = GetField(fields, 2);
            _fallnummer = GetField(fields, 3);
            // Position 4 is the insured person's ID; IndexVersichertenID returns this same
            // position and must be changed with it.
            VersichertenID = GetField(fields, 4);
            // Positions 5 to 7 exist only in the model-project layout and are taken as text, with
            // no conversion.
            Vertragskennzeichen64b = GetField(fields, 5);
            ModLeistungsschlüssel = GetField(fields, 6);
            ModLeistungsdatum = GetField(fields, 7);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt den Index des Felds Entgeltbereich wieder.
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        /// <summary>
        /// Gibt den Index für die Fallnummer wieder.
        /// </summary>
        public override int IndexFallnummer => 3;

        /// <summary>
        /// Gibt den Index des Felds VersichertenID wieder.
        /// </summary>
        /// <value>Positionsindex des Felds VersichertenID.</value>
        public int IndexVersichertenID => 4;

        /// <summary>
        /// Gibt die Institutionskennzeichnung des Krankenhauses an (IKH).
        /// </summary>
        public override string IK => _ik;

        /// <summary>
        /// Gibt den Standort an (Standortnummer), für den die Informationen bestimmt sind.
        /// </summary>
        public override string Standort => _standort;

        /// <summary>
        /// Gibt den Entgeltbereich an.
        /// </summary>
        public override string Entgeltbereich => _Entgeltbereich;

        /// <summary>
        /// Gibt die Fallnummer des entsprechenden Modellvorhabens an.
        /// </summary>
        public override string Fallnummer => _fallnummer;

        /// <summary>
        /// Gibt das Format der Datei Paragraph 21 zurück.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2014;

        /// <summary>
        /// Gibt die Versicherten-ID wieder.
        /// </summary>
        public string VersichertenID { get; }

        /// <summary>
        /// Gibt das Vertragskennzeichen zum Modell nach § 64b wieder.
        /// </summary>
        public string Vertragskennzeichen64b { get; }

        /// <summary>
        /// Gibt den Leistungsschlüssel im Modellvorhaben wieder.
        /// </summary>
        public string ModLeistungsschlüssel { get; }

        /// <summary>
        /// Gibt das Leistungsdatum im Modellvorhaben wieder.
        /// </summary>
        public string ModLeistungsdatum { get; }

        /// <summary>
        /// A new Guid is created on every read, so two reads of this key, even on the same
        /// instance, never return the same value.
        /// </summary>
        public override string UniqueKey => System.Guid.NewGuid().ToString();

        #endregion

        #region Methoden

        /// <summary>
        /// The fields are written back in the order they were read, so the output can be split
        /// again with the same positions 0 to 7.
        /// </summary>
        protected override string ToStringCore() => 
            _ik + ";" + _standort + ";" + _Entgeltbereich + ";" + _fallnummer + ";" +
            VersichertenID + ";" + Vertragskennzeichen64b + ";" + ModLeistungsschlüssel + ";" + ModLeistungsdatum;

        #endregion
    }
}
