namespace Zalvero.Common;

/// <summary>
/// Algorithmus für die VWD-Berechnung. Schalterpositionen in der SAV-ZALVERO-DRG-Gruppierungslösung.
/// Dort sind Prozeduren hinterlegt, welche für die Berechnung der VWD entscheidend sind.
/// </summary>
public enum AlgorithmusVwdBerechnung
{
    /// <summary>
    /// Für 999970-999979. VWD = VD - Urlaub
    /// </summary>
    VerweildauerMinusUrlaub = 1,

    /// <summary>
    /// Für 999961, 999971, 999981, 999991. VWD = VD - Urlaub - TageAußerhalbKhEntgG.
    /// </summary>
    VerweildauerMinusUrlaubMinusTageAußerhalbKhEntgG = 2,
}
