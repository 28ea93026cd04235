/*
 * Holds a nursing-staff data file as a Paragraph21File of IPflegepersonalLine, with the format
 * version either given or detected from the file name or the line contents. The file-name and
 * line-based constructors both call Formaterkennung before the base constructor runs, and each
 * line is built by PflegepersonalLine from its split fields and that version.
 */
using System.Collections.Generic;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public class PflegepersonalFile : Paragraph21File<IPflegepersonalLine>
    {
        /// <summary>
        /// Passed as the fallback argument to the shared detection helpers in both Formaterkennung
        /// overloads.
        /// </summary>
        const Paragraph21Version DefaultVersion = Paragraph21Version.Version2019;
        public const string NameID = "Pflegepersonal";

        public PflegepersonalFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false)
            : this(satz, fileName, Formaterkennung(fileName), allowMultipleIknr)
        {
        }

        public PflegepersonalFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new PflegepersonalLine(s, v), allowMultipleIknr)
        {
        }

        /// <summary>
        /// The lines are handed both to ParseCollection and to Formaterkennung, so the sequence is
        /// enumerated more than once.
        /// </summary>
        public PflegepersonalFile(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false)
            : base(satz, PflegepersonalLine.ParseCollection(lines), Formaterkennung(lines), allowMultipleIknr)
        {
        }

        public override string Name => NameID;

        /// <summary>
        /// Reports that lines of this file support unique keys.
        /// </summary>
        public override bool SupportsUniqueKeys => true;

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Formaterkennung(fileName, PflegepersonalLine.Formaterkennung, DefaultVersion, log);
        }

        public static Paragraph21Version Formaterkennung(IEnumerable<string> lines)
        {
            return Formaterkennung(lines, PflegepersonalLine.Formaterkennung, DefaultVersion);
        }
    }
}
