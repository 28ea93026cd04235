/*
 * Extension methods for WPF brushes: one darkens a solid brush by returning a new brush and
 * leaving the original untouched, the other turns a platform-independent colour into a new solid
 * brush.
 */
using System;
using System.Windows.Media;
using Zalvero.Common.Drawing;

namespace Zalvero.Common.Wpf
{
    public static class BrushHelper
    {

        /// <summary>
        /// Lowers each colour channel by 20, floored at 0, and keeps alpha. For example, (200, 10,
        /// 100) becomes (180, 0, 80). Non-solid brushes come back unchanged.
        /// </summary>
        public static Brush Darken(this Brush brush)
        {
            SolidColorBrush test = brush as SolidColorBrush;
            // A null brush also fails this check and is returned as null.
            if (test != null)
            {
                var color = test.Color;
                // The subtraction happens in int before the byte cast, so 10 - 20 = -10 is clamped
                // to 0 instead of wrapping to 246.
                var red = (byte)Math.Max(0, color.R - 20);
                var blue = (byte)Math.Max(0, color.B - 20);
                var green = (byte)Math.Max(0, color.G - 20);
                return new SolidColorBrush(Color.FromArgb(color.A, red, green, blue));
            }
            return brush;
        }

        public static Brush ToBrush(this PlatformIndependentColor color)
        {
            return new SolidColorBrush(Color.FromArgb((byte)color.A, (byte)color.R, (byte)color.G, (byte)color.B));
        }
    }
}
