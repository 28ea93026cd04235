namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Einstellungen für den P21.2-Checker.
/// </summary>
public class Paragraph21CheckerNeuSettings
{
    /// <summary>
    /// Alle Prüfungen aktiviert.
    /// </summary>
    public static Paragraph21CheckerNeuSettings Alle
    {
        get
        {
            // A new instance is returned on every call, so changing it does not affect later uses
            // of Alle.
            return new Paragraph21CheckerNeuSettings
            {
                Entgeltart00000000Fehlt = true,
                IcdVersionUngültig = true,
                OpsVersionUngültig = true,
                ZuvieleFälleOhneKostenGibtFehler = true
            };
        }
    }

    /// <summary>
    ///     Entgeltart 00000000 fehlt.
    /// </summary>
    public bool Entgeltart00000000Fehlt { get; set; }

    /// <summary>
    ///     Icd-Version ist ungültig.
    /// </summary>
    public bool IcdVersionUngültig { get; set; }

    /// <summary>
    ///     Ops-Version ist ungültig.
    /// </summary>
    public bool OpsVersionUngültig { get; set; }

    /// <summary>
    ///     Wenn zu viele Fälle ohne Kosten vorhanden sind.
    /// </summary>
    public bool ZuvieleFälleOhneKostenGibtFehler { get; set; }
}  
