#region

using System;
using System.Globalization;
using System.ComponentModel;

#endregion

namespace Zalvero.Common.Drawing
{
    /// <summary>
    ///   Plattformunabhängige Repräsentation einer Grafikfarbe.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Im Gegensatz zur <see cref="T:System.Drawing.Color" />-Struktur, kann mit der <see cref="PlatformIndependentColor" />-Klasse die Farbe
    ///   unabhängig vom verwendeten Betriebssystem und Grafiktechnologie repräsentiert werden.
    ///   </para>
    /// </remarks>
    [ImmutableObject(true)]
    public sealed class PlatformIndependentColor : IEquatable<PlatformIndependentColor>
    {
        #region Ctors

        /// <summary>
        /// The three-channel form is always fully opaque: alpha is fixed at 255.
        /// </summary>
        public PlatformIndependentColor(int r, int g, int b) : this(255, r, g, b) { }

        public PlatformIndependentColor(int a, int r, int g, int b)
        {
            // Each channel must lie in 0..255, so an invalid colour can never be built;
            // out-of-range input throws before any property is set.
            if (a < 0 || a > 255)
                throw new ArgumentOutOfRangeException("a", a, ExceptionMessages.ColorValueOutOfRange);
            if (r < 0 || r > 255)
                throw new ArgumentOutOfRangeException("r", r, ExceptionMessages.ColorValueOutOfRange);
            if (g < 0 || g > 255)
                throw new ArgumentOutOfRangeException("g", g, ExceptionMessages.ColorValueOutOfRange);
            if (b < 0 || b > 255)
                throw new ArgumentOutOfRangeException("b", b, ExceptionMessages.ColorValueOutOfRange);
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public static PlatformIndependentColor FromArgb(int r, int g, int b)
        {
            return new PlatformIndependentColor(r, g, b);
        }

        public static PlatformIndependentColor FromArgb(int a, int r, int g, int b)
        {
            return new PlatformIndependentColor(a, r, g, b);
        }

        /// <summary>
        /// This keeps R, G and B from the given colour and replaces only alpha, e.g. (128, Red)
        /// gives A=128,R=255,G=0,B=0.
        /// </summary>
        public static PlatformIndependentColor FromArgb(int a, PlatformIndependentColor color)
        {
            Guard.ThrowIfNull(color, "color");
            return new PlatformIndependentColor(a, color.R, color.G, color.B);
        }

        public int A { get; }


        public int R { get; }

        public int G { get; }

        public int B { get; }

        /// <summary>
        /// Equality compares all four channels, so two colours that differ only in alpha are not
        /// equal. Two null references count as equal.
        /// </summary>
        public static bool operator ==(PlatformIndependentColor item1, PlatformIndependentColor item2)
        {
            if ((object)item1 == null && (object)item2 == null)
                return true;
            if ((object)item1 == null || (object)item2 == null)
                return false;
            return item1.A == item2.A && item1.R == item2.R && item1.G == item2.G && item1.B == item2.B;
        }

        /// <summary>
        /// This is the exact negation of ==, including the null cases.
        /// </summary>
        public static bool operator !=(PlatformIndependentColor item1, PlatformIndependentColor item2)
        {
            if ((object)item1 == null && (object)item2 == null)
                return false;
            if ((object)item1 == null || (object)item2 == null)
                return true;
            return item1.A != item2.A || item1.R != item2.R || item1.G != item2.G || item1.B != item2.B;
        }

        /// <summary>
        ///   Verglecht zwei <c>PlatformIndependentColor</c>
        /// </summary>
        /// <param name="other"> Die PlatformIndependentColor für verglieich mit aktuelle Instanz </param>
        /// <returns> <c>true</c> wenn die PlatformIndependentColor gleich ist </returns>
        public bool Equals(PlatformIndependentColor other)
        {
            // Null is never equal to an instance. Alpha takes part in the comparison, as in ==.
            if ((object)other == null)
                return false;
            return A == other.A && R == other.R && G == other.G && B == other.B;
        }

        /// <summary>
        ///   Verglecht zwei <c>PlatformIndependentColor</c>
        /// </summary>
        /// <param name="obj"> Die PlatformIndependentColor für verglieich mit aktuelle Instanz </param>
        /// <returns> <c>true</c> wenn die PlatformIndependentColor gleich ist </returns>
        public override bool Equals(object obj)
        {
            var pic = obj as PlatformIndependentColor;
            return ((object)pic != null) && Equals(pic);
        }

        /// <summary>
        ///   Ermittelt den Hash Code dieser <c>PlatformIndependentColor</c>
        /// </summary>
        /// <returns> Hash Code </returns>
        public override int GetHashCode()
        {
            // The hash comes from ToString, which includes all four channels, so equal colours
            // always get equal hashes. Changing the ToString format changes every hash code.
            return ToString().GetHashCode();
        }

        /// <summary>
        ///   Farbwert im Html-Format.
        /// </summary>
        /// <returns> Farbwert im Format: RRGGBB </returns>
        public string ToHtmlString()
        {
            // Each channel is written as two upper-case hex digits, e.g. (250,128,114) gives
            // "FA8072". Alpha is left out, so a round trip through ParseHtml loses transparency.
            return string.Format("{0:X2}{1:X2}{2:X2}", R, G, B);
        }

        private string AS
        {
            get
            {
                // Alpha is scaled to 0..1 with invariant formatting, so the decimal separator is a
                // dot, e.g. A=128 gives "0.50196078431372548".
                return (A / 255d).ToString(CultureInfo.InvariantCulture).Replace(",", ".");
            }
        }

        public string Css
        {
            get
            {
                // CSS output keeps alpha, unlike the Html form.
                return string.Format("rgba({0}, {1}, {2}, {3})", R, G, B, AS);
            }
        }

        public string Html
        {
            get
            {
                // Html has a leading "#", but ParseHtml expects exactly six digits with no "#".
                // Strip the "#" before feeding Html back in.
                return "#" + ToHtmlString();
            }
        }

        /// <exception cref="ArgumentNullException">In Falle das htmlString null ist.</exception>
        /// <exception cref="FormatException">Im Falle das htmlString nicht gültig ist.</exception>
        public static PlatformIndependentColor ParseHtml(string htmlString)
        {
            Guard.ThrowIfNull(htmlString, "htmlString");
            // Only the six-digit form is accepted. Shorthand "RGB", eight-digit forms with alpha,
            // and a leading "#" all throw a FormatException.
            if (htmlString.Length != 6)
                throw new FormatException("Html-Farbcode wird im Format RRGGBB erwartet");
            // HexNumber parsing accepts upper- or lower-case digits. A non-hex pair throws a
            // FormatException, and two hex digits can never exceed 255.
            var red = int.Parse(htmlString.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            var green = int.Parse(htmlString.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            var blue = int.Parse(htmlString.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            // Parsed colours are always fully opaque.
            return new PlatformIndependentColor(red, green, blue);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // This format also feeds GetHashCode.
            return string.Format("A={0},R={1},G={2},B={3}", A, R, G, B);
        }

        #endregion

        #region static properties

        /// <summary>
        ///   Eine vollständige transparente Farbe.
        /// </summary>
        public static PlatformIndependentColor Transparent
        {
            get
            {
                // All four channels are zero; IsTransparent only checks alpha.
                return new PlatformIndependentColor(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Each preset getter returns a new instance. Compare presets with == or Equals, not by
        /// reference.
        /// </summary>
        public static PlatformIndependentColor Black
        {
            get
            {
                return new PlatformIndependentColor(0, 0, 0);
            }
        }

        public static PlatformIndependentColor Red
        {
            get
            {
                return new PlatformIndependentColor(255, 0, 0);
            }
        }

        public static PlatformIndependentColor Green
        {
            get
            {
                return new PlatformIndependentColor(0, 255, 0);
            }
        }

        public static PlatformIndependentColor DarkGreen
        {
            get
            {
                return new PlatformIndependentColor(0, 128, 0);
            }
        }

        public static PlatformIndependentColor Blue
        {
            get
            {
                return new PlatformIndependentColor(0, 0, 255);
            }
        }

        public static PlatformIndependentColor White
        {
            get
            {
                return new PlatformIndependentColor(255, 255, 255);
            }
        }

        public static PlatformIndependentColor Purple
        {
            get
            {
                return new PlatformIndependentColor(128, 0, 128);
            }
        }

        /// <summary>
        ///   Hellgrau der Farbe #D9D9D9
        /// </summary>
        public static PlatformIndependentColor LightGray
        {
            get { return new PlatformIndependentColor(0xd9, 0xd9, 0xd9); }
        }

        /// <summary>
        ///   Dunkelgrau der Farbe #A9A9A9
        /// </summary>
        public static PlatformIndependentColor DarkGray
        {
            get { return new PlatformIndependentColor(0xa9, 0xa9, 0xa9); }
        }

        /// <summary>
        ///   Lachs der Farbe #FA8072
        /// </summary>
        public static PlatformIndependentColor Salmon
        {
            get { return new PlatformIndependentColor(250, 128, 114); }
        }


        /// <summary>
        ///   Dunkelblau der Farbe #00008B
        /// </summary>
        public static PlatformIndependentColor DarkBlue
        {
            get
            {
                return new PlatformIndependentColor(0, 0, 139);
            }
        }

        /// <summary>
        ///   Gelb der Farbe #FFFF00
        /// </summary>
        public static PlatformIndependentColor Yellow
        {
            get
            {
                return new PlatformIndependentColor(255, 255, 0);
            }
        }

        /// <summary>
        ///   Türkis der Farbe #00FFFF
        /// </summary>
        public static PlatformIndependentColor Cyan
        {
            get
            {
                return new PlatformIndependentColor(0, 255, 255);
            }
        }
        #endregion

        #region properties

        /// <summary>
        ///   Prüft ob die Farbe vollständig transparent ist
        /// </summary>
        public bool IsTransparent
        {
            get
            {
                // Only alpha is checked, so any colour with A=0 counts as transparent whatever its
                // RGB values.
                return A == 0;
            }
        }

        /// <summary>
        ///   Prüft ob die Farbe weiss ist
        /// </summary>
        public bool IsWhite
        {
            get
            {
                // Alpha is ignored here, so a fully transparent white still counts as white.
                return R == 255 && G == 255 && B == 255;
            }
        }

        #endregion

        #region Conversion

        public System.Drawing.Color ToColor()
        {
            // The argument order matches Color.FromArgb(alpha, red, green, blue). Channels are
            // already in range, so this cannot throw for range reasons.
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }
        #endregion

        #region Implicit Operator

        ///<summary>
        ///  Direkte Umwandlung von <c>PlatformIndependentColor</c> in eine System.Drawing.Color Struktur.
        /// </summary>
        /// <param name="color"> Objekt das umgewandelt wird. </param>
        public static implicit operator System.Drawing.Color(PlatformIndependentColor color)
        {
            // A null colour throws instead of silently turning into an empty Color.
            Guard.ThrowIfNull(color, "color");
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }


        #endregion
    }
}
