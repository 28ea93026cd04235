/*
 * Checks the geo and drawing types: VELatLong distance, parsing and range limits, Polygon and
 * MultiPolygon with their WKT form and bounds, and VERectangle union, extension and conversion. It
 * also covers PlatformIndependentColor parsing and formatting and GradientColorizer interpolation.
 * Inputs are built inline, and exact results are expected except for distances, which get a
 * tolerance window.
 */
using System;
using System.Linq;
using Xunit;
using Zalvero.Common.Drawing;
using Zalvero.Common.GeoCoding;

namespace Zalvero.Tests
{
    public class GeoDrawingTests
    {
        [Fact]
        public void VELatLongMisstEntfernungAufDemEllipsoid()
        {
            // Flinders Peak - Buninyong, Vincenty's published example: 54972.271 m on the ellipsoid
            var flindersPeak = new VELatLong(-(37 + 57 / 60d + 3.72030 / 3600), 144 + 25 / 60d + 29.52440 / 3600);
            // Southern latitudes are negative, and degrees, minutes and seconds fold into decimal
            // degrees as d + m/60 + s/3600.
            var buninyong = new VELatLong(-(37 + 39 / 60d + 10.15610 / 3600), 143 + 55 / 60d + 35.38390 / 3600);
            // The accepted window is 4 m wide around the reference distance.
            Assert.InRange(VELatLong.DistanceKm(flindersPeak, buninyong), 54.970, 54.974);

            // Parse reads longitude first: "7.5,51.25" gives longitude 7.5 and latitude 51.25, and
            // ToString writes the same order back.
            var punkt = VELatLong.Parse("7.5,51.25");
            Assert.Equal(51.25, punkt.Latitude);
            Assert.Equal(7.5, punkt.Longitude);
            Assert.Equal("7.5,51.25", punkt.ToString());
            // A semicolon separator or a non-numeric part is a FormatException. A well-formed
            // latitude beyond 90 is an ArgumentOutOfRangeException, the same range check the
            // constructor applies.
            Assert.Throws<FormatException>(() => VELatLong.Parse("7.5;51.25"));
            Assert.Throws<FormatException>(() => VELatLong.Parse("x,51"));
            Assert.Throws<ArgumentOutOfRangeException>(() => VELatLong.Parse("7.5,91"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new VELatLong(91, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new VELatLong(0, -181));
        }

        [Fact]
        public void PolygonWktKreisUndGrenzen()
        {
            // WKT lists "longitude latitude" pairs, and this ring closes by repeating its first
            // point.
            const string wkt = "POLYGON ((7.5 51.2, 7.6 51.3, 7.7 51.2, 7.5 51.2))";
            var polygon = Assert.IsType<Polygon>(Polygon.ParseWkt(wkt));
            Assert.Equal(wkt, polygon.ToWellKnownText());
            // VERectangle takes (south, north, west, east); the three points span latitude 51.2 to
            // 51.3 and longitude 7.5 to 7.7.
            Assert.Equal(new VERectangle(51.2, 51.3, 7.5, 7.7), polygon.GetBounds());
            Assert.Throws<FormatException>(() => Polygon.ParseWkt("POLYGON((7.5 51.2, 7.6 51.3, 7.7 51.2))"));
            // The constructor accepts two points, but GetBounds on them throws; an empty
            // MultiPolygon throws the same way below.
            Assert.Throws<InvalidOperationException>(() => new Polygon(new[] { new VELatLong(1, 1), new VELatLong(2, 2) }).GetBounds());

            var mitte = new VELatLong(51, 7);
            var kreis = Polygon.CreateCircle(mitte, 10, 36).RawPoints();
            // 36 segments give 37 points because the first point is repeated at the end. The 9.95
            // to 10.05 window allows 0.5 % off the 10 km radius.
            Assert.Equal(37, kreis.Count);
            Assert.Equal(kreis[0], kreis[36]);
            Assert.All(kreis, p => Assert.InRange(VELatLong.DistanceKm(mitte, p), 9.95, 10.05));

            var zweites = new Polygon(new[] { new VELatLong(50, 6), new VELatLong(50.5, 6.5), new VELatLong(50, 6.5) });
            var multi = new MultiPolygon(new[] { polygon, zweites });
            var multiWkt = multi.ToWellKnownText();
            // Points are written as given, so the second ring prints exactly its three points, and
            // 6.0 prints as "6".
            Assert.Equal("MULTIPOLYGON (((7.5 51.2, 7.6 51.3, 7.7 51.2, 7.5 51.2)), ((6 50, 6.5 50.5, 6.5 50)))", multiWkt);
            Assert.Equal(multiWkt, Assert.IsType<MultiPolygon>(Polygon.ParseWkt(multiWkt)).ToWellKnownText());
            Assert.Equal(multi.ToString(), MultiPolygon.Parse(multi.ToString()).ToString());
            // The bounds join both parts: south 50 and west 6 come from the second polygon, north
            // 51.3 and east 7.7 from the first.
            Assert.Equal(new VERectangle(50, 51.3, 6, 7.7), multi.GetBounds());
            Assert.Throws<InvalidOperationException>(() => new MultiPolygon().GetBounds());
        }

        [Fact]
        public void RechteckVereinigtErweitertUndWirdPolygon()
        {
            var rechteck = new VERectangle(50, 51, 7, 8);
            // Union keeps the smaller south and west and the larger north and east: 50 and 8 from
            // the first rectangle, 53 and 6 from the second.
            Assert.Equal(new VERectangle(50, 53, 6, 8), VERectangle.Union(rechteck, new VERectangle(52, 53, 6, 7.5)));
            Assert.Equal(new VERectangle(49, 51, 7, 9), rechteck.Include(new VELatLong(49, 9)));
            // A point already inside returns a rectangle equal to the original.
            Assert.Equal(rechteck, rechteck.Include(new VELatLong(50.5, 7.5)));

            var polygon = rechteck.ToPolygon();
            // ToPolygon starts at the north-west corner and runs north-east, south-east and
            // south-west before returning to the start, five points in all.
            Assert.Equal(new[] { new VELatLong(51, 7), new VELatLong(51, 8), new VELatLong(50, 8), new VELatLong(50, 7), new VELatLong(51, 7) },
                polygon.RawPoints());
            Assert.Equal(rechteck, polygon.GetBounds());
        }

        [Fact]
        public void FarbenUndVerlauf()
        {
            // ParseHtml takes exactly six hex digits without '#', in either case; Html writes them
            // upper case with a leading '#'.
            Assert.Equal(PlatformIndependentColor.Salmon, PlatformIndependentColor.ParseHtml("fa8072"));
            Assert.Equal("#FA8072", PlatformIndependentColor.Salmon.Html);
            // Alpha 51 prints as 0.2, that is 51/255.
            Assert.Equal("rgba(250, 128, 114, 0.2)", PlatformIndependentColor.FromArgb(51, PlatformIndependentColor.Salmon).Css);
            Assert.Throws<FormatException>(() => PlatformIndependentColor.ParseHtml("#FA8072"));
            Assert.Throws<FormatException>(() => PlatformIndependentColor.ParseHtml("GG8072"));
            Assert.Throws<ArgumentOutOfRangeException>(() => PlatformIndependentColor.FromArgb(256, 0, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => PlatformIndependentColor.FromArgb(-1, 0, 0, 0));

            var verlauf = new GradientColorizer(PlatformIndependentColor.Black, new PlatformIndependentColor(200, 100, 50));
            Assert.Equal(PlatformIndependentColor.Black, verlauf.GetColor(0, 0, 10));
            Assert.Equal(new PlatformIndependentColor(200, 100, 50), verlauf.GetColor(10, 0, 10));
            // Colours are interpolated linearly. 5 of 0..10 is half way, so (200,100,50) becomes
            // (100,50,25); at 2.5 the blue value 12.5 ends up as 12.
            Assert.Equal(new PlatformIndependentColor(100, 50, 25), verlauf.GetColor(5, 0, 10));
            Assert.Equal(new PlatformIndependentColor(50, 25, 12), verlauf.GetColor(2.5, 0d, 10d));
            // When minimum equals maximum the start colour comes back, whether the arguments are
            // written as int or as double.
            Assert.Equal(PlatformIndependentColor.Black, verlauf.GetColor(3, 3, 3));
            Assert.Equal(PlatformIndependentColor.Black, verlauf.GetColor(3d, 3d, 3d));
            Assert.Throws<ArgumentOutOfRangeException>(() => verlauf.GetColor(11, 0, 10));
        }
    }
}
