namespace Zalvero.Grouper
{
    /// <summary>
    /// Partition einer DRG
    /// </summary>
    public enum Partition
    {
        /// <summary>
        /// Andere
        /// </summary>
        A,

        /// <summary>
        /// Medizinisch
        /// </summary>
        M,

        /// <summary>
        /// Operativ
        /// </summary>
        O
    }
}
