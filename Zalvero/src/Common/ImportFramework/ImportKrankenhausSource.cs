/*
 * Base for the Krankenhaus sources, fixing their target to the Krankenhaus table of
 * ImportResultDataset through a sealed getter.
 */
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public abstract class ImportKrankenhausSource : ImportRowSource<KrankenhausRow>
    {
        protected ImportKrankenhausSource(int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
        }

        public sealed override System.Data.DataTable ImportTable
        {
            get
            {
                // Fails until ImportResultDataset is assigned.
                if (ImportResultDataset == null)
                    throw new System.InvalidOperationException("Set ImportResultDataset first");

                return ImportResultDataset.Krankenhaus;
            }
        }
    }
}
