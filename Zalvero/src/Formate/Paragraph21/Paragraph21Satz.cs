using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Zalvero.Common;
using Zalvero.Formate.Reader;

namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Ein vollständiger Satz für den §21-Export bestehend aus Dateien für administrative Daten, Abrechnungsdaten, Personalkostendaten und Stammdaten.
	/// </summary>
	/// <remarks>
	/// Unveränderbar und threadsicher.
	/// </remarks>
	[ImmutableObject(true)]
	public sealed class Paragraph21Satz : IParagraph21Satz
	{
		/// <summary>
		/// Bezeichnung einer unbekannten §21-Version
		/// </summary>
		public const String UnknwownP21VersionName = "?";

		/// <summary>
		/// Dateien als Liste erfragen die sich auf der Festplatte befinden
		/// </summary>
		private readonly Boolean _hasRealFiles;
		/// <summary>
		/// Fall-Daten nur im Arbeitsspeicher gehalten
		/// </summary>
		/// <remarks><see cref="_hasRealFiles"/></remarks>
		private readonly List<String> _fallLines;

		#region Ctor

		/// <summary>
		/// Datei-Namen & Formaterkennung wird von den enthaltenen Klassen verwaltet
		/// </summary>
		/// <param name="files">Dateien die angelegt werden sollen</param>
		/// <param name="allowMultipleIknr">Angabe der IKNR in jeder Zeile erlaubt?</param>
		/// <param name="log">Optionale Logging-Klasse</param>
		public Paragraph21Satz(Paragraph21FileNames files, Boolean allowMultipleIknr = false, ErrorLog log = null)
			: this(files.Fab, files.Fall, files.Icd, files.Ops, files.Zalvero,
				files.Abrechnung, files.Ausbildung, files.Entgelte, files.Info, files.Kosten, files.Kostenmodul, files.Krankenhaus, files.Fusionen, files.Ausbildungskosten, files.Lei, files.Modellvorhaben, files.FallStatus, files.Pflegepersonal, files.Standorte, files.StrukturFachabteilungen, files.SelteneErkrankungen, files.Arztpersonal, files.ArztQualifikationStandort, allowMultipleIknr, log)
		{
		}

		private Paragraph21Satz(String fab, String fall, String icd, String ops, String zalvero, String abrechnung, String ausbildung,
			String entgelt, String info, String kosten, String kostenmodul, String krankenhaus, String fusionen, String ausbildungskosten, String lei, String modellvorhaben, String fallstatus, String pflegepersonal, String standorte, String strukturFachabteilungen, String selteneErkrankungen, String arztpersonal, String arztQualifikationStandort,
			Boolean allowMultipleIknr = false, ErrorLog log = null)
		{
			// Only FAB, Fall and ICD are mandatory. Null is rejected with ArgumentNullException
			// and an empty path with ArgumentException; every other file that is null or empty
			// leaves its property null.
			if (fab == null) throw new ArgumentNullException("fab");
			if (fall == null) throw new ArgumentNullException("fall");
			if (icd == null) throw new ArgumentNullException("icd");

			if (fab.Length == 0)
				throw new ArgumentException("FAB-Datei nicht optional", "fab");
			if (fall.Length == 0)
				throw new ArgumentException("Fall-Datei nicht optional", "fall");
			if (icd.Length == 0)
				throw new ArgumentException("ICD-Datei nicht optional", "icd");

			// Fall is created first because KeineZalveroDateiBei21Plus reads Fall.Version. Each
			// file detects its own format from its content, and the detection is logged to log
			// when one is given.
			this.Fall = new FallFile(this, fall, FallFile.Formaterkennung(fall, log), allowMultipleIknr);
			this.Entgelt = String.IsNullOrEmpty(entgelt) ? null : new EntgeltFile(this, entgelt, EntgeltFile.Formaterkennung(entgelt, log), allowMultipleIknr);
			this.Fab = new FabFile(this, fab, FabFile.Formaterkennung(fab, log), allowMultipleIknr);
			this.Icd = new IcdFile(this, icd, IcdFile.Formaterkennung(icd, log), allowMultipleIknr);
			this.Ops = String.IsNullOrEmpty(ops) ? null : new OpsFile(this, ops, OpsFile.Formaterkennung(ops, log), allowMultipleIknr);
			this.Abrechnung = String.IsNullOrEmpty(abrechnung) ? null : new AbrechnungFile(this, abrechnung, AbrechnungFile.Formaterkennung(abrechnung, log), allowMultipleIknr);
			this.Ausbildung = String.IsNullOrEmpty(ausbildung) ? null : new AusbildungFile(this, ausbildung, AusbildungFile.Formaterkennung(ausbildung, log), allowMultipleIknr);
			// Unlike the other files, the ZALVERO file is created without format detection or
			// log.
			this.Zalvero = String.IsNullOrEmpty(zalvero) ? null : new Zalvero21File(this, zalvero, allowMultipleIknr);
			this.Info = String.IsNullOrEmpty(info) ? null : new InfoFile(this, info, InfoFile.Formaterkennung(info, log), allowMultipleIknr);
			this.Kosten = String.IsNullOrEmpty(kosten) ? null : new KostenFile(this, kosten, KostenFile.Formaterkennung(kosten, log), allowMultipleIknr);
			this.Kostenmodul = String.IsNullOrEmpty(kostenmodul) ? null : new KostenmodulFile(this, kostenmodul, KostenmodulFile.Formaterkennung(kostenmodul, log), allowMultipleIknr);
			this.Krankenhaus = String.IsNullOrEmpty(krankenhaus) ? null : new KrankenhausFile(this, krankenhaus, KrankenhausFile.Formaterkennung(krankenhaus, log), allowMultipleIknr);
			this.Fusionen = String.IsNullOrEmpty(fusionen) ? null : new FusionenFile(this, fusionen, FusionenFile.Formaterkennung(fusionen, log), allowMultipleIknr);
			this.Ausbildungskosten = String.IsNullOrEmpty(ausbildungskosten) ? null : new AusbildungskostenFile(this, ausbildungskosten, AusbildungskostenFile.Formaterkennung(ausbildungskosten, log), allowMultipleIknr);
			this.Lei = String.IsNullOrEmpty(lei) ? null : new LeiFile(this, lei, LeiFile.Formaterkennung(lei, log), allowMultipleIknr);
			this.Modellvorhaben = String.IsNullOrEmpty(modellvorhaben) ? null : new ModellvorhabenFile(this, modellvorhaben, ModellvorhabenFile.Formaterkennung(modellvorhaben, log), allowMultipleIknr);
			this.FallStatus = String.IsNullOrEmpty(fallstatus) ? null : new FallStatusFile(this, fallstatus, FallStatusFile.Formaterkennung(fallstatus, log), allowMultipleIknr);
			this.Pflegepersonal = String.IsNullOrEmpty(pflegepersonal) ? null : new PflegepersonalFile(this, pflegepersonal, PflegepersonalFile.Formaterkennung(pflegepersonal, log), allowMultipleIknr);
			this.Standorte = String.IsNullOrEmpty(standorte) ? null : new StandorteFile(this, standorte, StandorteFile.Formaterkennung(standorte, log), allowMultipleIknr);
			this.StrukturFachabteilungen = String.IsNullOrEmpty(strukturFachabteilungen) ? null : new StrukturFachabteilungenFile(this, strukturFachabteilungen, StrukturFachabteilungenFile.Formaterkennung(strukturFachabteilungen, log), allowMultipleIknr);
			this.SelteneErkrankungen = String.IsNullOrEmpty(selteneErkrankungen) ? null : new SelteneErkrankungenFile(this, selteneErkrankungen, SelteneErkrankungenFile.Formaterkennung(selteneErkrankungen, log), allowMultipleIknr);
			this.Arztpersonal = String.IsNullOrEmpty(arztpersonal) ? null : new ArztpersonalFile(this, arztpersonal, ArztpersonalFile.Formaterkennung(arztpersonal, log), allowMultipleIknr);
			this.ArztQualifikationStandort = String.IsNullOrEmpty(arztQualifikationStandort) ? null : new ArztQualifikationStandortFile(this, arztQualifikationStandort, ArztQualifikationStandortFile.Formaterkennung(arztQualifikationStandort, log), allowMultipleIknr);

			// This check must run after Fall and Zalvero are assigned. A §21+ 1.0 set with a
			// ZALVERO file is rejected in the constructor, so no instance ever holds that
			// combination.
			KeineZalveroDateiBei21Plus();

			// This flag selects in OpenReader whether cases are read from disk or from the lines
			// held in memory.
			_hasRealFiles = true;
			FileNames = new Paragraph21FileNames
			{
				Fab = fab,
				Fall = fall,
				Icd = icd,
				Ops = ops,
				Entgelte = entgelt,
				Abrechnung = abrechnung,
				Ausbildung = ausbildung,
				Ausbildungskosten = ausbildungskosten,
				Fusionen = fusionen,
				Info = info,
				Kosten = kosten,
				Kostenmodul = kostenmodul,
				Krankenhaus = krankenhaus,
				Lei = lei,
				Modellvorhaben = modellvorhaben,
				Pflegepersonal = pflegepersonal,
				FallStatus = fallstatus,
				Zalvero = zalvero,
				Standorte = standorte,
				StrukturFachabteilungen = strukturFachabteilungen,
				SelteneErkrankungen = selteneErkrankungen,
				Arztpersonal = arztpersonal,
				ArztQualifikationStandort = arztQualifikationStandort,
			};
		}

		/// <summary>
		/// ACHTUNG: Kein Zugriff auf FAB.csv und Fall.csv vorgesehen! Die Dateien sind in dieser Instanz nicht physisch vorhanden!
		/// <para>Daten im Arbeitsspeicher behalten und Dateien <b>NICHT</b> auf der Festplatte anlegen</para>
		/// Datei-Typen werden automatisch über Sonderzeichen erkannt
		/// </summary>
		// note: es reichen die Zeilen anstatt der eigentlichen CSV-Dateien, da problemlos konvertiert werden kann: String.Join(";", lines)
		public Paragraph21Satz(IEnumerable<String> fabLines, IEnumerable<String> fallLines, IEnumerable<String> icdLines, IEnumerable<String> opsLines, IEnumerable<String> zalveroLines,
			IEnumerable<String> abrechnungLines, IEnumerable<String> ausbildungLines, IEnumerable<String> entgeltLines, IEnumerable<String> infoLines, IEnumerable<String> kostenLines, IEnumerable<String> kostenmodulLines, IEnumerable<String> krankenhausLines, IEnumerable<String> fusionenLines, IEnumerable<String> ausbildungskostenLines, IEnumerable<String> leiLines, IEnumerable<String> modellvorhabenLines, IEnumerable<String> fallstatusLines, IEnumerable<String> pflegepersonalLines, IEnumerable<String> standorteLines, IEnumerable<String> strukturFachabteilungenLines, IEnumerable<String> selteneErkrankungenLines, IEnumerable<String> arztpersonalLines, IEnumerable<String> arztQualifikationStandortLines,
			Boolean allowMultipleIknr = false)
		{
			// In this constructor only FAB, Fall, ICD, OPS and Entgelt exist. All other files stay
			// null, so HatOps and HatEntgelt are true even for empty line lists, and
			// KompletterSatz is always false.
			this.Fab = new FabFile(this, fabLines, allowMultipleIknr);
			this.Fall = new FallFile(this, fallLines, allowMultipleIknr);
			this.Icd = new IcdFile(this, icdLines, allowMultipleIknr);
			this.Ops = new OpsFile(this, opsLines, allowMultipleIknr);
			this.Zalvero = null;

			this.Abrechnung = null;
			this.Ausbildung = null;
			this.Entgelt = new EntgeltFile(this, entgeltLines, allowMultipleIknr);
			this.Info = null;
			this.Kosten = null;
			this.Kostenmodul = null;
			this.Krankenhaus = null;
			this.Fusionen = null;
			this.Ausbildungskosten = null;
			this.Lei = null;
			this.Modellvorhaben = null;
			this.FallStatus = null;
			this.Pflegepersonal = null;
			this.Standorte = null;
			this.StrukturFachabteilungen = null;
			this.SelteneErkrankungen = null;

			this.Arztpersonal = null;
			this.ArztQualifikationStandort = null;

			// Zalvero is null here, so the check always passes. It is kept so that both
			// constructors enforce the same rule.
			KeineZalveroDateiBei21Plus();

			_hasRealFiles = false;
			// No file exists on disk, so every name in FileNames stays unset.
			FileNames = new Paragraph21FileNames();

			// The case lines are copied into a list so a lazy or single-pass sequence can be read
			// again later by OpenReader.
			_fallLines = new List<String>(fallLines); // Fall-Daten im RAM halten
		}

		private void KeineZalveroDateiBei21Plus()
		{
			// Only §21+ 1.0 forbids the extra file; other §21+ versions are not checked.
			if (Fall.Version != Paragraph21Version.Paragraph21Plus1_0)
				return;
			if (Zalvero == null)
				return;

			throw new Paragraph21FileException("§21+ darf keine ZALVERO-Zusatzdatei enthalten");
		}
		#endregion

		public DatensatzFileReader21 OpenReader(AlgorithmusVwdBerechnung algoVwd)
		{
			// With real files the reader opens the case file from disk itself.
			if (_hasRealFiles)
				// Datei von Festplatte lesen
				return new DatensatzFileReader21(algoVwd, this);

			// RAM für Daten verwenden
			byte[] data;
			using (var mem = new MemoryStream())
			using (var writer = new StreamWriter(mem, System.Text.Encoding.UTF8))
			{
				// Each case line is written with a line terminator so the reader sees the same
				// line structure as in a file.
				_fallLines.ForEach(writer.WriteLine);
				// Flush is required before ToArray; otherwise bytes still buffered in the
				// StreamWriter would be missing from the data.
				writer.Flush();
				// Encoding.UTF8 writes a byte order mark at the start, so the data begins with the
				// UTF-8 preamble.
				data = mem.ToArray();
				// The reader gets a factory instead of a stream, so each call yields a fresh
				// MemoryStream over the same bytes and can be read more than once. The bytes are
				// copied out before the using block disposes the original stream.
				return new DatensatzFileReader21(() => new MemoryStream(data), algoVwd, this);
			}
		}

		#region Properties

		/// <summary>
		/// Iknr und vorgeschaltete Klartextbezeichnung
		/// </summary>
		public FabFile Fab { get; }
		/// <summary>
		/// Falldaten
		/// </summary>
		public FallFile Fall { get; }
		/// <summary>
		/// Diagnosencodes
		/// </summary>
		public IcdFile Icd { get; }
		/// <summary>
		/// Prozedurencodes
		/// </summary>
		public OpsFile Ops { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatOps { get { return Ops != null; } }
		/// <summary>
		/// Zusatzdateien ZALVERO-21
		/// </summary>
		public Zalvero21File Zalvero { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatZalvero { get { return Zalvero != null; } }
		/// <summary>
		/// Optionale Abrechnungsdaten
		/// </summary>
		public AbrechnungFile Abrechnung { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatAbrechnung { get { return Abrechnung != null; } }
		/// <summary>
		/// Optionale Ausbildungsdaten
		/// </summary>
		public AusbildungFile Ausbildung { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatAusbildung { get { return Ausbildung != null; } }
		/// <summary>
		/// Entgelte die der Gruppierung zu Grunde lagen
		/// </summary>
		public EntgeltFile Entgelt { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatEntgelt { get { return Entgelt != null; } }
		/// <summary>
		/// optionale Klartexte der Entgelte 
		/// </summary>
		public InfoFile Info { get; }

		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatInfo { get { return Info != null; } }

		/// <summary>
		/// Optionale Kostendaten
		/// </summary>
		public KostenFile Kosten { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatKosten { get { return Kosten != null; } }
		/// <summary>
		/// Optionale Kostenmodul-Daten
		/// </summary>
		public KostenmodulFile Kostenmodul { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatKostenmodul { get { return Kostenmodul != null; } }
		/// <summary>
		/// Optionale Krankenhausdaten
		/// </summary>
		public KrankenhausFile Krankenhaus { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatKrankenhaus { get { return Krankenhaus != null; } }
		/// <summary>
		/// Optionale Fusion-Daten
		/// </summary>
		/// <remarks>
		/// bis 21.2 optional
		/// <para>ab 24.0 erforderlich</para>
		/// </remarks>
		public FusionenFile Fusionen { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatFusionen { get { return Fusionen != null; } }

		/// <summary>
		/// Optionale Ausbildungskosten
		/// </summary>
		public AusbildungskostenFile Ausbildungskosten { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatAusbildungskosten { get { return Ausbildungskosten != null; } }
		/// <summary>
		/// Optionale LEI-Daten
		/// </summary>
		public LeiFile Lei { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatLei { get { return Lei != null; } }
		/// <summary>
		/// Optional: Modellvorhaben
        /// </summary>
		/// <remarks>
		/// bis 20.9 optional
		/// <para>ab 21.0 erforderlich</para>
		/// </remarks>
		public ModellvorhabenFile Modellvorhaben { get; }
        /// <summary>
        /// Existiert die Datei?
        /// </summary>
        public Boolean HatModellvorhaben { get { return Modellvorhaben != null; } }
		/// <summary>
		/// Optionale Fallstatus-Daten
		/// </summary>
		/// <remarks>
		/// bis 21.9 optional
		/// <para>ab 22.0 erforderlich</para>
		/// </remarks>
		public FallStatusFile FallStatus { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatFallStatus { get { return FallStatus != null; } }
		/// <summary>
		/// Optionale Klartexte der Pflegepersonal
		/// </summary>
		public PflegepersonalFile Pflegepersonal { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatPflegepersonal { get { return Pflegepersonal != null; } }
		/// <summary>
		/// Optionale Standorte
		/// </summary>
		public StandorteFile Standorte { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatStandorte { get { return Standorte != null; } }
		/// <summary>
		/// Optionale Struktur-, Spezialkompetenzen und Fachabteilungsbezeichungen
		/// </summary>
		public StrukturFachabteilungenFile StrukturFachabteilungen { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatStrukturFachabteilungen { get { return StrukturFachabteilungen != null; } }
		/// <summary>
		/// Optionale Seltene Erkrankungen
		/// </summary>
		public SelteneErkrankungenFile SelteneErkrankungen { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatSelteneErkrankungen { get { return SelteneErkrankungen != null; } }
		/// <summary>
		/// Optionales Arztpersonal
		/// </summary>
		public ArztpersonalFile Arztpersonal { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatArztpersonal { get { return Arztpersonal != null; } }
		/// <summary>
		/// Optionale Arztquali-Standort
		/// </summary>
		public ArztQualifikationStandortFile ArztQualifikationStandort { get; }
		/// <summary>
		/// Existiert die Datei?
		/// </summary>
		public Boolean HatArztQualifikationStandort { get { return ArztQualifikationStandort != null; } }

		/// <summary>
		/// Dateien als Liste erfragen die sich auf der Festplatte befinden
		/// </summary>
		public Paragraph21FileNames FileNames { get; }
		/// <summary>
		/// Alle ZALVERO-Dateien vorhanden (Abrechnungsdaten, Infos, Kosten, Kosten-Modul)?
		/// </summary>
		public Boolean KompletterSatz { get { return HatAbrechnung && HatAusbildung && HatEntgelt && HatInfo && HatKosten && HatKostenmodul && HatKrankenhaus; } }
		#endregion

		/// <summary>
		/// Zählt die Dateien auf die auch Zeilen enthalten
		/// </summary>
		public IEnumerable<IParagraph21File> Dateien()
		{
			// Only files that exist and contain at least one line are listed. Fall comes first and
			// the order is fixed, so callers that iterate can rely on it.
			if (Fall?.NumberOfLines > 0) yield return Fall;
			if (Fab?.NumberOfLines > 0) yield return Fab;
			if (Icd?.NumberOfLines > 0) yield return Icd;
			if (Ops?.NumberOfLines > 0) yield return Ops;
			if (Entgelt?.NumberOfLines > 0) yield return Entgelt;
			if (Abrechnung?.NumberOfLines > 0) yield return Abrechnung;
			if (Ausbildung?.NumberOfLines > 0) yield return Ausbildung;
			if (Ausbildungskosten?.NumberOfLines > 0) yield return Ausbildungskosten;
			if (Info?.NumberOfLines > 0) yield return Info;
			if (Kosten?.NumberOfLines > 0) yield return Kosten;
			if (Kostenmodul?.NumberOfLines > 0) yield return Kostenmodul;
			if (Pflegepersonal?.NumberOfLines > 0) yield return Pflegepersonal;
			if (Lei?.NumberOfLines > 0) yield return Lei;
			if (Modellvorhaben?.NumberOfLines > 0) yield return Modellvorhaben;
			if (Fusionen?.NumberOfLines > 0) yield return Fusionen;
			if (Krankenhaus?.NumberOfLines > 0) yield return Krankenhaus;
			if (FallStatus?.NumberOfLines > 0) yield return FallStatus;
			if (Standorte?.NumberOfLines > 0) yield return Standorte;
			if (StrukturFachabteilungen?.NumberOfLines > 0) yield return StrukturFachabteilungen;
			if (SelteneErkrankungen?.NumberOfLines > 0) yield return SelteneErkrankungen;

			if (ArztQualifikationStandort?.NumberOfLines > 0) yield return ArztQualifikationStandort;
			if (Arztpersonal?.NumberOfLines > 0) yield return Arztpersonal;
		}

		/// <summary>
		/// Maps each known version to its display name; any value not listed, including future enum
		/// members, yields "?".
		/// </summary>
		public static String VersionBezeichnung(Paragraph21Version version)
		{
			switch (version)
			{
				case Paragraph21Version.Version2004: return "2004";
				case Paragraph21Version.Version2005: return "2005";
				case Paragraph21Version.Version2007: return "2007";
				case Paragraph21Version.Version2010: return "2010";
				case Paragraph21Version.Version2011: return "2011";
				case Paragraph21Version.Version2012: return "2012";
				case Paragraph21Version.Version2013: return "2013";
				case Paragraph21Version.Version2014: return "2014";
				case Paragraph21Version.Version2016: return "2016";
				case Paragraph21Version.Version2018: return "2018";
				case Paragraph21Version.Version2019: return "2019";
				case Paragraph21Version.Version2020: return "2020";
				case Paragraph21Version.Version2021: return "2021";
				case Paragraph21Version.Version2022: return "2022";
				case Paragraph21Version.Version2023: return "2023";
				case Paragraph21Version.Version2024: return "2024";
				// The 2024 variants share the year and are told apart by a suffix.
				case Paragraph21Version.Version2024Hybrid: return "2024 HYB";
				case Paragraph21Version.Version2024Khtg: return "2024 KHTG";
				case Paragraph21Version.Paragraph21Plus1_0: return "§21+ 1.0";
				case Paragraph21Version.Paragraph21Plus2010: return "§21+ 2010";
				case Paragraph21Version.Paragraph21Plus2011: return "§21+ 2011";
				case Paragraph21Version.Paragraph21Plus2016: return "§21+ 2016";
				case Paragraph21Version.Paragraph21Plus2019: return "§21+ 2019";
				case Paragraph21Version.Paragraph21Plus2020: return "§21+ 2020";
				case Paragraph21Version.Paragraph21Plus2021: return "§21+ 2021";
				case Paragraph21Version.Version2010Erweitert: return "2010 ORBIS";
				default: return UnknwownP21VersionName;
			}
		}
	}
}
