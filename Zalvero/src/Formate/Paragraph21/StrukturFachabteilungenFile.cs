/*
 * Reads the facility-department structure file through its generic base class and also offers a
 * merged view in which rows that share IK, site number and department collapse into one. Each raw
 * line becomes a StrukturFachabteilungenLine through the factory handed to the base. Format
 * detection for the whole file reuses the per-line field-count check.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class StrukturFachabteilungenFile : Paragraph21File<StrukturFachabteilungenLine>
    {
        public const string NameID = "Krankenhausstruktur_Fachabteilungen";

        /// <summary>
        /// The lambda is the per-line factory the base calls with each raw line and its detected
        /// version; allowMultipleIknr is passed through unchanged.
        /// </summary>
        public StrukturFachabteilungenFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new StrukturFachabteilungenLine(s, v), allowMultipleIknr) { }

        public override string Name => NameID;

        public static Paragraph21Version Formaterkennung(string fileName, Common.ErrorLog log = null)
        {
            return Formaterkennung(fileName, StrukturFachabteilungenLine.Formaterkennung, Paragraph21Version.Version2024, log);
        }

        /// <summary>
        /// The result is always a StrukturFachabteilungenLine2024, so the capture period of hybrid
        /// input is dropped and each group yields one nine-field line.
        /// </summary>
        public IEnumerable<IStrukturFachabteilungenLine> ReadLinesWithoutDuplicates()
        {
            return from row in ReadLines()
                group row by new { row.IK, row.StandortNummer, row.Fachabteilung }
                into key
                select new {
                    // Each count is converted to a nullable int and the group keeps its maximum;
                    // Max skips nulls, so values 10, null and 12 give 12, and a group whose values
                    // are all null yields null, which is written out below as 0.
                    key.Key.IK,
                    key.Key.StandortNummer,
                    key.Key.Fachabteilung,
                    AnzahlBettenDrg = key.Max(x => Paragraph21Helper.ConvertToNullableInt32(x.AnzahlBettenDrg)),
                    AnzahlIntensivbettenDrg = key.Max(x => Paragraph21Helper.ConvertToNullableInt32(x.AnzahlIntensivbettenDrg)),
                    AnzahlTeilstatPlätzeDrg = key.Max(x => Paragraph21Helper.ConvertToNullableInt32(x.AnzahlTeilstatPlätzeDrg)),
                    AnzahlBettenPsy = key.Max(x => Paragraph21Helper.ConvertToNullableInt32(x.AnzahlBettenPsy)),
                    AnzahlIntensivbettenPsy = key.Max(x => Paragraph21Helper.ConvertToNullableInt32(x.AnzahlIntensivbettenPsy)),
                    AnzahlTeilstatPlätzePsy = key.Max(x => Paragraph21Helper.ConvertToNullableInt32(x.AnzahlTeilstatPlätzePsy))
                }
                into x
                select new StrukturFachabteilungenLine2024(new[] { x.IK , x.StandortNummer, x.Fachabteilung,
                    Paragraph21Helper.ConvertToString(x.AnzahlBettenDrg ?? 0), Paragraph21Helper.ConvertToString(x.AnzahlIntensivbettenDrg ?? 0), Paragraph21Helper.ConvertToString(x.AnzahlTeilstatPlätzeDrg ?? 0), 
                    Paragraph21Helper.ConvertToString(x.AnzahlBettenPsy ?? 0), Paragraph21Helper.ConvertToString(x.AnzahlIntensivbettenPsy ?? 0), Paragraph21Helper.ConvertToString(x.AnzahlTeilstatPlätzePsy ?? 0) });
        }
    }
}
