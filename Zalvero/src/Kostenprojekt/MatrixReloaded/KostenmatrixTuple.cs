/*
 * Pairs two cost matrices of the same type for comparison, together with case counts, VWD and CM
 * figures from which averages are derived. Einfärben recomputes the sums in both matrices and then
 * colours every cell of the first matrix, sum cells included, through a delegate that compares it
 * with the same cell of the second. Differenz builds a new tuple holding absolute and relative
 * differences cell by cell.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using Zalvero.Common;
using Zalvero.Common.Drawing;

            
using System;

public class KostenmatrixTuple
{
   public KostenmatrixTuple(IKostenmatrix matrix1, IKostenmatrix matrix2)
   {
      Guard.ThrowIfNull(matrix1, nameof(matrix1));
      Guard.ThrowIfNull(matrix2, nameof(matrix2));

      if (matrix1.Typ != matrix2.Typ)
      {
         throw new ArgumentException(ExceptionMessages.MatrixTypeMismatch);
      }

      this.Matrix1 = matrix1;
      this.Matrix2 = matrix2;
   }

   public IKostenmatrix Matrix1 { get; }
   public IKostenmatrix Matrix2 { get; }

   #region Fallzahlen
   public int Fallzahl1 { get; set; }
   public int VWD1 { get; set; }

   public double CM1 { get; set; }

   public int? Fallzahl2 { get; set; }
   public double VWD2 { get; set; }
   public double? CM2 { get; set; }
   #endregion

   #region berechnete Kennzahlen
   public double AvgVWD1 => MathHelper.Quotient(this.VWD1, this.Fallzahl1);
   /// <summary>
   /// A null Fallzahl2 is passed to Quotient as 0.
   /// </summary>
   public double AvgVWD2 => MathHelper.Quotient(this.VWD2, this.Fallzahl2.GetValueOrDefault());

   public double CMI1 => MathHelper.Quotient(this.CM1, this.Fallzahl1);
   #endregion

   #region formatiertes Anzeigen der Werte
   public string Fallzahl1Text => $"{this.Fallzahl1:n0}";
   /// <summary>
   /// A null Fallzahl2 formats as an empty string.
   /// </summary>
   public string Fallzahl2Text => $"{this.Fallzahl2:n0}";

   public string AvgVWD1Text => $"{this.AvgVWD1:n2}";
   public string AvgVWD2Text => $"{this.AvgVWD2:n2}";

   public string CMI1Text => $"{this.CMI1:n3}";
   #endregion

   #region Einfärben
   /// <summary>
   /// For example, 120 against 100 gives Rot, while 100 against 100 or 120 gives Grün. If either
   /// value is missing, the cell gets a white background with black text.
   /// </summary>
   private PlatformIndependentColorTuple RotGrün(Kostenmodul modul1, Kostenmodul modul2, KostenmatrixTuplePalette palette)
   {
      var wert1 = modul1.Kostenwert;
      var wert2 = modul2.Kostenwert;
      if (wert1.HasValue && wert2.HasValue)
      {
         if (wert1.Value > wert2.Value)
         {
            return palette.Rot;
         }
         else
         {
            return palette.Grün;
         }
      }
      else
      {
         return new PlatformIndependentColorTuple(
            background: PlatformIndependentColor.White,
            foreground: PlatformIndependentColor.Black);
      }
   }

   public void Einfärben(KostenmatrixTuplePalette palette)
   {

      Einfärben((Kostenmodul m1, Kostenmodul m2) => RotGrün(m1, m2, palette));
   }

   /// <summary>
   /// Only Matrix1 cells are coloured. Colours are written onto the cell the indexer returns, so
   /// for masked department modules they land on a throwaway instance.
   /// </summary>
   public void Einfärben(KostenmodulColorDelegate einfärber)
   {
      this.Matrix1.SummenBerechnen();
      this.Matrix2.SummenBerechnen();

      foreach (var item in this.Matrix1.GültigeModuleMitSummen())
      {
         var kostenmodul = this.Matrix1[item];
         var farbe = einfärber(this.Matrix1[item], this.Matrix2[item]);

         kostenmodul.Foreground = farbe.Foreground;
         kostenmodul.Background = farbe.Background;
      }
   }
   #endregion

   /// <summary>
   /// A missing value on one side counts as 0. For example, 150 against 100 gives a difference of
   /// 50 and a relative value of 1.5 − 1 = 0.5, which "p2" shows as a percentage. Sum cells are
   /// computed the same way from the recomputed sums rather than summed again, and both results
   /// take their colours from Matrix1.
   /// </summary>
   public static KostenmatrixTuple Differenz(KostenmatrixTuple referenzmatrix)
   {
      var result1 = referenzmatrix.Matrix1.CreateEmpty();
      var result2 = referenzmatrix.Matrix2.CreateEmpty();

      referenzmatrix.Matrix1.SummenBerechnen();
      referenzmatrix.Matrix2.SummenBerechnen();

      foreach (var modul in referenzmatrix.Matrix1.GültigeModuleMitSummen())
      {
         // Modules without a value on either side stay empty in both results.
         if (!referenzmatrix.Matrix1[modul].Kostenwert.HasValue &&
             !referenzmatrix.Matrix2[modul].Kostenwert.HasValue)
         {
            // Wenn beide Koordinaten null sind, muss das Modul gar nicht weiter betrachtet werden.
            continue;
         }

         var wert1 = referenzmatrix.Matrix1[modul].Kostenwert.GetValueOrDefault();
         var wert2 = referenzmatrix.Matrix2[modul].Kostenwert.GetValueOrDefault();
         result1[modul].Kostenwert = wert1 - wert2;
         result2[modul].Kostenwert = MathHelper.QuotientExt(wert1, wert2) - 1m;
         result2[modul].DisplayFormatString = "p2";
         result1[modul].Foreground = referenzmatrix.Matrix1[modul].Foreground;
         result1[modul].Background = referenzmatrix.Matrix1[modul].Background;
         result2[modul].Foreground = referenzmatrix.Matrix1[modul].Foreground;
         result2[modul].Background = referenzmatrix.Matrix1[modul].Background;
      }

      return new KostenmatrixTuple(result1, result2);
   }
}
