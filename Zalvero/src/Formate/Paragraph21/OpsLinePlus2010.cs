/*
 * Reads the 16-column Paragraph21Plus2010 OPS layout. It matches the Paragraph21Plus1_0 layout,
 * but keeps the billing-area column at index 2. That shifts every later field one position back:
 * case number at 3, OpsVersion at 4 and Station at 15. Entgeltbereich is read from the line and
 * not fixed. Beatmungsstunden is always "0" and StandortnummerBehandlungsort is always empty.
 * There is only an array constructor.
 */
namespace Zalvero.Formate.Paragraph21
{
    internal sealed class OpsLinePlus2010 : FalldatenParagraph21Line, IOpsLine
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _entgeltbereich;
        private readonly string _fallnummer;

        /// <summary>
        /// Columns 0 to 15. The first eleven match the positions of OpsLine2010, and the five
        /// columns at 11 to 15 are the same ones OpsLinePlus10 has at 10 to 14.
        /// </summary>
        public OpsLinePlus2010(string[] fields)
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
            GroupingRelevant = GetField(fields, 11);
            OpsDatumBis = GetField(fields, 12);
            Fab = GetField(fields, 13);
            FabIntern = GetField(fields, 14);
            Station = GetField(fields, 15);
        }

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2010;

        public override string IK => _ik;

        public override string Standort => _standort;

        public override string Entgeltbereich => _entgeltbereich;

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
                _ik, _standort, _entgeltbereich, _fallnummer, OpsVersion, Code, Lokalisation, Datum,
                Belegoperateur, Beleganästhesist, Beleghebamme, GroupingRelevant, OpsDatumBis, Fab, FabIntern,
                Station
            };

            // Writes all 16 parsed columns in read order, separated by def.
            return string.Join(def.ToString(), felder);
        }


        /// <summary>
        /// These match the positions read in the constructor: billing area at 2 and case number at
        /// 3.
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        public override int IndexFallnummer => 3;
    }
}
