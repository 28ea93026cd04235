namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Statistik dazu welche Daten am Fall vorhanden sind.
/// </summary>
internal class FallStats
{
    /// <summary>
    /// Flags filled in per case while checking; they start as false.
    /// </summary>
    public bool HatHdia { get; set; }
    public bool HatOps { get; set; }
    public bool HatEntgelt00000000 { get; set; }
    public bool BrauchtKosten { get; set; }
}
