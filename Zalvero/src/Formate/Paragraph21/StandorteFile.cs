/*
 * Binds the site file to StandorteLine: the base class builds one line per text line for the
 * file's version, and format detection uses StandorteLine's column count check.
 */
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public class StandorteFile : Paragraph21File<StandorteLine>
    {
        public const string NameID = "Standorte";

        public StandorteFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false) :
            base(satz, fileName, version, (s, v) => new StandorteLine(s, v), allowMultipleIknr)
        {
        }


        public override string Name => NameID;

        /// <summary>
        /// Hides the inherited static Formaterkennung with a file-specific overload, which calls
        /// the base version explicitly with the site line detector and Version2021.
        /// </summary>
        public static new Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Paragraph21File<StandorteLine>.Formaterkennung(fileName, StandorteLine.Formaterkennung, Paragraph21Version.Version2021, log);
        }
    }
}
