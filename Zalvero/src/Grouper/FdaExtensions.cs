/*
 * Maps each FDA category to its display text through a switch over named constants. The same
 * internal constants serve as case labels in FdaKatalog.ParseBezeichnung, so the two methods stay
 * exact inverses as long as every text is distinct.
 */
namespace Zalvero.Grouper
{
    public static class FdaExtensions
    {
        /// <summary>
        /// These must be compile-time constants because ParseBezeichnung uses them as switch case
        /// labels. Two equal texts would not compile there, and editing a text changes both
        /// directions of the mapping.
        /// </summary>
        internal const string FdaKategorie_Keine = "";
        internal const string FdaKategorie_Frühchen = "Frühchen";
        internal const string FdaKategorie_Polytrauma = "Polytrauma";
        internal const string FdaKategorie_Transplantation = "Transplantation";
        internal const string FdaKategorie_Schwerbrandverletzte = "Schwerbrandverletzte";
        internal const string FdaKategorie_NichtMengenanfälligeLeistung = "Katalog nicht mengenanfälliger Leistungen";
        internal const string FdaKategorie_DrgAbgestuft = "Abgestufte DRG";
        internal const string FdaKategorie_DrgAbgesenkt = "Abgesenkte DRG";
        internal const string FdaKategorie_Sachkosten = "Sachkostenanteil > 2/3";
        internal const string FdaKategorie_Verlagerung = "Verlagerung";
        internal const string FdaKategorie_Zentrumsleistung = "Zentrumsleistung";
        internal const string FdaKategorie_ZusätzlicherVersorgungsauftrag = "Versorgungsauftrag";

        /// <summary>
        /// Each listed category returns its constant. Adding an enum member without a case here
        /// makes this method throw for that member.
        /// </summary>
        public static string Bezeichnung(this FdaKategorie fdaKategorie)
        {
            switch (fdaKategorie)
            {
                case FdaKategorie.Keine: return FdaKategorie_Keine;
                case FdaKategorie.Frühchen: return FdaKategorie_Frühchen;
                case FdaKategorie.Polytrauma: return FdaKategorie_Polytrauma;
                case FdaKategorie.Transplantation: return FdaKategorie_Transplantation;
                case FdaKategorie.Schwerbrandverletzte: return FdaKategorie_Schwerbrandverletzte;
                case FdaKategorie.NichtMengenanfälligeLeistung: return FdaKategorie_NichtMengenanfälligeLeistung;
                case FdaKategorie.DrgAbgestuft: return FdaKategorie_DrgAbgestuft;
                case FdaKategorie.DrgAbgesenkt: return FdaKategorie_DrgAbgesenkt;
                case FdaKategorie.Sachkosten: return FdaKategorie_Sachkosten;
                case FdaKategorie.Verlagerung: return FdaKategorie_Verlagerung;
                case FdaKategorie.Zentrumsleistung: return FdaKategorie_Zentrumsleistung;
                case FdaKategorie.ZusätzlicherVersorgungsauftrag: return FdaKategorie_ZusätzlicherVersorgungsauftrag;
                // Reached for any enum value not listed above, for example one produced by a cast.
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException(nameof(fdaKategorie), (int)fdaKategorie, typeof(FdaKategorie));
            }
        }
    }
}
