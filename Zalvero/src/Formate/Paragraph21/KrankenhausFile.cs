/*
 * Opens the Krankenhaus file through the generic Paragraph 21 file base, creating a
 * KrankenhausLine for each row with the given version.
 */
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class KrankenhausFile : Paragraph21File<KrankenhausLine>
    {
        public KrankenhausFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new KrankenhausLine(s, v), allowMultipleIknr)
        {
        }

        public override string Name { get { return NameID; } }

        public const string NameID = "Krankenhaus";

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            // The version comes from the column count of the file's rows, with Paragraph21Plus1_0
            // passed as the default.
            return Formaterkennung(fileName, KrankenhausLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
        }
    }
}
