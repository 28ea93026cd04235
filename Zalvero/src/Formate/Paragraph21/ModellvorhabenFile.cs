/*
 * Builds a model-project file from a file name, from raw text lines or from parsed
 * ModellvorhabenLine objects. The version is given explicitly, detected from the file, taken from
 * the first line, or falls back to DefaultVersion when there are no lines.
 */
using Zalvero.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// File of model-project records; a version that is not given or cannot be detected defaults to
    /// Version2014, the one layout the lines know.
    /// </summary>
    public class ModellvorhabenFile : FalldatenParagraph21File<IModellvorhabenLine>
    {
        private const Paragraph21Version DefaultVersion = Paragraph21Version.Version2014;
        public const string NameID = "Modellvorhaben";
        /// <summary>
        /// Runs Formaterkennung on the file name first, then delegates to the explicit-version
        /// constructor with the version it returns.
        /// </summary>
        public ModellvorhabenFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false)
            : this(satz, fileName, Formaterkennung(fileName), allowMultipleIknr)
        {
        }
        public ModellvorhabenFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new ModellvorhabenLine(s, v), allowMultipleIknr)
        {

        }
        /// <summary>
        /// The lines sequence is enumerated by ParseCollection, Any and First, so it should yield
        /// the same items each time; an empty sequence gets DefaultVersion.
        /// </summary>
        public ModellvorhabenFile(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false)
            : base(satz, ModellvorhabenLine.ParseCollection(lines), !lines.Any() ? DefaultVersion : ModellvorhabenLine.Formaterkennung(lines.First()), allowMultipleIknr)
        {
        }
        /// <summary>
        /// Only the first parsed line's version is taken; the versions of the other lines are not
        /// compared with it.
        /// </summary>
        public ModellvorhabenFile(IParagraph21Satz satz, IEnumerable<ModellvorhabenLine> lines, bool allowMultipleIknr = false)
            : base(satz, lines, lines.Any() ? lines.First().Paragraph21Version : DefaultVersion, allowMultipleIknr)
        {
        }

        /// <summary>
        /// Each read builds a throwaway line from an empty string for the current Version and asks
        /// it for the position.
        /// </summary>
        public override int IndexFallnummer => new ModellvorhabenLine("", Version).IndexFallnummer;
        public override int IndexEntgeltbereich => new ModellvorhabenLine("", Version).IndexEntgeltbereich;
        public int IndexVersichertenID => new ModellvorhabenLine("", Version).IndexVersichertenID;
        public override string Name => NameID;

        public override bool SupportsUniqueKeys => false;
        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Paragraph21File<IModellvorhabenLine>.Formaterkennung(fileName, ModellvorhabenLine.Formaterkennung, DefaultVersion, log);
        }
    }
}
