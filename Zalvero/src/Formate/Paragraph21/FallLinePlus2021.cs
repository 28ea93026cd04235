/*
 * Parses one 41-field case line in the Paragraph21Plus2021 format and writes it back. The
 * constructor reads fields 0 to 40 by position. Most fields pass through CleanString and Wohnort
 * passes through Unquote, while the identifiers and the trailing fields are stored as read.
 * ToStringCore emits the stored values, so a written line carries the processed text rather than
 * the raw input. Members that have no column in the format return constants, and a set of Index
 * properties tells callers where selected fields sit in the raw array.
 */
namespace Zalvero.Formate.Paragraph21
{
	sealed class FallLinePlus2021 : FalldatenParagraph21Line, IFallLine
	{
		/// <summary>
		/// These are kept in private fields so that the base-class overrides of IK, Standort,
		/// Entgeltbereich and Fallnummer can return them.
		/// </summary>
		readonly string ik;
		readonly string standort;
		readonly string entgeltbereich;
		readonly string fallnummer;

		public FallLinePlus2021(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// IK and Standort are cleaned, but entgeltbereich and fallnummer just below are kept
			// exactly as read, so anything comparing those two sees the raw text.
			this.ik = CleanString(GetField(fields, 0));
			this.standort = CleanString(GetField(fields, 1));

			this.entgeltbereich = GetField(fields, 2);
			this.fallnummer = GetField(fields, 3);

			// VersichertenID, field 5 and Patientennummer at index 22 are also stored without
			// cleaning.
			VersichertenID = GetField(fields, 4);
			VertragskennzeichenP64Modell = GetField(fields, 5);
			Krankenkasse = CleanString(GetField(fields, 6));
			Geburtsjahr = CleanString(GetField(fields, 7));
			Geburtsmonat = CleanString(GetField(fields, 8));
			Geschlecht = CleanString(GetField(fields, 9));
			PLZ = CleanString(GetField(fields, 10));
			// Wohnort is the only field that goes through Unquote instead of CleanString.
			Wohnort = Unquote(GetField(fields, 11));
			Aufnahmedatum = CleanString(GetField(fields, 12));
			Aufnahmeanlass = CleanString(GetField(fields, 13));
			Aufnahmegrund = CleanString(GetField(fields, 14));
			Fallzusammenführung = CleanString(GetField(fields, 15));
			Fallzusammenführungsgrund = CleanString(GetField(fields, 16));
			Aufnahmegewicht = CleanString(GetField(fields, 17));
			Entlassdatum = CleanString(GetField(fields, 18));
			Entlassgrund = CleanString(GetField(fields, 19));
			AlterTage = CleanString(GetField(fields, 20));
			AlterJahre = CleanString(GetField(fields, 21));
			Patientennummer = GetField(fields, 22);
			InterkurrenteDialysen = CleanString(GetField(fields, 23));
			Beatmungsstunden = CleanString(GetField(fields, 24));
			BehandlungsbeginnVorstationär = CleanString(GetField(fields, 25));
			BehandlungstageVorstationär = CleanString(GetField(fields, 26));
			BehandlungsendeNachstationär = CleanString(GetField(fields, 27));
			BehandlungstageNachstationär = CleanString(GetField(fields, 28));
			IkVerlegungsKh = CleanString(GetField(fields, 29));
			BelegungstageAusserhalbKhEntgG = CleanString(GetField(fields, 30));
			BeurlaubungstageImBpflvEntgeltbereich = CleanString(GetField(fields, 31));
			BesondererFallModellvorhaben = CleanString(GetField(fields, 32));
			VerweildauerIntensiv = CleanString(GetField(fields, 33));
			// Fields 34 to 40 are stored as read.
			HFA301 = GetField(fields, 34);
			HFA = GetField(fields, 35);
			TypHFA = GetField(fields, 36);
			AnzahlTeilstationäreLeistungen = GetField(fields, 37);
			FallStatus = GetField(fields, 38);
			DatumErsteSchlussrechnung = GetField(fields, 39);
			DatumLetzteRechnungskorrektur = GetField(fields, 40);
		}


		/// <summary>
		/// These indexes repeat the constructor's positions. For example, IndexPatientenNummer 22
		/// matches GetField(fields, 22) and IndexPLZ 10 matches GetField(fields, 10). If a column
		/// moves, the constructor, these properties and ToStringCore all have to change together.
		/// </summary>
		public override int IndexEntgeltbereich => 2;
		public override int IndexFallnummer => 3;

		/// <summary>
		/// These refer to positions in the incoming field array, not to the order of the properties
		/// below.
		/// </summary>
		public int IndexPatientenNummer => 22;
		public int IndexVersichertenID => 4;
		public int IndexPLZ => 10;
		public int IndexWohnort => 11;
		public int IndexGeburtsjahr => 7;
		public int IndexGeburtsmonat => 8;
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2021;
		public override string IK => ik;
		public override string Standort => standort;
		public override string Entgeltbereich => entgeltbereich;
		public override string Fallnummer => fallnummer;
		public string VersichertenID { get; }
		public string VertragskennzeichenP64Modell { get; }
		public string Krankenkasse { get; }
		public string Geburtsjahr { get; }
		public string Geburtsmonat { get; }
		public string Geschlecht { get; }
		public string PLZ { get; }
		public string Aufnahmedatum { get; }
		public string Aufnahmeanlass { get; }
		public string Aufnahmegrund { get; }
		public string Fallzusammenführung { get; }
		public string Fallzusammenführungsgrund { get; }
		public string Aufnahmegewicht { get; }
		public string Entlassdatum { get; }
		public string Entlassgrund { get; }
		public string AlterTage { get; }
		public string AlterJahre { get; }
		/// <summary>
		/// Urlaubstage, Versorgungstage, AnzahlEpisoden and the three Zusammenlegungen members are
		/// fixed values with no column behind them. They are left out of ToStringCore.
		/// </summary>
		public string Urlaubstage => "0";
		public string Patientennummer { get; }
		public string InterkurrenteDialysen { get; }
		public string Versorgungstage => "0";
		public string Beatmungsstunden { get; }
		public string BehandlungsbeginnVorstationär { get; }
		public string BehandlungstageVorstationär { get; }
		public string BehandlungsendeNachstationär { get; }
		public string BehandlungstageNachstationär { get; }
		public string IkVerlegungsKh { get; }
		public string BelegungstageAusserhalbKhEntgG { get; }
		public string BeurlaubungstageImBpflvEntgeltbereich { get; }
		public string AnzahlEpisoden => "1";
		public string ZusammenlegungenInnerhalb30Tage => "0";
		public string ZusammenlegungenKomplikation => "0";
		public string ZusammenlegungenRückverlegung => "0";
		public string HFA301 { get; }
		public string HFA { get; }
		public string TypHFA { get; }
		public string AnzahlTeilstationäreLeistungen { get; }
		public string FallStatus { get; }
		/// <summary>
		/// The integer form of Beatmungsstunden is computed from the cleaned string on each access.
		/// It can only be reached through the IFallLine interface.
		/// </summary>
		int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);
		public string Wohnort { get; }
		public string BesondererFallModellvorhaben { get; }
		public string VerweildauerIntensiv { get; }
		public string DatumErsteSchlussrechnung { get; }
		public string DatumLetzteRechnungskorrektur { get; }

		protected override string ToStringCore()
		{
			// Emits 41 values separated by 40 semicolons, in constructor order. A null member
			// concatenates as an empty slot, so the column count stays the same.
			return ik + ";"
								+ standort + ";"
								+ entgeltbereich + ";"
								+ fallnummer + ";"
								+ VersichertenID + ";"
								+ VertragskennzeichenP64Modell + ";"
								+ Krankenkasse + ";"
								+ Geburtsjahr + ";"
								+ Geburtsmonat + ";"
								+ Geschlecht + ";"
								+ PLZ + ";"
								+ Wohnort + ";"
								+ Aufnahmedatum + ";"
								+ Aufnahmeanlass + ";"
								+ Aufnahmegrund + ";"
								+ Fallzusammenführung + ";"
								+ Fallzusammenführungsgrund + ";"
								+ Aufnahmegewicht + ";"
								+ Entlassdatum + ";"
								+ Entlassgrund + ";"
								+ AlterTage + ";"
								+ AlterJahre + ";"
								+ Patientennummer + ";"
								+ InterkurrenteDialysen + ";"
								+ Beatmungsstunden + ";"
								+ BehandlungsbeginnVorstationär + ";"
								+ BehandlungstageVorstationär + ";"
								+ BehandlungsendeNachstationär + ";"
								+ BehandlungstageNachstationär + ";"
								+ IkVerlegungsKh + ";"
								+ BelegungstageAusserhalbKhEntgG + ";"
								+ BeurlaubungstageImBpflvEntgeltbereich + ";"
								+ BesondererFallModellvorhaben + ";"
								+ VerweildauerIntensiv + ";"
								+ HFA301 + ";"
								+ HFA + ";"
								+ TypHFA + ";"
								+ AnzahlTeilstationäreLeistungen + ";"
								+ FallStatus + ";"
								+ DatumErsteSchlussrechnung + ";"
								+ DatumLetzteRechnungskorrektur;
		}
	}
}
