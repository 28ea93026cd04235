/*
 * Holds one ICD diagnosis record in the Paragraph21Plus1_0 layout, built either from split fields
 * or from single values. The layout has no billing-area column, so Entgeltbereich is always "DRG",
 * IndexEntgeltbereich is -1 and the case number sits at index 2. The primary and secondary codes
 * are kept raw and cleaned only when read, through IcdLine.CodeZusatzEntfernen. ToStringCore
 * writes the raw text, so a parsed line is written back with its codes unchanged. Diagnosis
 * certainty values and the treatment-site location do not exist in this layout and return empty
 * strings.
 */
namespace Zalvero.Formate.Paragraph21
{
    internal sealed class IcdLinePlus10 : FalldatenParagraph21Line, IIcdLine
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _fallnummer;
        /// <summary>
        /// Raw code text as read. The Code property returns it cleaned; ToStringCore uses it as is.
        /// </summary>
        private readonly string _Code;
        private readonly string _Sekundärcode;

        /// <summary>
        /// Columns 0 to 13 in file order. There is no billing-area column, so Diagnoseart already
        /// follows the case number at index 3.
        /// </summary>
        public IcdLinePlus10(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _ik = GetField(fields, 0);
            _standort = GetField(fields, 1);
            _fallnummer = GetField(fields, 2);
            Diagnoseart = GetField(fields, 3);
            IcdVersion = GetField(fields, 4);
            _Code = GetField(fields, 5);
            Lokalisation = GetField(fields, 6);
            _Sekundärcode = GetField(fields, 7);
            Sekundärlokalisation = GetField(fields, 8);
            ZurGruppierungVerwenden = GetField(fields, 9);
            Diagnosetyp = GetField(fields, 10);
            Fab = GetField(fields, 11);
            FabIntern = GetField(fields, 12);
            Station = GetField(fields, 13);
        }

        /// <summary>
        /// Takes the values in the same column order as the array constructor, without a null
        /// check, and stores them as given. The code arguments are stored raw like parsed ones.
        /// </summary>
        public IcdLinePlus10(string ik, string standort, string fallnummer, string diagnoseart, string icdversion,
            string code, string lokalisation, string sekundaercode, string sekundaerlokalisation, string grpRel,
            string diagnoseTyp, string fab, string fabIntern, string station)
        {
            _ik = ik;
            _standort = standort;
            _fallnummer = fallnummer;
            Diagnoseart = diagnoseart;
            IcdVersion = icdversion;
            _Code = code;
            Lokalisation = lokalisation;
            _Sekundärcode = sekundaercode;
            Sekundärlokalisation = sekundaerlokalisation;
            ZurGruppierungVerwenden = grpRel;
            Diagnosetyp = diagnoseTyp;
            Fab = fab;
            FabIntern = fabIntern;
            Station = station;
        }

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus1_0;

        public override string IK => _ik;

        public override string Standort => _standort;

        public override string Entgeltbereich => "DRG";

        public override string Fallnummer => _fallnummer;

        public string Diagnoseart { get; }

        public string IcdVersion { get; }

        /// <summary>
        /// The cleaning runs on every read and does not change the stored value.
        /// </summary>
        public string Code => IcdLine.CodeZusatzEntfernen(_Code);

        public string Lokalisation { get; }

        public string Sekundärcode => IcdLine.CodeZusatzEntfernen(_Sekundärcode);

        public string Sekundärlokalisation { get; }

        public string ZurGruppierungVerwenden { get; }

        public string Diagnosetyp { get; }

        public string Fab { get; }

        public string FabIntern { get; }

        public string Station { get; }

        public string Diagnosensicherheit => string.Empty;

        public string Sekundärdiagnosensicherheit => string.Empty;

        public string StandortnummerBehandlungsort => string.Empty;

        protected override string ToStringCore()
        {
            string[] felder =
            {
                _ik, _standort, _fallnummer, Diagnoseart, IcdVersion, _Code, Lokalisation,
                _Sekundärcode, Sekundärlokalisation, ZurGruppierungVerwenden, Diagnosetyp,
                Fab, FabIntern, Station
            };
            // Uses the raw codes and the stored column order, so the output has the same 14
            // columns as the input.
            return string.Join(def.ToString(), felder);
        }


        /// <summary>
        /// -1 marks that this layout has no billing-area column; Entgeltbereich supplies the fixed
        /// "DRG" instead.
        /// </summary>
        public override int IndexEntgeltbereich => -1;

        public override int IndexFallnummer => 2;
    }
}
