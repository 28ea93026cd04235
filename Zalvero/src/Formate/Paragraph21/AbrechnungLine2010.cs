namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Darstellung einer Leistung für den Abrechnungsteil v2010.
    /// </summary>
    /// <seealso cref="Paragraph21Line" />
    internal sealed class AbrechnungLine2010 : Paragraph21Line, IAbrechnungLine
    {
        #region Felder

        /// <summary>
        /// IK.
        /// </summary>
        private readonly string _IK;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Zeile in einem Abrechnungsabschnitt (/05).
        /// </summary>
        /// <param name="fields">Datensatz mit Feldern der Zeile.</param>
        /// <exception cref="ArgumentNullException" />
        public AbrechnungLine2010(string[] fields)
        {
            // A null array is rejected. The six positions below are the complete 2010 layout of
            // the billing section.
            System.Guard.ThrowIfNull(fields, nameof(fields));

            // Position 0 is the hospital IK. Positions 1 to 5 are the agreed and billed DRG cases,
            // the agreed and billed weights, and the revenue adjustment under § 4 (9).
            _IK = GetField(fields, 0);
            DrgFälleVereinbart = GetField(fields, 1);
            DrgFälleAbgerechnet = GetField(fields, 2);
            BewertungsrelationenVereinbart = GetField(fields, 3);
            BewertungsrelationenAbgerechnet = GetField(fields, 4);
            // The § 3 (6) adjustment, the care budget values and the § 6a amount have no position
            // in this layout; their properties return empty strings instead.
            ErlösausgleichParagraph4Absatz9 = GetField(fields, 5);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt die Institutionskennzeichnung des Krankenhauses an (IKH).
        /// </summary>
        public override string IK => _IK;

        /// <summary>
        /// Gibt das Format der Datei Paragraph 21 zurück.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        /// <summary>
        /// Gibt die vereinbarten DRG-Fälle an.
        /// </summary>
        public string DrgFälleVereinbart { get; }

        /// <summary>
        /// Gibt die abgerechneten DRG-Fälle an.
        /// </summary>
        public string DrgFälleAbgerechnet { get; }

        /// <summary>
        /// Gibt die vereinbarten DRG-Bewertungsrelationen an.
        /// </summary>
        public string BewertungsrelationenVereinbart { get; }

        /// <summary>
        /// Gibt die abgerechneten DRG-Bewertungsrelationen in diesem Entgeltbereich an.
        /// </summary>
        public string BewertungsrelationenAbgerechnet { get; }

        /// <summary>
        /// Erlösausgleich nach § 3 Abs. 6; in diesem Format leer.
        /// </summary>
        public string ErlösausgleichParagraph3Absatz6 => string.Empty;

        /// <summary>
        /// Gibt den Erlösausgleich nach § 4 Abs. 9 an.
        /// </summary>
        public string ErlösausgleichParagraph4Absatz9 { get; }

        /// <summary>
        /// Vereinbartes Pflegeerlösbudget; in diesem Format leer.
        /// </summary>
        public string PflegeerlösbudgetVereinbart => string.Empty;

        /// <summary>
        /// Abgerechnetes Pflegeerlösbudget; in diesem Format leer.
        /// </summary>
        public string PflegeerlösbudgetAbgerechnet => string.Empty;

        /// <summary>
        /// Ausgleichsbetrag nach § 6a Abs. 2 KHEntgG; in diesem Format leer.
        /// </summary>
        public string AusgleichsbetragKhEntgG6aAbs2 => string.Empty;

        #endregion

        #region Methoden

        /// <summary>
        /// Only the six fields read from the line are written back. The properties that are always
        /// empty in this format are left out, so the field count stays that of the 2010 layout.
        /// </summary>
        protected override string ToStringCore()
        {
            // The order of this array must match the read positions 0 to 5 in the constructor, so
            // the output can be read back.
            string[] records =
            {
                _IK,
                DrgFälleVereinbart,
                DrgFälleAbgerechnet,
                BewertungsrelationenVereinbart,
                BewertungsrelationenAbgerechnet,
                ErlösausgleichParagraph4Absatz9
            };
            // A semicolon is used as the separator, as in the other line types.
            return string.Join(';'.ToString(), records);
        }

        /// <summary>
        /// Billing lines have no per-case key, so any code that groups lines by UniqueKey fails on
        /// this type with NotSupportedException.
        /// </summary>
        public override string UniqueKey => throw new System.NotSupportedException();
        #endregion
    }
}
