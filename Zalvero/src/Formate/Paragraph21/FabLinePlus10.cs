/*
 * Represents one department-stay line of the Paragraph21Plus1_0 layout as nine string columns. A
 * line is built from a split field array, from strings, or from typed values that are turned into
 * text and passed on to the string constructor. IK, Standort and Fallnummer feed the base-class
 * identity members. ToStringCore writes the nine columns back in reading order, and columns this
 * layout does not carry return empty strings.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    internal sealed class FabLinePlus10 : FalldatenParagraph21Line, IFabLine
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _fallnummer;

        public FabLinePlus10(string[] fields)
        {
            fields.ThrowIfNull(nameof(fields));
            this._ik = GetField(fields, 0);
            this._standort = GetField(fields, 1);
            this._fallnummer = GetField(fields, 2);
            this.Abteilungsname = GetField(fields, 3);
            this.Aufnahmedatum = GetField(fields, 4);
            this.Entlassdatum = GetField(fields, 5);
            this.InternerName_Echt = GetField(fields, 6);
            this.Station = GetField(fields, 7);
            this.FabTyp = GetField(fields, 8);
        }

        /// <summary>
        /// Parameters map by position, not by name: fab becomes Abteilungsname, fabIntern becomes
        /// InternerName_Echt and typAbt becomes FabTyp.
        /// </summary>
        public FabLinePlus10(string ik, string standort, string fallnummer, string fab, string aufnahmedatum, string entlassdatum, string fabIntern, string station, string typAbt)
        {
            this._ik = ik;
            this._standort = standort;
            this._fallnummer = fallnummer;
            this.Abteilungsname = fab;
            this.Aufnahmedatum = aufnahmedatum;
            this.Entlassdatum = entlassdatum;
            this.InternerName_Echt = fabIntern;
            this.Station = station;
            this.FabTyp = typAbt;
        }

        /// <summary>
        /// ik and typAbt are turned into text with ToString and both dates go through
        /// Paragraph21Helper.ConvertFromDate; all values then reach the string constructor in the
        /// same positions.
        /// </summary>
        public FabLinePlus10(int ik, string standort, string fallnummer, string fab, DateTime aufnahmedatum, DateTime entlassdatum, string fabIntern, string station, int typAbt)
            : this(ik.ToString(), standort, fallnummer, fab, Paragraph21Helper.ConvertFromDate(aufnahmedatum), Paragraph21Helper.ConvertFromDate(entlassdatum), fabIntern, station, typAbt.ToString())
        { }

        /// <summary>
        /// -1 marks that no column holds the Entgeltbereich, which is instead the fixed "DRG"
        /// below.
        /// </summary>
        public override int IndexEntgeltbereich => -1;

        public override int IndexFallnummer => 2;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus1_0;

        public override string IK => this._ik;

        public override string Standort => this._standort;

        public override string Entgeltbereich => "DRG";

        public override string Fallnummer => this._fallnummer;

        public string StandortnummerBehandlungsort => string.Empty;

        public string Abteilungsname { get; }
        public string Aufnahmedatum { get; }
        public string Entlassdatum { get; }
        public string InternerName_Echt { get; }
        public string Station { get; }
        public string FabTyp { get; }

        /// <summary>
        /// These are not columns of this layout, so they always read as empty.
        /// </summary>
        public string KennungIntensivbett => string.Empty;

        public string Beatmungsstunden => string.Empty;

        protected override string ToStringCore()
        {
            return string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8}"
                , this._ik, this._standort, this._fallnummer, this.Abteilungsname, this.Aufnahmedatum, this.Entlassdatum, this.InternerName_Echt, this.Station, this.FabTyp);
        }
    }
}
