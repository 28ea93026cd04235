namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Paragraph21-Infodatei
    /// </summary>
    public sealed class InfoFile : Paragraph21File<InfoLine>
    {
        /// <summary>
        /// Name: Info
        /// </summary>
        public const string NameID = "Info";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="satz">Engelt21-Datensatz</param>
        /// <param name="fileName">Dateiname der Paragraph21-Infodatei</param>
        /// <param name="version">Paragraph21-Format der Datei</param>
        /// <param name="allowMultipleIknr">Wenn true, dann wird die 2. IK-Nummer in der Datei gefunden.</param>
        public InfoFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new InfoLine(s, v), allowMultipleIknr)
        {
        }

        /// <summary>
        /// Name der Datei
        /// </summary>
        public override string Name { get { return NameID; } }

        /// <summary>
        /// Bestimmt aus Inhalt der Datei das P21-Format
        /// </summary>
        /// <param name="fileName">Voller Pfad zu Datei</param>
        /// <param name="log">Logging</param>
        /// <returns>P21-Format (bei unbestimmten Format wird Paragraph21Plus1_0 zurück gegeben)</returns>
        public static Paragraph21Version Formaterkennung(string fileName, Zalvero.Common.ErrorLog log = null)
        {
            // Paragraph21Plus1_0 is handed on as the fallback result for when the format cannot be
            // determined from the file.
            return Formaterkennung(fileName, InfoLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
        }


    }
}
