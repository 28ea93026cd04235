namespace Zalvero.Grouper
{
    /// <summary>
    /// Schnittstelle einer Grouper-Spezifikation
    /// </summary>
    public interface IGrouperSpezifikation
    {
        /// <summary>
        /// Der Name der Spezifikation
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Die Spezifikation als Aufzählungswert
        /// </summary>
        SpezifikationEnum SpecEnum { get; }

        /// <summary>
        /// Gibt an, ob der Entlasstag immer als Tag zählt
        /// </summary>
        bool EntlasstagZähltImmer { get; }
    }
}
