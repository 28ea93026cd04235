/*
 * Turns each line of an AusbildungskostenFile into one new row of the Ausbildungskosten table in
 * ImportResultDataset. SaveRowsCore reads the lines in order and TranslateAusbildungskosten maps
 * each, adding this source's house and DL numbers to the line's own values.
 */
using Zalvero.DataStorage;
using Zalvero.Formate.Paragraph21;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportAusbildungskostenFileSource : ImportAusbildungskostenSource
    {
        private readonly AusbildungskostenFile _ausbildungskosten;

        public ImportAusbildungskostenFileSource(AusbildungskostenFile ausbildungskosten, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            // A null file is accepted, and SaveRowsCore then imports nothing.
            _ausbildungskosten = ausbildungskosten;
        }

        private Leistungsdaten.AusbildungskostenRow TranslateAusbildungskosten(AusbildungskostenLine line)
        {
            // The row comes from the dataset's Ausbildungskosten table and stays detached until
            // AddRow attaches it; ImportResultDataset must be set before this point.
            var ausbildungskostenRow = ImportResultDataset.Ausbildungskosten.NewAusbildungskostenRow();
            ausbildungskostenRow.HausNr = Hausnummer;
            ausbildungskostenRow.DlNr = DlNr;
            ausbildungskostenRow.IK = line.IK;
            ausbildungskostenRow.Ausbildungsstätte = line.Ausbildungsstätte;
            ausbildungskostenRow.Ausbildungsstättentyp = line.AusbildungsstättenTyp;
            ausbildungskostenRow.Finanzierungstatbestand = line.Finanzierungstatbestand_int;
            ausbildungskostenRow.Kostenwert = line.Kostenwert_double;
            return ausbildungskostenRow;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            if (_ausbildungskosten == null)
                return;

            // One row per line, added in the order the file yields them, with no case filter.
            foreach (var line in _ausbildungskosten.ReadLines())
                AddRow(TranslateAusbildungskosten(line));
        }
    }
}
