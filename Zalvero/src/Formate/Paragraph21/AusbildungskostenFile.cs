/*
 * Binds the generic Paragraph21 file reader to Ausbildungskosten lines: the base class gets a
 * factory that builds each line from its text and version, and format detection is handed to the
 * base with the line-level detector, which returns Version2010 for every line.
 */
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    ///     P21 "Ausbildungskosten" Datei.
    /// </summary>
    public sealed class AusbildungskostenFile : Paragraph21File<AusbildungskostenLine>
    {
        public const string NameID = "Ausbildungskosten";

        /// <summary>
        /// The line constructor accepts only Version2010 and wraps any other version in a
        /// Paragraph21FileException.
        /// </summary>
        public AusbildungskostenFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new AusbildungskostenLine(s, v), allowMultipleIknr)
        {
        }

        public override string Name => NameID;

        public new static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Paragraph21File<AusbildungskostenLine>.Formaterkennung(fileName,
                                                                          AusbildungskostenLine.Formaterkennung,
                                                                          Paragraph21Version.Version2010, log);
        }
    }
}
