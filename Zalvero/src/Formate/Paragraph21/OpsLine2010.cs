/*
 * Holds OPS procedure records of two layouts. OpsLine2010 reads the 11-column 2010 layout, with
 * the billing area at index 2 and the case number at index 3. OpsLinePlus10 reads the 15-column
 * Paragraph21Plus1_0 layout. That layout has no billing-area column, so its Entgeltbereich is
 * fixed at "DRG" and its case number is at index 2. It adds grouping flag, end date, Fab,
 * FabIntern and Station. Values a layout lacks come from fixed defaults, and ToStringCore writes
 * only the parsed columns, so the defaults are never written.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    internal sealed class OpsLine2010 : FalldatenParagraph21Line, IOpsLine
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _entgeltbereich;
        private readonly string _fallnummer;

        /// <summary>
        /// Columns 0 to 10 in file order.
        /// </summary>
        public OpsLine2010(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _ik = GetField(fields, 0);
            _standort = GetField(fields, 1);
            _entgeltbereich = GetField(fields, 2);
            _fallnummer = GetField(fields, 3);
            OpsVersion = GetField(fields, 4);
            Code = GetField(fields, 5);
            Lokalisation = GetField(fields, 6);
            Datum = GetField(fields, 7);
            Belegoperateur = GetField(fields, 8);
            Beleganästhesist = GetField(fields, 9);
            Beleghebamme = GetField(fields, 10);
        }

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        public override string IK => _ik;

        public override string Standort => _standort;

        public override string Entgeltbereich => _entgeltbereich;

        public override string Fallnummer => _fallnummer;

        public string OpsVersion { get; }

        public string Code { get; }

        public string Lokalisation { get; }

        public string Datum { get; }

        /// <summary>
        /// A constant; neither layout in this file reads ventilation hours from the line.
        /// </summary>
        public string Beatmungsstunden => "0";

        public string Belegoperateur { get; }

        public string Beleganästhesist { get; }

        public string Beleghebamme { get; }

        /// <summary>
        /// The 2010 layout has no grouping column, so every procedure counts as relevant with "J".
        /// OpsLinePlus10 reads this value from the line instead.
        /// </summary>
        public string GroupingRelevant => "J";

        public string OpsDatumBis => string.Empty;

        public string Fab => string.Empty;

        public string FabIntern => string.Empty;

        public string Station => string.Empty;

        public string StandortnummerBehandlungsort => string.Empty;

        /// <summary>
        /// These match the positions read in the constructor: billing area at 2 and case number at
        /// 3.
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        public override int IndexFallnummer => 3;

        protected override string ToStringCore()
        {
            string[] felder =
            {
                _ik, _standort, _entgeltbereich, _fallnummer, OpsVersion, Code, Lokalisation, Datum,
                Belegoperateur, Beleganästhesist, Beleghebamme
            };
            // Eleven columns in read order. The defaulted properties are left out, so output has
            // the same width as input.
            return string.Join(def.ToString(), felder);
        }
    }

    /// <summary>
    /// Same interface as OpsLine2010, but for the Paragraph21Plus1_0 layout, which drops the
    /// billing-area column and adds five columns at the end.
    /// </summary>
    internal sealed class OpsLinePlus10 : FalldatenParagraph21Line, IOpsLine
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _fallnummer;

        /// <summary>
        /// With no billing-area column, every field sits one position earlier than in OpsLine2010:
        /// OpsVersion at 3 instead of 4, and so on up to Beleghebamme at 9. Indexes 10 to 14 are
        /// the added columns.
        /// </summary>
        public OpsLinePlus10(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _ik = GetField(fields, 0);
            _standort = GetField(fields, 1);
            _fallnummer = GetField(fields, 2);
            OpsVersion = GetField(fields, 3);
            Code = GetField(fields, 4);
            Lokalisation = GetField(fields, 5);
            Datum = GetField(fields, 6);
            Belegoperateur = GetField(fields, 7);
            Beleganästhesist = GetField(fields, 8);
            Beleghebamme = GetField(fields, 9);
            GroupingRelevant = GetField(fields, 10);
            OpsDatumBis = GetField(fields, 11);
            Fab = GetField(fields, 12);
            FabIntern = GetField(fields, 13);
            Station = GetField(fields, 14);
        }

        /// <summary>
        /// Turns both dates into text with Paragraph21Helper.ConvertFromDate and then chains to the
        /// string constructor, so the record always stores text dates.
        /// </summary>
        public OpsLinePlus10(string ik, string standort, string fallnummer, string opsversion, string code,
            string lokalisation, DateTime datum, string belegoperateur, string beleganaesthesist, string beleghebamme,
            string groupingRelevant, DateTime opsDatumBis, string fab, string fabIntern, string station)
            : this(ik, standort, fallnummer, opsversion, code, lokalisation, Paragraph21Helper.ConvertFromDate(datum),
                belegoperateur, beleganaesthesist, beleghebamme, groupingRelevant,
                Paragraph21Helper.ConvertFromDate(opsDatumBis), fab, fabIntern, station)
        {
        }

        /// <summary>
        /// No null check; the values are stored as given, in column order.
        /// </summary>
        public OpsLinePlus10(string ik, string standort, string fallnummer, string opsversion, string code,
            string lokalisation, string datum, string belegoperateur, string beleganaesthesist, string beleghebamme,
            string groupingRelevant, string opsDatumBis, string fab, string fabIntern, string station)
        {
            _ik = ik;
            _standort = standort;
            _fallnummer = fallnummer;
            OpsVersion = opsversion;
            Code = code;
            Lokalisation = lokalisation;
            Datum = datum;
            Belegoperateur = belegoperateur;
            Beleganästhesist = beleganaesthesist;
            Beleghebamme = beleghebamme;
            GroupingRelevant = groupingRelevant;
            OpsDatumBis = opsDatumBis;
            Fab = fab;
            FabIntern = fabIntern;
            Station = station;
        }

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus1_0;

        public override string IK => _ik;

        public override string Standort => _standort;

        /// <summary>
        /// Fixed, because this layout has no billing-area column to read.
        /// </summary>
        public override string Entgeltbereich => "DRG";

        public override string Fallnummer => _fallnummer;

        public string OpsVersion { get; }

        public string Code { get; }

        public string Lokalisation { get; }

        public string Datum { get; }

        public string Beatmungsstunden => "0";

        public string Belegoperateur { get; }

        public string Beleganästhesist { get; }

        public string Beleghebamme { get; }

        public string Station { get; }

        public string FabIntern { get; }

        public string Fab { get; }

        public string OpsDatumBis { get; }

        public string GroupingRelevant { get; }

        public string StandortnummerBehandlungsort => string.Empty;

        protected override string ToStringCore()
        {
            string[] felder =
            {
                _ik, _standort, _fallnummer, OpsVersion, Code, Lokalisation, Datum, Belegoperateur,
                Beleganästhesist, Beleghebamme, GroupingRelevant, OpsDatumBis, Fab, FabIntern,
                Station
            };

            // The join follows column order, not the order the properties are declared in, so
            // Station is written last at index 14.
            return string.Join(def.ToString(), felder);
        }


        /// <summary>
        /// -1 marks that this layout has no billing-area column. The case number at 2 is one
        /// position earlier than in OpsLine2010.
        /// </summary>
        public override int IndexEntgeltbereich => -1;

        public override int IndexFallnummer => 2;
    }
}
