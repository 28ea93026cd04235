/*
 * Copies each line of the optional Krankenhaus file into a Krankenhaus row describing the
 * hospital: name, kind, ownership, bed counts and surcharge marker. Every line is kept, since the
 * case set is not consulted.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public class ImportKrankenhausFileSource : ImportKrankenhausSource
    {
        private readonly KrankenhausFile _krankenhaus;

        public ImportKrankenhausFileSource(KrankenhausFile krankenhaus, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            // Null is accepted, and nothing is imported then.
            _krankenhaus = krankenhaus;
        }

        private KrankenhausRow TranslateLine(KrankenhausLine line)
        {
            KrankenhausRow row = ImportResultDataset.Krankenhaus.NewKrankenhausRow();

            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;
            row.IK = line.IK;
            row.NamedesKrankenhauses = line.Name;
            row.ArtdesKrankenhauses = line.Art;
            row.ArtderTrägerschaft = line.Träger;
            // Bed counts for the DRG and psychiatric areas go into separate columns, both
            // converted through ConvertToInt.
            row.AnzahlderaufgestelltenBetten = Paragraph21Helper.ConvertToInt(line.BettenDrg);
            row.AnzahlBettenPsy = Paragraph21Helper.ConvertToInt(line.BettenPsy);
            row.MerkmalZuAbschläge = line.MerkmalZuAbschläge;

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            if (_krankenhaus == null) return;

            foreach (KrankenhausLine line in _krankenhaus.ReadLines())
            {
                this.AddRow(TranslateLine(line));
            }
        }
    }
}
