/*
 * Shared conversion and rule helpers for the Paragraph21 formats. The parse methods turn field
 * text into numbers, booleans and dates, mapping empty or unreadable text to 0, false, default or
 * null. The ConvertToString overloads write values back in invariant form with "J"/"N" for
 * booleans. Length-of-stay rules build merged stays from department records and then count days.
 * The file-level helpers detect a header line, choose an import source by file type and normalise
 * IK and cost-module codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Zalvero.Common;
using Zalvero.Common.ImportFramework;
using Zalvero.Common.Kataloge;
using Zalvero.Grouper;

namespace Zalvero.Formate.Paragraph21
{
   public static class Paragraph21Helper
   {
      /// <summary>
      /// Null becomes an empty string and surrounding whitespace is trimmed before the length cap
      /// is applied.
      /// </summary>
      public static string MaxLenString(string s, int maximumLength)
      {
         return StringHelper.MaxLengthString(
            s == null ? string.Empty : s.Trim(),
            maximumLength);
      }

      /// <summary>
      /// A missing or unreadable date yields default(DateTime); ConvertFromDate turns that value
      /// back into an empty string.
      /// </summary>
      public static DateTime ConvertToDate(string s)
      {
         DateTime? dt = ConvertToNullableDateTime(s);
         if (dt == null)
            return default(DateTime);
         else
            return dt.Value;
      }

      public static DateTime? ConvertToNullableDateTime(string s)
      {
         // DateTime ist immer erforderlich
         return AbstractCode.ConvertToNullableDateTime(s, true);
      }

      /// <summary>
      /// Writes 12 digits, year, month, day, hour and minute, with invariant culture; seconds are
      /// dropped.
      /// </summary>
      public static string ConvertFromDate(DateTime d)
      {
         if (d == default(DateTime))
            return string.Empty;
         return d.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture);
      }

      public static int ConvertToInt(string s)
      {
         int i;
         if (string.IsNullOrEmpty(s))
            return 0;
         if (int.TryParse(s, out i)) // Kat 1104: Wert "AA" den Konstantentabelle
            return i;

         return 0;
      }

      /// <summary>
      /// Same parsing as ConvertToInt, but returns null instead of 0, so callers can tell a missing
      /// value from zero.
      /// </summary>
      public static int? ConvertToNullableInt32(string s)
      {
        if (string.IsNullOrEmpty(s))
            return null;
        int i;
        if (int.TryParse(s, out i)) // Kat 1104: Wert "AA" den Konstantentabelle
            return i;

        return null;
      }

      /// <summary>
      /// Only "J" after trimming, in either case, counts as true; "N", "X" or empty all give false.
      /// </summary>
      public static bool ConvertToBoolean(string s)
      {
         if (string.IsNullOrEmpty(s))
            return false;
         return "J".Equals(s.Trim(), StringComparison.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Parsed with the current thread culture; empty or unreadable text gives 0.
      /// </summary>
      public static double ConvertToDouble(string s)
      {
         if (string.IsNullOrEmpty(s))
            return 0f;
         double d;
         if (double.TryParse(s, out d)) // Kat 1104: Wert "AA" den Konstantentabelle
            return d;

         return 0f;
      }

      public static decimal ConvertToDecimal(string s)
      {
         if (string.IsNullOrEmpty(s))
            return 0m;
         decimal d;
         if (decimal.TryParse(s, out d)) // Kat 1104: Wert "AA" den Konstantentabelle
            return d;

         return 0m;
      }

      public static double? ConvertToNullableDouble(string s)
      {
         if (string.IsNullOrEmpty(s))
            return null;
         double d;
         if (double.TryParse(s, out d)) // Kat 1104: Wert "AA" den Konstantentabelle
            return d;

         return null;
      }

      public static decimal? ConvertToNullableDecimal(string s)
      {
         if (string.IsNullOrEmpty(s))
            return null;
         decimal d;
         if (decimal.TryParse(s, out d)) // Kat 1104: Wert "AA" den Konstantentabelle
            return d;

         return null;
      }

      public static byte ConvertToByte(string s)
      {
         byte b;
         if (string.IsNullOrEmpty(s))
            return 0;
         if (byte.TryParse(s, out b)) // Kat 1104: Wert "AA" den Konstantentabelle
            return b;

         return 0;
      }

      /// <summary>
      /// Inverse of ConvertToBoolean: true writes "J", false "N".
      /// </summary>
      public static string ConvertToString(bool value)
      {
         return value ? "J" : "N";
      }

      public static string ConvertToString(int value)
      {
         return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
      }

      public static string ConvertToString(double value)
      {
         return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
      }

      public static string ConvertToString(DateTime? value)
      {
         return value == null ? string.Empty : ConvertFromDate(value.Value);
      }

      /// <summary>
      /// Anhang 1, Abschnitt 2.2 Vollstationäre DRGs -> Anhang 1
      /// </summary>
      public static int ErrechneVerweildauerDRG(
         DateTime auf, DateTime ent,
         int tageOhneBerechnung,
         bool zusammengelegt,
         AbteilungCodes fab,
         bool teilstat,
         string fallnummer, string datei)
      {
         // Besondere Bereichnung aus Anhang 1
         // Eintagsfälle werden in DRG-Grouper als IPP gruppiert
         if (zusammengelegt && fab.Count > 0)
         {
            // Pseudo-department runs are dropped, so only real departmental stays decide the
            // one-day rule.
            IEnumerable<Aufenthalt> aufenhalte = fab.Aufenthalte().Where(x => !x.Pseudoabteilung);
            // Each remaining stay must end on its admission day or the next; otherwise the normal
            // day count below applies. If every stay is a pseudo department, the sequence is
            // empty, All is true and the distinct-date count is 0.
            if (aufenhalte.All(x => x.EinTag))
            {
               // Counts distinct admission days: two one-day stays admitted three days apart give
               // 2, and two on the same day give 1.
               return aufenhalte.Select(x => x.Aufnahmedatum.Date).Distinct().Count();
            }
         }

         return ErrechneVerweildauerPSY(auf, ent, tageOhneBerechnung, teilstat, fallnummer, datei);
      }

      /// <summary>
      /// § 4 Satz 7 Bundespflegesatzverordnung
      /// </summary>
      public static int ErrechneVerweildauerPSY(
         DateTime aufnahme, DateTime entlass,
         int tageOhneBerechnung,
         bool teilstat,
         string fallnummer, string datei)
      {
         if (aufnahme > entlass)
            throw new ArgumentException(
               string.Format("Kann Verweildauer in {0} nicht bestimmen: Aufnahmedatum liegt nach Entlassdatum (Fallnummer=\"{1}\": Aufnahmedatum=\"{2}\", Entlassdatum=\"{3}\")",
               datei, fallnummer, aufnahme, entlass),
               "aufnahme");

         // Only calendar dates count, so times are ignored; admission late on day 1 and discharge
         // early on day 4 give 3.
         TimeSpan ts = entlass.Date.Subtract(aufnahme.Date);
         // (kaufm. als Int64)
         int anzTage = checked((int)(ts.TotalDays - tageOhneBerechnung));
         // Day-clinic cases spanning dates gain one day: 3 days minus 1 unbilled day plus 1 gives
         // 3.
         if (teilstat && aufnahme.Date != entlass.Date) // Tagesklinikbehandlung immer +1 nach PEPPV 5
            anzTage = checked(anzTage + 1);
         // The result never falls below 1, so same-day cases or large deductions still count one
         // day.
         return Math.Max(1, anzTage);
      }

      /// <summary>
      /// An empty name gives false without touching the disk; otherwise only the first line is
      /// read.
      /// </summary>
      public static bool FileHasHeadline(string fileName)
      {
         if (string.IsNullOrEmpty(fileName))
            return false;
         using (StreamReader reader = File.OpenText(fileName))
         {
            // Leere Datei: Ist wahrscheinlich ein Fehler. Wird wohl eine Zeile erwartet?
            if (reader.Peek() == -1)
               return false;
            return IsHeadline(reader.ReadLine());
         }
      }

      /// <summary>
      /// Only the first element is read, but Any and First each begin a new enumeration of the
      /// sequence.
      /// </summary>
      public static bool FileHasHeadline(System.Collections.Generic.IEnumerable<string> lines)
      {
         if (lines == null || !lines.Any())
            return false;
         return IsHeadline(lines.First());
      }

      /// <summary>
      /// A header is assumed when the first ';'-field is not an integer: "12345;..." is data,
      /// "IK;..." is a header. A quoted number such as "\"12345\"" also fails to parse and counts
      /// as a header. A null line throws inside the try and counts as a header.
      /// </summary>
      private static bool IsHeadline(string firstLine)
      {
         // Es wird nun geguckt, ob die erste Zeile einen lesbare Zahl enthält
         // wenn es lesbar ist, geht die normale Formaterkennung weiter
         // ist dies nicht der Fall, wird die erste Spalte von Vorerkennung nicht mit übernommen

         try
         {
            int i;
            if (int.TryParse(firstLine.Split(';')[0], out i))
            {
               return false;
            }
            else
            {
               return true;
            }
         }
         catch (Exception)
         {
            return true;
         }
      }

      #region Import2

      /// <summary>
      /// Checks the file types in a fixed order and returns the source for the first match; the
      /// FallFile source gets satz rather than the file. Any other type throws ArgumentException.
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

         AusbildungskostenFile ausbildungskostenFile = file as AusbildungskostenFile;
         if (ausbildungskostenFile != null)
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

      /// <summary>
      /// Lowercases and trims, then removes at most one leading '0': "012A " gives "12a", "007"
      /// gives "07".
      /// </summary>
      internal static string FixKostenmodul(string s)
      {
         if (s == null)
            return null;

         s = s.ToLower().Trim();
         if (s.StartsWith("0"))
            s = s.Substring(1);
         return s;
      }

      /// <summary>
      /// All spaces go first, then an "IKNR" prefix and then an "IK" prefix are stripped in that
      /// order, both case-insensitively: "IK 1234" gives "1234", "IKNRIK12" gives "12".
      /// </summary>
      internal static string FixIknr(string s)
      {
         if (s == null)
            return null;

         s = s.Replace(" ", "");
         if (s.StartsWith("IKNR", StringComparison.OrdinalIgnoreCase))
            s = s.Substring(4);
         if (s.StartsWith("IK", StringComparison.OrdinalIgnoreCase))
            s = s.Substring(2);
         return s;
      }

      /// <summary>
      /// true wenn die Versichertenart Beginn-Begleitperson ist
      /// </summary>
      public static bool IstBegleitperson(string aufnahmeanlass)
      {
         // Trimmed, case-insensitive match on "B"; null or empty gives false.
         if (string.IsNullOrEmpty(aufnahmeanlass))
            return false;
         return aufnahmeanlass.Trim().Equals("B", StringComparison.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Admission reasons 400 to 499 inclusive.
      /// </summary>
      public static bool IstVorstationär(int aufnahmegrund)
      {
         return 400 <= aufnahmegrund && aufnahmegrund <= 499;
      }

      /// <summary>
      /// Admission reasons 300 to 399 inclusive.
      /// </summary>
      public static bool IstTeilstationär(int aufnahmegrund)
      {
         return 300 <= aufnahmegrund && aufnahmegrund <= 399;
      }

      public static bool IstIntegrierteVersorgung(int aufnahmegrund)
      {
         // Only the last two digits count: 345 gives 45 and is true, 450 gives 50 and is false;
         // negative input gives a negative remainder and false.
         int jahresziffer = aufnahmegrund % 100;
         return 41 <= jahresziffer && jahresziffer <= 47;
      }

      public static IEnumerable<Aufenthalt> Aufenthalte(this AbteilungCodes abteilungen)
      {
         // Sorting by admission, then discharge, puts the records in time order so neighbouring
         // records can be merged.
         List<AbteilungCode> abteilungList = abteilungen.OrderBy(x => x.Aufnahmedatum).ThenBy(x => x.Entlassdatum)
            .ToList();

         List<Aufenthalt> list = new List<Aufenthalt>();
         if (abteilungList.Count == 0) return list;
         if (abteilungList.Count == 1)
         {
            list.Add(new Aufenthalt()
                     {
                        Aufnahmedatum = abteilungList[0].Aufnahmedatum,
                        Entlassdatum = abteilungList[0].Entlassdatum,
                        Pseudoabteilung = FabLine.IstPseudoAbteilungStatic(abteilungList[0].Code),
                        Pseudoabteilung0003_0004 = FabLine.IstPseudoAbteilung0003Static(abteilungList[0].Code)
                     });
            return list;
         }
         // Adjacent records of the same kind, pseudo or real, are merged into one stay from the
         // run's first admission to its last discharge; codes [real, real, pseudo, real] give
         // three stays.
         bool lastType = FabLine.IstPseudoAbteilungStatic(abteilungList[0].Code);
         int startTransitionIndex = 0;
         // The loop starts at 0, so the first record always matches lastType and never closes a
         // run.
         for (int i = 0; i < abteilungList.Count; i++)
         {
            if (FabLine.IstPseudoAbteilungStatic(abteilungList[i].Code) != lastType)
            {
               list.Add(new Aufenthalt()
                        {
                           Aufnahmedatum = abteilungList[startTransitionIndex].Aufnahmedatum,
                           Entlassdatum = abteilungList[i - 1].Entlassdatum,
                           Pseudoabteilung = lastType,
                           Pseudoabteilung0003_0004 = FabLine.IstPseudoAbteilung0003Static(abteilungList[startTransitionIndex].Code)
                        });
               startTransitionIndex = i;
            }
            lastType = FabLine.IstPseudoAbteilungStatic(abteilungList[i].Code);
         }
         // The last open run is never closed inside the loop, so it is added here.
         list.Add(new Aufenthalt()
                  {
                     Aufnahmedatum = abteilungList[startTransitionIndex].Aufnahmedatum,
                     Entlassdatum = abteilungList[abteilungList.Count - 1].Entlassdatum,
                     Pseudoabteilung = lastType,
                     Pseudoabteilung0003_0004 = FabLine.IstPseudoAbteilung0003Static(abteilungList[startTransitionIndex].Code)
                  });
         return list;
      }     
   }
}
