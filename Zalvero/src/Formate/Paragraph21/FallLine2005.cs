/*
 * Turns one already split line of the 2005 case file into an IFallLine, keeping each of its 26
 * positional columns as a raw string and answering the interface properties from them. Compared
 * with FallLine2004, a Standort column at position 1 moves every later column one place right. A
 * Beatmungsstunden column is read, while Versorgungstage has no column and is the fixed "0". Most
 * properties clean their column with Paragraph21Line.CleanString on each read, and properties
 * without a column get fixed values. The Index properties must agree with the positions the
 * constructor reads, and ToStringCore writes the raw columns back in that order, separated by
 * semicolons.
 */
namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Ist eine Zeile im Format <see cref="Paragraph21Version.Version2005"/> der Falldatei.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Gewartbarkeit", "CA1506:Avoid excessive class coupling", Justification = "Etwas viel. Liegt aber daran, dass eine Klasse die gesamte Zeile abbildet.")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Gewartbarkeit", "CA1502:Avoid excessive complexity", Justification = "Etwas viel. Liegt aber daran, dass eine Klasse die gesamte Zeile abbildet.")]
	internal sealed class FallLine2005 : FalldatenParagraph21Line, IFallLine
	{
		/// <summary>
		/// Column 0 as read; IK cleans it on each access, while ToStringCore writes it out
		/// unchanged.
		/// </summary>
		private readonly string ik;
		/// <summary>
		/// Column 1 exists in this format; Standort returns it cleaned, and its presence is why
		/// every later column sits one index higher than in FallLine2004.
		/// </summary>
		private readonly string standort;
		/// <summary>
		/// Column 2, matching IndexFallnummer 2; Fallnummer returns it exactly as read, without
		/// CleanString.
		/// </summary>
		private readonly string fallnummer;
		private readonly string krankenkasse;
		/// <summary>
		/// Columns 4 and 5 hold birth year and month, matching IndexGeburtsjahr 4 and
		/// IndexGeburtsmonat 5.
		/// </summary>
		private readonly string geburtsjahr;
		private readonly string geburtsmonat;
		private readonly string geschlecht;
		/// <summary>
		/// Column 7, matching IndexPLZ 7; PLZ only cleans it and, unlike FallLine2004, does not pad
		/// it to five characters, so a short value stays short.
		/// </summary>
		private readonly string plz;
		private readonly string aufnahmedatum;
		private readonly string aufnahmeanlass;
		private readonly string aufnahmegrund;
		private readonly string aufnahmegewicht;
		private readonly string entlassdatum;
		private readonly string entlassgrund;
		private readonly string altertage;
		private readonly string alterjahre;
		private readonly string urlaubstage;
		/// <summary>
		/// Column 17, matching IndexPatientenNummer 17; Patientennummer returns it as read, without
		/// CleanString.
		/// </summary>
		private readonly string patientennummer;
		private readonly string interkurrentedialysen;
		/// <summary>
		/// Column 19; Beatmungsstunden returns it cleaned, and Beatmungsstunden_int, reachable only
		/// through an IFallLine reference, converts that cleaned text with
		/// Paragraph21Helper.ConvertToInt on each access. The value therefore comes from the file
		/// here rather than being fixed at "0".
		/// </summary>
		private readonly string beatmungsstunden;
		private readonly string behandlungsbeginn_vorstationaer;
		private readonly string behandlungstage_vorstationaer;
		private readonly string behandlungsende_nachstationaer;
		private readonly string behandlungstage_nachstationaer;
		private readonly string ik_verlegungskh;
		/// <summary>
		/// Column 25 is the last one read, giving 26 columns at positions 0 to 25.
		/// </summary>
		private readonly string belegungstage_ausserhalb_khentgg;

		/// <summary>
		/// Takes the columns of one line already split into an array; array position alone decides
		/// which field each value fills.
		/// </summary>
		public FallLine2005(string[] fields)
		{
			// A null array is rejected before GetField is asked for any position.
			System.Guard.ThrowIfNull(fields, nameof(fields));

			// Each read uses a fixed position; inserting or moving one shifts all later fields,
			// and the change must be mirrored in the Index properties and in the array built by
			// ToStringCore.
			ik = Paragraph21Line.GetField(fields, 0);
			standort = Paragraph21Line.GetField(fields, 1);
			fallnummer = Paragraph21Line.GetField(fields, 2);
			krankenkasse = Paragraph21Line.GetField(fields, 3);
			geburtsjahr = Paragraph21Line.GetField(fields, 4);
			geburtsmonat = Paragraph21Line.GetField(fields, 5);
			geschlecht = Paragraph21Line.GetField(fields, 6);
			// The postal code is read from column 7 here, one place later than in the 2004 layout
			// because of Standort.
			plz = Paragraph21Line.GetField(fields, 7);
			aufnahmedatum = Paragraph21Line.GetField(fields, 8);
			aufnahmeanlass = Paragraph21Line.GetField(fields, 9);
			aufnahmegrund = Paragraph21Line.GetField(fields, 10);
			aufnahmegewicht = Paragraph21Line.GetField(fields, 11);
			entlassdatum = Paragraph21Line.GetField(fields, 12);
			entlassgrund = Paragraph21Line.GetField(fields, 13);
			altertage = Paragraph21Line.GetField(fields, 14);
			alterjahre = Paragraph21Line.GetField(fields, 15);
			urlaubstage = Paragraph21Line.GetField(fields, 16);
			patientennummer = Paragraph21Line.GetField(fields, 17);
			interkurrentedialysen = Paragraph21Line.GetField(fields, 18);
			// Column 19 gives this format its own Beatmungsstunden value; the columns after it
			// stay at positions 20 to 25.
			beatmungsstunden = Paragraph21Line.GetField(fields, 19);
			behandlungsbeginn_vorstationaer = Paragraph21Line.GetField(fields, 20);
			behandlungstage_vorstationaer = Paragraph21Line.GetField(fields, 21);
			behandlungsende_nachstationaer = Paragraph21Line.GetField(fields, 22);
			behandlungstage_nachstationaer = Paragraph21Line.GetField(fields, 23);
			ik_verlegungskh = Paragraph21Line.GetField(fields, 24);
			belegungstage_ausserhalb_khentgg = Paragraph21Line.GetField(fields, 25);
		}

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public override int IndexEntgeltbereich => -1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public override int IndexFallnummer => 2;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexPatientenNummer => 17;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexVersichertenID => -1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexPLZ => 7;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexWohnort => -1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexGeburtsjahr => 4;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexGeburtsmonat => 5;

		/// <see cref="Paragraph21Line.Paragraph21Version"/>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2005;

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.IK"/>
		public override string IK => Paragraph21Line.CleanString(ik);

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.Standort"/>
		public override string Standort => Paragraph21Line.CleanString(standort);

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.Entgeltbereich"/>
		public override string Entgeltbereich => "DRG";

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.Fallnummer"/>
		public override string Fallnummer => fallnummer;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Krankenkasse"/>
		public string Krankenkasse => Paragraph21Line.CleanString(krankenkasse);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Geburtsjahr"/>
		public string Geburtsjahr => Paragraph21Line.CleanString(geburtsjahr);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Geburtsmonat"/>
		public string Geburtsmonat => Paragraph21Line.CleanString(geburtsmonat);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Geschlecht"/>
		public string Geschlecht => Paragraph21Line.CleanString(geschlecht);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.PLZ"/>
		public string PLZ => Paragraph21Line.CleanString(plz);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmedatum"/>
		public string Aufnahmedatum => Paragraph21Line.CleanString(aufnahmedatum);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmeanlass"/>
		public string Aufnahmeanlass => Paragraph21Line.CleanString(aufnahmeanlass);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmegrund"/>
		public string Aufnahmegrund => Paragraph21Line.CleanString(aufnahmegrund);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallzusammenführungLine.Fallzusammenführung"/>
		public string Fallzusammenführung => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallzusammenführungLine.Fallzusammenführungsgrund"/>
		public string Fallzusammenführungsgrund => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmegewicht"/>
		public string Aufnahmegewicht => Paragraph21Line.CleanString(aufnahmegewicht);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Entlassdatum"/>
		public string Entlassdatum => Paragraph21Line.CleanString(entlassdatum);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Entlassgrund"/>
		public string Entlassgrund => Paragraph21Line.CleanString(entlassgrund);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.AlterTage"/>
		public string AlterTage => Paragraph21Line.CleanString(altertage);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.AlterJahre"/>
		public string AlterJahre => Paragraph21Line.CleanString(alterjahre);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Urlaubstage"/>
		public string Urlaubstage => Paragraph21Line.CleanString(urlaubstage);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Patientennummer"/>
		public string Patientennummer => patientennummer;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.InterkurrenteDialysen"/>
		public string InterkurrenteDialysen => Paragraph21Line.CleanString(interkurrentedialysen);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Versorgungstage"/>
		public string Versorgungstage => "0";

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Beatmungsstunden"/>
		public string Beatmungsstunden => Paragraph21Line.CleanString(beatmungsstunden);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BehandlungsbeginnVorstationär"/>
		public string BehandlungsbeginnVorstationär => Paragraph21Line.CleanString(behandlungsbeginn_vorstationaer);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BehandlungstageVorstationär"/>
		public string BehandlungstageVorstationär => Paragraph21Line.CleanString(behandlungstage_vorstationaer);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BehandlungsendeNachstationär"/>
		public string BehandlungsendeNachstationär => Paragraph21Line.CleanString(behandlungsende_nachstationaer);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BehandlungstageNachstationär"/>
		public string BehandlungstageNachstationär => Paragraph21Line.CleanString(behandlungstage_nachstationaer);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.IkVerlegungsKh"/>
		public string IkVerlegungsKh => Paragraph21Line.CleanString(ik_verlegungskh);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BelegungstageAusserhalbKhEntgG"/>
		public string BelegungstageAusserhalbKhEntgG => Paragraph21Line.CleanString(belegungstage_ausserhalb_khentgg);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.AnzahlEpisoden"/>
		public string AnzahlEpisoden => "1";

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.ZusammenlegungenInnerhalb30Tage"/>
		public string ZusammenlegungenInnerhalb30Tage => "0";

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.ZusammenlegungenKomplikation"/>
		public string ZusammenlegungenKomplikation => "0";

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.ZusammenlegungenRückverlegung"/>
		public string ZusammenlegungenRückverlegung => "0";

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.HFA301"/>
		public string HFA301 => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.HFA"/>
		public string HFA => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.TypHFA"/>
		public string TypHFA => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.AnzahlTeilstationäreLeistungen"/>
		public string AnzahlTeilstationäreLeistungen => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BeurlaubungstageImBpflvEntgeltbereich"/>
		public string BeurlaubungstageImBpflvEntgeltbereich => "0";

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Beatmungsstunden_int"/>
		int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Wohnort"/>
		public string Wohnort => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BesondererFallModellvorhaben"/>
		public string BesondererFallModellvorhaben => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.FallStatus"/>
		public string FallStatus => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.VerweildauerIntensiv"/>
		public string VerweildauerIntensiv => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.DatumErsteSchlussrechnung"/>
		public string DatumErsteSchlussrechnung => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.DatumLetzteRechnungskorrektur"/>
		public string DatumLetzteRechnungskorrektur => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.Paragraph21Line.ToStringCore()"/>
		protected override string ToStringCore()
		{
			// Collects the stored raw columns in the constructor's order, so each value goes back
			// to the position it came from. Standort and Beatmungsstunden are included, while
			// fixed values such as Versorgungstage "0" or Entgeltbereich "DRG" are not written.
			var alleFelder = new string[] { ik, standort, fallnummer, krankenkasse, geburtsjahr,
				geburtsmonat, geschlecht, plz, aufnahmedatum, aufnahmeanlass, aufnahmegrund, aufnahmegewicht,
				entlassdatum, entlassgrund, altertage, alterjahre, urlaubstage, patientennummer, interkurrentedialysen,
				beatmungsstunden, behandlungsbeginn_vorstationaer, behandlungstage_vorstationaer, behandlungsende_nachstationaer,
				behandlungstage_nachstationaer, ik_verlegungskh, belegungstage_ausserhalb_khentgg };

			// Joining 26 values gives 25 semicolons; a null or empty value still keeps its slot,
			// so positions stay aligned with the layout.
			return string.Join(";", alleFelder);
		}

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.VersichertenID"/>
		public string VersichertenID => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.VertragskennzeichenP64Modell"/>
		public string VertragskennzeichenP64Modell => string.Empty;
	}
}
