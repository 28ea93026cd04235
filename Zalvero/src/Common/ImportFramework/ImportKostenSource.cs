/*
 * Base for the Kosten sources, whose sealed getter fixes the target to the Kosten table of
 * ImportResultDataset.
 */
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public abstract class ImportKostenSource : ImportRowSource<KostenRow>
    {
        protected ImportKostenSource(int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
        }

        public sealed override System.Data.DataTable ImportTable
        {
            get
            {
                // Fails while the dataset is unset.
                if (ImportResultDataset == null)
                    throw new System.InvalidOperationException("Set ImportResultDataset first");

                return ImportResultDataset.Kosten;
            }
        }
    }
}
