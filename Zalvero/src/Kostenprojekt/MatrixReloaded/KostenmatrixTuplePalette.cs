/*
 * Holds the two colour tuples that KostenmatrixTuple.RotGrün assigns: Rot when a cell's value
 * exceeds its comparison value, Grün otherwise. Screen uses light backgrounds with dark text,
 * while Print uses transparent backgrounds and only coloured text. Each preset getter builds a new
 * palette on every access.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using Zalvero.Common;
using Zalvero.Common.Drawing;

public class KostenmatrixTuplePalette
{
   public KostenmatrixTuplePalette(PlatformIndependentColorTuple rot, PlatformIndependentColorTuple grün)
   {
      // Both colour tuples are required, so the comparison can never fall through to an unset
      // colour.
      Guard.ThrowIfNull(rot, nameof(rot));
      Guard.ThrowIfNull(grün, nameof(grün));
      this.Rot = rot;
      this.Grün = grün;
   }

   public PlatformIndependentColorTuple Rot { get; }
   public PlatformIndependentColorTuple Grün { get; }

   public static KostenmatrixTuplePalette Screen
   {
      get
      {
         var tupleRot = new PlatformIndependentColorTuple(
            background: PlatformIndependentColor.FromArgb(255, 199, 206), // Rot
            foreground: PlatformIndependentColor.FromArgb(156, 0, 6));
         var tupleGrün = new PlatformIndependentColorTuple(
            background: PlatformIndependentColor.FromArgb(198, 239, 206), // Grün
            foreground: PlatformIndependentColor.FromArgb(0, 97, 0));

         return new KostenmatrixTuplePalette(tupleRot, tupleGrün);
      }
   }

   public static KostenmatrixTuplePalette Print
   {
      get
      {
         var tupleRot = new PlatformIndependentColorTuple(
            background: PlatformIndependentColor.Transparent,
            foreground: PlatformIndependentColor.Red);
         var tupleGrün = new PlatformIndependentColorTuple(
            background: PlatformIndependentColor.Transparent,
            foreground: PlatformIndependentColor.DarkGreen);

         return new KostenmatrixTuplePalette(tupleRot, tupleGrün);
      }
   }
}
