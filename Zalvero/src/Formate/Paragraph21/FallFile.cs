using System.Collections.Generic;

namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Ist die Fall-Datei (§21 KHEntgG).
	/// </summary>
	public sealed class FallFile : FalldatenParagraph21File<FallLine>
	{
		/// <summary>
		/// Ist der interessante Dateityp.
		/// </summary>
		public const string NameID = "Fall";

		/// <summary>
		/// Used when detection gets no line (empty file or sequence); like FAB, the lower version is
		/// the safe default.
		/// </summary>
		private const Paragraph21Version DefaultVersion = Paragraph21Version.Version2010;

		/// <param name="satz">Satzdefinition (kann <b>null</b> sein)</param>
		/// <param name="fileName">Pfad zur Datei.</param>
		/// <param name="allowMultipleIknr">Mehrere IKNR zulässig?</param>
		public FallFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false) :
			this(satz, fileName, Formaterkennung(fileName), allowMultipleIknr)
		{ }

		/// <param name="satz">Satzdefinition (kann <b>null</b> sein)</param>
		/// <param name="fileName">Pfad zur Datei.</param>
		/// <param name="version">Format der Datei.</param>
		/// <param name="allowMultipleIknr">Mehrere IKNR zulässig?</param>
		public FallFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false) :
			base(satz, fileName, version, (s, v) => new FallLine(s, v), allowMultipleIknr)
		{ }

		/// <param name="satz">Satzdefinition</param>
		/// <param name="lines">Zeilen der Falldatei (ohne Kopfzeile).</param>
		/// <param name="allowMultipleIknr">Mehrere IKNR zulässig?</param>
		public FallFile(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false) :
			base(satz, FallLine.ParseCollection(lines), Formaterkennung(lines), allowMultipleIknr)
		{ }

		/// <inheritdoc/>
		public override int IndexFallnummer => new FallLine(string.Empty, Version).IndexFallnummer;

		/// <inheritdoc/>
		public override int IndexEntgeltbereich => new FallLine(string.Empty, Version).IndexEntgeltbereich;

		public int IndexPatientenNummer => new FallLine(string.Empty, Version).IndexPatientenNummer;

		public int IndexVersichertenID => new FallLine(string.Empty, Version).IndexVersichertenID;

		public int IndexPLZ => new FallLine(string.Empty, Version).IndexPLZ;

		public int IndexWohnort => new FallLine(string.Empty, Version).IndexWohnort;

		public int IndexGeburtsjahr => new FallLine(string.Empty, Version).IndexGeburtsjahr;

		public int IndexGeburtsmonat => new FallLine(string.Empty, Version).IndexGeburtsmonat;

		/// <inheritdoc/>
		public override string Name => NameID;

		/// <inheritdoc/>
		public override bool SupportsUniqueKeys => false;

		/// <summary>
		/// Gibt das <see cref="Paragraph21Version"/> der Datei mit dem entsprechendem Dateinamen an.
		/// </summary>
		public static Paragraph21Version Formaterkennung(string fileName, Zalvero.Common.ErrorLog log = null) =>
			Formaterkennung(fileName, FallLine.Formaterkennung, DefaultVersion, log);

		/// <summary>
		/// Gibt das <see cref="Paragraph21Version"/> der angegebenen Zeilen an.
		/// </summary>
		public static Paragraph21Version Formaterkennung(IEnumerable<string> lines) =>
			Formaterkennung(lines, FallLine.Formaterkennung, DefaultVersion);
	}
}
