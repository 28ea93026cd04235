/*
 * Reads Ausbildung lines from an AusbildungFile and turns each line into exactly one new row of
 * the result dataset's Ausbildung table. SaveRowsCore loops over the lines in reading order, and
 * TranslateAusbildung maps one line, adding this source's house and DL numbers to the line's own
 * values.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using Zalvero.Formate.Paragraph21;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportAusbildungFileSource : ImportAusbildungSource
    {
        private readonly AusbildungFile _ausbildung;

        public ImportAusbildungFileSource(AusbildungFile ausbildung, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            // A null file is allowed; SaveRowsCore returns early and no rows are added.
            _ausbildung = ausbildung;
        }

        private AusbildungRow TranslateAusbildung(AusbildungLine line)
        {
            // Created through the target table's own factory so AddRow can attach it later; it
            // throws if ImportResultDataset has not been set.
            var ausbildungRow = ImportResultDataset.Ausbildung.NewAusbildungRow();
            ausbildungRow.HausNr = Hausnummer;
            ausbildungRow.DlNr = DlNr;
            ausbildungRow.IK = line.IK;
            ausbildungRow.Ausbildungsstätte = line.Ausbildungsstätte;
            ausbildungRow.AusbildungsstättenTyp = line.AusbildungsstättenTyp;
            // Counts come from the line's _int members and the remaining figures from its _double
            // members, while the two site fields are assigned directly.
            ausbildungRow.Ausbildungsplätzeinsgesamt = line.AusbildungsplätzeGesamt_int;
            ausbildungRow.AusbildungsplätzedesKH = line.AusbildungsplätzeDesKh_int;
            ausbildungRow.AusbildungsplätzefürandereKH = line.AusbildungsplätzeFürAndereKh_int;
            ausbildungRow.Ausbildende = line.Ausbildende_double;
            ausbildungRow.AuszubildendeimeigenenKH = line.AuszubildendeImEigenenKh_double;
            ausbildungRow.AzubisJ1 = line.AzubisJ1_double;
            ausbildungRow.AzubisJ2 = line.AzubisJ2_double;
            ausbildungRow.AzubisJ3 = line.AzubisJ3_double;
            ausbildungRow.AuszubildendeananderenKH = line.AuszubildendeAnAnderenKh_double;
            ausbildungRow.Gesamtkosten = line.Gesamtkosten_double;
            ausbildungRow.Personalkosten = line.Personalkosten_double;
            ausbildungRow.Ausbildungsvergütungen = line.Ausbildungsvergütungen_double;
            ausbildungRow.PersonalkostenjeVK = line.PersonalkostenJeVK_double;
            return ausbildungRow;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            if (_ausbildung == null)
                return;

            // Each line is added without any case filter or progress reporting, unlike the Entgelt
            // import.
            foreach (var line in _ausbildung.ReadLines())
                AddRow(TranslateAusbildung(line));
        }
    }
}
