using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zalvero.Common.GeoCoding
{
	/// <summary>
	/// Stellt Geodaten vom Typ Multipolygon dar. Multipolygon ist eine Liste aus Polygonen.
	/// </summary>
	public class MultiPolygon : List<Polygon>, IGeography
	{
		public MultiPolygon()
		{
		}

		public MultiPolygon(int capacity) : base(capacity)
		{
		}

		public MultiPolygon(IEnumerable<Polygon> collection) : base(collection)
		{
		}

		public override string ToString()
		{
			return string.Join(";", this.Select(item => item.ToString()));
		}

		/// <summary>
		/// Wandelt in das Well-known-text (WKT)-Format um.
		/// </summary>
		public string ToWellKnownText()
		{
			var builder = new StringBuilder();
			builder.Append("MULTIPOLYGON (");
			for (var i = 0; i < Count; i++)
			{
				builder.Append("((");
				// Strips each polygon's own POLYGON (( ... )) wrapper so only its coordinate list
				// sits inside the multipolygon's double parentheses.
				builder.Append(this[i].ToWellKnownText().Replace("POLYGON ((", "").Replace("))", ""));
				builder.Append("))");
				// Separator only between polygons, never after the last.
				if (i < Count - 1)
				{
					builder.Append(", ");
				}
			}

			builder.Append(")");
			return builder.ToString();
		}

		public VERectangle GetBounds()
		{
			// There is no neutral empty rectangle to return, so an empty multipolygon cannot have
			// bounds.
			if (Count == 0)
			{
				throw new InvalidOperationException("Muss mindestens ein Element enthalten");
			}

			// Seeds with the first polygon's bounds and unions the rest into it.
			var bounds = this[0].GetBounds();
			for (var i = 1; i < Count; i++)
			{
				bounds = VERectangle.Union(bounds, this[i].GetBounds());
			}

			return bounds;
		}

		/// <summary>
		/// Parst den im <see cref="MultiPolygon.ToString"/> erzeugten String in ein neues MultiPolygon.
		/// </summary>
		public static MultiPolygon Parse(string s)
		{
			Guard.ThrowIfNullOrEmpty(s, nameof(s));
			// Splits on ';' to match ToString, which joins polygon strings with ';'.
			return new MultiPolygon(s.Split(';').Select(item => Polygon.Parse(item)));
		}
		

		/// <summary>
		/// Versucht den im <see cref="MultiPolygon.ToWellKnownText"/> erzeugten String zu parsen.
		/// </summary>
		/// <remarks>
		/// Hinweis: Die Methode kann keine WKTs lesen, die aus Viva Earth Exportiert oder von einer anderen WKT-Implementierung erzeugt werden.
		/// Beispiel: "MULTIPOLYGON (((13.97079704083418 50.962064946814326, 13.970738985149673 50.96249293593417, 13.970710577846718 50.96256952774554, 13.969949160803756 50.96402274488056, 13.969620852879265 50.96391270760896, 13.971260620201337 50.96231486730883, 13.970618913491703 50.96162296630245, 13.969401055654193 50.96038639376007, 13.969500990514715 50.960275254658166, 13.96959640671567 50.96018734610413, 13.96967237847379 50.960157416779796, 13.969738640410142 50.9601738868693, 13.969978776810893 50.96025144747149, 13.974262757711686 50.95940927366786, 13.97079704083418 50.962064946814326)))"
		/// </remarks>
		internal static MultiPolygon ParseWkt(string wkt)
		{
			if (!wkt.StartsWith("MULTIPOLYGON (((")) throw new FormatException("MultiPolygon-WKT muss mit \"MULTIPOLYGON (((\" anfangen");
			if (!wkt.EndsWith(")))")) throw new FormatException("MultiPolygon-WKT muss mit \")))\" enden");
			
			// Substring(15) drops "MULTIPOLYGON ((" and keeps one '('; after ", " is collapsed,
			// "),(" separates polygons and the leftover parentheses are removed before rewrapping
			// each piece as POLYGON.
			return new MultiPolygon(wkt.Substring(15).Replace(", ", ",").Split(new[] { "),(" }, StringSplitOptions.RemoveEmptyEntries)
				.Select(item => Polygon.ParseWktCore(string.Format("POLYGON (({0}))", item.Replace("(", "").Replace(")", "")))));
		}
	}
}
