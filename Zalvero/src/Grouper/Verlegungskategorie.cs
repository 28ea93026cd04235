namespace Zalvero.Grouper
{
    /// <summary>
    /// Verlegungskategorie eines Falls; die Werte legt die Spezifikation des Aufrufers fest.
    /// </summary>
    public enum Verlegungskategorie
    {
    }
}
