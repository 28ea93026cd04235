/*
 * Copies each line of the optional Kostenmodul file into a Kostenmodul row tagged with the house
 * and delivery numbers. The rows hold only IK, the cost centre and cost type groups, the
 * calculation method and the service type. The case set is not used.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public class ImportKostenmodulFileSource : ImportKostenmodulSource
    {
        private readonly KostenmodulFile _kostenmodul;

        public ImportKostenmodulFileSource(KostenmodulFile kostenmodul, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            // A null file is accepted, and SaveRowsCore then adds no rows.
            _kostenmodul = kostenmodul;
        }

        private KostenmodulRow TranslateLine(KostenmodulLine line)
        {
            KostenmodulRow row = ImportResultDataset.Kostenmodul.NewKostenmodulRow();

            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;
            row.IK = line.IK;
            row.Kostenstellengruppe = line.Kostenstellengruppe;
            row.Kostenartengruppe = line.Kostenartengruppe;
            row.Kalkulationsverfahren = line.Kalkulationsverfahren;
            row.Leistungsart = line.Leistungsart;

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            if (_kostenmodul == null) return;

            foreach (KostenmodulLine line in _kostenmodul.ReadLines())
            {
                this.AddRow(TranslateLine(line));
            }
        }
    }
}
