/*
 * Immutable latitude/longitude pair with an optional Tag, range-checked on construction. It parses
 * and formats a "lon,lat" form and the WKT "lon lat" form. Equality and hashing use only the two
 * coordinates, never Tag. The degree/radian helpers are shared with Polygon's circle construction,
 * and DistanceKm hands the calculation to the DevExpress map library.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Xpf.Map;

namespace Zalvero.Common.GeoCoding
{
    [ImmutableObject(true)]
    public readonly struct VELatLong : IEquatable<VELatLong>, IGeography
    {
        public const double MinLatitude = -90;
        public const double MinLongitude = -180;
        public const double MaxLatitude = 90;
        public const double MaxLongitude = 180;
        /// <summary>
        /// Same value Polygon.CreateCircle divides a radius by to get an angular distance.
        /// </summary>
        internal const double EarthRadius = 6378;

        public VELatLong(double latitude, double longitude) : this(latitude, longitude, tag: null) { }

        public VELatLong(double latitude, double longitude, object tag)
        {
            // The bounds are inclusive, so ±90 and ±180 pass. A NaN fails both comparisons and is
            // therefore accepted.
            ThrowIfLatitudeInvalid(latitude, nameof(latitude));
            ThrowIfLongitudeInvalid(longitude, nameof(longitude));
            Latitude = latitude;
            Longitude = longitude;
            Tag = tag;
        }

        public static double DistanceKm(VELatLong p1, VELatLong p2)
        {
            // GeoPoint takes latitude first, like this type's constructor. The library's distance
            // is divided by 1000.
            var g1 = new GeoPoint(p1.Latitude, p1.Longitude);
            var g2 = new GeoPoint(p2.Latitude, p2.Longitude);
            return GeoUtils.CalculateDistance(g1, g2) / 1000;
        }

        internal static void ThrowIfLatitudeInvalid(double latitude, string argumentName)
        {
            if (latitude < MinLatitude)
            {
                throw new ArgumentOutOfRangeException(argumentName, latitude, "Latitude must be >=-90");
            }
            if (latitude > MaxLatitude)
            {
                throw new ArgumentOutOfRangeException(argumentName, latitude, "Latitude must be <=90");
            }
        }

        internal static void ThrowIfLongitudeInvalid(double longitude, string argumentName)
        {
            if (longitude < MinLongitude)
            {
                throw new ArgumentOutOfRangeException(argumentName, longitude, "Longitude must be >=-180");
            }
            if (longitude > MaxLongitude)
            {
                throw new ArgumentOutOfRangeException(argumentName, longitude, "Longitude must be <=180");
            }
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public object Tag { get; }

        public VERectangle GetBounds()
        {
            // Passes each coordinate twice, which gives a zero-size rectangle at the point.
            return new VERectangle(Latitude, Latitude, Longitude, Longitude);
        }

        #region Equality

        public bool Equals(VELatLong other)
        {
            // double.Equals counts two NaN values as equal, while the == operator below uses ==
            // and does not. Tag is ignored in both.
            return (Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is VELatLong))
            {
                return false;
            }

            return Equals((VELatLong)obj);
        }

        public static bool operator ==(VELatLong item1, VELatLong item2)
        {
            return (item1.Latitude == item2.Latitude && item1.Longitude == item2.Longitude);
        }

        public static bool operator !=(VELatLong item1, VELatLong item2)
        {
            return (item1.Latitude != item2.Latitude || item1.Longitude != item2.Longitude);
        }

        #endregion

        #region ToString, Hash

        public override string ToString()
        {
            // Longitude first, comma-separated, invariant culture. For example, new
            // VELatLong(48.1, 11.5) gives "11.5,48.1", the form Parse reads.
            return $"{Longitude.ToString(CultureInfo.InvariantCulture)},{Latitude.ToString(CultureInfo.InvariantCulture)}";
        }

        public override int GetHashCode()
        {
            // Equal coordinates print the same text and so hash alike; Tag takes no part.
            return ToString().GetHashCode();
        }

        #endregion

        #region Parsing

        public static VELatLong Parse(string s)
        {
            Guard.ThrowIfNullOrEmpty(s, nameof(s));
            if (!s.Contains(","))
            {
                throw new FormatException("Koordinaten müssen im Format Lon,Lat vorliegen");
            }
            string[] parts = s.Split(',');
            // The comma check guarantees at least two parts. Up to three are accepted, and a third
            // part is ignored.
            if (parts.Length > 3)
            {
                throw new FormatException("Koordinaten müssen im Format Lon,Lat vorliegen");
            }

            try
            {
                // parts[0] is longitude and parts[1] latitude, matching ToString. Only
                // FormatException is wrapped; an out-of-range value still fails in the constructor
                // with ArgumentOutOfRangeException.
                double longitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
                double latitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
                return new VELatLong(latitude, longitude);
            }
            catch (FormatException ex)
            {
                throw new FormatException($"Die Zeichenfolge hat ein ungültiges Format: \"{s}\"", ex);
            }
        }

        internal static VELatLong ParseWktCoordinates(string s)
        {
            Guard.ThrowIfNullOrEmpty(s, nameof(s));
            // Stripping parentheses lets WKT pieces such as "(11.5 48.1" or "5 6)" parse.
            // Splitting on a single space means doubled spaces produce an empty part, which then
            // fails as FormatException.
            string[] parts = s.Replace("(", "").Replace(")", "").Trim().Split(' ');

            try
            {
                // A piece holding a single number leaves parts[1] missing, which raises
                // IndexOutOfRangeException rather than the wrapped FormatException.
                double longitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
                double latitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
                return new VELatLong(latitude, longitude);
            }
            catch (FormatException ex)
            {
                throw new FormatException($"Die Zeichenfolge hat ein ungültiges Format: \"{s}\"", ex);
            }
        }

        #endregion

        #region Utility

        /// <summary>
        /// MaxLongitude is 180, so this is degree * π / 180; for example, 90 becomes π/2.
        /// </summary>
        internal static double ToRad(double degree) { return degree * Math.PI / MaxLongitude; }

        internal static double ToDeg(double rad) { return rad * MaxLongitude / Math.PI; }

        public string WellKnownTextCore()
        {
            // WKT order: longitude, then latitude, with a space between, e.g. "11.5 48.1".
            // ToWellKnownText wraps this as "POINT (11.5 48.1)", and Polygon joins such pieces
            // with ", ".
            return $"{Longitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.')} {Latitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.')}";
        }

        public string ToWellKnownText()
        {
            return $"POINT ({WellKnownTextCore()})";
        }

        #endregion
    }
}
