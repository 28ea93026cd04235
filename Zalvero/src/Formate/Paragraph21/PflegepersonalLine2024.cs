/*
 * Turns one split record of the 2024 nursing-staff layout into a read-only object and back into a
 * semicolon-separated line. The constructor copies 39 positional strings into properties. The
 * overrides give the base class the institution code, a fixed layout version and a key built from
 * the eight identifying columns, and ToStringCore rejoins the same values in column order. Every
 * value stays a string, so nothing here parses or checks the counts. Interface properties that
 * this layout lacks return empty strings and are neither read from nor written to the line.
 */
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// One line of the nursing-staff file in the plain 2024 layout: 39 fields, from the institution
    /// code up to the trainee count in column 38.
    /// </summary>
    public class PflegepersonalLine2024 : Paragraph21Line, IPflegepersonalLine
    {
        /// <summary>
        /// Holds column 0 and backs the IK override, which is a base-class member rather than an
        /// auto-property; UniqueKey and ToStringCore both read it directly.
        /// </summary>
        private readonly string _IK;

        /// <summary>
        /// Fields are read by fixed position; the constructor order, the property meanings and the
        /// order in ToStringCore have to stay in step with the file's column order.
        /// </summary>
        public PflegepersonalLine2024(string[] fields)
        {
            // The check comes before any GetField call, so no column is read from a null array.
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);

            // Columns 1 to 7, together with column 0, are the eight identifying columns that
            // UniqueKey concatenates; every later column is a staff value.
            Standort = GetField(fields, 1);
            MerkmalBettenführend = GetField(fields, 2);
            MerkmalBeschäftigungsverhältnis = GetField(fields, 3);
            Entgeltbereich = GetField(fields, 4);
            Fachabteilung = GetField(fields, 5);
            PflegesensitiverBereich = GetField(fields, 6);
            MerkmalTeilstatBehandlung = GetField(fields, 7);
            // Columns 8 to 22 hold the per-profession values, ending with the total in 22. Columns
            // 23 to 37 repeat the same professions in the same order for care at the bedside, so
            // each bedside column sits 15 positions after its counterpart, e.g. SonstigeBerufe at
            // 20 and SonstigeBerufePflegeAmBett at 35.
            GesundheitsKrankenpfleger = GetField(fields, 8);
            GesundheitsKinderkrankenpfleger = GetField(fields, 9);
            Krankenpflegehelfer = GetField(fields, 10);
            Altenpfleger = GetField(fields, 11);
            Altenpflegehelfer = GetField(fields, 12);
            AkademischerPflegeabschluss = GetField(fields, 13);
            MedZahnmedFachangestellte = GetField(fields, 14);
            ZahnmedFachangestellte = GetField(fields, 15);
            AnästhesietechnAssistenten = GetField(fields, 16);
            Notfallsanitäter = GetField(fields, 17);
            PflegeSozialAssistenten = GetField(fields, 18);
            SozialAssistenten = GetField(fields, 19);
            SonstigeBerufe = GetField(fields, 20);
            OhneBerufsabschluss = GetField(fields, 21);
            // The total is taken as written in the line; nothing here sums columns 8 to 21 or
            // compares them with it.
            PflegepersonalGesamt = GetField(fields, 22);
            GesundheitsKrankenpflegerPflegeAmBett = GetField(fields, 23);
            GesundheitsKinderkrankenpflegerPflegeAmBett = GetField(fields, 24);
            KrankenpflegehelferPflegeAmBett = GetField(fields, 25);
            AltenpflegerPflegeAmBett = GetField(fields, 26);
            AltenpflegehelferPflegeAmBett = GetField(fields, 27);
            AkademischerPflegeabschlussPflegeAmBett = GetField(fields, 28);
            MedZahnmedFachangestelltePflegeAmBett = GetField(fields, 29);
            ZahnmedFachangestelltePflegeAmBett = GetField(fields, 30);
            AnästhesietechnAssistentenPflegeAmBett = GetField(fields, 31);
            NotfallsanitäterPflegeAmBett = GetField(fields, 32);
            PflegeSozialAssistentenPflegeAmBett = GetField(fields, 33);
            SozialAssistentenPflegeAmBett = GetField(fields, 34);
            SonstigeBerufePflegeAmBett = GetField(fields, 35);
            OhneBerufsabschlussPflegeAmBett = GetField(fields, 36);
            PflegepersonalGesamtPflegeAmBett = GetField(fields, 37);
            // Column 38 comes after the whole bedside block, so ToStringCore has to write it last
            // as well, not next to the other totals.
            Auszubildende = GetField(fields, 38);
        }

        public override string IK => _IK;
        /// <summary>
        /// Fixed for the class regardless of the field contents, so the reported version follows
        /// from which class the caller constructed, not from the data.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024;
        /// <summary>
        /// Identifying columns only, the same key composition as the midwife layout, so keys from
        /// both layouts compare directly.
        /// </summary>
        public override string UniqueKey => _IK + ";" + Standort + ";" + MerkmalBettenführend + ";" + MerkmalBeschäftigungsverhältnis + ";" + Entgeltbereich + ";" + Fachabteilung + ";" + PflegesensitiverBereich + ";" + MerkmalTeilstatBehandlung;
        /// <summary>
        /// Standort, the next five properties and MerkmalBeschäftigungsverhältnis supply the
        /// UniqueKey parts after the IK. A line with IK "A", Standort "B" and the other six key
        /// columns empty gives the key "A;B;;;;;;", eight parts with seven separators. A change in
        /// any count column leaves the key unchanged.
        /// </summary>
        public string Standort { get; }
        public string MerkmalBettenführend { get; }
        public string Entgeltbereich { get; }
        public string Fachabteilung { get; }
        public string PflegesensitiverBereich { get; }
        public string MerkmalTeilstatBehandlung { get; }
        /// <summary>
        /// These columns belong to other layouts; empty strings keep the shared interface usable
        /// without knowing the version.
        /// </summary>
        public string Pflegefachpersonal => string.Empty;
        public string Pflegehilfspersonal => string.Empty;
        public string WeitereFachkräfte => string.Empty;
        public string SonstigeFachkräfte => string.Empty;
        /// <summary>
        /// Unlike the four properties above, these three are real columns (20, 21 and 38) that the
        /// interface shares with the other layouts.
        /// </summary>
        public string SonstigeBerufe { get; }
        public string OhneBerufsabschluss { get; }
        public string Auszubildende { get; }
        public string PflegepersonalGesamt { get; }
        /// <summary>
        /// Bedside counterparts of the other-layout properties above, likewise empty.
        /// </summary>
        public string PflegefachpersonalPflegeAmBett => string.Empty;
        public string PflegehilfspersonalPflegeAmBett => string.Empty;
        public string WeitereFachkräftePflegeAmBett => string.Empty;
        public string SonstigeFachkräftePflegeAmBett => string.Empty;
        public string SonstigeBerufePflegeAmBett { get; }
        public string OhneBerufsabschlussPflegeAmBett { get; }
        public string PflegepersonalGesamtPflegeAmBett { get; }
        /// <summary>
        /// The constructor reads no bed or place counts, so these return empty as well.
        /// </summary>
        public string AnzahlBettenFachabteilung => string.Empty;
        public string AnzahlIntensivbettenFachabteilung => string.Empty;
        public string AnzahlTeilstatBehandlungsplätze => string.Empty;
        /// <summary>
        /// Declaration order here differs from column order. Only the constructor indices and the
        /// array in ToStringCore decide where a value sits in the line, so reordering these
        /// declarations does not change the output.
        /// </summary>
        public string MerkmalBeschäftigungsverhältnis { get; }
        public string GesundheitsKrankenpfleger { get; }
        public string GesundheitsKinderkrankenpfleger { get; }
        public string Krankenpflegehelfer { get; }
        public string Altenpfleger { get; }
        public string Altenpflegehelfer { get; }
        public string AkademischerPflegeabschluss { get; }
        public string MedZahnmedFachangestellte { get; }
        public string ZahnmedFachangestellte { get; }
        public string AnästhesietechnAssistenten { get; }
        public string Notfallsanitäter { get; }
        public string PflegeSozialAssistenten { get; }
        public string SozialAssistenten { get; }
        public string GesundheitsKrankenpflegerPflegeAmBett { get; }
        public string GesundheitsKinderkrankenpflegerPflegeAmBett { get; }
        public string KrankenpflegehelferPflegeAmBett { get; }
        public string AltenpflegerPflegeAmBett { get; }
        public string AltenpflegehelferPflegeAmBett { get; }
        public string AkademischerPflegeabschlussPflegeAmBett { get; }
        public string MedZahnmedFachangestelltePflegeAmBett { get; }
        public string ZahnmedFachangestelltePflegeAmBett { get; }
        public string AnästhesietechnAssistentenPflegeAmBett { get; }
        public string NotfallsanitäterPflegeAmBett { get; }
        public string PflegeSozialAssistentenPflegeAmBett { get; }
        public string SozialAssistentenPflegeAmBett { get; }
        /// <summary>
        /// This layout has no midwife columns, so these always return empty.
        /// </summary>
        public string HebammenKreißsaal => string.Empty;
        public string HebammenBettenführendeStation => string.Empty;
        public string DavonHebammenInSonstigeBerufePflegeAmBett => string.Empty;
        public string HebammenInsgesamt => string.Empty;
        public string DavonHebammenInSonstigeBerufeAlle => string.Empty;

        /// <summary>
        /// Emits exactly the 39 columns that were read; the empty interface-only properties are not
        /// written.
        /// </summary>
        protected override string ToStringCore()
        {
            // The array order mirrors the constructor indices one to one. Because every element is
            // a string, swapping two entries here would write values into the wrong columns
            // without any compile or runtime error.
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
                ZahnmedFachangestellte,
                AnästhesietechnAssistenten,
                Notfallsanitäter,
                PflegeSozialAssistenten,
                SozialAssistenten,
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
                ZahnmedFachangestelltePflegeAmBett,
                AnästhesietechnAssistentenPflegeAmBett,
                NotfallsanitäterPflegeAmBett,
                PflegeSozialAssistentenPflegeAmBett,
                SozialAssistentenPflegeAmBett,
                SonstigeBerufePflegeAmBett,
                OhneBerufsabschlussPflegeAmBett,
                PflegepersonalGesamtPflegeAmBett,
                Auszubildende
            };

            // Joining 39 values gives 38 semicolons, and string.Join writes a null element as an
            // empty column. Splitting the result on semicolons returns the original 39 columns
            // only while no value itself contains a semicolon.
            return string.Join(';'.ToString(), fields);
        }
    }
}
