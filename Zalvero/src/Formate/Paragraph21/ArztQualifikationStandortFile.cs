using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Site-level physician qualification file whose lines are built as
    /// ArztQualifikationStandortLine.
    /// </summary>
    public sealed class ArztQualifikationStandortFile : Paragraph21File<ArztQualifikationStandortLine>
    {
        ///<summary>
        ///ID, über die die Datei identifiziert und beispielsweise vom Bundle anderen Dateien zugeordnet werden kann
        ///</summary>
        public const string NameID = "Arztqualifikation_Standort";

        /// <summary>
        /// Konstruktor für den Fall, dass in der gelesenen Datei
        /// nur ein IK angegeben ist.
        /// </summary>
        /// <param name="fileName">Pfad zur Datei</param>
        /// <param name="version">Formatversion der Datei</param>
        public ArztQualifikationStandortFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (string s, Paragraph21Version v) => new ArztQualifikationStandortLine(s, v), allowMultipleIknr)
        { }

        public override string Name { get { return NameID; } }

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            // Detection goes by the 10-column rule of the line class; 2024 KHTG is passed as the
            // default version.
            return Formaterkennung(fileName, ArztQualifikationStandortLine.Formaterkennung, Paragraph21Version.Version2024Khtg, log);
        }
    }

}
