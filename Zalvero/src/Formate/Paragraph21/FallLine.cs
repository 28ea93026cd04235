using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvero.Grouper;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Eine Zeile in der Fall-Datei. Stellt jedes Feld separat bereit.
	/// <para>Sollten alle Versionen widerspruchsfrei unterstützen, und der grösste gemeinsame Nenner der Formate sein.</para>
	/// </summary>
	public sealed class FallLine : FalldatenParagraph21Line, IFallLine
	{
		/// <summary>
		/// Holds the version-specific reader chosen in the constructor; all field access is
		/// delegated to it, so this class only normalises and derives values.
		/// </summary>
		private readonly IFallLine _state;

		/// <summary>
		/// Starter-Konstruktor
		/// </summary>
		/// <param name="s"></param>
		public FallLine(String s)
			: this(s, Formaterkennung(s))
		{
		}

		/// <summary>
		/// Starter-Konstruktor
		/// </summary>
		/// <param name="s"></param>
		/// <param name="version">Paragraph21-Version, um einerseits das Format festzustellen (erlaube nur durch das Format entstehende Formatfehler, keine Formaterkennung). Andererseits um die Zugriffs-Indexe richtig festzulegen.</param>
		public FallLine(String s, Paragraph21Version version)
		{
			// Every failure while splitting or mapping fields, including an unknown version, is
			// wrapped in Paragraph21FileException so callers handle one exception type for a bad
			// line; the original stays in InnerException.
			try
			{
				var v = GetFields(s);
				switch (version)
				{
					case Paragraph21Version.Version2004:
						_state = new FallLine2004(v);
						break;
					case Paragraph21Version.Version2005:
						_state = new FallLine2005(v);
						break;
					case Paragraph21Version.Version2010:
						_state = new FallLine2010(v);
						break;
					case Paragraph21Version.Paragraph21Plus1_0:
						_state = new FallLinePlus10(v);
						break;
					case Paragraph21Version.Version2013:
						_state = new FallLine2013(v);
						break;
					case Paragraph21Version.Version2014:
						_state = new FallLine2014(v);
						break;
					case Paragraph21Version.Version2016:
						_state = new FallLine2016(v);
						break;
					case Paragraph21Version.Paragraph21Plus2016:
						_state = new FallLinePlus2016(v);
						break;
					case Paragraph21Version.Version2019:
						_state = new FallLine2019(v);
						break;
					case Paragraph21Version.Paragraph21Plus2019:
						_state = new FallLinePlus2019(v);
						break;
					case Paragraph21Version.Paragraph21Plus2021:
						_state = new FallLinePlus2021(v);
						break;

					default:
						throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version) );
				}
			}
			catch (Exception ex)
			{
				throw new Paragraph21FileException(ExceptionMessages.ErrorReadingFallFile, ex);
			}
		}

		/// <summary>
		/// Index in der Datei
		/// </summary>
		public int IndexPatientenNummer
		{
			get { return _state.IndexPatientenNummer; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public override int IndexFallnummer
		{
			get { return _state.IndexFallnummer; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public int IndexVersichertenID
		{
			get { return _state.IndexVersichertenID; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public int IndexPLZ
		{
			get { return _state.IndexPLZ; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public int IndexWohnort
		{
			get { return _state.IndexWohnort; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public int IndexGeburtsjahr
		{
			get { return _state.IndexGeburtsjahr; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public int IndexGeburtsmonat
		{
			get { return _state.IndexGeburtsmonat; }
		}


		/// <summary>
		/// Index in der Datei
		/// </summary>
		public override int IndexEntgeltbereich
		{
			get { return _state.IndexEntgeltbereich; }
		}


		/// <summary>
		/// Für welche P21-Versionsnummer ist die Zeile gedacht?
		/// </summary>
		public override Paragraph21Version Paragraph21Version
		{
			get { return _state.Paragraph21Version; }
		}


		/// <summary>
		/// IK
		/// </summary>
		public override string IK
		{
			get { return Paragraph21Line.CleanIK(_state.IK); }
		}


		/// <summary>
		/// Standort
		/// </summary>
		public override string Standort
		{
			get { return _state.Standort; }
		}


		/// <summary>
		/// anwendbarer Entgeltbereich (i.d.R. "BPFV" bzw. "§21" oder "PKV" für PKV-Tage)
		/// </summary>
		public override string Entgeltbereich
		{
			get { return _state.Entgeltbereich; }
		}


		/// <summary>
		/// Fallnummer
		/// </summary>
		public override string Fallnummer
		{
			get { return _state.Fallnummer; }
		}


		/// <summary>
		/// "P64-Modell" definierendes Vertragskennzeichen
		/// </summary>
		public String VertragskennzeichenP64Modell
		{
			get { return _state.VertragskennzeichenP64Modell; }
		}


		/// <summary>
		/// IK des Kostenträgers
		/// </summary>
		public String Krankenkasse
		{
			get { return Paragraph21Line.CleanIK(_state.Krankenkasse); }
		}


		/// <summary>
		/// Geburtsjahr des Patienten
		/// </summary>
		public String Geburtsjahr
		{
			get { return _state.Geburtsjahr; }
		}


		/// <summary>
		/// Geburtsmonat des Patienten
		/// </summary>
		public String Geburtsmonat
		{
			get { return _state.Geburtsmonat; }
		}


		/// <summary>
		/// "Geschlecht", i.e. "1" = männlich, "2" = weiblich
		/// </summary>
		public String Geschlecht
		{
			get
			{
				// The letter prefixes are checked case-insensitively and in this order; a value
				// that matches none, such as an already numeric code, is passed through unchanged.
				// Example: "W" gives "2", "x" gives "0", "1" stays "1".
				if (_state.Geschlecht.StartsWith("m", StringComparison.OrdinalIgnoreCase))
				{
					return "1"; // männlich
				}
				if (_state.Geschlecht.StartsWith("w", StringComparison.OrdinalIgnoreCase))
				{
					return "2"; // weiblich
				}
				if (_state.Geschlecht.StartsWith("i", StringComparison.OrdinalIgnoreCase))
				{
					return "3"; // inter
				}
				if (_state.Geschlecht.StartsWith("d", StringComparison.OrdinalIgnoreCase))
				{
					return "4"; // divers
				}
				if (_state.Geschlecht.StartsWith("u", StringComparison.OrdinalIgnoreCase))
				{
					return "9"; // unbekannt
				}
				if (_state.Geschlecht.StartsWith("x", StringComparison.OrdinalIgnoreCase))
				{
					return "0";
				}
				return _state.Geschlecht;
			}
		}


		/// <summary>
		/// Postleitzahl des Patienten
		/// </summary>
		public String PLZ
		{
			get { return Paragraph21Helper.MaxLenString(_state.PLZ, 5); }
		}


		/// <summary>
		/// Aufnahmedatum
		/// </summary>
		public String Aufnahmedatum
		{
			get { return _state.Aufnahmedatum; }
		}


		/// <summary>
		/// Aufnahmeanlass
		/// </summary>
		public String Aufnahmeanlass
		{
			get { return _state.Aufnahmeanlass; }
		}


		/// <summary>
		/// Aufnahmegrund
		/// </summary>
		public String Aufnahmegrund
		{
			get { return _state.Aufnahmegrund; }
		}

		

		/// <summary>
		/// Aufnahmegrund als Integer
		/// </summary>
		public int Aufnahmegrund_int
		{
			get { return Paragraph21Helper.ConvertToInt(Aufnahmegrund); }
		}


		/// <summary>
		/// Fallzusammenführung
		/// </summary>
		public String Fallzusammenführung
		{
			get { return _state.Fallzusammenführung; }
		}


		/// <summary>
		/// Grund für Fallzusammenführung
		/// </summary>
		public String Fallzusammenführungsgrund
		{
			get { return _state.Fallzusammenführungsgrund; }
		}


		/// <summary>
		/// Aufnahmegewicht
		/// </summary>
		public String Aufnahmegewicht
		{
			get { return _state.Aufnahmegewicht; }
		}


		/// <summary>
		/// Entlassdatum
		/// </summary>
		public String Entlassdatum
		{
			get { return _state.Entlassdatum; }
		}
		

		/// <summary>
		/// Entlassgrund, rohes Feld
		/// </summary>
		/// <remarks>
		/// Version &lt; 3.0: nur 2-stellig. Ansonsten bis zu 4 Stellen, siehe Abrechnungsbestimmungen.
		/// </remarks>
		[Obsolete("Entlassgrund_Zweisteller oder Entlassgrund_Raw benutzen", true)]
		public String Entlassgrund
		{
			get
			{
				var result = _state.Entlassgrund;
				if (result == null)
					return null;
				// A three-character value is read as two digits plus one marker; other lengths,
				// including four, are returned whole. Example: "079" gives "07".
				if (result.Length == 3)
					return result.Substring(0, 2);
				return result;
			}
		}
		

		/// <summary>
		/// Entlassgrund, 2-steller (ohne Ermindferung-Kennzeichen)
		/// </summary>
		public String Entlassgrund_Zweisteller
		{
			get
			{
				var result = _state.Entlassgrund;
				if (result == null)
					return null;
				if (result.Length == 3)
					return result.Substring(0, 2);
				return result;
			}
		}


		/// <summary>
		/// Entlassgrund, dritte Stelle
		/// </summary>
		public String Entlassgrund_DritteStelle
		{
			get
			{
				var result = _state.Entlassgrund;
				if (result == null)
					return null;
				// Only a three-character value has a third place; two- or four-character values
				// give null, not an empty string.
				if (result.Length == 3)
					return result.Substring(2, 1);
				return null;
			}
		}


		/// <summary>
		/// Entlassgrund, rohes Feld
		/// </summary>
		/// <remarks>
		/// Version &lt; 3.0: nur 2-stellig. Ansonsten bis zu 4 Stellen, siehe Abrechnungsbestimmungen.
		/// </remarks>
		public String Entlassgrund_Raw
		{
			get { return _state.Entlassgrund; }
		}


		/// <summary>
		/// Alter Tage
		/// </summary>
		public String AlterTage
		{
			get { return _state.AlterTage; }
		}


		/// <summary>
		/// Alter Jahre
		/// </summary>
		public String AlterJahre
		{
			get { return _state.AlterJahre; }
		}


		/// <summary>
		/// Urlaubstage
		/// </summary>
		public String Urlaubstage
		{
			get { return _state.Urlaubstage; }
		}


		/// <summary>
		/// Patientennummer
		/// </summary>
		public String Patientennummer
		{
			get { return _state.Patientennummer; }
		}


		/// <summary>
		/// interkurrente Dialysen
		/// </summary>
		public String InterkurrenteDialysen
		{
			get { return _state.InterkurrenteDialysen; }
		}


		/// <summary>
		/// Versorgungstage
		/// </summary>
		public String Versorgungstage
		{
			get { return _state.Versorgungstage; }
		}


		/// <summary>
		/// Beatmungsstunden
		/// </summary>
		public String Beatmungsstunden
		{
			get { return _state.Beatmungsstunden; }
		}


		/// <summary>
		/// Behandlungsbeginn vorstationär
		/// </summary>
		public String BehandlungsbeginnVorstationär
		{
			get { return _state.BehandlungsbeginnVorstationär; }
		}


		/// <summary>
		/// Behandlungstage vorstationär
		/// </summary>
		public String BehandlungstageVorstationär
		{
			get { return _state.BehandlungstageVorstationär; }
		}


		/// <summary>
		/// Behandlungsende nachstationär
		/// </summary>
		public String BehandlungsendeNachstationär
		{
			get { return _state.BehandlungsendeNachstationär; }
		}


		/// <summary>
		/// Behandlungstage nachstationär
		/// </summary>
		public String BehandlungstageNachstationär
		{
			get { return _state.BehandlungstageNachstationär; }
		}


		/// <summary>
		/// IK des verlegenden Krankenhauses
		/// </summary>
		public String IkVerlegungsKh
		{
			get { return Paragraph21Line.CleanIK(_state.IkVerlegungsKh); }
		}


		/// <summary>
		/// Belegungstage außerhalb des Krankenhaus-Entgeltsystems
		/// </summary>
		public string BelegungstageAusserhalbKhEntgG
		{
			get { return _state.BelegungstageAusserhalbKhEntgG; }
		}


		/// <summary>
		/// Beurlaubungstage im BPflV-Entgeltbereich
		/// </summary>
		public String BeurlaubungstageImBpflvEntgeltbereich
		{
			get { return _state.BeurlaubungstageImBpflvEntgeltbereich; }
		}


		/// <summary>
		/// Beurlaubungstage im BPflV-Entgeltbereich als Integer
		/// </summary>
		public Int32 BeurlaubungstageImBpflvEntgeltbereich_int
		{
			get { return Paragraph21Helper.ConvertToInt(_state.BeurlaubungstageImBpflvEntgeltbereich); }
		}


		/// <summary>
		/// Versicherten-ID
		/// </summary>
		public String VersichertenID
		{
			get { return _state.VersichertenID; }
		}


		/// <summary>
		/// Stadt / Ort bzw. Stadt bzw. Stadtteil
		/// </summary>
		public String Wohnort
		{
			get { return _state.Wohnort; }
		}


		/// <summary>
		/// Besondere Einrichtungen/besonderer Fall (abhängig vom verwandenen DRG-Jahr) beim Modellvorhaben
		/// </summary>
		public String BesondererFallModellvorhaben
		{
			get { return _state.BesondererFallModellvorhaben; }
		}


		/// <summary>
		/// Verweildauertage Intensivmedizin
		/// </summary>
		public String VerweildauerIntensiv
		{
			get { return _state.VerweildauerIntensiv; }
		}


		/// <summary>
		/// Datum der ersten Schlussrechnung
		/// </summary>
		public String DatumErsteSchlussrechnung
		{
			get { return _state.DatumErsteSchlussrechnung; }
		}


		/// <summary>
		/// Datum der letzten Rechnungskorrektur
		/// </summary>
		public String DatumLetzteRechnungskorrektur
		{
			get { return _state.DatumLetzteRechnungskorrektur; }
		}


		/// <summary>
		/// String-Darstellung wie im ursprünglichen <see cref="String"/> verwendet
		/// </summary>
		protected override String ToStringCore()
		{
			return ((IParagraph21Line)_state).ToString();
		}



		/// <summary>
		/// Anzahl der Episoden im Fall
		/// </summary>
		public String AnzahlEpisoden
		{
			get { return _state.AnzahlEpisoden; }
		}


		/// <summary>
		/// Zusammenlegung innerhalb von 30 Tagen
		/// </summary>
		/// <remarks>
		/// Ist der Wert in der Datei leer oder "0", wird er aus dem codierten Fallzusammenführungsgrund abgeleitet.
		/// Ist auch dieser nicht vorhanden, wird "0" zurück gegeben.
		/// </remarks>
		public String ZusammenlegungenInnerhalb30Tage
		{
			get
			{
				// A value present in the file wins only when it is neither empty nor "0" after
				// trimming; "0" is treated like a missing value so the merge reason can still set
				// the flag.
				if (!String.IsNullOrEmpty(_state.ZusammenlegungenInnerhalb30Tage))
				{
					if (!FallLine.ValueIsEmptyOrZero(_state.ZusammenlegungenInnerhalb30Tage))
					{
						return _state.ZusammenlegungenInnerhalb30Tage;
					}
				}

				// Codierter Fallzusammenführungsgrund, wenn vorhanden
				if (_state.Fallzusammenführungsgrund.Length > 0)
				{
					return BoolToString( FallzusammenführungLineHelper.IstZusammenlegungInnerhalb30Tage(_state) );
				}
				else
				{
					// Weder wird in Datei etwas gefunden, noch ist der Zusammenführungsgrund bekannt.
					return "0";
				}
			}
		}



		/// <summary>
		/// Siehe <see cref="ZusammenlegungenInnerhalb30Tage"/>
		/// </summary>
		public String ZusammenlegungenKomplikation
		{
			get
			{
				if (!String.IsNullOrEmpty(_state.ZusammenlegungenKomplikation))
				{
					if (!FallLine.ValueIsEmptyOrZero(_state.ZusammenlegungenKomplikation))
					{
						return _state.ZusammenlegungenKomplikation;
					}
				}
				
				// Codierter Fallzusammenführungsgrund, wenn vorhanden
				if (_state.Fallzusammenführungsgrund.Length > 0)
				{
					return BoolToString( FallzusammenführungLineHelper.IstZusammenlegungKomplikation(_state) );
				}
				else
				{
					// Weder wird in Datei etwas gefunden, noch ist der Zusammenführungsgrund bekannt.
					return "0";
				}
			}
		}



		/// <summary>
		/// Siehe <see cref="ZusammenlegungenInnerhalb30Tage"/>
		/// </summary>
		public String ZusammenlegungenRückverlegung
		{
			get
			{
				if (!String.IsNullOrEmpty(_state.ZusammenlegungenRückverlegung))
				{
					if (!FallLine.ValueIsEmptyOrZero(_state.ZusammenlegungenRückverlegung))
					{
						return _state.ZusammenlegungenRückverlegung;
					}
				}

				// Codierter Fallzusammenführungsgrund, wenn vorhanden
				if (_state.Fallzusammenführungsgrund.Length > 0)
				{
					return BoolToString(FallzusammenführungLineHelper.IstZusammenlegungRückverlegung(_state));
				}
				else
				{
					// Weder wird in Datei etwas gefunden, noch ist der Zusammenführungsgrund bekannt.
					return _state.ZusammenlegungenRückverlegung;
				}
			}
		}

		private static Boolean ValueIsEmptyOrZero(String s)
		{
			if (String.IsNullOrEmpty(s))
				return true;
			// Surrounding whitespace is ignored, so " 0 " counts as zero, but "00" does not.
			return s.Trim().Equals("0");
		}



		private static String BoolToString(Boolean value)
		{
			return value ? "1" : "0";
		}



		/// <summary>
		/// Hauptfachabteilungsschlüssel (3-Stellen, 301-er)
		/// </summary>
		/// <remarks>
		/// Wenn im Datensatz nicht angegeben wird, wird versucht den Wert aus der Abteilungsdatei zu holen.
		/// </remarks>
		public static String GetHFA301(FallLine fall, IEnumerable<IFabLine> fabLines)
		{
			// fabLines kann leer sein

			// eigener Wert, wenn vorhanden
			if (!String.IsNullOrEmpty(fall._state.HFA301))
			{
				return fall._state.HFA301;
			}

			// Falls back to the main department from the department lines only when the case line
			// has no value; null and empty collections both end in the case line's own value.
			if (fabLines != null)
			{
				var hsab = FabLine.GetHauptabteilung(fabLines);
				if (hsab != null)
				{
					// The department key is formatted with four digits, so 100 becomes "0100" even
					// though the summary speaks of three places.
					return FabLine.Paragraph301Static(hsab).ToString("0000");
				}
			}

			// ansonsten zurück auf eigenen Wert (könnte leer sein)
			return fall._state.HFA301;
		}




		/// <summary>
		/// NICHT BENUTZEN: Hauptfachabteilungsschlüssel (3-Stellen, 301-er)
		/// </summary>
		/// <remarks>
		/// Statt dessen: <see cref="GetHFA301"/>
		/// 
		/// Wenn im Datensatz nicht angegeben wird, sollen die Zahleninhalte des Datensatzes "ABT" benutzt werden.
		/// </remarks>
		[Obsolete("Use GetHFA301() instead", true)]
		public String HFA301
		{
			get { throw new NotSupportedException(); }
		}




		/// <summary>
		/// Hauptfachabteilungsschlüssel (10-Stellen, Interne Abteilungs-Codierung)
		/// </summary>
		public static String GetHFA(FallLine fall, IEnumerable<IFabLine> fabLines)
		{
			// fabLines kann leer sein

			// eigener Wert, wenn vorhanden
			if (!String.IsNullOrEmpty(fall._state.HFA))
			{
				return fall._state.HFA;
			}

			if (fabLines != null)
			{
				var hsab = FabLine.GetHauptabteilung(fabLines);
				if (hsab != null)
				{
					return FabLine.InternerName(hsab);
				}
			}

			// ansonsten zurück auf eigenen Wert (könnte leer sein)
			return fall._state.HFA;
		}




		/// <summary>
		/// NICHT BENUTZEN: Hauptfachabteilungsschlüssel (10-Stellen, Interne Abteilungs-Codierung)
		/// </summary>
		/// <remarks>
		/// Statt dessen: <see cref="GetHFA"/>
		/// 
		/// Der 10-Stellige Schlüssel für die HSA der internen Abteilungssystematik.
		/// </remarks>
		[Obsolete("Use GetHFA instead")]
		public String HFA
		{
			get { throw new NotSupportedException(); }
		}


		/// <summary>
		/// Hauptfachabteilung Typ
		/// </summary>
		/// <remarks>
		/// Wenn im Datensatz nicht angegeben wird, sollen die Zahleninhalte des Datensatzes "ABT" benutzt werden.
		/// </remarks>
		public static Int32 GetTypHFA(FallLine fall, IEnumerable<IEntgeltLine> entgelte, IEnumerable<IFabLine> fabLines)
		{
			// entgelte & fabLines kann leer sein

			// Versuch, den Abteilungstyp anhand der Entgelte zu determinieren
			if (entgelte != null)
			{
				// The fee lines are asked first and win over the case line's own type whenever
				// they give a valid department type; only then the case line, then the department
				// lines.
				Int32 abtTypNaechstenEntgeltdatensatz = EntgeltLine.GetTypHfa(entgelte);
				if (Zalvero.Common.Abteilungstyp.IsValid(abtTypNaechstenEntgeltdatensatz))
				{
					return abtTypNaechstenEntgeltdatensatz;
				}
			}

			// eigener Wert, wenn vorhanden
			if (!String.IsNullOrEmpty(fall._state.TypHFA))
			{
				// A non-empty own value is returned even if it is not a valid department type;
				// validity is checked only for the values from fee and department lines.
				return Paragraph21Helper.ConvertToInt(fall._state.TypHFA);
			}

			// Wert aus HFA-Datensätzen
			if (fabLines != null)
			{
				var hsab = FabLine.GetHauptabteilung(fabLines);
				if (hsab != null)
				{
					int abtTyp = FabLine.GetAbteilungstypParagraph21Plus(hsab);
					if (Zalvero.Common.Abteilungstyp.IsValid(abtTyp))
					{
						return abtTyp;
					}
				}
			}

			// ansonsten zurück auf eigenen Wert (könnte leer sein)
			return Paragraph21Helper.ConvertToInt(fall._state.TypHFA);
		}




		/// <summary>
		/// Hauptfachabteilung Typ
		/// </summary>
		/// <remarks>
		/// Statt dessen: <see cref="GetTypHFA"/>
		/// </remarks>
		public String TypHFA
		{
			get { throw new NotSupportedException("Use GetTypHFA() instead"); }
		}



		/// <summary>
		/// Anzahl teilstationärer Leistungen
		/// </summary>
		public String AnzahlTeilstationäreLeistungen
		{
			get { return _state.AnzahlTeilstationäreLeistungen; }
		}


		/// <summary>
		/// Fallstatus
		/// </summary>
		public String FallStatus
		{
			get { return _state.FallStatus; }
		}


		// +++ Zusätzliche Datums-Formate für .NET
		// zum leichteren Rechnen mit den Daten
		

		private DateTime? _Aufnahmedate;


		/// <summary>
		/// <see cref="Aufnahmedatum"/> als .Net-System-Datetime
		/// </summary>
		/// <exception cref="Paragraph21FileException">Wenn das Aufnahmedatum nicht gültig ist</exception>
		public DateTime Aufnahmedate
		{
			get
			{
				try
				{
					// The parsed date is cached after the first successful read; a failed parse
					// leaves the cache empty, so the next access parses and throws again.
					if (!_Aufnahmedate.HasValue)
					{
						_Aufnahmedate = Paragraph21Helper.ConvertToDate( Aufnahmedatum ); // Schnappt selber, wenn ungültig (o.ä.)

						// Rejects dates a SQL datetime column cannot store, so later database
						// writes do not fail with a less specific error.
						if (!_Aufnahmedate.Value.IsValidSqlDateTime())
						{
							// Datum außerhalb von technisch (SQL) darstellbarem Datumsbereich
							_Aufnahmedate = null;
							throw new Paragraph21FileException(string.Format("Ungültige Datumsangabe in Fall (Fallnummer \"{0}\": Aufnahmedatum=\"{1}\")", Fallnummer, Aufnahmedatum));
						}
					}

					return _Aufnahmedate.Value;
				}
				catch (ArgumentOutOfRangeException ex)
				{
					// Technisch ungültige Datumsangabe
					throw new Paragraph21FileException(string.Format("Ungültige Datumsangabe in Fall (Fallnummer \"{0}\": Aufnahmedatum=\"{1}\")", Fallnummer, Aufnahmedatum), ex);
				}
				catch (Grouper.InvalidDateTimeException ex)
				{
					// Technisch ungültige Datumsangabe
					throw new Paragraph21FileException(string.Format("Ungültige Zeitangabe in Fall (Fallnummer \"{0}\": Aufnahmedatum=\"{1}\")", Fallnummer, Aufnahmedatum), ex);
				}
			}
		}



		private DateTime? _Entlassdate;

			


		/// <summary>
		/// <see cref="Entlassdatum"/> als .Net-System-Datetime
		/// </summary>
		/// <exception cref="Paragraph21FileException">Wenn das Entlassdatum nicht gültig ist</exception>
		public DateTime Entlassdate
		{
			get
			{
				try
				{
					if (!_Entlassdate.HasValue)
					{
						_Entlassdate = Paragraph21Helper.ConvertToDate( Entlassdatum ); // Schnappt selber, wenn ungültig (o.ä.)

						if (!_Entlassdate.Value.IsValidSqlDateTime())
						{
							// Datum außerhalb von technisch (SQL) darstellbarem Datumsbereich
							_Entlassdate = null;
							throw new Paragraph21FileException(string.Format("Ungültige Datumsangabe in Fall (Fallnummer \"{0}\": Entlassdatum=\"{1}\")", Fallnummer, Entlassdatum));
						}
					}

					return _Entlassdate.Value;
				}
				catch (ArgumentOutOfRangeException ex)
				{
					// Technisch ungültige Datumsangabe
					throw new Paragraph21FileException(string.Format("Ungültige Datumsangabe in Fall (Fallnummer \"{0}\": Entlassdatum=\"{1}\")", Fallnummer, Entlassdatum), ex);
				}
				catch (Grouper.InvalidDateTimeException ex)
				{
					// Technisch ungültige Datumsangabe
					throw new Paragraph21FileException(string.Format("Ungültige Zeitangabe in Fall (Fallnummer \"{0}\": Entlassdatum=\"{1}\")", Fallnummer, Entlassdatum), ex);
				}
			}
		}

		/// <summary>
		/// <see cref="Beatmungsstunden"/> als Integer
		/// </summary>
		public Int32 Beatmungsstunden_int
		{
			get { return Paragraph21Helper.ConvertToInt(Beatmungsstunden); }
		}
		

		/// <summary>
		/// Bestimmt anhand des Aufnahmeanlasses, ob dies eine Aufnahme oder Verlegung ist.
		/// </summary>
		/// <returns>1 = Verlegung, 2 = Aufnahme</returns>
		public static int GetAufnahmeart(string aufnahmeanlass)
		{
			Guard.ThrowIfNull(aufnahmeanlass, "aufnahmeanlass");

			// alle die mit V, K, A anfangen sind Verlegungen, ansonsten sind es Aufnahmen
			if (aufnahmeanlass.StartsWith("v", StringComparison.OrdinalIgnoreCase)) return 1;
			// Codes starting with V, K or A count as transfers (1); every other code, including an
			// empty one, counts as an admission (2). Example: "a" gives 1, "E" gives 2.
			if (aufnahmeanlass.StartsWith("k", StringComparison.OrdinalIgnoreCase)) return 1;
			if (aufnahmeanlass.StartsWith("a", StringComparison.OrdinalIgnoreCase)) return 1;

			return 2;
		}

		/// <summary>
		/// Bestimmt anhand des Aufnahmeanlasses, ob dies eine Aufnahme oder Verlegung ist.
		/// </summary>
		public int Aufnahmeart
		{
			get
			{
				return GetAufnahmeart(this.Aufnahmeanlass);
			}
		}
		

		/// <summary>
		/// Gibt an, ob der Aufnahmegrund zu einer vorstationären Behandlung gehört.
		/// </summary>
		public static Boolean IstVorstationär(IFallLine line)
		{
			return Paragraph21Helper.IstVorstationär(Paragraph21Helper.ConvertToInt(line.Aufnahmegrund));
		}


		/// <summary>
		/// Gibt an, ob der Aufnahmegrund zu einer vorstationären Behandlung gehört.
		/// </summary>
		public Boolean Vorstationär
		{
			get { return IstVorstationär(this); }
		}




		/// <summary>
		/// Gibt an, ob der Aufnahmegrund zu einer teilstationären Behandlung gehört.
		/// </summary>
		public static Boolean IstTeilstationär(IFallLine line)
		{
			return Paragraph21Helper.IstTeilstationär(Paragraph21Helper.ConvertToInt(line.Aufnahmegrund));
		}

		
		/// <summary>
		/// Gibt an, ob der Aufnahmegrund zu einer teilstationären Behandlung gehört.
		/// </summary>
		public Boolean Teilstationär
		{
			get { return IstTeilstationär(this); }
		}


		
		/// <summary>
		/// Gibt an, ob der Aufnahmegrund zu einer integrierten Versorgung gehört.
		/// </summary>
		public static bool IstIntegrierteVersorgung(IFallLine line)
		{
			return Paragraph21Helper.IstIntegrierteVersorgung(Paragraph21Helper.ConvertToInt(line.Aufnahmegrund));
		}


		/// <summary>
		/// Gibt an, ob der Aufnahmegrund zu einer integrierten Versorgung gehört.
		/// </summary>
		public bool IntegrierteVersorgung
		{
			get { return IstIntegrierteVersorgung(this); }
		}




		/// <summary>
		/// Bestimmt anhand des Aufnahmeanlasses, ob es sich um einen Fall mit Begleitpersonenentgelt handelt
		/// </summary>
		public Boolean Begleitperson
		{
			get { return IstBegleitperson(this); }
		}


		/// <summary>
		/// Bestimmt anhand des Aufnahmeanlasses, ob es sich um einen Fall mit Begleitpersonenentgelt handelt
		/// </summary>
		public static Boolean IstBegleitperson(IFallLine line)
		{
			return Paragraph21Helper.IstBegleitperson(line.Aufnahmeanlass);
		}



		private Boolean EntgeltbereichIstPia
		{
			get { return "PIA".Equals(Entgeltbereich, StringComparison.OrdinalIgnoreCase); }
		}


		/// <summary>
		/// Ist eine Hauptdiagnose erwartet?
		/// </summary>
		/// <returns>TRUE, wenn eine Hauptdiagnose üblicherweise erwartet wird.</returns>
		public Boolean HauptdiagnoseErwartet
		{
			get
			{
				// PIA cases, pre-inpatient cases and companion-person cases are not expected to
				// carry a main diagnosis; all others are.
				if (EntgeltbereichIstPia || Vorstationär || Begleitperson)
					return false;

				return true;
			}
		}



		/// <summary>
		/// Ist eine Prozedureneintrag erwartet?
		/// </summary>
		/// <returns>TRUE, wenn Prozedurendaten üblicherweise erwartet wird.</returns>
		public Boolean ProzedurenErwartet
		{
			get
			{
				// Only pre-inpatient and companion-person cases are exempt from procedures; PIA
				// cases are still expected to have them.
				if (Vorstationär || Begleitperson)
					return false;

				return true;
			}
		}


		/// <summary>
		/// Bestimmt anhand des Aufnahmeanlasses "A", ob der Patient im verlegenden Krankenhaus weniger als 24 Stunden behandelt wurde
		/// </summary>
		public bool BehandlungImVerlegendenHausUnter24h
		{
			// Only a leading "A" counts, case-insensitive; Aufnahmeanlass must not be null here.
			get { return Aufnahmeanlass.StartsWith("A", StringComparison.OrdinalIgnoreCase); }
		}



		/// <summary>
		/// <see cref="VerweildauerIntensiv"/> als Double
		/// </summary>
		public double VerweildauerIntensiv_Dbl
		{
			get { return Paragraph21Helper.ConvertToDouble(VerweildauerIntensiv); }
		}



		/// <summary>
		/// Format der Zeile anhand der Anzahl der Spalten erkennen
		/// </summary>
		public static Paragraph21Version Formaterkennung(String s)
		{
			// The column count alone selects the version, so two versions with the same count
			// cannot both be detected; a new version needs a unique count here and a matching case
			// in the constructor. Paragraph21Plus1_0 has no count and is reached only by passing
			// the version explicitly.
			int fields = Paragraph21Line.CountFields(s);
			switch (fields)
			{
				case 25:
					return Paragraph21Version.Version2004;
				case 26:
					return Paragraph21Version.Version2005;
				case 29:
					return Paragraph21Version.Version2010;
				case 30:
					return Paragraph21Version.Version2013;
				case 31:
					return Paragraph21Version.Version2014;
				case 33:
					return Paragraph21Version.Version2016;
				case 34:
					return Paragraph21Version.Version2019;
				case 38:
					return Paragraph21Version.Paragraph21Plus2016;
				case 39:
					return Paragraph21Version.Paragraph21Plus2019;
				case 41:
					return Paragraph21Version.Paragraph21Plus2021;
				default:
					// Any count not listed fails here, before a FallLine is constructed, so an
					// unknown layout never reaches the per-version readers.
					throw new ArgumentException(String.Format( "Unbekanntes Format: Datei Fall enthält {0} Spalten", fields));
			}
		}




		/// <summary>
		/// Fall-Zeilen-Sammlung aus Textzeilen-Sammlung extrahieren
		/// </summary>
		/// <param name="lines"></param>
		/// <returns></returns>
		public static IEnumerable<FallLine> ParseCollection(IEnumerable<String> lines)
		{
			// Evaluated lazily: each line is parsed only while the result is enumerated, and a bad
			// line throws at that point, not when this method returns.
			return lines.Select(s => new FallLine(s));
		}


		/// <summary>
		/// Only single-letter codes are listed, so anything longer, such as "V1", is never found.
		/// </summary>
		static readonly HashSet<string> GültigeAufnahmeanlässe = new HashSet<string>(new []{"V", "E", "Z", "B", "N", "G", "K", "A", "R"});

		/// <summary>
		/// Prüft, ob der Aufnahmeanlass ein gültiger Aufnahmeanlass ist.
		/// </summary>
		/// <remarks>
		/// Nur einstellige Codes. Codes mit zweiter Zahl (z.B. "V1") sind immer ungültig.
		/// </remarks>
		public static bool GültigerAufnahmeanlass(string aufnahmeanlass)
		{
			// Comparison is through ToUpper, so lowercase input is accepted; null input throws
			// before the lookup.
			return GültigeAufnahmeanlässe.Contains(aufnahmeanlass.ToUpper());
		}



		/// <summary>
		/// For each hundred from 1 to 9, the codes x01 to x07 and x21 to x27 are always valid, and
		/// x41 to x47 only from 2005. The 600 group differs: before 2005 only 601 and 621 are
		/// valid. Example: 147 is valid for 2005 but not for 2004.
		/// </summary>
		private static HashSet<int> GültigeAufnahmegründe(int jahr)
		{
			var result = new HashSet<int>();

			result.Add(101);
			result.Add(102);
			result.Add(103);
			result.Add(104);
			result.Add(105);
			result.Add(106);
			result.Add(107);

			result.Add(121);
			result.Add(122);
			result.Add(123);
			result.Add(124);
			result.Add(125);
			result.Add(126);
			result.Add(127);

			if (jahr >= 2005)
			{
				result.Add(141);
				result.Add(142);
				result.Add(143);
				result.Add(144);
				result.Add(145);
				result.Add(146);
				result.Add(147);
			}

			result.Add(201);
			result.Add(202);
			result.Add(203);
			result.Add(204);
			result.Add(205);
			result.Add(206);
			result.Add(207);

			result.Add(221);
			result.Add(222);
			result.Add(223);
			result.Add(224);
			result.Add(225);
			result.Add(226);
			result.Add(227);

			if (jahr >= 2005)
			{
				result.Add(241);
				result.Add(242);
				result.Add(243);
				result.Add(244);
				result.Add(245);
				result.Add(246);
				result.Add(247);
			}

			result.Add(301);
			result.Add(302);
			result.Add(303);
			result.Add(304);
			result.Add(305);
			result.Add(306);
			result.Add(307);

			result.Add(321);
			result.Add(322);
			result.Add(323);
			result.Add(324);
			result.Add(325);
			result.Add(326);
			result.Add(327);

			if (jahr >= 2005)
			{
				result.Add(341);
				result.Add(342);
				result.Add(343);
				result.Add(344);
				result.Add(345);
				result.Add(346);
				result.Add(347);
			}

			result.Add(401);
			result.Add(402);
			result.Add(403);
			result.Add(404);
			result.Add(405);
			result.Add(406);
			result.Add(407);

			result.Add(421);
			result.Add(422);
			result.Add(423);
			result.Add(424);
			result.Add(425);
			result.Add(426);
			result.Add(427);

			if (jahr >= 2005)
			{
				result.Add(441);
				result.Add(442);
				result.Add(443);
				result.Add(444);
				result.Add(445);
				result.Add(446);
				result.Add(447);
			}

			result.Add(501);
			result.Add(502);
			result.Add(503);
			result.Add(504);
			result.Add(505);
			result.Add(506);
			result.Add(507);

			result.Add(521);
			result.Add(522);
			result.Add(523);
			result.Add(524);
			result.Add(525);
			result.Add(526);
			result.Add(527);

			if (jahr >= 2005)
			{
				result.Add(541);
				result.Add(542);
				result.Add(543);
				result.Add(544);
				result.Add(545);
				result.Add(546);
				result.Add(547);
			}

			result.Add(601);
			result.Add(621);
			if (jahr >= 2005)
			{
				result.Add(602);
				result.Add(603);
				result.Add(604);
				result.Add(605);
				result.Add(606);
				result.Add(607);

				result.Add(622);
				result.Add(623);
				result.Add(624);
				result.Add(625);
				result.Add(626);
				result.Add(627);

				result.Add(641);
				result.Add(642);
				result.Add(643);
				result.Add(644);
				result.Add(645);
				result.Add(646);
				result.Add(647);
			}

			result.Add(701);
			result.Add(702);
			result.Add(703);
			result.Add(704);
			result.Add(705);
			result.Add(706);
			result.Add(707);

			result.Add(721);
			result.Add(722);
			result.Add(723);
			result.Add(724);
			result.Add(725);
			result.Add(726);
			result.Add(727);

			if (jahr >= 2005)
			{
				result.Add(741);
				result.Add(742);
				result.Add(743);
				result.Add(744);
				result.Add(745);
				result.Add(746);
				result.Add(747);
			}

			result.Add(801);
			result.Add(802);
			result.Add(803);
			result.Add(804);
			result.Add(805);
			result.Add(806);
			result.Add(807);

			result.Add(821);
			result.Add(822);
			result.Add(823);
			result.Add(824);
			result.Add(825);
			result.Add(826);
			result.Add(827);

			if (jahr >= 2005)
			{
				result.Add(841);
				result.Add(842);
				result.Add(843);
				result.Add(844);
				result.Add(845);
				result.Add(846);
				result.Add(847);
			}

			result.Add(901);
			result.Add(902);
			result.Add(903);
			result.Add(904);
			result.Add(905);
			result.Add(906);
			result.Add(907);

			result.Add(921);
			result.Add(922);
			result.Add(923);
			result.Add(924);
			result.Add(925);
			result.Add(926);
			result.Add(927);

			if (jahr >= 2005)
			{
				result.Add(941);
				result.Add(942);
				result.Add(943);
				result.Add(944);
				result.Add(945);
				result.Add(946);
				result.Add(947);
			}

			return result;
		}



		/// <summary>
		/// Gültigkeit von <see cref="Aufnahmegrund"/>
		/// </summary>
		public static bool GültigerAufnahmegrund(int jahr, int aufnahmegrund)
		{
			// The set is rebuilt on every call, so each check allocates a new set for the given
			// year.
			return GültigeAufnahmegründe(jahr).Contains(aufnahmegrund);
		}



		/// <summary>
		/// Hilfsmethode für P21+, um die ZALVERO21-Zeilen zu registrieren.
		/// </summary>
		public void RegisterZalvero21Line(Zalvero21Line line)
		{
			// A §21+ 1.0 line cannot take a ZALVERO line; every other version accepts one, and a
			// second call replaces the earlier line.
			if (_state is FallLinePlus10)
			{
				throw new InvalidOperationException("§21+ Datensatz erlaubt keine ZALVERO-Datei");
			}

			_zalvero21Line = line;
		}
		Zalvero21Line _zalvero21Line;
	}
}
