/*
 * Turns one already split line of the 2004 case file into an IFallLine by keeping each of its 25
 * positional columns as a raw string and answering the interface properties from them. Most
 * properties pass their stored column through Paragraph21Line.CleanString on every read, so
 * nothing is cleaned when the object is built. Properties without a column in this format get
 * fixed values such as an empty string, "0", "1" or "DRG". The Index properties report where a
 * column sits in this layout and give -1 for Entgeltbereich, VersichertenID and Wohnort, which
 * come from no column. Those indices must stay in step with the positions the constructor reads,
 * and ToStringCore writes the raw columns back in that same order, separated by semicolons.
 */
using Zalvero.Grouper.Core;

namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Ist eine Zeile im Format <see cref="Paragraph21Version.Version2004"/> der Falldatei.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Gewartbarkeit", "CA1506:Avoid excessive class coupling", Justification = "Etwas viel. Liegt aber daran, dass eine Klasse die gesamte Zeile abbildet.")]
	internal sealed class FallLine2004 : FalldatenParagraph21Line, IFallLine
	{
		/// <summary>
		/// Column 0 as read; IK cleans it on each access, while ToStringCore writes it out
		/// unchanged.
		/// </summary>
		private readonly string ik;
		/// <summary>
		/// Column 1, which is why IndexFallnummer reports 1; Fallnummer returns this value exactly
		/// as read, without the CleanString step most other columns get.
		/// </summary>
		private readonly string fallnummer;
		private readonly string krankenkasse;
		/// <summary>
		/// Columns 3 and 4 hold birth year and month, matching IndexGeburtsjahr 3 and
		/// IndexGeburtsmonat 4.
		/// </summary>
		private readonly string geburtsjahr;
		private readonly string geburtsmonat;
		private readonly string geschlecht;
		/// <summary>
		/// Column 6, reported by IndexPLZ; PLZ cleans it and pads it on the right with 'x' to five
		/// characters, so "123" becomes "123xx", while a cleaned value of five or more characters
		/// keeps its length.
		/// </summary>
		private readonly string plz3;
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
		/// Column 16, reported by IndexPatientenNummer; Patientennummer returns it as read, without
		/// CleanString.
		/// </summary>
		private readonly string patientennummer;
		private readonly string interkurrentedialysen;
		/// <summary>
		/// Column 18; this layout has a Versorgungstage column but no Beatmungsstunden column, so
		/// Beatmungsstunden is the constant "0" and Beatmungsstunden_int, reachable only through an
		/// IFallLine reference, converts that constant with Paragraph21Helper.ConvertToInt.
		/// </summary>
		private readonly string versorgungstage;
		private readonly string behandlungsbeginn_vorstationaer;
		private readonly string behandlungstage_vorstationaer;
		private readonly string behandlungsende_nachstationaer;
		private readonly string behandlungstage_nachstationaer;
		private readonly string ik_verlegungskh;
		/// <summary>
		/// Column 24 is the last one read, so a line in this layout covers positions 0 to 24, 25
		/// columns in all.
		/// </summary>
		private readonly string belegungstage_ausserhalb_khentgg;

		/// <summary>
		/// Takes the columns of one line already split into an array; array position alone decides
		/// which field each value becomes.
		/// </summary>
		public FallLine2004(string[] fields)
		{
			// A null array is rejected here before GetField is asked for any position.
			System.Guard.ThrowIfNull(fields, nameof(fields));

			// Each column is fetched by a fixed position through GetField; moving or inserting a
			// read here shifts every later field, and the change must be matched in the Index
			// properties and in the array built by ToStringCore.
			ik = Paragraph21Line.GetField(fields, 0);
			fallnummer = Paragraph21Line.GetField(fields, 1);
			krankenkasse = Paragraph21Line.GetField(fields, 2);
			geburtsjahr = Paragraph21Line.GetField(fields, 3);
			geburtsmonat = Paragraph21Line.GetField(fields, 4);
			geschlecht = Paragraph21Line.GetField(fields, 5);
			plz3 = Paragraph21Line.GetField(fields, 6);
			aufnahmedatum = Paragraph21Line.GetField(fields, 7);
			aufnahmeanlass = Paragraph21Line.GetField(fields, 8);
			aufnahmegrund = Paragraph21Line.GetField(fields, 9);
			aufnahmegewicht = Paragraph21Line.GetField(fields, 10);
			entlassdatum = Paragraph21Line.GetField(fields, 11);
			entlassgrund = Paragraph21Line.GetField(fields, 12);
			altertage = Paragraph21Line.GetField(fields, 13);
			alterjahre = Paragraph21Line.GetField(fields, 14);
			urlaubstage = Paragraph21Line.GetField(fields, 15);
			patientennummer = Paragraph21Line.GetField(fields, 16);
			interkurrentedialysen = Paragraph21Line.GetField(fields, 17);
			versorgungstage = Paragraph21Line.GetField(fields, 18);
			behandlungsbeginn_vorstationaer = Paragraph21Line.GetField(fields, 19);
			behandlungstage_vorstationaer = Paragraph21Line.GetField(fields, 20);
			behandlungsende_nachstationaer = Paragraph21Line.GetField(fields, 21);
			behandlungstage_nachstationaer = Paragraph21Line.GetField(fields, 22);
			ik_verlegungskh = Paragraph21Line.GetField(fields, 23);
			belegungstage_ausserhalb_khentgg = Paragraph21Line.GetField(fields, 24);
		}

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public override int IndexEntgeltbereich => -1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public override int IndexFallnummer => 1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexPatientenNummer => 16;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexVersichertenID => -1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexPLZ => 6;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexWohnort => -1;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexGeburtsjahr => 3;

		/// <summary>
		/// Gibt den <see cref="ColumnIndex"/> der Falldatei im entsprechenden Format an.
		/// </summary>
		public int IndexGeburtsmonat => 4;

		/// <see cref="Paragraph21Line.Paragraph21Version"/>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2004;

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.IK"/>
		public override string IK => Paragraph21Line.CleanString(ik);

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.Standort"/>
		public override string Standort => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.Entgeltbereich"/>
		public override string Entgeltbereich => "DRG";

		/// <see cref="Zalvero.Formate.Paragraph21.IFalldatenParagraph21Line.Fallnummer"/>
		public override string Fallnummer => fallnummer;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallzusammenführungLine.Fallzusammenführung"/>
		public string Fallzusammenführung => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallzusammenführungLine.Fallzusammenführungsgrund"/>
		public string Fallzusammenführungsgrund => string.Empty;

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Krankenkasse"/>
		public string Krankenkasse => Paragraph21Line.CleanString(krankenkasse);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Geburtsjahr"/>
		public string Geburtsjahr => Paragraph21Line.CleanString(geburtsjahr);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Geburtsmonat"/>
		public string Geburtsmonat => Paragraph21Line.CleanString(geburtsmonat);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Geschlecht"/>
		public string Geschlecht => Paragraph21Line.CleanString(geschlecht);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.PLZ"/>
		public string PLZ => Paragraph21Line.CleanString(plz3).PadRight(5, 'x');

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmedatum"/>
		public string Aufnahmedatum => Paragraph21Line.CleanString(aufnahmedatum);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmeanlass"/>
		public string Aufnahmeanlass => Paragraph21Line.CleanString(aufnahmeanlass);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Aufnahmegrund"/>
		public string Aufnahmegrund => Paragraph21Line.CleanString(aufnahmegrund);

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
		public string Versorgungstage => Paragraph21Line.CleanString(versorgungstage);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Beatmungsstunden"/>
		public string Beatmungsstunden => "0";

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

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.BeurlaubungstageImBpflvEntgeltbereich"/>
		public string BeurlaubungstageImBpflvEntgeltbereich => "0";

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
			// Lists the stored raw columns in exactly the constructor's order, so each value goes
			// back to the position it was read from; the cleaned property values and fixed values
			// such as Entgeltbereich "DRG" or Beatmungsstunden "0" are not written.
			var alleFelder = new string[] { ik, fallnummer, krankenkasse, geburtsjahr, geburtsmonat,
				geschlecht, plz3, aufnahmedatum, aufnahmeanlass, aufnahmegrund, aufnahmegewicht,
				entlassdatum, entlassgrund, altertage, alterjahre, urlaubstage, patientennummer,
				interkurrentedialysen, versorgungstage, behandlungsbeginn_vorstationaer,
				behandlungstage_vorstationaer, behandlungsende_nachstationaer, behandlungstage_nachstationaer,
				ik_verlegungskh, belegungstage_ausserhalb_khentgg };

			// Joining 25 values gives 24 semicolons; a null or empty value still keeps its slot
			// between two separators, so later positions stay aligned with the layout.
			return string.Join(";", alleFelder);
		}

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.VertragskennzeichenP64Modell"/>
		public string VertragskennzeichenP64Modell => string.Empty;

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

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.Beatmungsstunden_int"/>
		int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);

		/// <see cref="Zalvero.Formate.Paragraph21.IFallLine.VersichertenID"/>
		public string VersichertenID => string.Empty;
	}
}
