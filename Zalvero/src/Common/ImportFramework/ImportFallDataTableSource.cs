/*
 * Copies a ready-made Fall table into the result dataset's Fall table, stamping house and DL
 * numbers onto each row, and also lists the case identifiers held in the source table.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public class ImportFallDataTableSource : ImportFallSource
    {
        private readonly FallDataTable _table;

        public ImportFallDataTableSource(FallDataTable table, int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
            Guard.ThrowIfNull(table, nameof(table));

            _table = table;
        }

        public override HashSet<string> Fallnummern()
        {
            var fallnummern = new HashSet<string>();
            // Reads KHinternesKennzeichen from every source row; HashSet.Add ignores repeats, so
            // two rows with the same identifier yield one entry, and an empty table yields an
            // empty set.
            foreach (FallRow row in _table.Rows)
                fallnummern.Add(row.KHinternesKennzeichen);

            return fallnummern;
        }

        protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
        {
            foreach (FallRow row in _table.Rows)
            {
                row.HausNr = Hausnummer;
                row.DlNr = DlNr;

                ImportTable.ImportRow(row);
            }
            SetAddedForRows();
        }
    }
}
