using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Common.GeoCoding
{
	/// <summary>
	/// Immutable lat/lon box; equality compares all four bounds exactly, with no tolerance.
	/// </summary>
	public readonly struct VERectangle : System.IEquatable<VERectangle>
	{
		public VERectangle(double minLat, double maxLat, double minLon, double maxLon)
		{
			// Every bound is validated, so any rectangle built from Include or Union also rejects
			// out-of-range coordinates.
			VELatLong.ThrowIfLatitudeInvalid(minLat, nameof(minLat));
			VELatLong.ThrowIfLatitudeInvalid(maxLat, nameof(maxLat));
			VELatLong.ThrowIfLongitudeInvalid(minLon, nameof(minLon));
			VELatLong.ThrowIfLongitudeInvalid(maxLon, nameof(maxLon));
			MinLatitude = minLat;
			MaxLatitude = maxLat;
			MinLongitude = minLon;
			MaxLongitude = maxLon;
		}

		public double MinLatitude { get; }
		public double MaxLatitude { get; }
		public double MinLongitude { get; }
		public double MaxLongitude { get; }

		public bool Equals(VERectangle other)
		{
			return MinLatitude == other.MinLatitude && MaxLatitude == other.MaxLatitude &&
					MinLongitude == other.MinLongitude && MaxLongitude == other.MaxLongitude;
		}

		public static bool operator ==(VERectangle item1, VERectangle item2)
		{
			return item1.MinLatitude == item2.MinLatitude && item1.MaxLatitude == item2.MaxLatitude &&
					item1.MinLongitude == item2.MinLongitude && item1.MaxLongitude == item2.MaxLongitude;
		}

		public static bool operator !=(VERectangle item1, VERectangle item2)
		{
			return item1.MinLatitude != item2.MinLatitude || item1.MaxLatitude != item2.MaxLatitude ||
					item1.MinLongitude != item2.MinLongitude || item1.MaxLongitude != item2.MaxLongitude;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (!(obj is VERectangle))
			{
				return false;
			}

			return Equals((VERectangle)obj);
		}

		public override int GetHashCode()
		{
			var latMin = MinLatitude;
			// The variable named latCenter actually holds MinLongitude; the hash mixes min
			// latitude, min longitude and both extents.
			var latCenter = MinLongitude;
			var latSize = MaxLatitude - MinLatitude;
			var lonSize = MaxLongitude - MinLongitude;
			// ReSharper disable once RedundantCast
			return unchecked((int)((uint)latMin ^ (((uint)latCenter << 13) | ((uint)latCenter >> 19)) ^ (((uint)latSize << 26) | ((uint)latSize >> 6)) ^
								   (((uint)lonSize << 7) | ((uint)lonSize >> 25))));
		}

		/// <summary>
		/// Returns a new box grown just enough to contain the point; a point already inside yields
		/// equal bounds.
		/// </summary>
		public VERectangle Include(VELatLong point)
		{
			double longMin = System.Math.Min(MinLongitude, point.Longitude);
			double longMax = System.Math.Max(MaxLongitude, point.Longitude);
			double latMin = System.Math.Min(MinLatitude, point.Latitude);
			double latMax = System.Math.Max(MaxLatitude, point.Latitude);
			return new VERectangle(latMin, latMax, longMin, longMax);
		}

		/// <summary>
		/// Gets this rectangle northwest corner.
		/// </summary>
		public VELatLong NorthWest => new VELatLong(MaxLatitude, MinLongitude);

		/// <summary>
		/// Gets this rectangle northeast corner.
		/// </summary>
		public VELatLong NorthEast => new VELatLong(MaxLatitude, MaxLongitude);

		/// <summary>
		/// Gets this rectangle southwest corner.
		/// </summary>
		public VELatLong SouthWest => new VELatLong(MinLatitude, MinLongitude);

		/// <summary>
		/// Gets this rectangle southeast corner.
		/// </summary>
		public VELatLong SouthEast => new VELatLong(MinLatitude, MaxLongitude);

		/// <summary>
		/// Erzeugt ein <see cref="VERectangle"/> anhand der angegebenen Ecken.
		/// </summary>
		/// <param name="northWest">nordwestliche Ecke des Rechtecks</param>
		/// <param name="southEast">südöstliche Ecke des Rechtecks</param>
		/// <returns>Rechteck, dass auf den angegebenen Koordinaten basiert</returns>
		public static VERectangle CreateRectangle(VELatLong northWest, VELatLong southEast)
		{
			// The north-west corner supplies max latitude and min longitude, the south-east corner
			// min latitude and max longitude.
			return new VERectangle(southEast.Latitude, northWest.Latitude, northWest.Longitude, southEast.Longitude);
		}

		/// <summary>
		/// Erstellt ein <see cref="Polygon"/> in cw-Format, das dieses Rechteck darstellt.
		/// </summary>
		public Polygon ToPolygon()
		{
			// Repeats NorthWest at the end so the ring is closed, as polygon rings require.
			return new Polygon((IEnumerable<VELatLong>)new[] { NorthWest, NorthEast, SouthEast, SouthWest, NorthWest });
		}

		/// <summary>
		/// Erstellt ein umfassendes Rechteck for die zwei angegebenen Rechtecke.
		/// </summary>
		public static VERectangle Union(VERectangle rect1, VERectangle rect2)
		{
			// Takes the outer bounds of both boxes; no antimeridian handling, longitudes are
			// compared as plain numbers.
			double latMin = System.Math.Min(rect1.MinLatitude, rect2.MinLatitude);
			double latMax = System.Math.Max(rect1.MaxLatitude, rect2.MaxLatitude);
			double longMin = System.Math.Min(rect1.MinLongitude, rect2.MinLongitude);
			double longMax = System.Math.Max(rect1.MaxLongitude, rect2.MaxLongitude);
			return new VERectangle(latMin, latMax, longMin, longMax);
		}

		/// <summary>
		/// Erstellt ein Rechteck, das alle angegebenen Punkten enthält.
		/// </summary>
		public static VERectangle Union(IEnumerable<VELatLong> points)
		{
			Guard.ThrowIfNull(points, nameof(points));
			// An empty sequence would return the inverted start box, so at least one point is
			// required.
			Guard.ThrowIfEmpty(points, nameof(points), "Muss mindestens einen Punkt enthalten");

			// Start with inverted bounds (min 90, max -90, min lon 180, max lon -180) so the first
			// Include replaces every side with that point's values.
			var initialBounds = new VERectangle(90, -90, 180, -180);
			foreach (var latLongPoint in points)
			{
				initialBounds = initialBounds.Include(latLongPoint);
			}

			return initialBounds;
		}
	}
}
