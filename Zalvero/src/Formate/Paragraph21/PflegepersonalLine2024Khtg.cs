/*
 * Represents one semicolon-separated line of the 2024 Khtg nursing-staff format as 44 string
 * columns read by fixed position. The columns are the identifying data, then headcounts per
 * profession, then the same counts for bedside care, then trainee and midwife columns. The
 * constructor reads each column by index, and ToStringCore writes them back in the same order, so
 * a line that is read and written again keeps its column layout. Interface members that have no
 * column in this format return an empty string. No value is parsed or checked as a number.
 */
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    public class PflegepersonalLine2024Khtg : Paragraph21Line, IPflegepersonalLine
    {
        /// <summary>
        /// Column 0; backs the IK override and is the first part of both UniqueKey and the written
        /// line.
        /// </summary>
        private readonly string _IK;

        /// <summary>
        /// Expects an already split line; each property is bound to one fixed column index, so the
        /// array order decides what every property holds.
        /// </summary>
        public PflegepersonalLine2024Khtg(string[] fields)
        {
            // Rejects a null array before any column is read.
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);

            Standort = GetField(fields, 1);
            MerkmalBettenführend = GetField(fields, 2);
            // Employment type is read from column 3, between the bed flag and the payment area,
            // although its property is declared much further down.
            MerkmalBeschäftigungsverhältnis = GetField(fields, 3);
            Entgeltbereich = GetField(fields, 4);
            Fachabteilung = GetField(fields, 5);
            PflegesensitiverBereich = GetField(fields, 6);
            MerkmalTeilstatBehandlung = GetField(fields, 7);
            // Columns 8 to 22 hold the per-profession counts and end with the overall total in
            // column 22.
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
            PflegepersonalGesamt = GetField(fields, 22);
            // Columns 23 to 37 repeat the block from 8 to 22 for bedside care at an offset of 15,
            // e.g. Altenpfleger in column 11 pairs with AltenpflegerPflegeAmBett in column 26.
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
            // Trainees follow both count blocks in column 38, and the midwife columns 39 to 43
            // close the line.
            Auszubildende = GetField(fields, 38);
            HebammenKreißsaal = GetField(fields, 39);
            HebammenBettenführendeStation = GetField(fields, 40);
            DavonHebammenInSonstigeBerufePflegeAmBett = GetField(fields, 41);
            HebammenInsgesamt = GetField(fields, 42);
            DavonHebammenInSonstigeBerufeAlle = GetField(fields, 43);
        }

        public override string IK => _IK;
        /// <summary>
        /// Fixed for this class and not derived from the line's content.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Khtg;
        /// <summary>
        /// The key covers the identifying columns only, not the staff counts, so two lines for the
        /// same site, ward and area collide even when their numbers differ. Employment type (column
        /// 3) is part of the key.
        /// </summary>
        public override string UniqueKey => _IK + ";" + Standort + ";" + MerkmalBettenführend + ";" + MerkmalBeschäftigungsverhältnis + ";" + Entgeltbereich + ";" + Fachabteilung + ";" + PflegesensitiverBereich + ";" + MerkmalTeilstatBehandlung;
        public string Standort { get; }
        public string MerkmalBettenführend { get; }
        public string Entgeltbereich { get; }
        public string Fachabteilung { get; }
        public string PflegesensitiverBereich { get; }
        public string MerkmalTeilstatBehandlung { get; }
        /// <summary>
        /// This format has no column for these aggregate groups, so they return an empty string and
        /// are never written by ToStringCore.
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
        /// <summary>
        /// Bed and place counts are likewise not part of this format and are always empty here.
        /// </summary>
        public string AnzahlBettenFachabteilung => string.Empty;
        public string AnzahlIntensivbettenFachabteilung => string.Empty;
        public string AnzahlTeilstatBehandlungsplätze => string.Empty;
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
        public string HebammenKreißsaal { get; }
        public string HebammenBettenführendeStation { get; }
        public string DavonHebammenInSonstigeBerufePflegeAmBett { get; }
        public string HebammenInsgesamt { get; }
        public string DavonHebammenInSonstigeBerufeAlle { get; }

        /// <summary>
        /// The array must list the values in the constructor's index order; if one entry moves, a
        /// line that is read and written back shifts its columns. For example, Auszubildende must
        /// stay after PflegepersonalGesamtPflegeAmBett, at position 38.
        /// </summary>
        protected override string ToStringCore()
        {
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
                Auszubildende,
                HebammenKreißsaal,
                HebammenBettenführendeStation,
                DavonHebammenInSonstigeBerufePflegeAmBett,
                HebammenInsgesamt,
                DavonHebammenInSonstigeBerufeAlle
            };

            // Joining the 44 values gives 43 semicolons; an empty value leaves two adjacent
            // semicolons, so the column count stays the same.
            return string.Join(';'.ToString(), fields);
        }
    }
}
