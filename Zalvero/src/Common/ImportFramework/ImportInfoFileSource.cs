/*
 * Copies each line of the optional Info file into an Info row of the import dataset, converting
 * its dates with ConvertToDate. The case set plays no part here.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public class ImportInfoFileSource : ImportInfoSource
    {
        private readonly InfoFile _info;

        public ImportInfoFileSource(InfoFile info, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            // There is no null check here, so a null file is accepted and SaveRowsCore then adds
            // nothing.
            _info = info;
        }

        private InfoRow TranslateLine(InfoLine line)
        {
            InfoRow row = ImportResultDataset.Info.NewInfoRow();

            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;
            row.IK = line.IK;
            row.Datenerhebung = line.Datenerhebung;
            // These conversions have no try/catch, so any exception from ConvertToDate leaves
            // SaveRowsCore and ends the loop.
            row.DatumderErstellung = Paragraph21Helper.ConvertToDate(line.DatumDerErstellung);
            row.eMailAdresse = line.EMailAdresse;
            row.DRGGrouper = line.DrgGrouper;
            row.Kostendatenvon = Paragraph21Helper.ConvertToDate(line.KostendatenVon);
            row.Kostendatenbis = Paragraph21Helper.ConvertToDate(line.KostendatenBis);
            row.Softwarelösung = line.Softwarelösung;
            row.Versionskennung = line.Versionskennung;

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            if (_info == null) return;

            // All lines are taken, and fallnummernInFall is ignored.
            foreach (InfoLine line in _info.ReadLines())
            {
                this.AddRow(TranslateLine(line));
            }
        }
    }
}
