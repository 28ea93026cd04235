/*
 * Maps semicolon-separated lines of several hospital-data formats onto typed records, one class
 * per layout and version, each reading fixed field positions in its constructor and writing them
 * back in the same order in ToStringCore. StrukturFachabteilungenLine is the entry point for the
 * department structure: it detects the layout from the field count (9 or 10) and forwards every
 * property to a version-specific record held in _state. The other record classes read hospital
 * master data, OPS procedure rows and nursing staff rows. Properties a layout does not carry
 * return constants, mostly string.Empty, so callers can use one interface across versions.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class StrukturFachabteilungenLine : Paragraph21Line, IStrukturFachabteilungenLine
    {
        /// <summary>
        /// Version-specific record chosen once in the constructor; every public property reads
        /// through it, so the wrapper never parses fields itself.
        /// </summary>
        private readonly IStrukturFachabteilungenLine _state;

        /// <summary>
        /// Detects the version from the line itself; an unknown field count throws
        /// ArgumentException here, before the try block of the other constructor can wrap it.
        /// </summary>
        public StrukturFachabteilungenLine(string s) : this(s, Formaterkennung(s)) { }

        /// <summary>
        /// Any failure in splitting, parsing or version choice, including an unsupported version,
        /// is rethrown as Paragraph21FileException with the original exception as inner exception,
        /// so callers only need to catch that type.
        /// </summary>
        public StrukturFachabteilungenLine(string s, Paragraph21Version version)
        {
            try
            {
                var fields = GetFields(s);
                switch (version)
                {
                    case Paragraph21Version.Version2024:
                        _state = new StrukturFachabteilungenLine2024(fields);
                        break;
                    case Paragraph21Version.Version2024Hybrid:
                        _state = new StrukturFachabteilungenLine2024Hybrid(fields);
                        break;
                    default:
                        // Only the two 2024 layouts are supported here; older versions passed in
                        // by the caller end up in the catch block below.
                        throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(Common.ExceptionMessages.ErrorReadingStrukturFachabteilungenFile, ex);
            }
        }

        public override string IK => _state.IK;

        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

        public string StandortNummer => _state.StandortNummer;

        public string Fachabteilung => _state.Fachabteilung;

        public string AnzahlBettenDrg => _state.AnzahlBettenDrg;

        public string AnzahlIntensivbettenDrg => _state.AnzahlIntensivbettenDrg;

        public string AnzahlTeilstatPlätzeDrg => _state.AnzahlTeilstatPlätzeDrg;

        public string AnzahlBettenPsy => _state.AnzahlBettenPsy;

        public string AnzahlIntensivbettenPsy => _state.AnzahlIntensivbettenPsy;

        public string AnzahlTeilstatPlätzePsy => _state.AnzahlTeilstatPlätzePsy;

        /// <summary>
        /// Empty for the nine-field layout, which has no capture-period column.
        /// </summary>
        public string Erfassungszeitraum => _state.Erfassungszeitraum;

        protected override string ToStringCore() => _state.ToString();

        /// <summary>
        /// Built from IK, site and department only, the same three values
        /// ReadLinesWithoutDuplicates groups by.
        /// </summary>
        public override string UniqueKey => _state.UniqueKey;

        /// <summary>
        /// Maps the field count to a layout: 9 fields give Version2024, 10 fields give
        /// Version2024Hybrid (the extra capture-period column), and any other count throws with the
        /// count in the message.
        /// </summary>
        public static Paragraph21Version Formaterkennung(string s)
        {
            switch (CountFields(s))
            {
                case 9: return Paragraph21Version.Version2024;
                case 10: return Paragraph21Version.Version2024Hybrid;
                default:
                    throw new ArgumentException(
                        $"Unbekanntes Format: Datei KrankenhausstrukturFachabteilungen enthält {CountFields(s)} Spalten");
            }
        }
    }

    /// <summary>
    /// Nine-field layout in the order IK, site, department, then beds, intensive-care beds and
    /// day-care places for DRG followed by the same three for PSY.
    /// </summary>
    public sealed class StrukturFachabteilungenLine2024 : Paragraph21Line, IStrukturFachabteilungenLine {
        private readonly string _IK;
        /// <summary>
        /// Assigns positions 0 to 8 in order; the array is only checked for null here, and how
        /// short arrays are handled is left to GetField.
        /// </summary>
        public StrukturFachabteilungenLine2024(string[] fields) {Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);
            StandortNummer = GetField(fields, 1);
            Fachabteilung = GetField(fields, 2);
            AnzahlBettenDrg = GetField(fields, 3);
            AnzahlIntensivbettenDrg = GetField(fields, 4);
            AnzahlTeilstatPlätzeDrg = GetField(fields, 5);
            AnzahlBettenPsy = GetField(fields, 6);
            AnzahlIntensivbettenPsy = GetField(fields, 7);
            AnzahlTeilstatPlätzePsy = GetField(fields, 8);
        }
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024;
        public override string IK => _IK;
        public string StandortNummer { get; }
        public string Fachabteilung { get; }
        public string AnzahlBettenDrg { get; }
        public string AnzahlIntensivbettenDrg { get; }
        public string AnzahlTeilstatPlätzeDrg { get; }
        public string AnzahlBettenPsy { get; }
        public string AnzahlIntensivbettenPsy { get; }
        public string AnzahlTeilstatPlätzePsy { get; }
        /// <summary>
        /// This layout has no capture period, so the interface value is always empty.
        /// </summary>
        public string Erfassungszeitraum => string.Empty;
        /// <summary>
        /// Writes the fields in the order they were read, so the output has the same nine columns
        /// as the input.
        /// </summary>
        protected override string ToStringCore() {
            string[] array = new string[9] {
            _IK, StandortNummer, Fachabteilung, AnzahlBettenDrg, AnzahlIntensivbettenDrg, AnzahlTeilstatPlätzeDrg, AnzahlBettenPsy, AnzahlIntensivbettenPsy, AnzahlTeilstatPlätzePsy
            };
            return string.Join(';'.ToString(), array);
        }
        /// <summary>
        /// For IK A, site B and department C the key is "A;B;C"; two lines that differ only in
        /// their counts share it.
        /// </summary>
        public override string UniqueKey => _IK + ";" + StandortNummer + ";" + Fachabteilung;
    }

    /// <summary>
    /// Ten-field layout: the capture period sits at position 1, so every later field is shifted one
    /// place to the right of the nine-field layout.
    /// </summary>
    public sealed class StrukturFachabteilungenLine2024Hybrid : Paragraph21Line, IStrukturFachabteilungenLine {
        private readonly string _IK;
        public StrukturFachabteilungenLine2024Hybrid(string[] fields) {Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);
            // Capture period at index 1, which is the column that Formaterkennung counts as the
            // tenth field.
            Erfassungszeitraum = GetField(fields, 1);
            StandortNummer = GetField(fields, 2);
            Fachabteilung = GetField(fields, 3);
            AnzahlBettenDrg = GetField(fields, 4);
            AnzahlIntensivbettenDrg = GetField(fields, 5);
            AnzahlTeilstatPlätzeDrg = GetField(fields, 6);
            AnzahlBettenPsy = GetField(fields, 7);
            AnzahlIntensivbettenPsy = GetField(fields, 8);
            AnzahlTeilstatPlätzePsy = GetField(fields, 9);
        }
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;
        public override string IK => _IK;
        public string Erfassungszeitraum { get; }
        public string StandortNummer { get; }
        public string Fachabteilung { get; }
        public string AnzahlBettenDrg { get; }
        public string AnzahlIntensivbettenDrg { get; }
        public string AnzahlTeilstatPlätzeDrg { get; }
        public string AnzahlBettenPsy { get; }
        public string AnzahlIntensivbettenPsy { get; }
        public string AnzahlTeilstatPlätzePsy { get; }
        /// <summary>
        /// Puts the capture period back at position 1, restoring the ten-column order read by the
        /// constructor.
        /// </summary>
        protected override string ToStringCore() {
            string[] array = new string[10] {
            _IK, Erfassungszeitraum, StandortNummer, Fachabteilung, AnzahlBettenDrg, AnzahlIntensivbettenDrg, AnzahlTeilstatPlätzeDrg, AnzahlBettenPsy, AnzahlIntensivbettenPsy, AnzahlTeilstatPlätzePsy
            };
            return string.Join(';'.ToString(), array);
        }
        /// <summary>
        /// Leaves out the capture period, so rows from different periods with the same IK, site and
        /// department share one key.
        /// </summary>
        public override string UniqueKey => _IK + ";" + StandortNummer + ";" + Fachabteilung;
    }

    /// <summary>
    /// Hospital master-data layout with 13 fields: IK, name, type and operator, then DRG and PSY
    /// bed counts, followed by three marker columns.
    /// </summary>
    public class KrankenhausLine2021 : Paragraph21Line, IKrankenhausLine {
        private readonly string _IK;
        /// <summary>
        /// Intensive-care beds are read right after regular beds (positions 5 and 8), which differs
        /// from the order the properties are declared in.
        /// </summary>
        public KrankenhausLine2021(string[] fields) {Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);
            Name = GetField(fields, 1);
            Art = GetField(fields, 2);
            Träger = GetField(fields, 3);
            BettenDrg = GetField(fields, 4);
            BettenDrgIntensiv = GetField(fields, 5);
            TeilstatBehandlungsplätzeDrg = GetField(fields, 6);
            BettenPsy = GetField(fields, 7);
            BettenPsyIntensiv = GetField(fields, 8);
            TeilstatBehandlungsplätzePsy = GetField(fields, 9);
            MerkmalZuAbschläge = GetField(fields, 10);
            RegionaleVersorgungsverpflichtung = GetField(fields, 11);
            MerkmalBesondereEinrichtung = GetField(fields, 12);
        }
        public override string IK => _IK;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2021;
        public string Name { get; }
        public string Art { get; }
        public string Träger { get; }
        public string BettenDrg { get; }
        public string BettenPsy { get; }
        public string BettenDrgIntensiv { get; }
        public string TeilstatBehandlungsplätzeDrg { get; }
        public string TeilstatBehandlungsplätzePsy { get; }
        public string BettenPsyIntensiv { get; }
        public string MerkmalZuAbschläge { get; }
        public string RegionaleVersorgungsverpflichtung { get; }
        public string MerkmalBesondereEinrichtung { get; }
        /// <summary>
        /// This layout has no capture period, so the value is always empty.
        /// </summary>
        public string Erfassungszeitraum => string.Empty;
        /// <summary>
        /// Uses the column order of the constructor, not the declaration order of the properties,
        /// so the written line matches the read line.
        /// </summary>
        protected override string ToStringCore() {
            string[] array = new string[13] {
            _IK, Name, Art, Träger, BettenDrg, BettenDrgIntensiv, TeilstatBehandlungsplätzeDrg, BettenPsy, BettenPsyIntensiv, TeilstatBehandlungsplätzePsy, MerkmalZuAbschläge, RegionaleVersorgungsverpflichtung, MerkmalBesondereEinrichtung
            };
            return string.Join(';'.ToString(), array);
        }
        /// <summary>
        /// This record has no unique key; any caller reading it gets NotSupportedException.
        /// </summary>
        public override string UniqueKey => throw new NotSupportedException();
    }

    /// <summary>
    /// Fourteen-field hospital layout, identical to the 2021 one except for the capture period
    /// inserted at position 1, which shifts all later fields by one.
    /// </summary>
    public class KrankenhausLine2024Hybrid : Paragraph21Line, IKrankenhausLine {
        private readonly string _IK;
        public KrankenhausLine2024Hybrid(string[] fields) {Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);
            Erfassungszeitraum = GetField(fields, 1);
            Name = GetField(fields, 2);
            Art = GetField(fields, 3);
            Träger = GetField(fields, 4);
            BettenDrg = GetField(fields, 5);
            BettenDrgIntensiv = GetField(fields, 6);
            TeilstatBehandlungsplätzeDrg = GetField(fields, 7);
            BettenPsy = GetField(fields, 8);
            BettenPsyIntensiv = GetField(fields, 9);
            TeilstatBehandlungsplätzePsy = GetField(fields, 10);
            MerkmalZuAbschläge = GetField(fields, 11);
            RegionaleVersorgungsverpflichtung = GetField(fields, 12);
            MerkmalBesondereEinrichtung = GetField(fields, 13);
        }
        public override string IK => _IK;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;
        public string Erfassungszeitraum { get; }
        public string Name { get; }
        public string Art { get; }
        public string Träger { get; }
        public string BettenDrg { get; }
        public string BettenPsy { get; }
        public string BettenDrgIntensiv { get; }
        public string TeilstatBehandlungsplätzeDrg { get; }
        public string TeilstatBehandlungsplätzePsy { get; }
        public string BettenPsyIntensiv { get; }
        public string MerkmalZuAbschläge { get; }
        public string RegionaleVersorgungsverpflichtung { get; }
        public string MerkmalBesondereEinrichtung { get; }
        protected override string ToStringCore() {
            string[] array = new string[14] {
            _IK, Erfassungszeitraum, Name, Art, Träger, BettenDrg, BettenDrgIntensiv, TeilstatBehandlungsplätzeDrg, BettenPsy, BettenPsyIntensiv, TeilstatBehandlungsplätzePsy, MerkmalZuAbschläge, RegionaleVersorgungsverpflichtung, MerkmalBesondereEinrichtung
            };
            return string.Join(';'.ToString(), array);
        }
        /// <summary>
        /// Like the 2021 layout, this record has no unique key and throws when it is asked for one.
        /// </summary>
        public override string UniqueKey => throw new NotSupportedException();
    }

    /// <summary>
    /// Twelve-field OPS procedure row of the hybrid layout: IK, site, billing area, case number,
    /// then OPS version, code, localisation, date, three attending-staff markers and the treatment
    /// site.
    /// </summary>
    internal sealed class OpsLine2024Hybrid : FalldatenParagraph21Line, IOpsLine {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _entgeltbereich;
        private readonly string _fallnummer;
        public OpsLine2024Hybrid(string[] fields) {Guard.ThrowIfNull(fields, nameof(fields));
            _ik = GetField(fields, 0);
            _standort = GetField(fields, 1);
            _entgeltbereich = GetField(fields, 2);
            _fallnummer = GetField(fields, 3);
            OpsVersion = GetField(fields, 4);
            Code = GetField(fields, 5);
            Lokalisation = GetField(fields, 6);
            Datum = GetField(fields, 7);
            Belegoperateur = GetField(fields, 8);
            Beleganästhesist = GetField(fields, 9);
            Beleghebamme = GetField(fields, 10);
            StandortnummerBehandlungsort = GetField(fields, 11);
        }
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;
        public override string IK => _ik;
        public override string Standort => _standort;
        public override string Entgeltbereich => _entgeltbereich;
        public override string Fallnummer => _fallnummer;
        public string OpsVersion { get; }
        public string Code { get; }
        public string Lokalisation { get; }
        public string Datum { get; }
        /// <summary>
        /// The hybrid layout carries no ventilation hours, so a constant "0" is returned rather
        /// than an empty string.
        /// </summary>
        public string Beatmungsstunden => "0";
        public string Belegoperateur { get; }
        public string Beleganästhesist { get; }
        public string Beleghebamme { get; }
        /// <summary>
        /// Every hybrid OPS row counts as grouping-relevant, reported as the constant "J".
        /// </summary>
        public string GroupingRelevant => "J";
        /// <summary>
        /// End date, departments and ward are absent from this layout and read as empty.
        /// </summary>
        public string OpsDatumBis => string.Empty;
        public string Fab => string.Empty;
        public string FabIntern => string.Empty;
        public string Station => string.Empty;
        public string StandortnummerBehandlungsort { get; }
        /// <summary>
        /// These indexes match the positions the constructor reads billing area and case number
        /// from; both must change together if the layout changes.
        /// </summary>
        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;
        /// <summary>
        /// Writes only the twelve columns that were read; the constant and empty properties are not
        /// part of the output.
        /// </summary>
        protected override string ToStringCore() {
            string[] array = new string[12] {
            _ik, _standort, _entgeltbereich, _fallnummer, OpsVersion, Code, Lokalisation, Datum, Belegoperateur, Beleganästhesist, Beleghebamme, StandortnummerBehandlungsort
            };
            return string.Join(';'.ToString(), array);
        }
    }

    /// <summary>
    /// Twelve-field nursing staff layout: IK, site, department and care-sensitive area, then
    /// skilled, auxiliary and total staff, the same three counts for bedside care, and bed and
    /// intensive-care bed counts for the department.
    /// </summary>
    public class PflegepersonalLine2020 : Paragraph21Line, IPflegepersonalLine {
        private readonly string _IK;
        public PflegepersonalLine2020(string[] fields) {Guard.ThrowIfNull(fields, nameof(fields));
            _IK = GetField(fields, 0);
            Standort = GetField(fields, 1);
            Fachabteilung = GetField(fields, 2);
            PflegesensitiverBereich = GetField(fields, 3);
            Pflegefachpersonal = GetField(fields, 4);
            Pflegehilfspersonal = GetField(fields, 5);
            PflegepersonalGesamt = GetField(fields, 6);
            PflegefachpersonalPflegeAmBett = GetField(fields, 7);
            PflegehilfspersonalPflegeAmBett = GetField(fields, 8);
            PflegepersonalGesamtPflegeAmBett = GetField(fields, 9);
            AnzahlBettenFachabteilung = GetField(fields, 10);
            AnzahlIntensivbettenFachabteilung = GetField(fields, 11);
        }
        public override string IK => _IK;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2020;
        /// <summary>
        /// Includes the care-sensitive area, so one department can have several rows with distinct
        /// keys, one per area.
        /// </summary>
        public override string UniqueKey => _IK + ";" + Standort + ";" + Fachabteilung + ";" + PflegesensitiverBereich;
        public string Standort { get; }
        public string Fachabteilung { get; }
        public string PflegesensitiverBereich { get; }
        public string Pflegefachpersonal { get; }
        public string Pflegehilfspersonal { get; }
        public string PflegepersonalGesamt { get; }
        public string PflegefachpersonalPflegeAmBett { get; }
        public string PflegehilfspersonalPflegeAmBett { get; }
        public string PflegepersonalGesamtPflegeAmBett { get; }
        public string AnzahlBettenFachabteilung { get; }
        public string AnzahlIntensivbettenFachabteilung { get; }
        /// <summary>
        /// Every property from here on is absent from this layout and always returns an empty
        /// string.
        /// </summary>
        public string MerkmalBettenführend => string.Empty;
        public string Entgeltbereich => string.Empty;
        public string MerkmalTeilstatBehandlung => string.Empty;
        public string WeitereFachkräfte => string.Empty;
        public string Auszubildende => string.Empty;
        public string WeitereFachkräftePflegeAmBett => string.Empty;
        public string AnzahlTeilstatBehandlungsplätze => string.Empty;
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
        protected override string ToStringCore() {
            // Writes the twelve columns in the order the constructor reads them, joined by
            // semicolons; none of the empty-valued properties is written.
            return _IK + ";" + Standort + ";" + Fachabteilung + ";" + PflegesensitiverBereich + ";" + Pflegefachpersonal + ";" + Pflegehilfspersonal + ";" + PflegepersonalGesamt + ";" + PflegefachpersonalPflegeAmBett + ";" + PflegehilfspersonalPflegeAmBett + ";" + PflegepersonalGesamtPflegeAmBett + ";" + AnzahlBettenFachabteilung + ";" + AnzahlIntensivbettenFachabteilung;
        }
    }
}
