/*
 * Base for the Fall sources: targets the Fall table of ImportResultDataset and requires each
 * subclass to report its case identifiers.
 */
using static Zalvero.DataStorage.Leistungsdaten;
using System.Collections.Generic;

namespace Zalvero.Common.ImportFramework
{
    public abstract class ImportFallSource : ImportRowSource<FallRow>
    {
        /// <summary>
        /// Returns a set of the same type that ImportRowsIntoDataSet takes as fallnummernInFall.
        /// </summary>
        public abstract HashSet<string> Fallnummern();

        protected ImportFallSource(int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
        }

        public sealed override System.Data.DataTable ImportTable
        {
            get
            {
                // Fails until the dataset is assigned.
                if (ImportResultDataset == null)
                    throw new System.InvalidOperationException("Set ImportResultDataset first");

                return ImportResultDataset.Fall;
            }
        }
    }
}
