/*
 * Holds a rare-disease case line in the six-column Version2024 layout: IK, site, payment area,
 * case number, and then the two disease codes. It writes them back in the same order, and the
 * treatment-site number, which this layout lacks, returns an empty string.
 */
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class SelteneErkrankungenLine2024 : FalldatenParagraph21Line, ISelteneErkrankungenLine
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Entgeltbereich;
        private readonly string _Fallnummer;

        /// <summary>
        /// Internal, so it is reached through SelteneErkrankungenLine, which picks this class when
        /// the version is Version2024.
        /// </summary>
        internal SelteneErkrankungenLine2024(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);

            _Standort = GetField(fields, 1);
            _Entgeltbereich = GetField(fields, 2);
            _Fallnummer = GetField(fields, 3);

            // Columns 4 and 5 are the last ones; this layout has no column 6.
            AlphaIdSeVersion = GetField(fields, 4);
            OrphaKennnummer = GetField(fields, 5);
        }

        public string AlphaIdSeVersion { get; }
        public string OrphaKennnummer { get; }
        /// <summary>
        /// Stays empty because this layout has no such column, and ToStringCore does not write it,
        /// so the output keeps six columns.
        /// </summary>
        public string StandortnummerBehandlungsort => string.Empty;

        /// <summary>
        /// These indexes must match the positions read in the constructor: case number from column
        /// 3, payment area from column 2.
        /// </summary>
        public override int IndexFallnummer => 3;

        public override int IndexEntgeltbereich => 2;

        public override string Standort => _Standort;

        public override string Entgeltbereich => _Entgeltbereich;

        public override string Fallnummer => _Fallnummer;
        
        public override string IK => _IK;
        
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024;

        protected override string ToStringCore()
        {
            var fields = new[]
            {
                _IK,
                _Standort,
                _Entgeltbereich,
                _Fallnummer,
                AlphaIdSeVersion,
                OrphaKennnummer
            };
            // Six values give five semicolons, which matches the count of 6 that Formaterkennung
            // maps to this version.
            return string.Join(';'.ToString(), fields);
        }
    }
}
