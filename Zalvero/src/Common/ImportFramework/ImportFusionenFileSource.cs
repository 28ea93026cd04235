/*
 * Reads lines from a FusionenFile and turns each one into a new row of the result dataset's
 * Fusionen table. SaveRowsCore loops over the lines, and TranslateLine maps one line, adding house
 * and DL numbers.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using Zalvero.Formate.Paragraph21;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportFusionenFileSource : ImportFusionenSource
    {
        private readonly FusionenFile _info;

        public ImportFusionenFileSource(FusionenFile info, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            // A null file is accepted, and nothing is then imported.
            _info = info;
        }

        private FusionenRow TranslateLine(IFusionenLine line)
        {
            var addedRow = ImportResultDataset.Fusionen.NewFusionenRow();
            addedRow.HausNr = Hausnummer;
            addedRow.DlNr = DlNr;
            // Takes the line number from the file line itself, unlike the Entgelt import, which
            // counts only matching lines.
            addedRow.Zeilennummer = line.LineNumber;
            addedRow.IK = Paragraph21Helper.ConvertToInt(line.IK);
            addedRow.IkDesMitgeliefertenKrankenhauses = Paragraph21Helper.ConvertToInt(line.IkDesMitgeliefertenKrankenhauses);
            addedRow.FalldatenVon = line.FalldatenVon_Date();
            addedRow.FalldatenBis = line.FalldatenBis_Date();
            return addedRow;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            if (_info == null)
                return;

            // Every line is added, with no case filter.
            foreach (var line in _info.ReadLines())
                AddRow(TranslateLine(line));
        }
    }
}
