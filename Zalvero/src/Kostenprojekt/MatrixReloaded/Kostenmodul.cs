/*
 * Represents one matrix cell with its cost centre and cost type, an optional value, origin and
 * case count, plus its display format and colours. Nummer rebuilds the index string, for example
 * "4.6a", from the two parts.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using Zalvero.Common.Drawing;

public class Kostenmodul
{
   public Kostenstelle Kostenstelle { get; set; }
   public Kostenart Kostenart { get; set; }

   /// <summary>
   /// This throws NullReferenceException if either part is unset, and ToString does the same
   /// because it uses this property.
   /// </summary>
   public string Nummer => this.Kostenstelle.Nummer + "." + this.Kostenart.Nummer;

   public decimal? Kostenwert { get; set; }

   public Kostenherkunft Herkunft { get; set; }

   #region Fallzahl
   public int? Fallzahl { get; set; }
   #endregion

   #region DarstellungAnBildschirm
   public string KostenwertText
   {
      get
      {
         // A missing value shows as empty text rather than 0. The "n2" default gives two decimals,
         // and Differenz switches to "p2" for relative values.
         if (this.Kostenwert.HasValue)
         {
            return this.Kostenwert.Value.ToString(this.DisplayFormatString);
         }
         else
         {
            return string.Empty;
         }
      }
   }
   #endregion

   public string DisplayFormatString { get; set; } = "n2";

   public PlatformIndependentColor Background { get; set; } = PlatformIndependentColor.White;
   public PlatformIndependentColor Foreground { get; set; } = PlatformIndependentColor.Black;

   public override string ToString()
   {
      return this.Nummer;
   }

}
