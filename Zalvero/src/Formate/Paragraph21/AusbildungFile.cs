/*
 * Binds the generic Paragraph21File reader to AusbildungLine. The constructor gives the base a
 * factory that parses each text line for the chosen version. Formaterkennung finds a file's
 * version by applying AusbildungLine.Formaterkennung, with Paragraph21Plus1_0 passed in as the
 * default argument.
 */
using Zalvero.Common;
using Zalvero.Common.Kataloge;

namespace Zalvero.Formate.Paragraph21
{
   public sealed class AusbildungFile : Paragraph21File<AusbildungLine>
   {
      public const string NameID = "Ausbildung";

      public AusbildungFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
         : base(satz, fileName, version, (s, v) => new AusbildungLine(s, v), allowMultipleIknr)
      {
      }

      public override string Name
      {
         get { return AusbildungFile.NameID; }
      }

      public static new Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
      {
         return Paragraph21File<AusbildungLine>.Formaterkennung(fileName, AusbildungLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
      }
   }
}
