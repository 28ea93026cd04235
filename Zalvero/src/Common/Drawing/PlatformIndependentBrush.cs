/*
 * Abstract base for platform-independent brushes. Its static properties each return a new
 * PlatformIndependentSolidColorBrush wrapping the matching predefined PlatformIndependentColor.
 * Because every read builds a new object, a caller can change a returned brush's Color without
 * affecting later reads.
 */
namespace Zalvero.Common.Drawing
{
    /// <summary>
    /// Plattformunabhängiges Pinsel-Objekt
    /// </summary>
    public abstract class PlatformIndependentBrush
    {
        public static PlatformIndependentBrush Transparent
        {
            get
            {
                // Wraps the colour whose alpha and channels are all 0, so IsTransparent is true on
                // the brush's Color.
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.Transparent);
            }
        }

        /// <summary>
        ///  Vordefinierten Purple Pinsel
        /// </summary>
        public static PlatformIndependentBrush Purple
        {
            get
            {
                // Purple is R=128, G=0, B=128 with full alpha 255, like the other predefined
                // colours apart from Transparent.
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.Purple);
            }
        }

        /// <summary>
        ///  Vordefinierten Weiss Pinsel
        /// </summary>
        public static PlatformIndependentBrush White
        {
            get
            {
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.White);
            }
        }

        /// <summary>
        ///  Vordefinierten schwarzen Pinsel
        /// </summary>
        public static PlatformIndependentBrush Black
        {
            get
            {
                // Two reads give distinct objects, and neither brush class overrides ==, so
                // PlatformIndependentBrush.Black == PlatformIndependentBrush.Black is false.
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.Black);
            }
        }

        /// <summary>
        ///  Vordefinierten Dark Gray Pinsel
        /// </summary>
        public static PlatformIndependentBrush DarkGray
        {
            get
            {
                // Wraps grey A9A9A9, built as a new colour on each read.
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.DarkGray);
            }
        }

        /// <summary>
        ///  Vordefinierten Lachs Pinsel
        /// </summary>
        public static PlatformIndependentBrush Salmon
        {
            get
            {
                // Salmon is R=250, G=128, B=114, which is FA8072 in HTML form.
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.Salmon);
            }
        }

        /// <summary>
        ///  Vordefinierten Dunkelblau Pinsel
        /// </summary>
        public static PlatformIndependentBrush DarkBlue
        {
            get
            {
                // Dark blue is R=0, G=0, B=139, which is 00008B.
                return new PlatformIndependentSolidColorBrush(PlatformIndependentColor.DarkBlue);
            }
        }
    }
}
