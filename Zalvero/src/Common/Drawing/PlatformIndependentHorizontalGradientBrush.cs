/*
 * Brush for a horizontal gradient between two colours held in settable properties, with typed
 * equality that compares the colours by value.
 */
#region

using System;

#endregion

namespace Zalvero.Common.Drawing
{
    public sealed class PlatformIndependentHorizontalGradientBrush : PlatformIndependentBrush, IEquatable<PlatformIndependentHorizontalGradientBrush>
    {
        /// <summary>
        ///   Initialisiert eine neue Instanz der <see cref="PlatformIndependentHorizontalGradientBrush" /> Klasse.
        /// </summary>
        public PlatformIndependentHorizontalGradientBrush(PlatformIndependentColor c1, PlatformIndependentColor c2)
        {
            Color1 = c1;
            Color2 = c2;
        }

        /// <summary>
        /// Erste Farbe des Gradienten
        /// </summary>
        public PlatformIndependentColor Color1 { get; set; }

        public PlatformIndependentColor Color2 { get; set; }

        /// <inheritdoc />
        public bool Equals(PlatformIndependentHorizontalGradientBrush other)
        {
            if ((object)other == null)
                return false;
            // Equal only when each colour pair has matching A, R, G and B through
            // PlatformIndependentColor.Equals; order counts, so swapped colours give unequal
            // brushes.
            return Color1.Equals(other.Color1) && Color2.Equals(other.Color2);
        }
    }
}
