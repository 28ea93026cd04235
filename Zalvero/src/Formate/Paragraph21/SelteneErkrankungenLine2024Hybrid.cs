/*
 * Holds a rare-disease case line in the seven-column Version2024Hybrid layout. It matches the
 * six-column Version2024 layout and adds the treatment-site number in column 6. Values are read by
 * position and written back in the same order.
 */
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class SelteneErkrankungenLine2024Hybrid : FalldatenParagraph21Line, ISelteneErkrankungenLine
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Entgeltbereich;
        private readonly string _Fallnummer;

        /// <summary>
        /// Internal, so it is reached through SelteneErkrankungenLine, which picks this class when
        /// the version is Version2024Hybrid.
        /// </summary>
        internal SelteneErkrankungenLine2024Hybrid(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);

            _Standort = GetField(fields, 1);
            _Entgeltbereich = GetField(fields, 2);
            _Fallnummer = GetField(fields, 3);

            AlphaIdSeVersion = GetField(fields, 4);
            OrphaKennnummer = GetField(fields, 5);
            // The only column not found in the Version2024 layout; it is read as text like all the
            // others.
            StandortnummerBehandlungsort = GetField(fields, 6);
        }

        public string AlphaIdSeVersion { get; }
        public string OrphaKennnummer { get; }
        public string StandortnummerBehandlungsort { get; }

        /// <summary>
        /// The case number and payment area sit at the same positions, 3 and 2, as in Version2024,
        /// so both layouts report equal indexes.
        /// </summary>
        public override int IndexFallnummer => 3;

        public override int IndexEntgeltbereich => 2;

        public override string Standort => _Standort;

        public override string Entgeltbereich => _Entgeltbereich;

        public override string Fallnummer => _Fallnummer;
        
        public override string IK => _IK;
        
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;

        protected override string ToStringCore()
        {
            var fields = new[]
            {
                _IK,
                _Standort,
                _Entgeltbereich,
                _Fallnummer,
                AlphaIdSeVersion,
                OrphaKennnummer,
                StandortnummerBehandlungsort
            };
            // Seven values give six semicolons, which matches the count of 7 that
            // StandorteLine-style detection in SelteneErkrankungenLine maps to this version.
            return string.Join(';'.ToString(), fields);
        }
    }
}
