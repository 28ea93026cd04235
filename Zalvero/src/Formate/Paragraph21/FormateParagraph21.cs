using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21;

/// <summary>
///     Zeile der Pflegepersonalanhandfile.
/// </summary>
public class PflegepersonalLine : Paragraph21Line, IPflegepersonalLine
{
    /// <summary>
    /// Every field getter forwards to this version-specific line, so fields a version lacks come
    /// back as whatever that version returns, usually an empty string.
    /// </summary>
    private readonly IPflegepersonalLine _state;

    /// <summary>
    ///     Initialisiert eine Instanz der <see cref="PflegepersonalLine " />-Klasse.
    /// </summary>
    /// <param name="s"> Gültige Zeile einer Pflegepersonal-Datei. </param>
    public PflegepersonalLine(string s)
        : this(s, Formaterkennung(s))
    {
    }

    /// <summary>Initialisiere eine Instanz der <see cref="PflegepersonalLine"/>-Klasse mit expliziter Version</summary>
    public PflegepersonalLine(string s, Paragraph21Version version)
    {
        // Any failure while splitting or building, including an unknown version, is rethrown as a
        // Paragraph21FileException, so callers only need to catch that one type; the original is
        // kept as the inner exception.
        try
        {
            var arr = GetFields(s);

            // Each enum value needs its own case here and a column count in Formaterkennung.
            // Adding a version to one place but not the other either throws or is never selected.
            switch (version)
            {
                case Paragraph21Version.Version2019:
                    _state = new PflegepersonalLine2019(arr);
                    break;
                case Paragraph21Version.Version2020:
                    _state = new PflegepersonalLine2020(arr);
                    break;
                case Paragraph21Version.Version2021:
                    _state = new PflegepersonalLine2021(arr);
                    break;
                case Paragraph21Version.Version2022:
                    _state = new PflegepersonalLine2022(arr);
                    break;
                case Paragraph21Version.Version2023:
                    _state = new PflegepersonalLine2023(arr);
                    break;
                case Paragraph21Version.Version2024:
                    _state = new PflegepersonalLine2024(arr);
                    break;
                case Paragraph21Version.Version2024Khtg:
                    _state = new PflegepersonalLine2024Khtg(arr);
                    break;
                default:
                    // This exception is caught just below and wrapped, so it never reaches the
                    // caller directly.
                    throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
            }
        }
        catch (Exception ex)
        {
            throw new Paragraph21FileException(ExceptionMessages.ErrorReadingPflegepersonalFile, ex);
        }
    }

    /// <summary>
    /// The selection is lazy: no line is parsed until the result is enumerated, and the first bad
    /// line throws at that point. Each line's version is detected separately, so a mix of column
    /// counts in one input is accepted.
    /// </summary>
    public static IEnumerable<PflegepersonalLine> ParseCollection(IEnumerable<string> lines)
    {
        return lines.Select(s => new PflegepersonalLine(s));
    }

    /// <summary>
    ///     Institutionskennzeichen der Klinik Definition DATENTYP="int"
    ///     LÄNGE="1..9" OBLIGATORISCH="JA"
    /// </summary>
    public override string IK => _state.IK;

    /// <summary>
    ///     Indikator, der eine Aussage über das spezifische Format die-
    ///     ser Zeile macht
    /// </summary>
    public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

    /// <inheritdoc cref="Paragraph21Line.UniqueKey" />
    public override string UniqueKey => _state.UniqueKey;


    /// <summary>
    ///     Standort der Klinik
    /// </summary>
    public string Standort => _state.Standort;

    /// <summary>
    ///     Nummer der Fachabteilung
    /// </summary>
    public string Fachabteilung => _state.Fachabteilung;

    /// <summary>
    ///     Nummer der Pflegesensitiver Bereich
    /// </summary>
    public string PflegesensitiverBereich => _state.PflegesensitiverBereich;

    /// <summary>
    ///     Anzahl Pflegefachpersonal
    /// </summary>
    public string Pflegefachpersonal => _state.Pflegefachpersonal;

    /// <summary>
    ///     Anzahl Pflegehilfspersonal
    /// </summary>
    public string Pflegehilfspersonal => _state.Pflegehilfspersonal;

    /// <summary>
    ///     Anzahl Pflegepersonal Gesamt
    /// </summary>
    public string PflegepersonalGesamt => _state.PflegepersonalGesamt;

    /// <summary>
    ///     Anzahl Pflegefachpersonal am Bett.
    /// </summary>
    public string PflegefachpersonalPflegeAmBett => _state.PflegefachpersonalPflegeAmBett;

    /// <summary>
    ///     Anzahl Pflegehilfspersonal am Bett.
    /// </summary>
    public string PflegehilfspersonalPflegeAmBett => _state.PflegehilfspersonalPflegeAmBett;

    /// <summary>
    ///     Anzahl Pflegepersonal Gesamt am Bett.
    /// </summary>
    public string PflegepersonalGesamtPflegeAmBett => _state.PflegepersonalGesamtPflegeAmBett;

    /// <summary>
    ///     Anzahl Betten der durch den Standort zusammengefassten Fachabteilung
    /// </summary>
    public string AnzahlBettenFachabteilung => _state.AnzahlBettenFachabteilung;

    /// <summary>
    ///     Anzahl Intensivbetten der durch den Standort zusammengefassten
    ///     Fachabteilung
    /// </summary>
    public string AnzahlIntensivbettenFachabteilung => _state.AnzahlIntensivbettenFachabteilung;

    /// <summary>
    ///     Merkmal Betten-führend
    /// </summary>
    public string MerkmalBettenführend => _state.MerkmalBettenführend;

    /// <summary>
    ///     Entgeltbereich der Fachabteilung
    /// </summary>
    public string Entgeltbereich => _state.Entgeltbereich;

    /// <summary>
    ///     Merkmal für Teilstationäre Behandlung
    /// </summary>
    public string MerkmalTeilstatBehandlung => _state.MerkmalTeilstatBehandlung;

    /// <summary>
    ///     Weitere Fachkräfte
    /// </summary>
    public string WeitereFachkräfte => _state.WeitereFachkräfte;

    /// <summary>
    ///     Auszubildende
    /// </summary>
    public string Auszubildende => _state.Auszubildende;

    /// <summary>
    ///     Weitere Fachkräfte am Bett
    /// </summary>
    public string WeitereFachkräftePflegeAmBett => _state.WeitereFachkräftePflegeAmBett;

    /// <summary>
    ///     Anzahl Teilstationäre Behandlungsplätze
    /// </summary>
    public string AnzahlTeilstatBehandlungsplätze => _state.AnzahlTeilstatBehandlungsplätze;

    /// <summary>
    ///     Sonstige Fachkräfte
    /// </summary>
    public string SonstigeFachkräfte => _state.SonstigeFachkräfte;

    /// <summary>
    ///     Sonstige Berufe
    /// </summary>
    public string SonstigeBerufe => _state.SonstigeBerufe;

    /// <summary>
    ///     Ohne Berufsabschluss
    /// </summary>
    public string OhneBerufsabschluss => _state.OhneBerufsabschluss;

    /// <summary>
    ///     Sonstige Fachkräfte am Bett
    /// </summary>
    public string SonstigeFachkräftePflegeAmBett => _state.SonstigeFachkräftePflegeAmBett;

    /// <summary>
    ///     Sonstige Berufe am Bett
    /// </summary>
    public string SonstigeBerufePflegeAmBett => _state.SonstigeBerufePflegeAmBett;

    /// <summary>
    ///     Ohne Berufsabschluss am Bett
    /// </summary>
    public string OhneBerufsabschlussPflegeAmBett => _state.OhneBerufsabschlussPflegeAmBett;

    /// <summary>
    ///     Merkmal für Beschäftigungsverhältnis
    /// </summary>
    public string MerkmalBeschäftigungsverhältnis => _state.MerkmalBeschäftigungsverhältnis;

    /// <summary>
    ///     Gesundheits- und Krankenpfleger
    /// </summary>
    public string GesundheitsKrankenpfleger => _state.GesundheitsKrankenpfleger;

    /// <summary>
    ///     Gesundheits- und Kinderkrankenpfleger
    /// </summary>
    public string GesundheitsKinderkrankenpfleger => _state.GesundheitsKinderkrankenpfleger;

    /// <summary>
    ///     Krankenpflegehelfer
    /// </summary>
    public string Krankenpflegehelfer => _state.Krankenpflegehelfer;

    /// <summary>
    ///     Altenpfleger
    /// </summary>
    public string Altenpfleger => _state.Altenpfleger;

    /// <summary>
    ///     Altenpflegehelfer
    /// </summary>
    public string Altenpflegehelfer => _state.Altenpflegehelfer;

    /// <summary>
    ///     Akademischer Pflegeabschluss
    /// </summary>
    public string AkademischerPflegeabschluss => _state.AkademischerPflegeabschluss;

    /// <summary>
    ///     Medizinische, Zahnmedizinische Fachangestellte
    /// </summary>
    public string MedZahnmedFachangestellte => _state.MedZahnmedFachangestellte;

    /// <summary>
    ///     Anästhesietechnische Assisten
    /// </summary>
    public string AnästhesietechnAssistenten => _state.AnästhesietechnAssistenten;

    /// <summary>
    ///     Notfall-Sanitäter
    /// </summary>
    public string Notfallsanitäter => _state.Notfallsanitäter;

    /// <summary>
    ///     Pflegeassistenten, Sozialassistenten
    /// </summary>
    public string PflegeSozialAssistenten => _state.PflegeSozialAssistenten;

    /// <summary>
    ///     Gesundheits- und Krankenpfleger am Bett
    /// </summary>
    public string GesundheitsKrankenpflegerPflegeAmBett => _state.GesundheitsKrankenpflegerPflegeAmBett;

    /// <summary>
    ///     Gesundheits- und Kinderkrankenpfleger am Bett
    /// </summary>
    public string GesundheitsKinderkrankenpflegerPflegeAmBett => _state.GesundheitsKinderkrankenpflegerPflegeAmBett;

    /// <summary>
    ///     Krankenpflegehelfer am Bett
    /// </summary>
    public string KrankenpflegehelferPflegeAmBett => _state.KrankenpflegehelferPflegeAmBett;

    /// <summary>
    ///     Altenpfleger am Bett
    /// </summary>
    public string AltenpflegerPflegeAmBett => _state.AltenpflegerPflegeAmBett;

    /// <summary>
    ///     Altenpflegehelfer am Bett
    /// </summary>
    public string AltenpflegehelferPflegeAmBett => _state.AltenpflegehelferPflegeAmBett;

    /// <summary>
    ///     Akademischer Pflegeabschluss am Bett
    /// </summary>
    public string AkademischerPflegeabschlussPflegeAmBett => _state.AkademischerPflegeabschlussPflegeAmBett;

    /// <summary>
    ///     Medizinische, Zahnmedizinische Fachangestellte am Bett
    /// </summary>
    public string MedZahnmedFachangestelltePflegeAmBett => _state.MedZahnmedFachangestelltePflegeAmBett;

    /// <summary>
    ///     Anästhesietechnische Assisten am Bett
    /// </summary>
    public string AnästhesietechnAssistentenPflegeAmBett => _state.AnästhesietechnAssistentenPflegeAmBett;

    /// <summary>
    ///     Notfall-Sanitäter am Bett
    /// </summary>
    public string NotfallsanitäterPflegeAmBett => _state.NotfallsanitäterPflegeAmBett;

    /// <summary>
    ///     Pflegeassistenten, Sozialassistenten am Bett
    /// </summary>
    public string PflegeSozialAssistentenPflegeAmBett => _state.PflegeSozialAssistentenPflegeAmBett;

    /// <summary>
    ///     Zahnmedizinische Fachangestellte
    /// </summary>
    public string ZahnmedFachangestellte => _state.ZahnmedFachangestellte;

    /// <summary>
    ///     Sozialassistenten
    /// </summary>
    public string SozialAssistenten => _state.SozialAssistenten;

    /// <summary>
    ///     Zahnmedizinische Fachangestellte am Bett
    /// </summary>
    public string ZahnmedFachangestelltePflegeAmBett => _state.ZahnmedFachangestelltePflegeAmBett;

    /// <summary>
    ///     Sozialassistenten am Bett
    /// </summary>
    public string SozialAssistentenPflegeAmBett => _state.SozialAssistentenPflegeAmBett;

    /// <summary>
    ///     Hebammen/Entbindungspfleger im Kreißsaal
    /// </summary>
    public string HebammenKreißsaal => _state.HebammenKreißsaal;

    /// <summary>
    ///     Hebammen/Entbindungspfleger in bettenführender Station
    /// </summary>
    public string HebammenBettenführendeStation => _state.HebammenBettenführendeStation;

    /// <summary>
    ///     Davon in Sonstigen Berufe am Bett: Hebammen/Entbindungspfleger
    /// </summary>
    public string DavonHebammenInSonstigeBerufePflegeAmBett => _state.DavonHebammenInSonstigeBerufePflegeAmBett;

    /// <summary>
    ///     Inklusive Sonstigen Berufen: Hebammen/Entbindungspfleger (Personalkosten
    ///     Gesamtbereich)
    /// </summary>
    public string HebammenInsgesamt => _state.HebammenInsgesamt;

    /// <summary>
    ///     Davon in Sonstigen Berufe außerhalb der Pflege: Hebammen/Entbindungspfleger
    /// </summary>
    public string DavonHebammenInSonstigeBerufeAlle => _state.DavonHebammenInSonstigeBerufeAlle;

    /// <summary>
    /// Delegates so that the text output follows the detected version's column layout rather than a
    /// union of all fields.
    /// </summary>
    protected override string ToStringCore()
    {
        return _state.ToString();
    }

    /// <summary>Formaterkennung auf Grundlage der Spaltenzahl der Zeile.</summary>
    public static Paragraph21Version Formaterkennung(string s)
    {
        // A null line fails here, before any field is counted.
        Guard.ThrowIfNull(s);

        // Column count alone decides the version. Two versions with the same count could not be
        // told apart, so every count in this switch must stay unique.
        var spaltenzahl = CountFields(s);
        switch (spaltenzahl)
        {
            case 8:
                return Paragraph21Version.Version2019;
            case 12:
                return Paragraph21Version.Version2020;
            case 19:
                return Paragraph21Version.Version2021;
            case 25:
                return Paragraph21Version.Version2022;
            // The 2023 and 2024 formats differ by only one column, 38 against 39. A single missing
            // or extra separator therefore gives the wrong year rather than an error.
            case 38:
                return Paragraph21Version.Version2023;
            case 39:
                return Paragraph21Version.Version2024;
            case 44:
                return Paragraph21Version.Version2024Khtg;
            default:
                // Any count not listed throws. When this is reached through the single-argument
                // constructor, the catch block turns it into a Paragraph21FileException.
                throw new ArgumentException($"Unbekanntes Format: Datei Pflegepersonal enthält {spaltenzahl} Spalten");
        }
    }
}

/// <summary>
///     Zeilenstruktur der Pflegepersonal-Datei für das Paragraph21-Format-Version 2019.
/// </summary>
public class PflegepersonalLine2019 : Paragraph21Line, IPflegepersonalLine
{
    /// <summary>
    /// Only the eight columns of the 2019 layout are read. Every other interface field is a
    /// constant empty string.
    /// </summary>
    private readonly string _IK;

    /// <summary>
    ///     Initialisiert eine Instanz der <see cref="PflegepersonalLine2019 " />-Klasse.
    /// </summary>
    /// <param name="fields"> Felder einer gültigen Zeile einer Pflegepersonal-Datei. </param>
    public PflegepersonalLine2019(string[] fields)
    {
        // The indices 0 to 7 must match the order of the 2019 file. Reordering these lines shifts
        // every value into the wrong property.
        Guard.ThrowIfNull(fields);

        _IK = GetField(fields, 0);
        Standort = GetField(fields, 1);
        Fachabteilung = GetField(fields, 2);
        Pflegefachpersonal = GetField(fields, 3);
        Pflegehilfspersonal = GetField(fields, 4);
        PflegepersonalGesamt = GetField(fields, 5);
        AnzahlBettenFachabteilung = GetField(fields, 6);
        AnzahlIntensivbettenFachabteilung = GetField(fields, 7);
    }

    /// <summary>
    ///     Institutionskennzeichen der Klinik Definition DATENTYP="int"
    ///     LÄNGE="1..9" OBLIGATORISCH="JA"
    /// </summary>
    public override string IK => _IK;

    /// <summary>
    ///     Indikator, der eine Aussage über das spezifische Format die-
    ///     ser Zeile macht
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2019;

    /// <inheritdoc cref="Paragraph21Line.UniqueKey" />
    public override string UniqueKey => _IK + ";" + Standort + ";" + Fachabteilung;

    /// <summary>
    ///     Standort der Klinik
    /// </summary>
    public string Standort { get; }

    /// <summary>
    ///     Nummer der Fachabteilung
    /// </summary>
    public string Fachabteilung { get; }

    /// <summary>
    ///     Nummer der Pflegesensitiver Bereich
    /// </summary>
    public string PflegesensitiverBereich => string.Empty;

    /// <summary>
    ///     Anzahl Pflegefachpersonal
    /// </summary>
    public string Pflegefachpersonal { get; }

    /// <summary>
    ///     Anzahl Pflegehilfspersonal
    /// </summary>
    public string Pflegehilfspersonal { get; }

    /// <summary>
    ///     Anzahl Pflegepersonal Gesamt
    /// </summary>
    public string PflegepersonalGesamt { get; }

    /// <summary>
    ///     Anzahl Pflegefachpersonal am Bett.
    /// </summary>
    public string PflegefachpersonalPflegeAmBett => string.Empty;

    /// <summary>
    ///     Anzahl Pflegehilfspersonal am Bett.
    /// </summary>
    public string PflegehilfspersonalPflegeAmBett => string.Empty;

    /// <summary>
    ///     Anzahl Pflegepersonal Gesamt am Bett.
    /// </summary>
    public string PflegepersonalGesamtPflegeAmBett => string.Empty;

    /// <summary>
    ///     Anzahl Betten der durch den Standort zusammengefassten Fachabteilung
    /// </summary>
    public string AnzahlBettenFachabteilung { get; }

    /// <summary>
    ///     Anzahl Intensivbetten der durch den Standort zusammengefassten
    ///     Fachabteilung
    /// </summary>
    public string AnzahlIntensivbettenFachabteilung { get; }

    /// <summary>
    ///     Merkmal Betten-führend
    /// </summary>
    public string MerkmalBettenführend => string.Empty;

    /// <summary>
    ///     Entgeltbereich der Fachabteilung
    /// </summary>
    public string Entgeltbereich => string.Empty;

    /// <summary>
    ///     Merkmal für Teilstationäre Behandlung
    /// </summary>
    public string MerkmalTeilstatBehandlung => string.Empty;

    /// <summary>
    ///     Weitere Fachkräfte
    /// </summary>
    public string WeitereFachkräfte => string.Empty;

    /// <summary>
    ///     Auszubildende
    /// </summary>
    public string Auszubildende => string.Empty;

    /// <summary>
    ///     Weitere Fachkräfte am Bett
    /// </summary>
    public string WeitereFachkräftePflegeAmBett => string.Empty;

    /// <summary>
    ///     Anzahl Teilstationäre Behandlungsplätze
    /// </summary>
    public string AnzahlTeilstatBehandlungsplätze => string.Empty;

    /// <summary>
    ///     Sonstige Fachkräfte
    /// </summary>
    public string SonstigeFachkräfte => string.Empty;

    /// <summary>
    ///     Sonstige Berufe
    /// </summary>
    public string SonstigeBerufe => string.Empty;

    /// <summary>
    ///     Ohne Berufsabschluss
    /// </summary>
    public string OhneBerufsabschluss => string.Empty;

    /// <summary>
    ///     Sonstige Fachkräfte am Bett
    /// </summary>
    public string SonstigeFachkräftePflegeAmBett => string.Empty;

    /// <summary>
    ///     Sonstige Berufe am Bett
    /// </summary>
    public string SonstigeBerufePflegeAmBett => string.Empty;

    /// <summary>
    ///     Ohne Berufsabschluss am Bett
    /// </summary>
    public string OhneBerufsabschlussPflegeAmBett => string.Empty;

    /// <summary>
    ///     Merkmal für Beschäftigungsverhältnis
    /// </summary>
    public string MerkmalBeschäftigungsverhältnis => string.Empty;

    /// <summary>
    ///     Gesundheits- und Krankenpfleger
    /// </summary>
    public string GesundheitsKrankenpfleger => string.Empty;

    /// <summary>
    ///     Gesundheits- und Kinderkrankenpfleger
    /// </summary>
    public string GesundheitsKinderkrankenpfleger => string.Empty;

    /// <summary>
    ///     Krankenpflegehelfer
    /// </summary>
    public string Krankenpflegehelfer => string.Empty;

    /// <summary>
    ///     Altenpfleger
    /// </summary>
    public string Altenpfleger => string.Empty;

    /// <summary>
    ///     Altenpflegehelfer
    /// </summary>
    public string Altenpflegehelfer => string.Empty;

    /// <summary>
    ///     Akademischer Pflegeabschluss
    /// </summary>
    public string AkademischerPflegeabschluss => string.Empty;

    /// <summary>
    ///     Medizinische, Zahnmedizinische Fachangestellte
    /// </summary>
    public string MedZahnmedFachangestellte => string.Empty;

    /// <summary>
    ///     Anästhesietechnische Assisten
    /// </summary>
    public string AnästhesietechnAssistenten => string.Empty;

    /// <summary>
    ///     Notfall-Sanitäter
    /// </summary>
    public string Notfallsanitäter => string.Empty;

    /// <summary>
    ///     Pflegeassistenten, Sozialassistenten
    /// </summary>
    public string PflegeSozialAssistenten => string.Empty;

    /// <summary>
    ///     Gesundheits- und Krankenpfleger am Bett
    /// </summary>
    public string GesundheitsKrankenpflegerPflegeAmBett => string.Empty;

    /// <summary>
    ///     Gesundheits- und Kinderkrankenpfleger am Bett
    /// </summary>
    public string GesundheitsKinderkrankenpflegerPflegeAmBett => string.Empty;

    /// <summary>
    ///     Krankenpflegehelfer am Bett
    /// </summary>
    public string KrankenpflegehelferPflegeAmBett => string.Empty;

    /// <summary>
    ///     Altenpfleger am Bett
    /// </summary>
    public string AltenpflegerPflegeAmBett => string.Empty;

    /// <summary>
    ///     Altenpflegehelfer am Bett
    /// </summary>
    public string AltenpflegehelferPflegeAmBett => string.Empty;

    /// <summary>
    ///     Akademischer Pflegeabschluss am Bett
    /// </summary>
    public string AkademischerPflegeabschlussPflegeAmBett => string.Empty;

    /// <summary>
    ///     Medizinische, Zahnmedizinische Fachangestellte am Bett
    /// </summary>
    public string MedZahnmedFachangestelltePflegeAmBett => string.Empty;

    /// <summary>
    ///     Anästhesietechnische Assisten am Bett
    /// </summary>
    public string AnästhesietechnAssistentenPflegeAmBett => string.Empty;

    /// <summary>
    ///     Notfall-Sanitäter am Bett
    /// </summary>
    public string NotfallsanitäterPflegeAmBett => string.Empty;

    /// <summary>
    ///     Pflegeassistenten, Sozialassistenten am Bett
    /// </summary>
    public string PflegeSozialAssistentenPflegeAmBett => string.Empty;

    /// <summary>
    ///     Zahnmedizinische Fachangestellte
    /// </summary>
    public string ZahnmedFachangestellte => string.Empty;

    /// <summary>
    ///     Sozialassistenten
    /// </summary>
    public string SozialAssistenten => string.Empty;

    /// <summary>
    ///     Zahnmedizinische Fachangestellte am Bett
    /// </summary>
    public string ZahnmedFachangestelltePflegeAmBett => string.Empty;

    /// <summary>
    ///     Sozialassistenten am Bett
    /// </summary>
    public string SozialAssistentenPflegeAmBett => string.Empty;

    /// <summary>
    ///     Hebammen/Entbindungspfleger im Kreißsaal
    /// </summary>
    public string HebammenKreißsaal => string.Empty;

    /// <summary>
    ///     Hebammen/Entbindungspfleger in bettenführender Station
    /// </summary>
    public string HebammenBettenführendeStation => string.Empty;

    /// <summary>
    ///     Davon in Sonstigen Berufe am Bett: Hebammen/Entbindungspfleger
    /// </summary>
    public string DavonHebammenInSonstigeBerufePflegeAmBett => string.Empty;

    /// <summary>
    ///     Inklusive Sonstigen Berufen: Hebammen/Entbindungspfleger (Personalkosten
    ///     Gesamtbereich)
    /// </summary>
    public string HebammenInsgesamt => string.Empty;

    /// <summary>
    ///     Davon in Sonstigen Berufe außerhalb der Pflege: Hebammen/Entbindungspfleger
    /// </summary>
    public string DavonHebammenInSonstigeBerufeAlle => string.Empty;

    /// <summary>
    /// The output has the same eight fields in the same order as the input, separated by
    /// semicolons, so it round-trips through the 8-column detection.
    /// </summary>
    protected override string ToStringCore()
    {
        return _IK
               + ";" + Standort
               + ";" + Fachabteilung
               + ";" + Pflegefachpersonal
               + ";" + Pflegehilfspersonal
               + ";" + PflegepersonalGesamt
               + ";" + AnzahlBettenFachabteilung
               + ";" + AnzahlIntensivbettenFachabteilung;
    }
}

/// <summary>
/// Helpers for any IPflegepersonalLine, whatever its version.
/// </summary>
public static class PflegepersonalLineExtensions
{
    /// <summary>Prüfung ob es eine Summenzeile ist.</summary>
    /// <param name="line">Zeile der Pflegepersonalanhangfile des InEK</param>
    /// <returns>Ob es sich um die Summenzeile der Pflegepersonalanhangfile der InEK handelt.</returns>
    public static bool IstSummenzeile(this IPflegepersonalLine line)
    {
        // A line counts as a total row if the Standort is one of the two all-nines values or the
        // Fachabteilung ends in "9999"; for example, Fachabteilung "0199999" matches. A null
        // Fachabteilung is treated as empty and does not match, but a null line throws.
        return "99".Equals(line.Standort)
               || "999999999".Equals(line.Standort)
               || (line.Fachabteilung ?? "").EndsWith("9999");
    }
}
