/*
 * Copies training-cost rows from an in-memory table into the import result dataset. The abstract
 * source always writes to the dataset's Ausbildungskosten table, so ImportResultDataset must be
 * set before saving. The concrete source stamps each row with its house and DL numbers, imports
 * it, then calls SetAddedForRows.
 */
using System;
using static Zalvero.DataStorage.Leistungsdaten;
using System.Collections.Generic;
using System.Data;

namespace Zalvero.Common.ImportFramework
{
	public abstract class ImportAusbildungskostenSource : ImportRowSource<AusbildungskostenRow>
	{
		protected ImportAusbildungskostenSource(int hausNr, int dlNr)
			: base(hausNr, dlNr)
		{
		}

		public sealed override DataTable ImportTable
		{
			get
			{
				if (ImportResultDataset == null)
				{
					throw new System.InvalidOperationException("Set ImportResultDataset first");
				}

				return ImportResultDataset.Ausbildungskosten;
			}
		}
	}

	public class ImportAusbildungskostenDataTableSource : ImportAusbildungskostenSource
	{
		private readonly AusbildungskostenDataTable _table;

		public ImportAusbildungskostenDataTableSource(AusbildungskostenDataTable table, int hausNr, int dlNr)
			: base(hausNr, dlNr)
		{
			Guard.ThrowIfNull(table, nameof(table));
			_table = table;
		}

		protected override void SaveRowsCore(HashSet<string> fallnummernInFall)
		{
			foreach (AusbildungskostenRow row in _table.Rows)
			{
				// These assignments change the caller's rows in place as well as the imported
				// copies.
				row.HausNr = Hausnummer;
				row.DlNr = DlNr;

				ImportTable.ImportRow(row);
			}

			SetAddedForRows();
		}
	}
}
