namespace Zalvero.Grouper
{
    /// <summary>
    /// Grouper-Ergebnis (GDEPT) zu einer Abteilung
    /// </summary>
    public interface IGdeptInfo
    {
    }
}
