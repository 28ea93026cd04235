/*
 * Copies every row of a ready-made Info table into the result dataset's Info table after stamping
 * house and DL numbers onto it.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportInfoDataTableSource : ImportInfoSource
    {
        private readonly InfoDataTable _table;

        public ImportInfoDataTableSource(InfoDataTable table, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            Guard.ThrowIfNull(table, nameof(table));

            _table = table;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            foreach (InfoRow row in _table.Rows)
            {
                row.HausNr = Hausnummer;
                row.DlNr = DlNr;

                ImportTable.ImportRow(row);
            }
            // Afterwards every row of the target table is marked Added, not only the ones copied
            // here.
            SetAddedForRows();
        }
    }
}
