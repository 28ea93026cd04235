/*
 * Imports Entgelt lines from an EntgeltFile into the result dataset's Entgelte table, keeping only
 * lines whose Fallnummer appears in the given case set. SaveRowsCore filters, numbers and drops
 * zero-value lines and reports progress. TranslateLine maps one line, stamping house and DL
 * numbers and turning the three date fields into either a value or DBNull.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using Zalvero.Formate.Paragraph21;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportEntgeltFileSource : ImportEntgeltSource
    {
        private readonly EntgeltFile _entgelt;

        public ImportEntgeltFileSource(EntgeltFile entgelt, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            // A null file is accepted, and SaveRowsCore then imports nothing.
            _entgelt = entgelt;
        }

        private EntgelteRow TranslateLine(IEntgeltLine line, int zeile)
        {
            var addedRow = ImportResultDataset.Entgelte.NewEntgelteRow();
            addedRow.HausNr = Hausnummer;
            addedRow.DlNr = DlNr;
            addedRow.IK = line.IK;
            addedRow.Standort = line.Standort;
            addedRow.KHinternesKennzeichen = line.Fallnummer;
            // zeile is the running count of matching lines, not the line's position in the file:
            // the third line whose Fallnummer is in the set gets 3 even if it is the tenth line of
            // the file.
            addedRow.Zeilennummer = zeile;
            addedRow.IKderKrankenkasse = Paragraph21Helper.MaxLenString(line.IkDerKrankenkasse, 9);
            addedRow.Entgeltart = Paragraph21Helper.MaxLenString(line.EntgeltArt, 8);
            addedRow.Entgeltbetrag = line.EntgeltBetrag_double();
            addedRow.Entgeltanzahl = line.EntgeltAnzahl_int();
            addedRow.Fallzusammenführung = FallzusammenführungLineHelper.Fallzusammenführung_bool(line);
            addedRow.Fallzusammenführungsgrund = Paragraph21Helper.MaxLenString(line.Fallzusammenführungsgrund, 2);
            addedRow.Entgeltbereich = Paragraph21Helper.MaxLenString(line.Entgeltbereich, 3);
            addedRow.TageOhneBerechnung = line.TageOhneBerechnung_int();

            // When the conversion yields no value, the column is explicitly set to DBNull through
            // the typed setter; the same pattern follows for AbrechnungBis and TagDerBehandlung.
            var abrechnungVon = Paragraph21Helper.ConvertToNullableDateTime(line.AbrechnungVon);
            if (abrechnungVon.HasValue)
                addedRow.AbrechnungVon = abrechnungVon.Value;
            else
                addedRow.SetAbrechnungVonNull();

            var abrechnungBis = Paragraph21Helper.ConvertToNullableDateTime(line.AbrechnungBis);
            if (abrechnungBis.HasValue)
                addedRow.AbrechnungBis = abrechnungBis.Value;
            else
                addedRow.SetAbrechnungBisNull();

            var tagDerBehandlung = Paragraph21Helper.ConvertToNullableDateTime(line.TagDerBehandlung);
            if (tagDerBehandlung.HasValue)
                addedRow.TagDerBehandlung = tagDerBehandlung.Value;
            else
                addedRow.SetTagDerBehandlungNull();

            return addedRow;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            if (_entgelt == null)
                return;

            // Counts every matching line, including ones later dropped as zero-value, so the
            // stored Zeilennummer values can have gaps.
            int progress = 0;
            // total is the full line count of the file, so when lines are filtered out the
            // reported current value may stay below total.
            int total = _entgelt.NumberOfLines;
            // fallnummernInFall must not be null once the file yields a line, since Contains is
            // called on it for every line.
            foreach (var line in _entgelt.ReadLines())
                if (fallnummernInFall.Contains(line.Fallnummer))
                {
                    progress += 1;
                    var row = TranslateLine(line, progress);
                    // Example: Betrag 12.5 and Anzahl 0 give 0, so the row is dropped; Betrag 12.5
                    // and Anzahl 2 give 25, so it is added.
                    if (row.Entgeltbetrag * row.Entgeltanzahl != 0) // leere Felder vermeiden
                        AddRow(row);

                    // With 300 matching lines, events fire at 128 and 256 only; the final 44 are
                    // not reported.
                    if (progress % 128 == 0)
                        OnProgressChanged(progress, total);
                }
        }
    }
}
