/*
 * Reads one rare-disease case line by choosing a version-specific implementation in the
 * constructor and forwarding every member to it. Formaterkennung picks the version from the column
 * count, 6 for Version2024 and 7 for Version2024Hybrid, and any other count is rejected.
 */
using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class SelteneErkrankungenLine : FalldatenParagraph21Line, ISelteneErkrankungenLine
    {
        /// <summary>
        /// Assigned once in the constructor; every property, index and ToStringCore reads from it.
        /// </summary>
        private readonly ISelteneErkrankungenLine _state;

        /// <summary>
        /// Any failure, whether in splitting, reading a field or an unsupported version, is
        /// rethrown as Paragraph21FileException with the original as its inner exception, so
        /// callers only need to catch that one type.
        /// </summary>
        public SelteneErkrankungenLine(string line, Paragraph21Version version)
        {
            try
            {
                var fields = GetFields(line);
                switch (version)
                {
                    case Paragraph21Version.Version2024:
                        _state = new SelteneErkrankungenLine2024(fields);
                        break;
                    case Paragraph21Version.Version2024Hybrid:
                        _state = new SelteneErkrankungenLine2024Hybrid(fields);
                        break;
                    default:
                        // Versions without a case here, e.g. Version2021, end up in this throw,
                        // which the catch below then wraps.
                        throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingSelteneErkrankungenFile, ex);
            }
        }

        public string AlphaIdSeVersion => _state.AlphaIdSeVersion;
        public string OrphaKennnummer => _state.OrphaKennnummer;
        public string StandortnummerBehandlungsort => _state.StandortnummerBehandlungsort;

        /// <summary>
        /// Both indexes come from the chosen implementation, so they follow the version's own
        /// column layout.
        /// </summary>
        public override int IndexFallnummer => _state.IndexFallnummer;
        
        public override int IndexEntgeltbereich => _state.IndexEntgeltbereich;

        public override string Standort => _state.Standort;
        
        public override string Entgeltbereich => _state.Entgeltbereich;
        
        public override string Fallnummer => _state.Fallnummer;
        
        public override string IK => _state.IK;
        
        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

        /// <summary>
        /// The text is the inner line's output, so the number of columns written matches the
        /// version that was read.
        /// </summary>
        protected override string ToStringCore() => _state.ToString();

        public static Paragraph21Version Formaterkennung(string line)
        {
            // Example: a line with six columns returns Version2024 and one with seven returns
            // Version2024Hybrid; a count of 5 or 8 falls through to the ArgumentException.
            var count = CountFields(line);
            switch (count)
            {
                case 6: return Paragraph21Version.Version2024;
                case 7: return Paragraph21Version.Version2024Hybrid;
            }

            throw new ArgumentException($"Unbekanntes Format: Datei SelteneErkrankungen enthält {count} Spalten");
        }
    }
}
