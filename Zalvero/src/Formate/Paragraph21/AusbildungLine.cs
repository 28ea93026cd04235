/*
 * Wraps one training-record line behind a single type whatever its layout. The constructor splits
 * the text and, by version, builds a 2005 or 2011 parser that holds the fields. Every string
 * property forwards to that parser. The _int and _double properties convert those strings
 * leniently through Paragraph21Helper. The static Formaterkennung picks the layout from the column
 * count before lines are built, and UniqueKey and ToStringCore build the key and the reconstructed
 * text.
 */
using System;
using System.ComponentModel;

namespace Zalvero.Formate.Paragraph21
{
   /// <summary>
   /// ein Zeile der Ausbildung-Datei.
   /// </summary>
   public sealed class AusbildungLine : Paragraph21Line, IAusbildungLine
   {
      /// <summary>
      /// Version-specific parser chosen once in the constructor; all string properties read from
      /// it, so it is never null after successful construction.
      /// </summary>
      private readonly IAusbildungLine _state;

      /// <summary>
      /// line und version duerfen nicht null sein.
      /// </summary>
      public AusbildungLine(string line, Paragraph21Version version)
      {
         try
         {
            // GetFields removes every double quote before splitting on ';', so a ';' inside quotes
            // still starts a new field.
            var fields = Paragraph21Line.GetFields(line);
            switch (version)
            {
               case Paragraph21Version.Version2005:
                  _state = new AusbildungLine2005(fields);
                  break;
               case Paragraph21Version.Version2011:
                  _state = new AusbildungLine2011(fields);
                  break;
               // Any version other than Version2005 or Version2011, Paragraph21Plus1_0 included,
               // ends up here.
               default:
                  throw new InvalidEnumArgumentException("version", (int) version, typeof (Paragraph21Version));
            }
         }
         catch (Exception ex)
         {
            // Every failure, including the enum exception above, reaches callers as
            // Paragraph21FileException with the original as inner exception.
            throw new Paragraph21FileException(Zalvero.Common.ExceptionMessages.ErrorReadingAusbildungFile, ex);
         }
      }

      public override string IK
      {
         get { return _state.IK; }
      }

      public string Ausbildungsstätte
      {
         get { return _state.Ausbildungsstätte; }
      }

      public string AusbildungsstättenTyp
      {
         get { return _state.AusbildungsstättenTyp; }
      }

      public string AusbildungsplätzeGesamt
      {
         get { return _state.AusbildungsplätzeGesamt; }
      }

      public string AusbildungsplätzeDesKh
      {
         get { return _state.AusbildungsplätzeDesKh; }
      }

      public string AusbildungsplätzeFürAndereKh
      {
         get { return _state.AusbildungsplätzeFürAndereKh; }
      }

      public string Ausbildende
      {
         get { return _state.Ausbildende; }
      }

      public string AuszubildendeImEigenenKh
      {
         get { return _state.AuszubildendeImEigenenKh; }
      }

      public string AzubisJ1
      {
         get { return _state.AzubisJ1; }
      }

      public string AzubisJ2
      {
         get { return _state.AzubisJ2; }
      }

      public string AzubisJ3
      {
         get { return _state.AzubisJ3; }
      }

      public string AuszubildendeAnAnderenKh
      {
         get { return _state.AuszubildendeAnAnderenKh; }
      }

      public string Gesamtkosten
      {
         get { return _state.Gesamtkosten; }
      }

      public string Personalkosten
      {
         get { return _state.Personalkosten; }
      }

      public string Ausbildungsvergütungen
      {
         get { return _state.Ausbildungsvergütungen; }
      }

      public string PersonalkostenJeVK
      {
         get { return _state.PersonalkostenJeVK; }
      }

      public string KostenUnterricht
      {
         get { return _state.KostenUnterricht; }
      }

      public string KostenPraktischeAusbildung
      {
         get { return _state.KostenPraktischeAusbildung; }
      }

      public string SachaufwandAusbildungsstätte
      {
         get { return _state.SachaufwandAusbildungsstätte; }
      }

      public string GemeinkostenAusbildungsstätte
      {
         get { return _state.GemeinkostenAusbildungsstätte; }
      }

      public string VereinbarteGesamtkostenAusbildungsstätte
      {
         get { return _state.VereinbarteGesamtkostenAusbildungsstätte; }
      }

      /// <summary>
      /// Reports the version of the parser actually built, not a value stored separately.
      /// </summary>
      public override Paragraph21Version Paragraph21Version
      {
         get { return _state.Paragraph21Version; }
      }

      /// <summary>
      /// ConvertToInt yields 0 for empty or non-numeric text, e.g. "AA" gives 0 and "12" gives 12,
      /// so a missing value and a real zero look the same here.
      /// </summary>
      public int AusbildungsplätzeGesamt_int
      {
         get
         {
            return Paragraph21Helper.ConvertToInt(AusbildungsplätzeGesamt);
         }
      }

      public int AusbildungsplätzeDesKh_int
      {
         get
         {
            return Paragraph21Helper.ConvertToInt(AusbildungsplätzeDesKh);
         }
      }

      public int AusbildungsplätzeFürAndereKh_int
      {
         get
         {
            return Paragraph21Helper.ConvertToInt(AusbildungsplätzeFürAndereKh);
         }
      }

      /// <summary>
      /// double.TryParse here uses the current thread culture, so whether "1,5" or "1.5" is read as
      /// one and a half depends on that culture; unreadable text gives 0.
      /// </summary>
      public double Ausbildende_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(Ausbildende);
         }
      }

      public double AuszubildendeImEigenenKh_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(AuszubildendeImEigenenKh);
         }
      }

      public double AzubisJ1_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(AzubisJ1);
         }
      }

      public double AzubisJ2_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(AzubisJ2);
         }
      }

      public double AzubisJ3_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(AzubisJ3);
         }
      }

      public double AuszubildendeAnAnderenKh_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(AuszubildendeAnAnderenKh);
         }
      }

      public double Gesamtkosten_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(Gesamtkosten);
         }
      }

      public double Personalkosten_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(Personalkosten);
         }
      }

      public double Ausbildungsvergütungen_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(Ausbildungsvergütungen);
         }
      }

      public double PersonalkostenJeVK_double
      {
         get
         {
            return Paragraph21Helper.ConvertToDouble(PersonalkostenJeVK);
         }
      }

      /// <summary>
      /// CountFields splits the raw line on ';' without removing quotes; a line with 18 separators
      /// has 19 fields and maps to Version2011. A null line fails in the Guard check.
      /// </summary>
      public static Paragraph21Version Formaterkennung(string line)
      {
         var cnt = CountFields(line);
         switch (cnt)
         {
            case 16:
               return Paragraph21Version.Version2005;
            case 19:
               return Paragraph21Version.Version2011;
            default:
               throw new ArgumentException(string.Format("Unbekanntes Format: Datei Ausbildung enthält {0} Spalten", cnt));
         }
      }

      /// <summary>
      /// Built here from the forwarded fields rather than taken from the parser, whose 2005 variant
      /// throws for UniqueKey; e.g. IK "1", site "A", type "B" gives "1;A;B".
      /// </summary>
      public override string UniqueKey
      {
         get
         {
            return string.Format("{0};{1};{2}",
               this.IK,
               this.Ausbildungsstätte,
               this.AusbildungsstättenTyp);
         }
      }

      /// <summary>
      /// Satz so weit wie möglich rekonstruieren (soweit wird defaults entfernt uns SICH-spezifische
      /// Bearbeitungen vorgenommen wurden). Sollte zu einem Datensatz führen der identische Ergebnisse
      /// liefert, gleiche lässt sich aber nicht immer verwirklichen.
      /// </summary>
      protected override string ToStringCore()
      {
         // Paragraph21Line.ToString is sealed and calls the parser's ToStringCore, so the cast
         // does not change which reconstruction runs.
         return ((IParagraph21Line)_state).ToString();
      }
   }
}
