using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Staffing file whose lines are built as ArztpersonalLine for the file's format version.
    /// </summary>
    public sealed class ArztpersonalFile : Paragraph21File<ArztpersonalLine>
    {
        ///<summary>
        ///ID, über die die Datei identifiziert und beispielsweise vom Bundle anderen Dateien zugeordnet werden kann
        ///</summary>
        public const string NameID = "Arztpersonal";

        /// <summary>
        /// Konstruktor für den Fall, dass in der gelesenen Datei
        /// nur ein IK angegeben ist.
        /// </summary>
        /// <param name="fileName">Pfad zur Datei</param>
        /// <param name="version">Formatversion der Datei</param>
        public ArztpersonalFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (string s, Paragraph21Version v) => new ArztpersonalLine(s, v), allowMultipleIknr)
        { }

        public override string Name { get { return NameID; } }

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            // Uses the line-based column count for detection; 2024 KHTG is passed as the default
            // version.
            return Formaterkennung(fileName, ArztpersonalLine.Formaterkennung, Paragraph21Version.Version2024Khtg, log);
        }

    }

}
