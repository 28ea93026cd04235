/*
 * Builds one Fall row per line of the record set's Fall file. Each row also draws on the Entgelt
 * and FAB lines of the same case to derive the main department fields. Fallnummern returns the
 * distinct case numbers in the Fall file, as a set of the same type SaveRowsCore receives. Unlike
 * the filtering sources, this one writes every Fall line and never consults the set it is given.
 */
using System;
using System.Collections.Generic;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;
using System.Linq;

namespace Zalvero.Common.ImportFramework
{
    public class ImportFallFileSource : ImportFallSource
    {
        private readonly IParagraph21Satz _satz;

        public ImportFallFileSource(IParagraph21Satz satz, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            Guard.ThrowIfNull(satz, "satz");

            _satz = satz;
        }

        /// <summary>
        /// Duplicate case numbers collapse into one entry, and the Fall file is read again on each
        /// call.
        /// </summary>
        public override HashSet<String> Fallnummern()
        {
            return new HashSet<string>(_satz.Fall.ReadLines().Select(line => line.Fallnummer));
        }

        /// <summary>
        /// entgeltLines and fabLines hold only the lines of this case, and each is an empty
        /// sequence when the case has none.
        /// </summary>
        private FallRow TranslateFall(FallLine fallLine, IEnumerable<IEntgeltLine> entgeltLines, IEnumerable<IFabLine> fabLines)
        {
            FallRow row = ImportResultDataset.Fall.NewFallRow();

            row.IK = fallLine.IK_int;
            row.Standort = fallLine.Standort;
            row.KHinternesKennzeichen = fallLine.Fallnummer;
            row.IKderKrankenkasse = fallLine.Krankenkasse;
            row.Geburtsjahr = Paragraph21Helper.ConvertToInt(fallLine.Geburtsjahr);
            row.Geburtsmonat = Paragraph21Helper.ConvertToInt(fallLine.Geburtsmonat);
            row.Geschlecht = fallLine.Geschlecht;
            row.PLZ3 = fallLine.PLZ;
            // A date that throws while being read becomes default(DateTime), so one bad field does
            // not stop the import. Numeric text fields go through ConvertToInt.
            try { row.Aufnahmedatum = fallLine.Aufnahmedate; }
            catch (Exception) { row.Aufnahmedatum = default(DateTime); }
            row.Aufnahmeanlass = fallLine.Aufnahmeanlass;
            row.Aufnahmegrund = Paragraph21Helper.ConvertToInt(fallLine.Aufnahmegrund);
            row.Aufnahmegewicht = Paragraph21Helper.ConvertToInt(fallLine.Aufnahmegewicht);
            try { row.Entlassungsdatum = fallLine.Entlassdate; }
            catch (Exception) { row.Entlassungsdatum = default(DateTime); }
            row.Entlassungsgrund = Paragraph21Helper.ConvertToInt(fallLine.Entlassgrund_Zweisteller);
            row.AlterinTagen = Paragraph21Helper.ConvertToInt(fallLine.AlterTage);
            row.AlterinJahren = Paragraph21Helper.ConvertToInt(fallLine.AlterJahre);
            row.TagederBeurlaubung = Paragraph21Helper.ConvertToInt(fallLine.Urlaubstage);
            row.Patientennummer = fallLine.Patientennummer;
            row.AnzahlinkurrenterDialyse = Paragraph21Helper.ConvertToInt(fallLine.InterkurrenteDialysen);
            row.VersorgungstagederNeugeborenen = Paragraph21Helper.ConvertToInt(fallLine.Versorgungstage);
            row.Beatmungsstunden = Paragraph21Helper.ConvertToInt(fallLine.Beatmungsstunden);
            try { row.Behandlungsbeginnvorstat = Paragraph21Helper.ConvertToDate(fallLine.BehandlungsbeginnVorstationär); }
            catch (Exception) { row.Behandlungsbeginnvorstat = default(DateTime); }
            row.Tagevorstat = Paragraph21Helper.ConvertToInt(fallLine.BehandlungstageVorstationär);
            try { row.Behandlungsendenachstat = Paragraph21Helper.ConvertToDate(fallLine.BehandlungsendeNachstationär); }
            catch (Exception) { row.Behandlungsendenachstat = default(DateTime); }
            row.Tagenachstat = Paragraph21Helper.ConvertToInt(fallLine.BehandlungstageNachstationär);
            // Each text field is passed to MaxLenString with its own limit: 9 here, 3 for
            // Entgeltbereich, 2 for the merge reason and 20 for the contract marker.
            row.IKVerlegungsKH = Paragraph21Helper.MaxLenString(fallLine.IkVerlegungsKh, 9);
            row.TageausserhalbKHEntgG = Paragraph21Helper.ConvertToInt(fallLine.BelegungstageAusserhalbKhEntgG);
            row.AnzahlEpisoden = Paragraph21Helper.ConvertToInt(fallLine.AnzahlEpisoden);
            row.Regel1 = Paragraph21Helper.ConvertToInt(fallLine.ZusammenlegungenInnerhalb30Tage);
            row.Regel2 = Paragraph21Helper.ConvertToInt(fallLine.ZusammenlegungenKomplikation);
            row.Regel3 = Paragraph21Helper.ConvertToInt(fallLine.ZusammenlegungenRückverlegung);
            // The main department values are derived from this case's FAB lines through static
            // FallLine helpers.
            row.HFA301 = Paragraph21Helper.ConvertToInt(FallLine.GetHFA301(fallLine, fabLines));
            row.FachIntern = Paragraph21Helper.MaxLenString(FallLine.GetHFA(fallLine, fabLines), 255);
            {
                // The block keeps type local. A department type that Abteilungstyp.IsValid rejects
                // is stored as a null column rather than as a number.
                int type = FallLine.GetTypHFA(fallLine, entgeltLines, fabLines);
                if (Abteilungstyp.IsValid(type))
                    row.TypHFA = type;
                else
                    row.SetTypHFANull();
            }
            row.TeilstatAnzahl = Paragraph21Helper.ConvertToInt(fallLine.AnzahlTeilstationäreLeistungen);
            row.Entgeltbereich = Paragraph21Helper.MaxLenString(fallLine.Entgeltbereich, 3);
            row.BeurlaubungstagePsy = fallLine.BeurlaubungstageImBpflvEntgeltbereich_int;
            row.Fallzusammenführung = FallzusammenführungLineHelper.Fallzusammenführung_bool(fallLine);
            row.Fallzusammenführungsgrund = Paragraph21Helper.MaxLenString(fallLine.Fallzusammenführungsgrund, 2);
            row.VersichertenID = Paragraph21Helper.MaxLenString(fallLine.VersichertenID, 255);
            row.VertragskennzeichenP64Modell = Paragraph21Helper.MaxLenString(fallLine.VertragskennzeichenP64Modell, 20);
            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            int numberOfLines = _satz.Fall.NumberOfLines;
            int zeile = 0;

            // The Entgelt and FAB files are each read once and grouped by Fallnummer, so finding a
            // case's lines is a keyed lookup rather than a scan for each Fall line. A case with no
            // lines gets an empty group, not an exception.
            var entgeltGroups = _satz.Entgelt.ReadLines().ToLookup(x => x.Fallnummer);
            var fabGroups = _satz.Fab.ReadLines().ToLookup(x => x.Fallnummer);

            foreach (FallLine fallLine in _satz.Fall.ReadLines())
            {
                AddRow(TranslateFall(fallLine, entgeltGroups[fallLine.Fallnummer], fabGroups[fallLine.Fallnummer]));

                // zeile counts every Fall line, so progress is reported after rows 128, 256 and so
                // on, out of NumberOfLines.
                if (++zeile % 128 == 0)
                {
                    OnProgressChanged(zeile, numberOfLines);
                }
            }
        }
    }
}
