/*
 * Binds the rare-disease case file to SelteneErkrankungenLine: the base class receives a factory
 * that builds each line for the file's version, and the column indexes and format detection are
 * also delegated to that line type.
 */
using System;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class SelteneErkrankungenFile : FalldatenParagraph21File<SelteneErkrankungenLine>
    {
        public const string NameID = "SelteneErkrankungen";

        /// <summary>
        /// The lambda is the factory the base class uses to turn each text line into a
        /// SelteneErkrankungenLine of the given version.
        /// </summary>
        public SelteneErkrankungenFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false) :
            base(satz, fileName, version, (s, v) => new SelteneErkrankungenLine(s, v), allowMultipleIknr)
        {
        }


        public override string Name => NameID;

        /// <summary>
        /// Builds a line from an empty string only to ask the current version for its column index;
        /// the index depends on the version and not on the content.
        /// </summary>
        public override int IndexEntgeltbereich => new SelteneErkrankungenLine(string.Empty, Version).IndexEntgeltbereich;
        public override int IndexFallnummer => new SelteneErkrankungenLine(string.Empty, Version).IndexFallnummer;

        /// <summary>
        /// Detects the version through the per-line column count check, passing Version2024 to the
        /// base overload along with it.
        /// </summary>
        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Formaterkennung(fileName, SelteneErkrankungenLine.Formaterkennung, Paragraph21Version.Version2024, log);
        }
    }
}
