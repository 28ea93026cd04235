namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    ///     Fehler im Paragraph21.
    ///     Der Fehler kann die gesamte Datei betreffen oder auf Zeilenebene.
    /// </summary>
    public class P21ValidationError
    {
        /// <summary>Ein P21-Fehler (oder eine P21-Warnung) ohne Angabe der Quelle.</summary>
        public P21ValidationError()
        {
        }

        /// <summary>Ein P21-Fehler (oder eine P21-Warnung) mit Angabe der Quelle.</summary>
        /// <param name="file">die Paragraph21-Datei</param>
        /// <param name="line">die Zeile in der P21-Datei für die der Fehler gilt</param>
        public P21ValidationError(IParagraph21File file, IFalldatenParagraph21Line line)
        {
            // file and line must not be null. Zeilennummer is nullable so that errors concerning
            // the whole file can leave it empty.
            Dateiname = file.FileName;
            Datei = file.Name;
            Fallnummer = line.Fallnummer;
            Zeilennummer = line.LineNumber;
        }

        /// <summary>
        ///     Der Dateiname.
        /// </summary>
        public string Dateiname { get; set; }

        /// <summary>
        ///     Die Datei.
        /// </summary>
        public string Datei { get; set; }

        /// <summary>
        ///     Fallnummer.
        /// </summary>
        public string Fallnummer { get; set; }

        /// <summary>
        ///     Zeilennummer.
        /// </summary>
        public int? Zeilennummer { get; set; }

        /// <summary>
        ///     Das Feld des Fehlers.
        /// </summary>
        public string Feld { get; set; }

        /// <summary>
        ///     Inhalt des Feldes.
        /// </summary>
        public string Feldinhalt { get; set; }

        /// <summary>
        ///     Fehlertext.
        /// </summary>
        public string Fehlertext { get; set; }

        /// <summary>
        ///     Art des Fehlers.
        /// </summary>
        public P21ValidationErrorType ErrorType { get; set; }

        /// <summary>
        ///     Welche Art von Meldung dies ist.
        /// </summary>
        public string Typ
        {
            get
            {
                // Any ErrorType other than Warning or Error gives an empty label.
                switch (ErrorType)
                {
                    case P21ValidationErrorType.Warning:
                        return "Warnung";
                    case P21ValidationErrorType.Error:
                        return "Fehler";
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
