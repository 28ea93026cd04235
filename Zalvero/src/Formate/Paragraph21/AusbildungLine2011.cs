using System;

namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Zeile einer "Ausbildung"-Datei der Verion 2011.
/// </summary>
internal sealed class AusbildungLine2011 : Paragraph21Line, IAusbildungLine
{
    /// <summary>
    /// This class reads nineteen columns. Gesamtkosten and Personalkosten are not among them and
    /// always return an empty string.
    /// </summary>
    private readonly string _IK;

    /// <summary>
    ///     Initialisiert eine Instanz der
    ///     <see cref="AusbildungLine " />
    ///     -Klasse.
    /// </summary>
    /// <param name="fields"> Felder einer gültigen Zeile einer "Ausbildungskosten"-Datei. </param>
    public AusbildungLine2011(string[] fields)
    {
        Guard.ThrowIfNull(fields);

        // Indices 0 to 18 follow the file's column order. Inserting a field means renumbering
        // every later index and updating ToStringCore as well.
        _IK = GetField(fields, 0);
        Ausbildungsstätte = GetField(fields, 1);
        AusbildungsstättenTyp = GetField(fields, 2);
        AusbildungsplätzeGesamt = GetField(fields, 3);
        AusbildungsplätzeDesKh = GetField(fields, 4);
        AusbildungsplätzeFürAndereKh = GetField(fields, 5);
        Ausbildende = GetField(fields, 6);
        AuszubildendeImEigenenKh = GetField(fields, 7);
        AzubisJ1 = GetField(fields, 8);
        AzubisJ2 = GetField(fields, 9);
        AzubisJ3 = GetField(fields, 10);
        AuszubildendeAnAnderenKh = GetField(fields, 11);
        Ausbildungsvergütungen = GetField(fields, 12);
        PersonalkostenJeVK = GetField(fields, 13);
        KostenUnterricht = GetField(fields, 14);
        KostenPraktischeAusbildung = GetField(fields, 15);
        SachaufwandAusbildungsstätte = GetField(fields, 16);
        GemeinkostenAusbildungsstätte = GetField(fields, 17);
        VereinbarteGesamtkostenAusbildungsstätte = GetField(fields, 18);
    }

    /// <summary>
    ///     Institutionskennzeichen der Klinik Definition DATENTYP="int" / LÄNGE="1..90"
    ///     OBLIGATORISCH="JA"
    /// </summary>
    public override string IK => _IK;

    /// <summary>
    ///     Ausbildungsstätte (IKS)
    /// </summary>
    public string Ausbildungsstätte { get; }

    /// <summary>
    ///     Ausbildungsstättentyp (IKS)
    /// </summary>
    public string AusbildungsstättenTyp { get; }

    /// <summary>
    ///     Ausbildungsplätze, Gesamt
    /// </summary>
    public string AusbildungsplätzeGesamt { get; }

    /// <summary>
    ///     Ausbildungsplätze, des Krankenhauses
    /// </summary>
    public string AusbildungsplätzeDesKh { get; }

    /// <summary>
    ///     Ausbildungsplätze für andere Krankenhäuser
    /// </summary>
    public string AusbildungsplätzeFürAndereKh { get; }

    /// <summary>
    ///     Ausbildende haupt- und nebenberuflich
    /// </summary>
    public string Ausbildende { get; }

    /// <summary>
    ///     Auszubildende, im eigenen Krankenhaus
    /// </summary>
    public string AuszubildendeImEigenenKh { get; }

    /// <summary>
    ///     Auszubildende, davon im Jahr 1
    /// </summary>
    public string AzubisJ1 { get; }

    /// <summary>
    ///     Auszubildende, davon im Jahr 2
    /// </summary>
    public string AzubisJ2 { get; }

    /// <summary>
    ///     Auszubildende, davon im Jahr 3
    /// </summary>
    public string AzubisJ3 { get; }

    /// <summary>
    ///     Auszubildende, an anderen Krankenhäusern
    /// </summary>
    public string AuszubildendeAnAnderenKh { get; }

    /// <summary>
    ///     Vergütung für Auszubildende
    /// </summary>
    public string Ausbildungsvergütungen { get; }

    /// <summary>
    ///     Personalkosten je VK
    /// </summary>
    public string PersonalkostenJeVK { get; }

    /// <summary>
    ///     Nicht vorhanden.
    /// </summary>
    public string Gesamtkosten => string.Empty;

    /// <summary>
    ///     Nicht vorhanden.
    /// </summary>
    public string Personalkosten => string.Empty;

    /// <summary>
    ///     Kosten für Unterricht
    /// </summary>
    public string KostenUnterricht { get; }

    /// <summary>
    ///     Kosten für praktische Ausbildung
    /// </summary>
    public string KostenPraktischeAusbildung { get; }

    /// <summary>
    ///     Sachaufwand der Ausbildungsstätte
    /// </summary>
    public string SachaufwandAusbildungsstätte { get; }

    /// <summary>
    ///     Gemeinkosten der Ausbildungsstätte
    /// </summary>
    public string GemeinkostenAusbildungsstätte { get; }

    /// <summary>
    ///     Vereinbarte Gesamtkosten der Ausbildungsstätte
    /// </summary>
    public string VereinbarteGesamtkostenAusbildungsstätte { get; }

    protected override string ToStringCore()
    {
        // Contains exactly the nineteen parsed fields in their input order. The two constant empty
        // fields are left out, so the output keeps the same column count as the input.
        string[] tmp =
        {
            _IK,
            Ausbildungsstätte,
            AusbildungsstättenTyp,
            AusbildungsplätzeGesamt,
            AusbildungsplätzeDesKh,
            AusbildungsplätzeFürAndereKh,
            Ausbildende,
            AuszubildendeImEigenenKh,
            AzubisJ1,
            AzubisJ2,
            AzubisJ3,
            AuszubildendeAnAnderenKh,
            Ausbildungsvergütungen,
            PersonalkostenJeVK,
            KostenUnterricht,
            KostenPraktischeAusbildung,
            SachaufwandAusbildungsstätte,
            GemeinkostenAusbildungsstätte,
            VereinbarteGesamtkostenAusbildungsstätte
        };
        return string.Join(";", tmp);
    }

    /// <summary>
    /// This reports Version2011, matching the format this class reads, so anything that selects
    /// lines by version will see 2011.
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2011;

    /// <summary>
    /// Reading UniqueKey on this type always throws, so it cannot take part in checks that rely on
    /// keys.
    /// </summary>
    public override string UniqueKey => throw new NotSupportedException();
}
