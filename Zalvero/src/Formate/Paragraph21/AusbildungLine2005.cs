/*
 * Parses the 16-column training layout. The constructor copies columns 0 to 15 by position into
 * read-only properties; each value comes through GetField, which strips quotes and all spaces.
 * ToStringCore joins the same values back with ';' in the same order. The five cost properties
 * this layout does not read return empty strings so the type still fulfils IAusbildungLine. It is
 * used through the AusbildungLine wrapper, which supplies its own key.
 */
using System;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
   internal sealed class AusbildungLine2005 : Paragraph21Line, IAusbildungLine
   {
      private readonly string _IK;

      public AusbildungLine2005(string[] fields)
      {
         Guard.ThrowIfNull(fields, "fields");
         // GetField returns an empty string when the line has fewer columns than the index, so
         // short lines do not throw; values also lose inner spaces, e.g. "12 34" becomes "1234".
         this._IK = Paragraph21Line.GetField(fields, 0);
         this.Ausbildungsstätte = Paragraph21Line.GetField(fields, 1);
         this.AusbildungsstättenTyp = Paragraph21Line.GetField(fields, 2);
         this.AusbildungsplätzeGesamt = Paragraph21Line.GetField(fields, 3);
         this.AusbildungsplätzeDesKh = Paragraph21Line.GetField(fields, 4);
         this.AusbildungsplätzeFürAndereKh = Paragraph21Line.GetField(fields, 5);
         this.Ausbildende = Paragraph21Line.GetField(fields, 6);
         this.AuszubildendeImEigenenKh = Paragraph21Line.GetField(fields, 7);
         this.AzubisJ1 = Paragraph21Line.GetField(fields, 8);
         this.AzubisJ2 = Paragraph21Line.GetField(fields, 9);
         this.AzubisJ3 = Paragraph21Line.GetField(fields, 10);
         this.AuszubildendeAnAnderenKh = Paragraph21Line.GetField(fields, 11);
         this.Gesamtkosten = Paragraph21Line.GetField(fields, 12);
         this.Personalkosten = Paragraph21Line.GetField(fields, 13);
         this.Ausbildungsvergütungen = Paragraph21Line.GetField(fields, 14);
         this.PersonalkostenJeVK = Paragraph21Line.GetField(fields, 15);
      }

      public override string IK
      {
         get { return _IK; }
      }

      public string Ausbildungsstätte { get; }

      public string AusbildungsstättenTyp { get; }

      public string AusbildungsplätzeGesamt { get; }

      public string AusbildungsplätzeDesKh { get; }

      public string AusbildungsplätzeFürAndereKh { get; }

      public string Ausbildende { get; }

      public string AuszubildendeImEigenenKh { get; }

      public string AzubisJ1 { get; }

      public string AzubisJ2 { get; }

      public string AzubisJ3 { get; }

      public string AuszubildendeAnAnderenKh { get; }

      public string Gesamtkosten { get; }

      public string Personalkosten { get; }

      public string Ausbildungsvergütungen { get; }

      public string PersonalkostenJeVK { get; }

      protected override string ToStringCore()
      {
         // Reconstructed from the cleaned values, so output can differ from the input: quotes and
         // spaces are gone, and missing trailing columns come back as empty fields, always 16 in
         // total.
         string[] fields = new[]
                           {
                              this._IK,
                              this.Ausbildungsstätte,
                              this.AusbildungsstättenTyp,
                              this.AusbildungsplätzeGesamt,
                              this.AusbildungsplätzeDesKh,
                              this.AusbildungsplätzeFürAndereKh,
                              this.Ausbildende,
                              this.AuszubildendeImEigenenKh,
                              this.AzubisJ1,
                              this.AzubisJ2,
                              this.AzubisJ3,
                              this.AuszubildendeAnAnderenKh,
                              this.Gesamtkosten,
                              this.Personalkosten,
                              this.Ausbildungsvergütungen,
                              this.PersonalkostenJeVK
                           };

         return string.Join(FieldSeparator.ToString(), fields);
      }

      public override Paragraph21Version Paragraph21Version
      {
         get { return Paragraph21Version.Version2005; }
      }

      /// <summary>
      /// No key exists at this level; AusbildungLine builds the key from IK, site and site type
      /// instead of calling this.
      /// </summary>
      public override string UniqueKey
      {
         get
         {
            throw new NotSupportedException();
         }
      }

      /// <summary>
      /// Not read from the 2005 columns and not written by ToStringCore; returning string.Empty
      /// keeps the numeric converters in callers at 0.
      /// </summary>
      public string KostenUnterricht
      {
         get { return string.Empty; }
      }

      public string KostenPraktischeAusbildung
      {
         get { return string.Empty; }
      }

      public string SachaufwandAusbildungsstätte
      {
         get { return string.Empty; }
      }

      public string GemeinkostenAusbildungsstätte
      {
         get { return string.Empty; }
      }

      public string VereinbarteGesamtkostenAusbildungsstätte
      {
         get { return string.Empty; }
      }
   }
}
