/*
 * Maps one split row of the 2022 nursing-staff layout, twenty-five columns, onto the
 * IPflegepersonalLine properties and writes it back in the same order. Compared with the 2021
 * class, it adds the SonstigeFachkräfte, SonstigeBerufe and OhneBerufsabschluss counts, both in
 * total and at the bed, and moves Auszubildende behind the bed block. The constructor's indices
 * and the order in ToStringCore must stay in step, while UniqueKey uses only the first seven
 * columns. Members introduced by the 2023 layout return string.Empty.
 */
namespace Zalvero.Formate.Paragraph21;

public class PflegepersonalLine2022 : Paragraph21Line, IPflegepersonalLine
{
    private readonly string _IK;

    /// <summary>
    /// Indices 0 to 24 follow the 2022 column order. The array length is not checked here; reads
    /// beyond the end go through GetField in the base class.
    /// </summary>
    public PflegepersonalLine2022(string[] fields)
    {
        // Runs before any GetField call, so the array is never indexed while null.
        Guard.ThrowIfNull(fields, nameof(fields));

        _IK = GetField(fields, 0);
        Standort = GetField(fields, 1);
        MerkmalBettenführend = GetField(fields, 2);
        Entgeltbereich = GetField(fields, 3);
        Fachabteilung = GetField(fields, 4);
        PflegesensitiverBereich = GetField(fields, 5);
        MerkmalTeilstatBehandlung = GetField(fields, 6);
        Pflegefachpersonal = GetField(fields, 7);
        Pflegehilfspersonal = GetField(fields, 8);
        WeitereFachkräfte = GetField(fields, 9);
        // Columns 10 to 12 are new in this layout and push PflegepersonalGesamt from index 11 (in
        // 2021) to 13.
        SonstigeFachkräfte = GetField(fields, 10);
        SonstigeBerufe = GetField(fields, 11);
        OhneBerufsabschluss = GetField(fields, 12);
        PflegepersonalGesamt = GetField(fields, 13);
        PflegefachpersonalPflegeAmBett = GetField(fields, 14);
        PflegehilfspersonalPflegeAmBett = GetField(fields, 15);
        WeitereFachkräftePflegeAmBett = GetField(fields, 16);
        SonstigeFachkräftePflegeAmBett = GetField(fields, 17);
        SonstigeBerufePflegeAmBett = GetField(fields, 18);
        OhneBerufsabschlussPflegeAmBett = GetField(fields, 19);
        PflegepersonalGesamtPflegeAmBett = GetField(fields, 20);
        // Auszubildende sits at index 21, after PflegepersonalGesamtPflegeAmBett, not at 10 as in
        // 2021. A 2021 row read with this class would therefore put values under the wrong names.
        Auszubildende = GetField(fields, 21);
        AnzahlBettenFachabteilung = GetField(fields, 22);
        AnzahlIntensivbettenFachabteilung = GetField(fields, 23);
        AnzahlTeilstatBehandlungsplätze = GetField(fields, 24);
    }

    public override string IK => _IK;

    /// <summary>
    /// Lets callers tell this object apart from a 2021 or 2023 one that shares the same UniqueKey.
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2022;

    /// <summary>
    /// Same seven key columns as in 2021, so a 2021 and a 2022 row for the same department and
    /// markers produce equal keys; Paragraph21Version is what tells them apart.
    /// </summary>
    public override string UniqueKey => $"{_IK};{Standort};{MerkmalBettenführend};{Entgeltbereich};{Fachabteilung};{PflegesensitiverBereich};{MerkmalTeilstatBehandlung}";

    public string Standort { get; }

    public string MerkmalBettenführend { get; }

    public string Entgeltbereich { get; }

    public string Fachabteilung { get; }

    public string PflegesensitiverBereich { get; }

    public string MerkmalTeilstatBehandlung { get; }

    public string Pflegefachpersonal { get; }

    public string Pflegehilfspersonal { get; }

    public string WeitereFachkräfte { get; }

    public string SonstigeFachkräfte { get; }

    public string SonstigeBerufe { get; }

    public string OhneBerufsabschluss { get; }

    public string Auszubildende { get; }

    public string PflegepersonalGesamt { get; }

    public string PflegefachpersonalPflegeAmBett { get; }

    public string PflegehilfspersonalPflegeAmBett { get; }

    public string WeitereFachkräftePflegeAmBett { get; }

    public string SonstigeFachkräftePflegeAmBett { get; }

    public string SonstigeBerufePflegeAmBett { get; }

    public string OhneBerufsabschlussPflegeAmBett { get; }

    public string PflegepersonalGesamtPflegeAmBett { get; }

    public string AnzahlBettenFachabteilung { get; }

    public string AnzahlIntensivbettenFachabteilung { get; }

    /// <summary>
    /// Settable after construction, as in 2021; ToStringCore writes the current value.
    /// </summary>
    public string AnzahlTeilstatBehandlungsplätze { get; set; }
    /// <summary>
    /// The remaining members exist only for the 2023 layout and always return string.Empty. They
    /// are not part of the written line.
    /// </summary>
    public string MerkmalBeschäftigungsverhältnis => string.Empty;

    public string GesundheitsKrankenpfleger => string.Empty;

    public string GesundheitsKinderkrankenpfleger => string.Empty;

    public string Krankenpflegehelfer => string.Empty;

    public string Altenpfleger => string.Empty;

    public string Altenpflegehelfer => string.Empty;

    public string AkademischerPflegeabschluss => string.Empty;

    public string MedZahnmedFachangestellte => string.Empty;

    public string AnästhesietechnAssistenten => string.Empty;

    public string Notfallsanitäter => string.Empty;

    public string PflegeSozialAssistenten => string.Empty;

    public string GesundheitsKrankenpflegerPflegeAmBett => string.Empty;

    public string GesundheitsKinderkrankenpflegerPflegeAmBett => string.Empty;

    public string KrankenpflegehelferPflegeAmBett => string.Empty;

    public string AltenpflegerPflegeAmBett => string.Empty;

    public string AltenpflegehelferPflegeAmBett => string.Empty;

    public string AkademischerPflegeabschlussPflegeAmBett => string.Empty;

    public string MedZahnmedFachangestelltePflegeAmBett => string.Empty;

    public string AnästhesietechnAssistentenPflegeAmBett => string.Empty;

    public string NotfallsanitäterPflegeAmBett => string.Empty;

    public string PflegeSozialAssistentenPflegeAmBett => string.Empty;

    public string ZahnmedFachangestellte => string.Empty;

    public string SozialAssistenten => string.Empty;

    public string ZahnmedFachangestelltePflegeAmBett => string.Empty;

    public string SozialAssistentenPflegeAmBett => string.Empty;

    public string HebammenKreißsaal => string.Empty;

    public string HebammenBettenführendeStation => string.Empty;

    public string DavonHebammenInSonstigeBerufePflegeAmBett => string.Empty;

    public string HebammenInsgesamt => string.Empty;

    public string DavonHebammenInSonstigeBerufeAlle => string.Empty;

    /// <summary>
    /// Builds the line by concatenation instead of string.Join, with the same result for null
    /// fields.
    /// </summary>
    protected override string ToStringCore() {
        // Each value falls back to an empty string through ??, so a null field still occupies its
        // slot: 25 values, 24 separators and no trailing ';'. The order must match the constructor
        // indices for the output to parse back to the same values.
        return $"{_IK ?? ""};" +
            $"{Standort ?? ""};" +
            $"{MerkmalBettenführend ?? ""};" +
            $"{Entgeltbereich ?? ""};" +
            $"{Fachabteilung ?? ""};" +
            $"{PflegesensitiverBereich ?? ""};" +
            $"{MerkmalTeilstatBehandlung ?? ""};" +
            $"{Pflegefachpersonal ?? ""};" +
            $"{Pflegehilfspersonal ?? ""};" +
            $"{WeitereFachkräfte ?? ""};" +
            $"{SonstigeFachkräfte ?? ""};" +
            $"{SonstigeBerufe ?? ""};" +
            $"{OhneBerufsabschluss ?? ""};" +
            $"{PflegepersonalGesamt ?? ""};" +
            $"{PflegefachpersonalPflegeAmBett ?? ""};" +
            $"{PflegehilfspersonalPflegeAmBett ?? ""};" +
            $"{WeitereFachkräftePflegeAmBett ?? ""};" +
            $"{SonstigeFachkräftePflegeAmBett ?? ""};" +
            $"{SonstigeBerufePflegeAmBett ?? ""};" +
            $"{OhneBerufsabschlussPflegeAmBett ?? ""};" +
            $"{PflegepersonalGesamtPflegeAmBett ?? ""};" +
            $"{Auszubildende ?? ""};" +
            $"{AnzahlBettenFachabteilung ?? ""};" +
            $"{AnzahlIntensivbettenFachabteilung ?? ""};" +
            $"{AnzahlTeilstatBehandlungsplätze ?? ""}";
    }
}
