/*
 * Converts the lines of the optional OPS procedure file into OPS rows, keeping only lines whose
 * Fallnummer is in the case set. Kept lines are numbered in order, translated by TranslateOps and
 * added. Progress is reported every 128 rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public class ImportOpsFileSource : ImportOpsSource
    {
        private readonly OpsFile _ops;

        public ImportOpsFileSource(OpsFile ops, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            _ops = ops;
        }

        /// <summary>
        /// zeile is the 1-based position among kept lines, not the position in the file.
        /// </summary>
        private OPSRow TranslateOps(IOpsLine opsLine, Int32 zeile)
        {
            OPSRow row = ImportResultDataset.OPS.NewOPSRow();

            row.IK = opsLine.IK_int;
            row.Standort = opsLine.Standort;
            row.KHinternesKennzeichen = opsLine.Fallnummer;
            row.Zeilennummer = zeile;
            row.OPSVersion = opsLine.OpsVersion;
            row.OPSKode = Paragraph21Helper.MaxLenString(opsLine.Code, 11);
            // A missing procedure date stores a null column, while a date that throws while being
            // read stores default(DateTime), so the two cases stay apart.
            try { if (opsLine.OpDatum().HasValue) row.OPSDatum = opsLine.OpDatum().Value; else row.SetOPSDatumNull(); }
            catch (Exception) { row.OPSDatum = default(DateTime); }
            row.Lokalisation = opsLine.Lokalisation;
            row.Beatmungsstunden = opsLine.Beatmungsstunden_int();
            row.BelegOP = opsLine.Belegoperateur;
            row.BelegAnae = opsLine.Beleganästhesist;
            row.BelegHebamme = opsLine.Beleghebamme;
            row.GroupingRelevant = Paragraph21Helper.MaxLenString(opsLine.GroupingRelevant, 255);
            try { row.OPSDatumBis = Paragraph21Helper.ConvertToDate(opsLine.OpsDatumBis); }
            catch (Exception) { row.OPSDatumBis = default(DateTime); }
            row.Fach301 = Paragraph21Helper.MaxLenString(opsLine.Fab, 255);
            row.FachIntern = Paragraph21Helper.MaxLenString(opsLine.FabIntern, 255);
            row.Station = Paragraph21Helper.MaxLenString(opsLine.Station, 255);
            // ToProzedurCode runs on the row after OPSKode and OPSVersion are set. Its formatted
            // code is limited to 11 characters, the same as OPSKode.
            row.CleanCode = Paragraph21Helper.MaxLenString(row.ToProzedurCode().CodeFormatiert, 11);
            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;
            row.Entgeltbereich = Paragraph21Helper.MaxLenString(opsLine.Entgeltbereich, 3);

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            // A null file imports nothing.
            if (_ops == null) return;

            int numberOfLines = _ops.NumberOfLines;
            int zeile = 0;

            foreach (IOpsLine opsLine in _ops.ReadLines())
            {
                if (fallnummernInFall.Contains(opsLine.Fallnummer))
                {
                    this.AddRow(TranslateOps(opsLine, ++zeile));

                    // The counter covers kept rows only, while numberOfLines covers the whole
                    // file, so progress can stay below the total.
                    if (zeile % 128 == 0)
                    {
                        OnProgressChanged(zeile, numberOfLines);
                    }
                }
            }
        }
    }
}
