/*
 * Turns one row of the 2021 nursing-staff layout, already split into a string array, into a
 * read-only object and writes it back out in the same column order. The constructor reads columns
 * 0 to 18 by position. UniqueKey combines the first seven of them, and ToStringCore joins all
 * nineteen again with ';'. Members of IPflegepersonalLine that have no column in this layout
 * return string.Empty, so code reading any layout through the interface gets an empty string, not
 * null.
 */
namespace Zalvero.Formate.Paragraph21;

public class PflegepersonalLine2021 : Paragraph21Line, IPflegepersonalLine
{
    /// <summary>
    /// Column 0, exposed through the IK override of the base class.
    /// </summary>
    private readonly string _IK;

    /// <summary>
    /// Each index is fixed by the 2021 layout. Changing one index, or the order here, without the
    /// same change in ToStringCore makes the written line differ from the line read. What GetField
    /// returns for an index past the end of a short array is decided in Paragraph21Line.
    /// </summary>
    public PflegepersonalLine2021(string[] fields)
    {
        // Checked first so that no GetField call below receives a null array.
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
        Auszubildende = GetField(fields, 10);
        PflegepersonalGesamt = GetField(fields, 11);
        PflegefachpersonalPflegeAmBett = GetField(fields, 12);
        PflegehilfspersonalPflegeAmBett = GetField(fields, 13);
        WeitereFachkräftePflegeAmBett = GetField(fields, 14);
        PflegepersonalGesamtPflegeAmBett = GetField(fields, 15);
        AnzahlBettenFachabteilung = GetField(fields, 16);
        AnzahlIntensivbettenFachabteilung = GetField(fields, 17);
        AnzahlTeilstatBehandlungsplätze = GetField(fields, 18);
    }

    public override string IK => _IK;

    /// <summary>
    /// Tells callers which column layout produced this object; the 2022 and 2023 classes return
    /// their own value.
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2021;

    /// <summary>
    /// Identifies a row by its seven descriptive columns (0 to 6) only and leaves out every staff
    /// and bed count. Two rows with the same IK, Standort, Fachabteilung and markers but different
    /// counts get the same key. For columns A;B;C;D;E;F;G;… the key is "A;B;C;D;E;F;G".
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

    public string Auszubildende { get; }

    public string PflegepersonalGesamt { get; }

    public string PflegefachpersonalPflegeAmBett { get; }

    public string PflegehilfspersonalPflegeAmBett { get; }

    public string WeitereFachkräftePflegeAmBett { get; }

    public string PflegepersonalGesamtPflegeAmBett { get; }

    public string AnzahlBettenFachabteilung { get; }

    public string AnzahlIntensivbettenFachabteilung { get; }

    /// <summary>
    /// Unlike the other columns, this one has a public setter, so it can change after construction;
    /// ToStringCore writes whatever value it holds at that time.
    /// </summary>
    public string AnzahlTeilstatBehandlungsplätze { get; set; }
    /// <summary>
    /// From here on, every member belongs to later layouts and has no column in 2021. Each returns
    /// string.Empty, and none is written by ToStringCore.
    /// </summary>
    public string SonstigeFachkräfte => string.Empty;

    public string SonstigeBerufe => string.Empty;

    public string OhneBerufsabschluss => string.Empty;

    public string SonstigeFachkräftePflegeAmBett => string.Empty;

    public string SonstigeBerufePflegeAmBett => string.Empty;

    public string OhneBerufsabschlussPflegeAmBett => string.Empty;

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

    protected override string ToStringCore()
    {
        // Same order as the constructor indices 0 to 18, so parsing the result with this
        // constructor gives back the same values.
        var fields = new[]
        {
            _IK,
            Standort,
            MerkmalBettenführend,
            Entgeltbereich,
            Fachabteilung,
            PflegesensitiverBereich,
            MerkmalTeilstatBehandlung,
            Pflegefachpersonal,
            Pflegehilfspersonal,
            WeitereFachkräfte,
            Auszubildende,
            PflegepersonalGesamt,
            PflegefachpersonalPflegeAmBett,
            PflegehilfspersonalPflegeAmBett,
            WeitereFachkräftePflegeAmBett,
            PflegepersonalGesamtPflegeAmBett,
            AnzahlBettenFachabteilung,
            AnzahlIntensivbettenFachabteilung,
            AnzahlTeilstatBehandlungsplätze,
        };

        // string.Join writes a null element as an empty string. So 19 values always give 18
        // separators, and a null field leaves an empty slot rather than shifting later columns.
        return string.Join(";", fields);
    }
}
