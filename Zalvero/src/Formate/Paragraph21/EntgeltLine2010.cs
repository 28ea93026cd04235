namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Implementierung der <see cref="IEntgeltLine" /> für den Entgelt Teil des Paragraph21 V2010.
    /// </summary>
    /// <seealso cref="FalldatenParagraph21Line" />
    /// <seealso cref="IEntgeltLine" />
    internal sealed class EntgeltLine2010 : FalldatenParagraph21Line, IEntgeltLine
    {
        #region Felder

        /// <summary>
        /// IK.
        /// </summary>
        private readonly string _IK;

        /// <summary>
        /// Standort.
        /// </summary>
        private readonly string _Standort;

        /// <summary>
        /// Entgeltbereich.
        /// </summary>
        private readonly string _Entgeltbereich;

        /// <summary>
        /// Fallnummer.
        /// </summary>
        private readonly string _Fallnummer;

        /// <summary>
        /// Konstruktor mit direkter Zuweisung aller Felder.
        /// </summary>
        /// <param name="ik">IK des Krankenhauses.</param>
        /// <param name="standort">Standort.</param>
        /// <param name="entgeltbereich">Entgeltbereich.</param>
        /// <param name="fallnummer">Fallnummer.</param>
        /// <param name="ikDerKrankenkasse">IK der Krankenkasse.</param>
        /// <param name="entgeltArt">Entgeltart.</param>
        /// <param name="entgeltBetrag">Entgeltbetrag.</param>
        /// <param name="entgeltAnzahl">Entgeltanzahl.</param>
        /// <param name="tageOhneBerechnung">Tage ohne Berechnung.</param>
        public EntgeltLine2010(string ik, string standort, string entgeltbereich,
          string fallnummer, string ikDerKrankenkasse, string entgeltArt,
          string entgeltBetrag, string entgeltAnzahl, string tageOhneBerechnung)
        {
            // This constructor takes the values as they are, with no null check and no cleaning,
            // unlike the array constructor, which reads through GetField.
            _IK = ik;
            _Standort = standort;
            _Entgeltbereich = entgeltbereich;
            _Fallnummer = fallnummer;
            IkDerKrankenkasse = ikDerKrankenkasse;
            EntgeltArt = entgeltArt;
            EntgeltBetrag = entgeltBetrag;
            EntgeltAnzahl = entgeltAnzahl;
            TageOhneBerechnung = tageOhneBerechnung;
        }

        //--------------------------------------------------------------------------------

        /// <summary>
        /// Zeile in einem Entgeltabschnitt (/06).
        /// </summary>
        /// <param name="fields">Datensatz mit Feldern der Zeile.</param>
        /// <exception cref="ArgumentNullException" />
        /// <seealso cref="FieldIndexEntgelt" />
        public EntgeltLine2010(string[] fields)
        {
            // A null array is rejected. Positions 0 to 8 are the full 2010 layout of the charge
            // section.
            System.Guard.ThrowIfNull(fields, nameof(fields));

            // Positions 0 to 3 form the common case prefix; IndexEntgeltbereich (2) and
            // IndexFallnummer (3) below must match it.
            _IK = GetField(fields, 0);
            _Standort = GetField(fields, 1);
            _Entgeltbereich = GetField(fields, 2);
            _Fallnummer = GetField(fields, 3);
            // Position 4 is the health insurer's IK, followed by the charge type, amount, count
            // and days not billed at positions 5 to 8.
            IkDerKrankenkasse = GetField(fields, 4);
            EntgeltArt = GetField(fields, 5);
            EntgeltBetrag = GetField(fields, 6);
            EntgeltAnzahl = GetField(fields, 7);
            // The billing period, the treatment day and the merge fields have no position in 2010;
            // their properties return empty strings.
            TageOhneBerechnung = GetField(fields, 8);
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt die Institutionskennzeichnung des Krankenhauses an (IKH).
        /// </summary>
        public override string IK => _IK;

        /// <summary>
        /// Gibt den Standort an.
        /// </summary>
        public override string Standort => _Standort;

        /// <summary>
        /// Gibt den Entgeltbereich an.
        /// </summary>
        public override string Entgeltbereich => _Entgeltbereich;

        /// <summary>
        /// Gibt die Fallnummer an.
        /// </summary>
        public override string Fallnummer => _Fallnummer;
        #region eindeutig
        #region Paragraph21V2010
        /// <summary>
        /// Gibt das IK der Krankenkasse wieder.
        /// </summary>
        public string IkDerKrankenkasse { get; }

        /// <summary>
        /// Gibt die Entgeltart an.
        /// </summary>
        public string EntgeltArt { get; }

        /// <summary>
        /// Gibt den Betrag des Entgelts an.
        /// </summary>
        public string EntgeltBetrag { get; }

        /// <summary>
        /// Gibt die Anzahl des Entgelts an.
        /// </summary>
        public string EntgeltAnzahl { get; }

        /// <summary>
        /// In diesem Format nicht vorhanden; leer.
        /// </summary>
        public string Fallzusammenführung => string.Empty;

        /// <summary>
        /// In diesem Format nicht vorhanden; leer.
        /// </summary>
        public string Fallzusammenführungsgrund => string.Empty;

        /// <summary>
        /// Gibt die Anzahl der Tage ohne Berechnung an.
        /// </summary>
        public string TageOhneBerechnung { get; }

        /// <summary>
        /// In diesem Format nicht vorhanden; leer.
        /// </summary>
        public string AbrechnungVon => string.Empty;

        /// <summary>
        /// In diesem Format nicht vorhanden; leer.
        /// </summary>
        public string AbrechnungBis => string.Empty;

        /// <summary>
        /// In diesem Format nicht vorhanden; leer.
        /// </summary>
        public string TagDerBehandlung => string.Empty;

        #endregion

        /// <summary>
        /// Gibt das Format der Datei Paragraph 21 zurück.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        #endregion
        #endregion

        #region Methoden

        /// <summary>
        /// The nine fields are written in read order, with no cleaning, so the output can be split
        /// again with the same positions.
        /// </summary>
        protected override string ToStringCore()
        {
            // The fields that are always empty in this format are not written, so the line keeps
            // its 2010 field count of nine.
            return string.Join(";", new[] { _IK, _Standort, _Entgeltbereich, _Fallnummer, IkDerKrankenkasse, EntgeltArt, EntgeltBetrag, EntgeltAnzahl, TageOhneBerechnung });
        }

        #endregion

        #region Ratgeber-Implementierungen
        /// <summary>
        /// No numeric conversion exists for this format; any caller that reads this property gets
        /// NotSupportedException.
        /// </summary>
        public int TageOhneBerechnung_int => throw new System.NotSupportedException();

        /// <summary>
        /// Whether a charge is a DRG charge is not decided for the 2010 layout; reading this throws
        /// instead of returning false.
        /// </summary>
        public bool IstDrgEntgelt => throw new System.NotSupportedException();

        /// <summary>
        /// Gibt den Index des Entgeltbereichs an.
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        /// <summary>
        /// Gibt den Index der Fallnummer an.
        /// </summary>
        public override int IndexFallnummer => 3;
        #endregion
    }
}
