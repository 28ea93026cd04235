using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Ist die ICD-Datei (§21 BPflV).
	/// </summary>
	public sealed class IcdFile : FalldatenParagraph21File<IIcdLine>
	{
		/// <summary>
		/// Ist der interessante Dateityp.
		/// </summary>
		public const string NameID = "ICD";

		/// <summary>
		/// This version is used when the constructor taking parsed lines gets an empty sequence.
		/// Otherwise that constructor takes the version from the first line only, and Any and First
		/// each enumerate the sequence. The version is also passed as the fallback to both
		/// Formaterkennung helpers. IndexFallnummer and IndexEntgeltbereich build a throwaway
		/// IcdLine from an empty string with the file's Version, so they follow whichever version
		/// was chosen here or detected.
		/// </summary>
		private const Paragraph21Version DefaultVersion = Paragraph21Version.Paragraph21Plus1_0;

		/// <param name="satz"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='satz']"/></param>
		/// <param name="fileName">Pfad zur Datei.</param>
		/// <param name="allowMultipleIknr"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='allowMultipleIknr']"/></param>
		public IcdFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false) :
			this(satz, fileName, Formaterkennung(fileName), allowMultipleIknr)
		{ }

		/// <param name="satz"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='satz']"/></param>
		/// <param name="fileName">Pfad zur Datei.</param>
		/// <param name="version"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='version']"/></param>
		/// <param name="allowMultipleIknr"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='allowMultipleIknr']"/></param>
		public IcdFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false) :
			base(satz, fileName, version, (s, v) => new IcdLine(s, v), allowMultipleIknr)
		{ }

		/// <param name="satz"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='satz']"/></param>
		/// <param name="lines">Zeilen der Falldatei.</param>
		/// <param name="allowMultipleIknr"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='allowMultipleIknr']"/></param>
		public IcdFile(IParagraph21Satz satz, System.Collections.Generic.IEnumerable<string> lines, bool allowMultipleIknr = false) :
			this(satz, IcdLine.ParseCollection(lines), Formaterkennung(lines), allowMultipleIknr)
		{ }

		/// <param name="satz"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='satz']"/></param>
		/// <param name="lines">Zeilen der Falldatei.</param>
		/// <param name="allowMultipleIknr"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='allowMultipleIknr']"/></param>
		public IcdFile(IParagraph21Satz satz, System.Collections.Generic.IEnumerable<IcdLine> lines, bool allowMultipleIknr = false) :
			this(satz, lines, lines.Any() ? lines.First().Paragraph21Version : DefaultVersion, allowMultipleIknr)
		{ }

		/// <param name="satz"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='satz']"/></param>
		/// <param name="lines">Zeilen der Falldatei.</param>
		/// <param name="version">Format der Falldatei.</param>
		/// <param name="allowMultipleIknr"><inheritdoc cref="Paragraph21File.Paragraph21File(System.IO.Stream, System.Text.Encoding)" path="/param[@name='allowMultipleIknr']"/></param>
		public IcdFile(IParagraph21Satz satz, System.Collections.Generic.IEnumerable<IcdLine> lines, Paragraph21Version version, bool allowMultipleIknr = false) :
			base(satz, lines, version, allowMultipleIknr)
		{ }

		/// <inheritdoc/>
		public override int IndexFallnummer => new IcdLine(string.Empty, Version).IndexFallnummer;

		/// <inheritdoc/>
		public override int IndexEntgeltbereich => new IcdLine(string.Empty, Version).IndexEntgeltbereich;

		/// <inheritdoc/>
		public override string Name => NameID;

		/// <inheritdoc/>
		public override bool SupportsUniqueKeys => false;

		/// <summary>
		/// Gibt das <see cref="Paragraph21Version"/> der Datei mit dem entsprechendem Dateinamen an.
		/// </summary>
		public static Paragraph21Version Formaterkennung(string fileName, Zalvero.Common.ErrorLog log = null) =>
			Formaterkennung(fileName, IcdLine.Formaterkennung, DefaultVersion, log);

		/// <summary>
		/// Gibt das <see cref="Paragraph21Version"/> der angegebenen Zeilen an.
		/// </summary>
		public static Paragraph21Version Formaterkennung(System.Collections.Generic.IEnumerable<string> lines) =>
			Formaterkennung(lines, IcdLine.Formaterkennung, DefaultVersion);
	}
}
