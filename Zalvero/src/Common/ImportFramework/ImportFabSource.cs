/*
 * Base for the FAB sources: binds them through a sealed getter to the FAB table of
 * ImportResultDataset and offers FabPrefix, which maps a numeric type to one of two two-letter
 * prefixes.
 */
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public abstract class ImportFabSource : ImportRowSource<FABRow>
    {
        protected ImportFabSource(int hausNr, int dlNr)
            : base(hausNr, dlNr)
        {
        }

        public sealed override System.Data.DataTable ImportTable
        {
            get
            {
                // Throws until ImportResultDataset is assigned.
                if (ImportResultDataset == null)
                    throw new System.InvalidOperationException("Set ImportResultDataset first");

                return ImportResultDataset.FAB;
            }
        }

        /// <summary>
        /// Hauptabteilungen wie Innere Medizin, Kardiologie, Chirurgie etc: HA
        /// Betten-/Basisabteilungen wie Intensivmedizin, Schlafmedizin/Schlafkrankheiten, Stroke-Unit etc.: BA
        /// </summary>
        protected static string FabPrefix(int typHaupt)
        {
            // Example: 1 or 2 gives "HA", 3 or more gives "BA"; 0 and negative values also fall to
            // "HA".
            if (typHaupt <= 2)
                return "HA";
            else
                return "BA";
        }
    }
}
