namespace Zalvero.Grouper
{
    /// <summary>
    /// Fallpauschalen-Katalog einer Spezifikation; die Werte legt die Spezifikation des Aufrufers fest.
    /// </summary>
    public enum FpKatalogEnum
    {
    }
}
