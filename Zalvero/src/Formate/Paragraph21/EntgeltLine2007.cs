/*
 * Holds one semicolon-separated charge line of the 2007 format as nine string fields, filled
 * either from a split field array or from explicit values. IK, Standort and Fallnummer override
 * the abstract identity members of FalldatenParagraph21Line, and ToStringCore writes all nine
 * fields back in the order they were read. Columns the 2007 layout lacks come back as empty
 * strings. The members that would need a parsed or classified value throw NotSupportedException,
 * so callers must check Paragraph21Version before reading them.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    internal sealed class EntgeltLine2007 : FalldatenParagraph21Line, IEntgeltLine, IFallzusammenführungLine
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Fallnummer;

        /// <summary>
        /// Field positions 0 to 8 fix the column order, and IndexFallnummer returns 2 to match the
        /// position read into _Fallnummer.
        /// </summary>
        public EntgeltLine2007(string[] fields)
        {
            fields.ThrowIfNull(nameof(fields));
            this._IK = GetField(fields, 0);
            this._Standort = GetField(fields, 1);
            this._Fallnummer = GetField(fields, 2);
            this.IkDerKrankenkasse = GetField(fields, 3);
            this.EntgeltArt = GetField(fields, 4);
            this.EntgeltBetrag = GetField(fields, 5);
            this.EntgeltAnzahl = GetField(fields, 6);
            this.Fallzusammenführung = GetField(fields, 7);
            this.Fallzusammenführungsgrund = GetField(fields, 8);
        }

        /// <summary>
        /// Arguments are stored as given, with no null check, so a line built here can hold null
        /// fields, which string.Format in ToStringCore writes as empty text.
        /// </summary>
        public EntgeltLine2007(string ik, string standort, string fallnummer, string ikDerKrankenkasse, string entgeltArt, string entgeltBetrag, string entgeltAnzahl, string fallzusammenführung, string Fallzusammenführungsgrund)
        {
            this._IK = ik;
            this._Standort = standort;
            this._Fallnummer = fallnummer;
            this.IkDerKrankenkasse = ikDerKrankenkasse;
            this.EntgeltArt = entgeltArt;
            this.EntgeltBetrag = entgeltBetrag;
            this.EntgeltAnzahl = entgeltAnzahl;
            this.Fallzusammenführung = fallzusammenführung;
            this.Fallzusammenführungsgrund = Fallzusammenführungsgrund;
        }

        public override string IK
        {
            get { return this._IK; }
        }

        public override string Standort
        {
            get { return this._Standort; }
        }

        /// <summary>
        /// The format has no Entgeltbereich column, so every line reports the constant "DRG" and
        /// IndexEntgeltbereich is -1.
        /// </summary>
        public override string Entgeltbereich
        {
            get { return "DRG"; }
        }

        public override string Fallnummer
        {
            get { return this._Fallnummer; }
        }

        public string IkDerKrankenkasse { get; }
        public string EntgeltArt { get; }
        public string EntgeltBetrag { get; }
        public string EntgeltAnzahl { get; }
        public string Fallzusammenführung { get; }
        public string Fallzusammenführungsgrund { get; }

        /// <summary>
        /// Diese Spalten sind im Entgeltformate 2007 nicht vorhanden!
        /// </summary>
        public string AbrechnungVon => string.Empty;

        /// <summary>
        /// Diese Spalten sind im Entgeltformate 2007 nicht vorhanden!
        /// </summary>
        public string AbrechnungBis => string.Empty;

        /// <summary>
        /// Diese Spalten sind im Entgeltformate 2007 nicht vorhanden!
        /// </summary>
        public string TagDerBehandlung => string.Empty;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2007;

        /// <summary>
        /// For example, the fields "1", "2", "3" through "9" produce "1;2;3;4;5;6;7;8;9".
        /// </summary>
        protected override string ToStringCore()
        {
            return string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8}"
                , this._IK, this._Standort, this._Fallnummer, this.IkDerKrankenkasse, this.EntgeltArt, this.EntgeltBetrag, this.EntgeltAnzahl, this.Fallzusammenführung, this.Fallzusammenführungsgrund);
        }

        public string TageOhneBerechnung => string.Empty;
        /// <summary>
        /// Reading either of these throws NotSupportedException instead of returning a default
        /// value.
        /// </summary>
        public int TageOhneBerechnung_int => throw new NotSupportedException();

        public bool IstDrgEntgelt => throw new NotSupportedException();


        public override int IndexFallnummer => 2;

        public override int IndexEntgeltbereich => -1;
    }
}
