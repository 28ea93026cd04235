namespace Zalvero.CryptoTool
{
    /// <summary>
    /// Which billing areas go into the export. All is the default (0), so a page that sets
    /// nothing keeps every row.
    /// </summary>
    public enum EntgeltbereichFilter
    {
        All = 0,
        NurDrg,
        NurPsy
    }
}
