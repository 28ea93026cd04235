/*
 * Turns the lines of a FAB department file into FAB rows of the import dataset, keeping only lines
 * whose Fallnummer is in the case set passed to SaveRowsCore. TranslateFAB converts each kept line
 * and stamps it with the house and delivery numbers from the base class. AddRow then stores it,
 * and progress is reported as rows build up.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;
using System.Linq;

namespace Zalvero.Common.ImportFramework
{
    public class ImportFabFileSource : ImportFabSource
    {
        private readonly FabFile _fab;

        public ImportFabFileSource(FabFile fab, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            Guard.ThrowIfNull(fab, "fab");

            _fab = fab;
        }

        /// <summary>
        /// zeile is the running number among kept lines, starting at 1, not the line's position in
        /// the file.
        /// </summary>
        private FABRow TranslateFAB(IFabLine fabLine, Int32 zeile)
        {
            FABRow row = ImportResultDataset.FAB.NewFABRow();

            row.IK = fabLine.IK_int;
            row.Standort = fabLine.Standort;
            row.KHinternesKennzeichen = fabLine.Fallnummer;
            row.Zeilennummer = zeile;
            // Spaces are removed from the department name, so "A B" is stored as "AB".
            row.Fachabteilung = fabLine.Abteilungsname.Replace(" ", "");
            // A date that cannot be read falls back to default(DateTime) instead of stopping the
            // row.
            try { row.Aufnahmedatum = fabLine.Aufnahmedate(); }
            catch (Exception) { row.Aufnahmedatum = default(DateTime); }
            try { row.Entlassungsdatum = fabLine.Entlassdate(); }
            catch (Exception) { row.Entlassungsdatum = default(DateTime); }
            row.FachIntern = Paragraph21Helper.MaxLenString(FabLine.InternerName(fabLine), 255);
            row.Station = Paragraph21Helper.MaxLenString(fabLine.Station, 255);
            row.Abteilungstyp = Paragraph21Helper.ConvertToInt(fabLine.FabTyp);
            row.Entgeltbereich = Paragraph21Helper.MaxLenString(fabLine.Entgeltbereich, 3);
            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            int numberOfLines = _fab.NumberOfLines;
            int zeile = 0;

            foreach (IFabLine fabLine in _fab.ReadLines())
            {
                if (fallnummernInFall.Contains(fabLine.Fallnummer))
                {
                    AddRow(TranslateFAB(fabLine, ++zeile));

                    // Progress fires after every 128th kept row but is measured against all lines
                    // in the file, so skipped lines keep it below the total.
                    if (zeile % 128 == 0)
                    {
                        OnProgressChanged(zeile, numberOfLines);
                    }
                }
            }
        }
    }
}
