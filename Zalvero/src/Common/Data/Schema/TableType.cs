namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// Definiert den Typ eines Datenbank-Schemaobjekts
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// Es handelt sich eine Tabelle
        /// </summary>
        Table = 0,
        /// <summary>
        /// Es handelt sich um eine View
        /// </summary>
        View = 1
    }
}
