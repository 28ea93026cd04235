namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Zeile einer "Ausbildungskosten"-Datei der Verion 2010.
/// </summary>
internal sealed class AusbildungskostenLine2010 : Paragraph21Line, IAusbildungskostenLine
{
    /// <summary>
    /// Five columns in order: IK, training site, site type, financing item and cost value.
    /// </summary>
    private readonly string _IK;

    /// <summary>
    ///     Initialisiert eine Instanz der <see cref="AusbildungskostenLine " />-Klasse.
    /// </summary>
    /// <param name="fields"> Gültige Zeile einer "Ausbildungskosten"-Datei. </param>
    public AusbildungskostenLine2010(string[] fields)
    {
        Guard.ThrowIfNull(fields);

        // The field indices must match the column order. ToStringCore writes the fields back out
        // in the same order.
        _IK = GetField(fields, 0);
        Ausbildungsstätte = GetField(fields, 1);
        AusbildungsstättenTyp = GetField(fields, 2);
        Finanzierungstatbestand = GetField(fields, 3);
        Kostenwert = GetField(fields, 4);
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
    ///     Finanzierungstatbestand
    /// </summary>
    public string Finanzierungstatbestand { get; }

    /// <summary>
    ///     Kostenwert
    /// </summary>
    public string Kostenwert { get; }

    /// <summary>
    ///     Indikator, der eine Aussage über das spezifische Format dieser Zeile macht
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

    /// <inheritdoc cref="Paragraph21Line.UniqueKey" />
    public override string UniqueKey => $"{Ausbildungsstätte};{AusbildungsstättenTyp};{Finanzierungstatbestand}";

    protected override string ToStringCore()
    {
        return $"{IK};{Ausbildungsstätte};{AusbildungsstättenTyp};{Finanzierungstatbestand};{Kostenwert}";
    }
}
