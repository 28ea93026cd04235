namespace Zalvero.Grouper
{
    /// <summary>
    /// Grouper-Ergebnis (GSRG) zu einer Prozedur
    /// </summary>
    public interface IGsrgInfo
    {
        /// <summary>
        /// Gibt an, ob die Prozedur für die Gruppierung relevant war
        /// </summary>
        bool GroupingRelevant { get; }
    }
}
