namespace Zalvero.Grouper
{
    /// <summary>
    /// Grouper-Ergebnis (GDX) zu einer Diagnose
    /// </summary>
    public interface IGdxInfo
    {
    }
}
