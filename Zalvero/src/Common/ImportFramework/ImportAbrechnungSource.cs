/*
 * Base for the Abrechnung sources: pins their target to the Abrechnung table of
 * ImportResultDataset, and the sealed getter keeps subclasses from choosing another table.
 */
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public abstract class ImportAbrechnungSource : ImportRowSource<AbrechnungRow>
    {
        protected ImportAbrechnungSource(int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
        }

        public sealed override System.Data.DataTable ImportTable
        {
            get
            {
                // Reading the target before the dataset is assigned fails at once.
                if (ImportResultDataset == null)
                    throw new System.InvalidOperationException("Set ImportResultDataset first");

                return ImportResultDataset.Abrechnung;
            }
        }
    }
}
