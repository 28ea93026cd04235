namespace Zalvero.Grouper
{
    /// <summary>
    /// Stufe der DRG (Grundstufe)
    /// </summary>
    public enum SGS
    {
        /// <summary>
        /// Nicht angegeben
        /// </summary>
        na,

        /// <summary>
        /// Stufe 0
        /// </summary>
        SGS0
    }
}
