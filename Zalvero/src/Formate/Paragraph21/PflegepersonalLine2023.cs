/*
 * Reads and writes a row of the 2023 nursing-staff layout, thirty-eight columns, in which the
 * aggregated Pflegefachpersonal, Pflegehilfspersonal and WeitereFachkräfte counts give way to one
 * column per profession, each in total and at the bed. A new marker,
 * MerkmalBeschäftigungsverhältnis, sits at index 3 and shifts every later column by one compared
 * with 2022. Aggregated members of earlier layouts, and members this layout lacks, return
 * string.Empty. The constructor's indices and the array order in ToStringCore together define the
 * column mapping, so they must change together.
 */
namespace Zalvero.Formate.Paragraph21;

public class PflegepersonalLine2023 : Paragraph21Line, IPflegepersonalLine
{
    private readonly string _IK;

    /// <summary>
    /// Indices 0 to 37 follow the 2023 layout. A row of an earlier layout passed here would fill
    /// the properties from the wrong columns, so the caller has to pick the class matching the
    /// row's layout.
    /// </summary>
    public PflegepersonalLine2023(string[] fields)
    {
        Guard.ThrowIfNull(fields, nameof(fields));

        _IK = GetField(fields, 0);
        Standort = GetField(fields, 1);
        MerkmalBettenführend = GetField(fields, 2);
        // New marker at index 3. Entgeltbereich moves to 4, and so on up to
        // AnzahlTeilstatBehandlungsplätze at 37 instead of 24.
        MerkmalBeschäftigungsverhältnis = GetField(fields, 3);
        Entgeltbereich = GetField(fields, 4);
        Fachabteilung = GetField(fields, 5);
        PflegesensitiverBereich = GetField(fields, 6);
        MerkmalTeilstatBehandlung = GetField(fields, 7);
        // Columns 8 to 17 hold one count per profession and take the place of the three aggregated
        // counts read at 7 to 9 in earlier layouts.
        GesundheitsKrankenpfleger = GetField(fields, 8);
        GesundheitsKinderkrankenpfleger = GetField(fields, 9);
        Krankenpflegehelfer = GetField(fields, 10);
        Altenpfleger = GetField(fields, 11);
        Altenpflegehelfer = GetField(fields, 12);
        AkademischerPflegeabschluss = GetField(fields, 13);
        MedZahnmedFachangestellte = GetField(fields, 14);
        AnästhesietechnAssistenten = GetField(fields, 15);
        Notfallsanitäter = GetField(fields, 16);
        PflegeSozialAssistenten = GetField(fields, 17);
        SonstigeBerufe = GetField(fields, 18);
        OhneBerufsabschluss = GetField(fields, 19);
        PflegepersonalGesamt = GetField(fields, 20);
        // Columns 21 to 30 repeat the profession split for the at-the-bed figures, in the same
        // order as columns 8 to 17.
        GesundheitsKrankenpflegerPflegeAmBett = GetField(fields, 21);
        GesundheitsKinderkrankenpflegerPflegeAmBett = GetField(fields, 22);
        KrankenpflegehelferPflegeAmBett = GetField(fields, 23);
        AltenpflegerPflegeAmBett = GetField(fields, 24);
        AltenpflegehelferPflegeAmBett = GetField(fields, 25);
        AkademischerPflegeabschlussPflegeAmBett = GetField(fields, 26);
        MedZahnmedFachangestelltePflegeAmBett = GetField(fields, 27);
        AnästhesietechnAssistentenPflegeAmBett = GetField(fields, 28);
        NotfallsanitäterPflegeAmBett = GetField(fields, 29);
        PflegeSozialAssistentenPflegeAmBett = GetField(fields, 30);
        SonstigeBerufePflegeAmBett = GetField(fields, 31);
        OhneBerufsabschlussPflegeAmBett = GetField(fields, 32);
        PflegepersonalGesamtPflegeAmBett = GetField(fields, 33);
        // Auszubildende stays behind the bed block, as in 2022, but now at index 34.
        Auszubildende = GetField(fields, 34);
        AnzahlBettenFachabteilung = GetField(fields, 35);
        AnzahlIntensivbettenFachabteilung = GetField(fields, 36);
        AnzahlTeilstatBehandlungsplätze = GetField(fields, 37);
    }

    public override string IK => _IK;

    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2023;

    /// <summary>
    /// Uses the same seven columns as 2021 and 2022 and leaves out MerkmalBeschäftigungsverhältnis,
    /// so two rows differing only in that marker get the same key. Example: a row whose columns 0
    /// to 7 are A;B;C;X;D;E;F;G yields the key "A;B;C;D;E;F;G".
    /// </summary>
    public override string UniqueKey => $"{_IK};{Standort};{MerkmalBettenführend};{Entgeltbereich};{Fachabteilung};{PflegesensitiverBereich};{MerkmalTeilstatBehandlung}";

    public string Standort { get; }

    public string MerkmalBettenführend { get; }

    public string Entgeltbereich { get; }

    public string Fachabteilung { get; }

    public string PflegesensitiverBereich { get; }

    public string MerkmalTeilstatBehandlung { get; }

    /// <summary>
    /// These aggregated counts have no column in 2023 and return string.Empty. The split values are
    /// in the per-profession members further down.
    /// </summary>
    public string Pflegefachpersonal => string.Empty;

    public string Pflegehilfspersonal => string.Empty;

    public string WeitereFachkräfte => string.Empty;

    public string SonstigeFachkräfte => string.Empty;

    public string SonstigeBerufe { get; }

    public string OhneBerufsabschluss { get; }

    public string Auszubildende { get; }

    public string PflegepersonalGesamt { get; }

    public string PflegefachpersonalPflegeAmBett => string.Empty;

    public string PflegehilfspersonalPflegeAmBett => string.Empty;

    public string WeitereFachkräftePflegeAmBett => string.Empty;

    public string SonstigeFachkräftePflegeAmBett => string.Empty;

    public string SonstigeBerufePflegeAmBett { get; }

    public string OhneBerufsabschlussPflegeAmBett { get; }

    public string PflegepersonalGesamtPflegeAmBett { get; }

    public string AnzahlBettenFachabteilung { get; }

    public string AnzahlIntensivbettenFachabteilung { get; }

    /// <summary>
    /// Get-only here, unlike in the 2021 and 2022 classes, so it is fixed after construction.
    /// </summary>
    public string AnzahlTeilstatBehandlungsplätze { get; }

    /// <summary>
    /// Read from column 3 but not part of UniqueKey.
    /// </summary>
    public string MerkmalBeschäftigungsverhältnis { get; }

    public string GesundheitsKrankenpfleger { get; }

    public string GesundheitsKinderkrankenpfleger { get; }

    public string Krankenpflegehelfer { get; }

    public string Altenpfleger { get; }

    public string Altenpflegehelfer { get; }

    public string AkademischerPflegeabschluss { get; }

    public string MedZahnmedFachangestellte { get; }

    public string AnästhesietechnAssistenten { get; }

    public string Notfallsanitäter { get; }

    public string PflegeSozialAssistenten { get; }

    public string GesundheitsKrankenpflegerPflegeAmBett { get; }

    public string GesundheitsKinderkrankenpflegerPflegeAmBett { get; }

    public string KrankenpflegehelferPflegeAmBett { get; }

    public string AltenpflegerPflegeAmBett { get; }

    public string AltenpflegehelferPflegeAmBett { get; }

    public string AkademischerPflegeabschlussPflegeAmBett { get; }

    public string MedZahnmedFachangestelltePflegeAmBett { get; }

    public string AnästhesietechnAssistentenPflegeAmBett { get; }

    public string NotfallsanitäterPflegeAmBett { get; }

    public string PflegeSozialAssistentenPflegeAmBett { get; }

    /// <summary>
    /// Interface members that this layout does not carry. Each returns string.Empty and is not
    /// written by ToStringCore.
    /// </summary>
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
        // Listed in exactly the constructor's index order 0 to 37. Moving an entry here without
        // the matching index change makes the written row differ from the row read.
        var fields = new[]
        {
            _IK,
            Standort,
            MerkmalBettenführend,
            MerkmalBeschäftigungsverhältnis,
            Entgeltbereich,
            Fachabteilung,
            PflegesensitiverBereich,
            MerkmalTeilstatBehandlung,
            GesundheitsKrankenpfleger,
            GesundheitsKinderkrankenpfleger,
            Krankenpflegehelfer,
            Altenpfleger,
            Altenpflegehelfer,
            AkademischerPflegeabschluss,
            MedZahnmedFachangestellte,
            AnästhesietechnAssistenten,
            Notfallsanitäter,
            PflegeSozialAssistenten,
            SonstigeBerufe,
            OhneBerufsabschluss,
            PflegepersonalGesamt,
            GesundheitsKrankenpflegerPflegeAmBett,
            GesundheitsKinderkrankenpflegerPflegeAmBett,
            KrankenpflegehelferPflegeAmBett,
            AltenpflegerPflegeAmBett,
            AltenpflegehelferPflegeAmBett,
            AkademischerPflegeabschlussPflegeAmBett,
            MedZahnmedFachangestelltePflegeAmBett,
            AnästhesietechnAssistentenPflegeAmBett,
            NotfallsanitäterPflegeAmBett,
            PflegeSozialAssistentenPflegeAmBett,
            SonstigeBerufePflegeAmBett,
            OhneBerufsabschlussPflegeAmBett,
            PflegepersonalGesamtPflegeAmBett,
            Auszubildende,
            AnzahlBettenFachabteilung,
            AnzahlIntensivbettenFachabteilung,
            AnzahlTeilstatBehandlungsplätze,
        };

        // Nulls become empty slots under string.Join, so the output always has 38 values and 37
        // separators, the same count a 2023 row was read with.
        return string.Join(";", fields);
    }
}
