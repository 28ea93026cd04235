namespace Zalvero.Grouper
{
    /// <summary>
    /// Kategorie von Fda
    /// </summary>
    public enum FdaKategorie
    {
        /// <summary>
        /// Keine Kategorie
        /// </summary>
        Keine,

        /// <summary>
        /// Kategorie F: Versorgung von Frühgeborenen
        /// </summary>
        Frühchen,

        /// <summary>
        /// Kategorie E: Polytraumaversorgung
        /// </summary>
        Polytrauma,

        /// <summary>
        /// Kategorie O: Transplantationsmedizin
        /// </summary>
        Transplantation,

        /// <summary>
        /// Kategorie V: Schwerbrandverletztenbehandlung 
        /// </summary>
        Schwerbrandverletzte,

        /// <summary>
        /// Kategorie "C": Nicht mengenanfällige Leistungen außerhalb von Sonderentgelten und Zusatzentgelten
        /// im Rahmen der Fallpauschalen und agB 
        /// </summary>
        NichtMengenanfälligeLeistung,

        /// <summary>
        /// Kategorie B: Mengenanfällige Leistungen im Rahmen der Fallpauschalen
        /// </summary>
        DrgAbgestuft,

        /// <summary>
        /// Kategorie S: Fallpauschalen, welche nicht abgestaffelt werden sollen, da bereits eine Kostenabsetzung im Kalkulationsverfahren erfolgt ist
        /// </summary>
        DrgAbgesenkt,

        /// <summary>
        /// Kategorie M: Sachkosten
        /// </summary>
        Sachkosten,

        /// <summary>
        /// Kategorie L: Leistungsverlagerungen
        /// </summary>
        Verlagerung,

        /// <summary>
        /// Kategorie Z: Zentrumsleistungen
        /// </summary>
        Zentrumsleistung,

        /// <summary>
        /// Kategorie PL: Pflege
        /// </summary>
        ZusätzlicherVersorgungsauftrag
    }

    /// <summary>
    /// Art der im Groupermodul zu verwendenden Behandlungstag-Berechnung für die Bereiche teilstationär
    /// </summary>
    public enum BehandlungTeilstationäreEnum
    {
        /// <summary>
        /// Scharf nach FPVBV
        /// </summary>
        Standard = 0, 
        /// <summary>
        /// Pro Fall und pro Quartal
        /// </summary>
        EinFallProQuartal =1
    }
}
