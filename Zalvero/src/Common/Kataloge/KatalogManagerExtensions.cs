using System;

namespace Zalvero.Common.Kataloge
{
	public static class KatalogManagerExtensions
	{
		/// <summary>
		/// Liefert den <see cref="IDiagnosenKatalog"/> zu einem Diagnose-Code.
		/// </summary>
		/// <param name="katalogManager">Katalog-Manager</param>
		/// <param name="diagnose">Diagnose-Code</param>
		/// <returns>Zugeörnter Diagnosen-Katalog zum Code</returns>
		/// <exception cref="ArgumentNullException">Wenn <paramref name="katalogManager"/> oder <paramref name="diagnose"/> null sind.</exception>
		/// <remarks>
		/// Hinweis: Achten Sie darauf, dass der Diagnosen-Katalog in der korrekten Version mit dem Diagnose-Code übereinstimmt.
		/// Sie sollten deshalb nicht versuchen einen Diagnosen-Katalog per Hand aufzusuchen.
		/// </remarks>
		public static IDiagnosenKatalog GetDiagnosenkatalog(this IKatalogManager katalogManager, DiagnoseCode diagnose)
		{
			Guard.ThrowIfNull(katalogManager, nameof(katalogManager));
			Guard.ThrowIfNull(diagnose, nameof(diagnose));
			// The catalogue is chosen by the code's own version, so a code is always resolved
			// against the catalogue it was coded in.
			return katalogManager.GetDiagnosenkatalog(diagnose.Version);
		}

		/// <summary>
		/// Liefert den <see cref="IProzedurenKatalog"/> zu einem Prozedur-Code.
		/// </summary>
		/// <param name="katalogManager">Katalog-Manager</param>
		/// <param name="prozedur">Prozedur-Code</param>
		/// <returns>Zugeörnter Prozedur-Katalog zum Code</returns>
		/// <exception cref="ArgumentNullException">Wenn <paramref name="katalogManager"/> oder <paramref name="prozedur"/> null sind.</exception>
		/// <remarks>
		/// Hinweis: Achten Sie darauf, dass der Prozeduren-Katalog in der korrekten Version mit dem Prozeduren-Code übereinstimmt.
		/// Sie sollten deshalb nicht versuchen einen Prozeduren-Katalog per Hand aufzusuchen.
		/// </remarks>
		public static IProzedurenKatalog GetProzedurenkatalog(this IKatalogManager katalogManager, ProzedurCode prozedur)
		{
			Guard.ThrowIfNull(katalogManager, nameof(katalogManager));
			Guard.ThrowIfNull(prozedur, nameof(prozedur));
			// As with diagnoses, the procedure code's version selects the catalogue.
			return katalogManager.GetProzedurenkatalog(prozedur.Version);
		}
	}
}
