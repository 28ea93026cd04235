using System;
using Zalvero.Common.ImportFramework;
using Zalvero.Grouper;

namespace Zalvero.Formate.Paragraph21
{
   /// <summary>
   /// Import sources for the DataSet Leistungsdaten; built with the ImportFramework.
   /// </summary>
   public static partial class Paragraph21Helper
   {
      #region Import2

      /// <summary>
      /// Each file type gets its own import source. FallFile is the one case built from satz
      /// instead of the file. Any other type throws ArgumentException with the file name.
      /// </summary>
      [Obsolete("DataSet Leistungsdaten is obsolete")]
      public static IImportRowSource CreateImporter(IParagraph21Satz satz, IParagraph21File file, int hausNr, int dlNr, IDrgSpezifikation spec)
      {
         Guard.ThrowIfNull(file, "file");

         AbrechnungFile abrechnungFile = file as AbrechnungFile;
         if (abrechnungFile != null)
            return new ImportAbrechnungFileSource(abrechnungFile, hausNr, dlNr);

         AusbildungFile ausbildungFile = file as AusbildungFile;
         if (ausbildungFile != null)
            return new ImportAusbildungFileSource(ausbildungFile, hausNr, dlNr);

         if (file is AusbildungskostenFile ausbildungskostenFile)
            return new ImportAusbildungskostenFileSource(ausbildungskostenFile, hausNr, dlNr);

         EntgeltFile entgeltFile = file as EntgeltFile;
         if (entgeltFile != null)
            return new ImportEntgeltFileSource(entgeltFile, hausNr, dlNr);

         FabFile fabFile = file as FabFile;
         if (fabFile != null)
            return new ImportFabFileSource(fabFile, hausNr, dlNr);

         FallFile fallFile = file as FallFile;
         if (fallFile != null)
            return new ImportFallFileSource(satz, hausNr, dlNr);

         FusionenFile fusionenFile = file as FusionenFile;
         if (fusionenFile != null)
            return new ImportFusionenFileSource(fusionenFile, hausNr, dlNr);

         IcdFile icdnFile = file as IcdFile;
         if (icdnFile != null)
            return new ImportIcdFileSource(icdnFile, hausNr, dlNr);

         InfoFile infoFile = file as InfoFile;
         if (infoFile != null)
            return new ImportInfoFileSource(infoFile, hausNr, dlNr);

         KostenFile kostenFile = file as KostenFile;
         if (kostenFile != null)
            return new ImportKostenFileSource(kostenFile, hausNr, dlNr);

         KostenmodulFile kostenmodulFile = file as KostenmodulFile;
         if (kostenmodulFile != null)
            return new ImportKostenmodulFileSource(kostenmodulFile, hausNr, dlNr);

         KrankenhausFile krankenhausFile = file as KrankenhausFile;
         if (krankenhausFile != null)
            return new ImportKrankenhausFileSource(krankenhausFile, hausNr, dlNr);

         OpsFile opsFile = file as OpsFile;
         if (opsFile != null)
            return new ImportOpsFileSource(opsFile, hausNr, dlNr);

         throw new ArgumentException("Unbekannte Paragraph21-Datei: " + file.Name, "file");
      }
      #endregion // Import2
   }
}
