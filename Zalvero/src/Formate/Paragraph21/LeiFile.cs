/*
 * Represents a LEI file whose lines are parsed into LeiLine objects for the version given to the
 * constructor. Column positions come from a LeiLine built for that version, and format detection
 * counts fields through LeiLine.Formaterkennung, with Version2014 as the default.
 */
using Zalvero.Common;
using System;

namespace Zalvero.Formate.Paragraph21
{
    public class LeiFile : FalldatenParagraph21File<LeiLine>
    {
        public const string NameID = "LEI";
        public LeiFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new LeiLine(s, v), allowMultipleIknr)
        {
        }
        /// <summary>
        /// Builds a throwaway line from an empty string just to ask the current version's layout
        /// for the position; every read constructs a new one.
        /// </summary>
        public override int IndexFallnummer => new LeiLine("", Version).IndexFallnummer;
        public override int IndexEntgeltbereich => new LeiLine("", Version).IndexEntgeltbereich;
        public override bool SupportsUniqueKeys => true;
        public override string Name => NameID;
        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Paragraph21File<LeiLine>.Formaterkennung(fileName, LeiLine.Formaterkennung, Paragraph21Version.Version2014, log);
        }
    }
}
