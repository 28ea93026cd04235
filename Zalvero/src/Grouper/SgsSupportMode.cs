namespace Zalvero.Grouper
{
    /// <summary>
    /// Unterstützung der Grundstufen (SGS) durch eine Spezifikation
    /// </summary>
    public enum SgsSupportMode
    {
        /// <summary>
        /// Nicht unterstützt
        /// </summary>
        NotSupported,

        /// <summary>
        /// Direkt über die DRG-Liste abgebildet
        /// </summary>
        DirectMapping
    }
}
