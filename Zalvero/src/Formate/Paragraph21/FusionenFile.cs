using System;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Datei mit Patientenfallverlinkungen des absendenden Krankenhauses.
	/// </summary>
	public sealed class FusionenFile : Paragraph21File<IFusionenLine>
	{
		/// <summary>
		/// ID des Dateityps.
		/// </summary>
		public const string NameID = "Fusionen";

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="FusionenFile"/> Klasse.
		/// </summary>
		/// <param name="satz">Datensatz der Datei.</param>
		/// <param name="fileName">Dateiname mit Pfad.</param>
		/// <param name="version">Version des 21er-Datensatzes der Datei.</param>
		/// <param name="allowMultipleIknr">Sollen mehrere IKNRs unterstützt werden?</param>
		public FusionenFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
			: base(satz, fileName, version, (s, v) => new FusionenLine(s, v), allowMultipleIknr)
		{
		}

		/// <summary>
		/// Der Name der Datei.
		/// </summary>
		public override string Name
		{
			get
			{
				// The constant is returned, so Name always equals NameID and the file type can be
				// checked without an instance.
				return NameID;
			}
		}

		/// <summary>
		/// Versucht, die Version des Datensatzes zu ermitteln.
		/// </summary>
		/// <param name="fileName">Dateiname.</param>
		/// <param name="log">Fehlerlog.</param>
		/// <returns>Version des Datensatzes oder unbekannt, falls es nicht erkannt wurde.</returns>
		public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
		{
			// Hands detection to the shared base routine, using the line check of FusionenLine and
			// the Paragraph21Plus1_0 argument; log may be null and is only passed on.
			return Paragraph21File<IFusionenLine>.Formaterkennung(fileName, FusionenLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
		}
	}
}
