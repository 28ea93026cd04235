namespace Zalvero.Common;

/// <summary>
/// Tabellen welche geladen werden können.
/// </summary>
[Flags]
public enum LoadableTables
{
#region Preisberechnungparamter
    /// <summary>
    /// Tabelle der Fälle.
    /// </summary>
    Fall = 0x1,

    /// <summary>
    /// Tabelle der Fachabteilungen.
    /// </summary>
    FAB = 0x2,

    /// <summary>
    /// Tabelle der Diagnosen.
    /// </summary>
    ICD = 0x4,

    /// <summary>
    /// Tabelle der Prozeduren.
    /// </summary>
    OPS = 0x8,

    /// <summary>
    /// Verweildauer, Berechnung der Bewertungsrelationen, ggf. flexible Abteilungen
    /// </summary>
    Paragraph21Basis = Fall | FAB | ICD | OPS,

    /// <summary>
    /// Merkmale Abrechnungsart und Versorgungstufe.
    /// </summary>
    Abrechnung = 0x20,

    /// <summary>
    /// Ausbildungsbeträge und Ausbildungsstätten.
    /// </summary>
    Ausbildung = 0x40,

    /// <summary>
    /// Ausbildungskosten für Paragraph 11.
    /// </summary>
    Ausbildungskosten = 0x80,

    /// <summary>
    /// Sammeltabelle für Abrechnungsart, Niveaustufe, Ausbildungsbeträge und Ausbildungskosten.
    /// </summary>
    Info = 0x100,

    /// <summary>
    /// Basisfallwert, Fallpauschalen.
    /// </summary>
    Entgelte = 0x200,

    /// <summary>
    /// Kostenmatrix, Zusatzentgelte und Multiplikatoren.
    /// </summary>
    Kosten = 0x400,

    /// <summary>
    /// Auflistung der verwendeten Kostenmodule.
    /// </summary>
    Kostenmodul = 0x800,

    /// <summary>
    /// Krankenhäuser mit ihren zugehörigen Parameter (inkl Zu- und Abschläge, sofern vereinbart.
    /// </summary>
    Krankenhaus = 0x1000,

    /// <summary>
    /// Fusionsparameter.
    /// </summary>
    Fusionen = 0x2000,

    /// <summary>
    /// Alle Parametertabellen für Paragrapgh 21, alle anderen Dateninhalte wi Ergebnisse werden dann nicht geladen.
    /// </summary>
    Paragraph21Komplett = Paragraph21Basis | Abrechnung | Ausbildung | Ausbildungskosten | Info | Entgelte | Kosten | Kostenmodul | Krankenhaus | Fusionen,
#endregion

    /// <summary>
    /// Die im ZALVERO Grouper ermittelten Daten.
    /// </summary>
    FalldatenGrouperZALVERO = 0x4000,

    /// <summary>
    /// Die im ZALVERO Grouper ermittelten Daten für Überlieger.
    /// </summary>
    FalldatenGrouperZalveroUeberlieger = 0x8000,

    /// <summary>
    /// Die im ZALVERO Grouper ermittelten Fallgewichte.
    /// </summary>
    FallgewichteZALVERO = 0x10000,

    /// <summary>
    /// Die im ZALVERO Grouper ermittelten Fallgewichte für Überlieger.
    /// </summary>
    FallgewichteZalveroUeberlieger = 0x20000,

    /// <summary>
    /// Die im G-DRG-Grouper ermittelten Daten.
    /// </summary>
    FalldatenGrouperGS = 0x40000,

    /// <summary>
    /// Die im G-DRG-Grouper ermittelten Fallgewichte.
    /// </summary>
    FallgewichteGS = 0x80000,

    /// <summary>
    /// Single flag with no combined meaning.
    /// </summary>
    FalldatenFlags = 0x100000,

    /// <summary>
    /// Im Grouper ermittelte Falldaten.
    /// </summary>
    FalldatenGrouper = 0x200000,

    /// <summary>
    /// Covers bits 0x4000 through 0x200000, that is the grouper results, the case weights, the case
    /// flags and FalldatenGrouper.
    /// </summary>
    AuswertungsSchritte = 0x3FC000,

    /// <summary>
    /// Outside AuswertungsSchritte, so it must be requested on its own.
    /// </summary>
    GültigeFälle = 0x400000,

    /// <summary>
    /// Alle vorhandenen Daten.
    /// </summary>
    All = 0x7FFFEF
}
