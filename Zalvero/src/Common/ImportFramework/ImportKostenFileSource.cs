/*
 * Copies cost lines of the optional Kosten file into Kosten rows, keeping only lines whose
 * Fallnummer is in the case set. The cost value and care day are taken already typed from the
 * line's Kostenwert_double and Pflegetag_DateTime. No progress is reported.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public class ImportKostenFileSource : ImportKostenSource
    {
        private readonly KostenFile _kosten;

        public ImportKostenFileSource(KostenFile kosten, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            // Null is accepted, and SaveRowsCore then returns without adding rows.
            _kosten = kosten;
        }

        private KostenRow TranslateLine(KostenLine line)
        {
            KostenRow row = ImportResultDataset.Kosten.NewKostenRow();

            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;
            row.IK = line.IK;
            row.Standort = line.Standort;
            row.KHinternesKennzeichen = line.Fallnummer;
            row.Kostenstellengruppe = line.Kostenstellengruppe;
            row.Kostenartengruppe = line.Kostenartengruppe;
            row.Kostenwert = line.Kostenwert_double;
            row.Entgeltbereich = Paragraph21Helper.MaxLenString(line.Entgeltbereich, 3);
            row.Pflegetag = line.Pflegetag_DateTime;

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            if (_kosten == null) return;

            foreach (KostenLine line in _kosten.ReadLines())
            {
                // Lines for cases outside the set are dropped without notice.
                if (fallnummernInFall.Contains(line.Fallnummer))
                {
                    this.AddRow(TranslateLine(line));
                }
            }
        }
    }
}
