namespace Zalvero.Formate.Paragraph21
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Zalvero.Common;


	/// <summary>
	/// Stellt die Strukturdatei "Fallstatus" bereit.
	/// </summary>
	public class FallStatusFile : FalldatenParagraph21File<IFallStatusLine>
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="FallStatusFile"/>-Klasse.
		/// </summary>
		/// <param name="satz">
		/// Der Paragraph-21-Satz, dem die Datei zugeordnet wird.
		/// </param>
		/// <param name="fileName">
		/// Der Pfads- und Dateiname der einzulesenden Strukturdatei.
		/// </param>
		/// <param name="version">
		/// Der Formatzustand der Strukturdatei.
		/// </param>
		/// <param name="allowMultipleIknr">
		/// Bestimmt, ob Datensätze in der Datei von mehreren IK-Nummern stammen dürfen.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// Der Satz ist ein <b>null</b>-Verweis (<b>Nothing</b> in Visual Basic).
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// Der Name der Strukturdatei ist ein <b>null</b>-Verweis (<b>Nothing</b> in Visual Basic) 
		/// oder ein Leerstring ("").
		/// </exception>
		/// <exception cref="System.IO.FileNotFoundException">
		/// Die Datei ist nicht vorhanden.
		/// </exception>
		/// <exception cref="Paragraph21FileException">
		/// Beim Einlesen der Datei trat ein Fehler auf.
		/// </exception>
		public FallStatusFile(IParagraph21Satz satz, string fileName, Paragraph21Version version,
			bool allowMultipleIknr = false)
			: base(
				satz,
				fileName,
				version,
				(s, v) => new FallStatusLine(s, v),
				allowMultipleIknr)
		{
		}
		/// <summary>
		/// Detects the version by reading the file itself before the main constructor runs, so an
		/// unknown column count fails before any line is built.
		/// </summary>
		public FallStatusFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false)
			: this(
				satz,
				fileName,
				Formaterkennung(fileName),
				allowMultipleIknr)
		{
		}
		/// <summary>
		/// Every line is parsed on its own with its own format detection, and the file version
		/// comes separately from Formaterkennung over the same lines.
		/// </summary>
		public FallStatusFile(
			IParagraph21Satz satz, 
			IEnumerable<string> lines,
			bool allowMultipleIknr = false)
			: base(
				satz, 
				FallStatusLine.ParseCollection(lines), 
				Formaterkennung(lines),
				allowMultipleIknr)
		{
		}

		/// <summary>
		/// Takes the version from the first line. An empty sequence falls back to DefaultVersion.
		/// Mixed versions in the sequence are not checked here. The sequence is enumerated more
		/// than once, so it should be a materialised collection.
		/// </summary>
		public FallStatusFile(
			IParagraph21Satz satz, 
			IEnumerable<FallStatusLine> lines,
			bool allowMultipleIknr = false)
			: base(
				satz, 
				lines,
				lines.Any() ? lines.First().Paragraph21Version : DefaultVersion,
				allowMultipleIknr)
		{
		}

		#endregion


		#region Public Members

		#region Static

		/// <summary>
		/// Plus 2016 is passed as the fallback version, and it is also the only one FallStatusLine
		/// recognises.
		/// </summary>
		public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null) =>
			Formaterkennung(fileName, FallStatusLine.Formaterkennung, Paragraph21Version.Paragraph21Plus2016, log);

		public static Paragraph21Version Formaterkennung(IEnumerable<string> lines) =>
			Formaterkennung(lines, FallStatusLine.Formaterkennung, Paragraph21Version.Paragraph21Plus2016);
		#endregion

		#endregion


		#region Properties

		/// <summary>
		/// Liefert den Index der Spalte, welche den "einheitlicher Entgeltbereich" enthält.
		/// </summary>
		public override int IndexEntgeltbereich => 
			new FallStatusLine(string.Empty, Version).IndexEntgeltbereich;

		/// <summary>
		/// Liefert den Index der Spalte, welche die "krankenhausinterne eindeutige Fallnummer" enthält.
		/// </summary>
		public override int IndexFallnummer => 
			new FallStatusLine(string.Empty, Version).IndexFallnummer;

		/// <summary>
		/// Liefert den offiziellen Namen der Datei.
		/// </summary>
		public override string Name => NameID;


		#endregion Properties


		#region Other Members

		/// <summary>
		/// Public constant that Name returns; changing it changes the reported file name.
		/// </summary>
		public const string NameID = "Fallstatus";

		const Paragraph21Version DefaultVersion = Paragraph21Version.Paragraph21Plus2016;

		#endregion
	}
}
