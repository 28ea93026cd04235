/*
 * Reads Abrechnung lines from an AbrechnungFile and turns each one into a new row of the result
 * dataset's Abrechnung table. SaveRowsCore drives the loop and hands each line to
 * TranslateAbrechnung, which copies the line's typed fields and adds this source's house and DL
 * numbers.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using Zalvero.Formate.Paragraph21;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportAbrechnungFileSource : ImportAbrechnungSource
    {
        private readonly AbrechnungFile _abrechnung;

        public ImportAbrechnungFileSource(AbrechnungFile abrechnung, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            // A null file is accepted here, and SaveRowsCore then imports nothing.
            _abrechnung = abrechnung;
        }

        private AbrechnungRow TranslateAbrechnung(AbrechnungLine line)
        {
            // The row is created from the target table but stays detached until AddRow adds it, so
            // ImportResultDataset must already be set when this runs.
            var abrechnungRow = ImportResultDataset.Abrechnung.NewAbrechnungRow();
            abrechnungRow.HausNr = Hausnummer;
            abrechnungRow.DlNr = DlNr;
            abrechnungRow.IK = line.IK;
            abrechnungRow.DRGFällevereinbart = line.DrgFälleVereinbart_int;
            abrechnungRow.DRGFälleabgerechnet = line.DrgFälleAbgerechnet_int;
            abrechnungRow.Bewertungsrelationvereinbart = line.BewertungsrelationenVereinbart_double;
            abrechnungRow.Bewertungsrelationabgerechnet = line.BewertungsrelationenAbgerechnet_double;
            abrechnungRow.ErlösausgleichP3Abs6 = line.ErlösausgleichParagraph3Absatz6_double;
            abrechnungRow.ErlösausgleichP4Abs9 = line.ErlösausgleichParagraph4Absatz9_double;
            return abrechnungRow;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            if (_abrechnung == null)
                return;

            foreach (var line in _abrechnung.ReadLines())
                AddRow(TranslateAbrechnung(line));
        }
    }
}
