/*
 * Holds an ordered ring of VELatLong points and converts it to and from two text forms:
 * space-separated "lon,lat" pairs, and WKT "POLYGON ((...))". Points can be appended freely, but
 * RawPoints, ClosedCirclePoints and GetBounds refuse rings with fewer than three points.
 * CreateCircle builds a closed ring around a centre by stepping bearings on a sphere. ParseWkt
 * hands MULTIPOLYGON input to MultiPolygon.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Zalvero.Common.GeoCoding
{
    public class Polygon : IGeography
    {
        /// <summary>
        /// Points in insertion order. Nothing here closes the ring on its own; ClosedCirclePoints
        /// adds the closing point only to its copy.
        /// </summary>
        readonly List<VELatLong> _points = new List<VELatLong>();

        public Polygon() { }

        public Polygon(IEnumerable<VELatLong> points)
        {
            Guard.ThrowIfNull(points, nameof(points));
            // AddRange enumerates the sequence at once, so a lazy Select such as the one in Parse
            // runs here, and its parse errors come out of this constructor.
            _points.AddRange(points);
        }

        #region Points

        public void AddPoint(VELatLong point)
        {
            _points.Add(point);
        }

        public void AddPoints(IEnumerable<VELatLong> points)
        {
            Guard.ThrowIfNull(points, nameof(points));
            _points.AddRange(points);
        }

        public Polygon Reverse()
        {
            // Reverses a copy and leaves this polygon's order unchanged.
            var points = new List<VELatLong>(_points);
            points.Reverse();
            return new Polygon(points);
        }

        public List<VELatLong> RawPoints()
        {
            if (_points.Count < 3)
            {
                throw new InvalidOperationException(ExceptionMessages.PolygonNeedsMinThreePoints);
            }
            // Returns a copy, so callers can change the list without touching this polygon.
            return new List<VELatLong>(_points);
        }

        public ReadOnlyCollection<VELatLong> ClosedCirclePoints()
        {
            if (_points.Count < 3)
            {
                throw new InvalidOperationException(ExceptionMessages.PolygonNeedsMinThreePoints);
            }

            var rawPoints = new List<VELatLong>(_points);
            // Equals compares latitude and longitude exactly. A,B,C becomes A,B,C,A, while A,B,C,A
            // stays as it is.
            if (!_points[0].Equals(_points[_points.Count - 1]))
            {
                rawPoints.Add(_points[0]);
            }
            return rawPoints.AsReadOnly();
        }

        #endregion

        #region Parsing

        public static Polygon Parse(string s)
        {
            Guard.ThrowIfNullOrEmpty(s, nameof(s));
            // Expects the ToString form, e.g. "11.5,48.1 11.6,48.2 11.7,48.1"; each
            // space-separated item goes to VELatLong.Parse.
            return new Polygon(s.Split(' ').Select(item => VELatLong.Parse(item)));
        }

        #endregion

        #region WKT

        public static IGeography ParseWkt(string wkt)
        {
            Guard.ThrowIfNull(wkt, nameof(wkt));
            if (wkt.StartsWith("POLYGON", StringComparison.OrdinalIgnoreCase))
            {
                return ParseWktCore(wkt);
            }
            if (wkt.StartsWith("MULTIPOLYGON", StringComparison.OrdinalIgnoreCase))
            {
                return MultiPolygon.ParseWkt(wkt);
            }
            throw new ArgumentException("Nicht unterstützter WKT-Typ");
        }

        internal static Polygon ParseWktCore(string wkt)
        {
            if (!wkt.StartsWith("POLYGON ((", StringComparison.OrdinalIgnoreCase))
            {
                throw new FormatException("Polygon-WKT muss mit \"POLYGON ((\" anfangen");
            }
            if (!wkt.EndsWith("))", StringComparison.OrdinalIgnoreCase))
            {
                throw new FormatException("Polygon-WKT muss mit \"))\" enden");
            }
            // "POLYGON ((" has 10 characters and "))" has 2, so the Substring keeps only the list
            // between them. For example, "POLYGON ((1 2, 3 4, 5 6))" yields "1 2, 3 4, 5 6", and
            // each comma-separated piece is read as "lon lat".
            return new Polygon(wkt.Substring(10, wkt.Length - 12).Split(',').Select(point => VELatLong.ParseWktCoordinates(point)));
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            return string.Join(" ", _points.Select(point => point.ToString()));
        }

        public string ToWellKnownText()
        {
            var sb = new StringBuilder();
            // Writes the points exactly as stored and adds no closing point. The ", " separator
            // suits ParseWktCore, since ParseWktCoordinates trims the leading space.
            sb.Append("POLYGON ((");
            for (int i = 0; i < _points.Count; i++)
            {
                sb.Append(_points[i].WellKnownTextCore());
                if (i < _points.Count - 1)
                {
                    sb.Append(", ");
                }
            }
            sb.Append("))");
            return sb.ToString();
        }

        #endregion

        #region Creation

        public static Polygon CreateCircle(VELatLong loc, double radius, int count)
        {
            if (radius <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(radius), radius, "Radius must be >0");
            }
            if (count < 4)
            {
                throw new ArgumentOutOfRangeException(nameof(count), count, "Count must be >=4");
            }
            double lat1 = VELatLong.ToRad(loc.Latitude);
            double lon1 = VELatLong.ToRad(loc.Longitude);
            // Dividing by 6378, the value of VELatLong.EarthRadius, turns the radius into the
            // angular distance in radians that the formulas below use.
            double d_rad = radius / 6378d;
            var points = new List<VELatLong>();
            // Step between bearings in whole degrees. Convert.ToInt32 rounds, so count 4 gives 90
            // and count 7 gives 51. For very large counts the rounded step would be 0, and holding
            // it at 1 lets the loop end.
            int steps = Math.Max(1, Convert.ToInt32(360f / count));
            int brng = 360;

            // Bearings run from 360 down to just above 0. A step of 90 gives 360, 270, 180 and 90,
            // four points. A step of 51 gives eight points, since 360 - 7*51 = 3 is still above 0.
            while (brng > 0)
            {
                double brng_rad = VELatLong.ToRad(brng);
                // Destination on a sphere from the start point, the bearing and the angular
                // distance. Longitude is not wrapped, so near the ±180 meridian lon2 can leave the
                // allowed range, and the VELatLong constructor then throws.
                double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d_rad) + Math.Cos(lat1) * Math.Sin(d_rad) * Math.Cos(brng_rad));
                double lon2 = lon1 + Math.Atan2(Math.Sin(brng_rad) * Math.Sin(d_rad) * Math.Cos(lat1), Math.Cos(d_rad) - Math.Sin(lat1) * Math.Sin(lat2));
                var lonLat2 = new VELatLong(VELatLong.ToDeg(lat2), VELatLong.ToDeg(lon2));
                points.Add(lonLat2);
                brng -= steps;
            }

            var p = new Polygon();
            p.AddPoints(points);
            // Repeats the first point to close the ring, so count 4 yields five points.
            p.AddPoint(points[0]);

            return p;
        }

        #endregion

        #region Bounds

        public VERectangle GetBounds()
        {
            if (_points.Count < 3)
            {
                throw new InvalidOperationException(ExceptionMessages.PolygonNeedsMinThreePoints);
            }
            return VERectangle.Union(_points);
        }

        #endregion
    }
}
