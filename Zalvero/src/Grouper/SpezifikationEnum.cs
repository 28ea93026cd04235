namespace Zalvero.Grouper
{
    /// <summary>
    /// Kennung einer Grouper-Spezifikation; die Werte legt die Spezifikation des Aufrufers fest.
    /// </summary>
    public enum SpezifikationEnum
    {
    }
}
