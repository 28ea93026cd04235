using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Zeile der Entgelte-Datei im Format Paragraph21 2005
    /// </summary>
    internal sealed class EntgeltLine2005 : FalldatenParagraph21Line, IEntgeltLine
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Fallnummer;

        /// <summary>
        ///     Erstellt ein neues <see cref="EntgeltLine2005"/>-Objekt
        /// </summary>
        /// <param name="fields">Bereits aufgetrennte Felder</param>
        public EntgeltLine2005(string[] fields)
        {
            // A missing column does not fail here. GetField is relied on to deal with an index
            // beyond the array, as the caller only checks the field count during detection.
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);
            _Standort = GetField(fields, 1);
            _Fallnummer = GetField(fields, 2);
            IkDerKrankenkasse = GetField(fields, 3);
            EntgeltArt = GetField(fields, 4);
            EntgeltBetrag = GetField(fields, 5);
            EntgeltAnzahl = GetField(fields, 6);
        }

        /// <summary>
        /// IK
        /// </summary>
        public override string IK => _IK;

        /// <summary>
        /// Standort
        /// </summary>
        public override string Standort => _Standort;

        /// <summary>
        /// Fallnummer
        /// </summary>
        public override string Fallnummer => _Fallnummer;

        /// <summary>
        /// Entgeltbereich
        /// </summary>
        public override string Entgeltbereich => "DRG";

        /// <summary>
        /// Fallzusammenführung (<b>immer leer in dieser Formatversion</b>)
        /// </summary>
        public string Fallzusammenführung => string.Empty;

        /// <summary>
        /// Fallzusammenführungsgrund (<b>immer leer in dieser Formatversion</b>)
        /// </summary>
        public string Fallzusammenführungsgrund => string.Empty;

        /// <summary>
        /// Beginn des Zeitraums, für den ein Entgelt abgerechnet wird (<b>immer leer in dieser Formatversion</b>).
        /// </summary>
        public string AbrechnungVon => string.Empty;

        /// <summary>
        /// Ende des Zeitraums, für den ein Entgelt abgerechnet wird (<b>immer leer in dieser Formatversion</b>).
        /// </summary>
        public string AbrechnungBis => string.Empty;

        /// <summary>
        /// Tag, an dem eine nichtindividuelle Leistung (z.B. Wasserbett, Fremdröntgen) im Medizincontrolling behandelt
        /// wurde (DKG-Entgeltermittlung), Leerstring wenn sie im Medizincontrolling <b>nicht</b> behandelt wurde
        /// (NUB-Entgeltermittlung oder andere vergütete Leistung).
        /// </summary>
        public string TagDerBehandlung => string.Empty;

        /// <summary>
        ///     Paragraph21Format-Version dieser Zeile, hier: 2005
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2005;

        /// <summary>
        ///     IK der Krankenkasse
        /// </summary>
        public string IkDerKrankenkasse { get; }

        /// <summary>
        ///     Entgeltart
        /// </summary>
        public string EntgeltArt { get; }

        /// <summary>
        ///     Entgeltbetrag
        /// </summary>
        public string EntgeltBetrag { get; }

        /// <summary>
        ///     Entgeltanzahl, die in der Regel mit <b>1</b> aufgefüllt ist und auch die Tage ohne Berechnung beinhalten kann.
        /// </summary>
        /// <seealso cref="TageOhneBerechnung"/>
        public string EntgeltAnzahl { get; }

        /// <summary>
        ///     Erstellt eine P21-Textrepräsentation dieser Zeile
        /// </summary>
        /// <returns>Text</returns>
        protected override string ToStringCore()
        {
            // The output repeats the seven raw 2005 columns in order, separated by semicolons,
            // with no normalisation of the insurer IK (unlike EntgeltLine.IkDerKrankenkasse).
            return $"{_IK};{_Standort};{_Fallnummer};{IkDerKrankenkasse};{EntgeltArt};{EntgeltBetrag};{EntgeltAnzahl}";
        }

        /// <summary>
        /// Anzahl der Tage ohne Berechnung, <b>immer leer in Formatversion 2005</b>.
        /// </summary>
        public string TageOhneBerechnung => string.Empty;

        /// <summary>
        /// Ganzzahl der <see cref="TageOhneBerechnung"/>, <b>nur bei Formatversion ab 2010 verfügbar</b>.
        /// </summary>
        public int TageOhneBerechnung_int => throw new System.NotSupportedException();

        /// <summary>
        /// DRG-Entgelt? <b>nur bei Formatversion ab 2010 verfügbar</b>.
        /// </summary>
        public bool IstDrgEntgelt => throw new System.NotSupportedException();

        /// <summary>
        /// Index von Fallnummer
        /// </summary>
        public override int IndexFallnummer => 2;

        /// <summary>
        /// <b>Nicht</b> unterstützt.
        /// </summary>
        public override int IndexEntgeltbereich => -1;
    }
}
