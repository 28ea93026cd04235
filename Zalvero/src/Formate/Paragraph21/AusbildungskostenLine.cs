using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Zeile einer "Ausbildungskosten"-Datei.
/// </summary>
public sealed class AusbildungskostenLine : Paragraph21Line, IAusbildungskostenLine
{
    /// <summary>
    /// Holds the version-specific parser. Only Version2010 exists, so this is always an
    /// AusbildungskostenLine2010.
    /// </summary>
    private readonly IAusbildungskostenLine _state;

    /// <summary>
    ///     Initialisiert eine Instanz der <see cref="AusbildungskostenLine" />-Klasse.
    /// </summary>
    /// <param name="line"> Gültige Zeile einer "Ausbildungskosten"-Datei. </param>
    public AusbildungskostenLine(string line, Paragraph21Version version)
    {
        // Splitting and construction errors, including an unsupported version, are wrapped into a
        // Paragraph21FileException.
        try
        {
            var arr = GetFields(line);

            if (version == Paragraph21Version.Version2010)
            {
                _state = new AusbildungskostenLine2010(arr);
            }
            else
            {
                throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
            }
        }
        catch (Exception ex)
        {
            throw new Paragraph21FileException(ExceptionMessages.ErrorReadingAusbildungskostenFile, ex);
        }
    }

    /// <summary>
    ///     Ausbildungsstätte (IKS)
    /// </summary>
    public string Ausbildungsstätte => _state.Ausbildungsstätte;

    /// <summary>
    ///     Ausbildungsstättentyp (IKS)
    /// </summary>
    public string AusbildungsstättenTyp => _state.AusbildungsstättenTyp;

    /// <summary>
    ///     Finanzierungstatbestand
    /// </summary>
    public string Finanzierungstatbestand => _state.Finanzierungstatbestand;

    /// <summary>
    ///     Kostenwert
    /// </summary>
    public string Kostenwert => _state.Kostenwert;

    /// <summary>
    ///     Institutionskennzeichen der Klinik Definition DATENTYP="int" / LÄNGE="1..90"
    ///     OBLIGATORISCH="JA"
    /// </summary>
    public override string IK => _state.IK;

    /// <summary>
    ///     Indikator, der eine Aussage über das spezifische Format dieser Zeile macht
    /// </summary>
    public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

    /// <inheritdoc cref="Paragraph21Line.UniqueKey" />
    public override string UniqueKey => _state.UniqueKey;

    protected override string ToStringCore()
    {
        return _state.ToString();
    }

    /// <summary>Finanzierungstatbestand als Integer.</summary>
    public int Finanzierungstatbestand_int
    {
        get
        {
            // A value such as "12,3" yields 12: only the part before the first comma is converted.
            // A null Finanzierungstatbestand would throw at this point.
            if (Finanzierungstatbestand.Contains(","))
            {
                // Paragraph21 kann diese Werte auch mit Schlüsselzusätzen mitliefern.
                return Paragraph21Helper.ConvertToInt(Finanzierungstatbestand.Substring(0, Finanzierungstatbestand.IndexOf(',')));
            }

            return Paragraph21Helper.ConvertToInt(Finanzierungstatbestand);
        }
    }

    /// <summary>Kostenwert als double.</summary>
    public double Kostenwert_double => Paragraph21Helper.ConvertToDouble(Kostenwert);

    /// <summary>
    /// The content of the line is ignored, so every line is reported as Version2010.
    /// </summary>
    public static Paragraph21Version Formaterkennung(string line)
    {
        return Paragraph21Version.Version2010;
    }
}
