/*
 * Base for the Kostenmodul sources, binding them through a sealed getter to the Kostenmodul table
 * of ImportResultDataset.
 */
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public abstract class ImportKostenmodulSource : ImportRowSource<KostenmodulRow>
    {
        protected ImportKostenmodulSource(int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
        }

        public sealed override System.Data.DataTable ImportTable
        {
            get
            {
                // Throws when read before the dataset is assigned.
                if (ImportResultDataset == null)
                    throw new System.InvalidOperationException("Set ImportResultDataset first");

                return ImportResultDataset.Kostenmodul;
            }
        }
    }
}
