/*
 * Wraps an Abrechnung file of the Paragraph21 data set, building each line as an AbrechnungLine
 * for the given version, and detects that version by handing AbrechnungLine's column-count
 * detector to the generic base detector.
 */
namespace Zalvero.Formate.Paragraph21
{
    using Zalvero.Common;
    using Zalvero.Grouper.Core;

    public sealed class AbrechnungFile : Paragraph21File<AbrechnungLine>
    {
        public const string NameID = "Abrechnung";

        public AbrechnungFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false) : base(satz, fileName, version, (s, v) => { return new AbrechnungLine(s, v); }, allowMultipleIknr)
        {
        }

        public override string Name
        {
            get
            {
                return NameID;
            }
        }

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Paragraph21File<AbrechnungLine>.Formaterkennung(fileName, AbrechnungLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
        }
    }
}
