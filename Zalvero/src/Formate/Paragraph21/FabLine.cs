namespace Zalvero.Formate.Paragraph21
{
	using System;
	using System.Linq;
	using Zalvero.Common;
	using Zalvero.Common.Kataloge;


	#region FabLine2019

	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Fab" im Formatzustand 2019 bereit.
	/// </summary>
	internal sealed class FabLine2019 : FalldatenParagraph21Line, IFabLine
	{
		/// <summary>
		/// The four case-identifying columns sit in private fields because the base class declares
		/// them as overridable members.
		/// </summary>
		private readonly string _ik;
		private readonly string _standort;
		private readonly string _entgeltbereich;
		private readonly string _fallnummer;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="FabLine2019"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public FabLine2019(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// The 2019 format has no Behandlungsort column, so Abteilungsname follows the case
			// number directly at index 4; 8 columns in all, matching ToStringCore.
			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);
			Abteilungsname = GetField(fields, 4);
			Aufnahmedatum = GetField(fields, 5);
			Entlassdatum = GetField(fields, 6);
			KennungIntensivbett = GetField(fields, 7);
        }


		/// <summary>
		/// Must agree with the GetField index used for _entgeltbereich in the constructor; both are
		/// 2 in every Fab variant here.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		/// <summary>
		/// Must agree with the GetField index used for _fallnummer; changing one without the other
		/// breaks lookups made by column index.
		/// </summary>
		public override int IndexFallnummer => 3;


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2019;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _ik;

		/// <summary>
		/// Liefert den krankenhaus-internen Namen des Standortes, der in der Vereinbarung
		/// gemäß § 21 Krankenhausentgeltgesetz benannt wurde.
		/// </summary>
		public override string Standort => _standort;

		/// <summary>
		/// Liefert den einheitlichen Entgeltbereich.
		/// </summary>
		public override string Entgeltbereich => _entgeltbereich;

		/// <summary>
		/// Liefert die krankenhausinterne, eindeutige und fallbezogene Nummer.
		/// </summary>
		public override string Fallnummer => _fallnummer;

		/// <summary>
		/// Liefert die Standortnummer gemäß Datensatz "Standorte".
		/// </summary>
		public string StandortnummerBehandlungsort => String.Empty;

		/// <summary>
		/// Liefert den Namen der Abteilung am Behandlungsort.
		/// </summary>
		public string Abteilungsname { get; }

		/// <summary>
		/// Liefert das Datum der Aufnahme in die Abteilung.
		/// </summary>
		public string Aufnahmedatum { get; }

		/// <summary>
		/// Liefert das Datum der Entlassung aus der Abteilung.
		/// </summary>
		public string Entlassdatum { get; }

		/// <summary>
		/// Liefert den vom Krankenhaus gepflegten internen Namen der Abteilung.
		/// </summary>
		public string InternerName_Echt => Abteilungsname;

		/// <summary>
		/// Liefert die Station.
		/// </summary>
		public string Station => String.Empty;

		/// <summary>
		/// Liefert den Typ der Fachabteilung.
		/// </summary>
		public string FabTyp => String.Empty;

		/// <summary>
		/// Liefert die Kennung, ob es sich um ein Intensivbett handelt.
		/// </summary>
		public string KennungIntensivbett { get; }

		/// <summary>
		/// Liefert die Anzahl der Beatmungsstunden.
		/// </summary>
		public string Beatmungsstunden => String.Empty;


		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
            _ik + ";" +
            _standort + ";" +
            _entgeltbereich + ";" +
            _fallnummer + ";" +
            Abteilungsname + ";" +
            Aufnahmedatum + ";" +
            Entlassdatum + ";" +
            KennungIntensivbett;
	}

	#endregion


	#region FabLine2020

	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Fab" im Formatzustand 2020 bereit.
	/// </summary>
	internal sealed class FabLine2020 : FalldatenParagraph21Line, IFabLine
	{
		private readonly string _ik;
		private readonly string _standort;
		private readonly string _entgeltbereich;
		private readonly string _fallnummer;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="FabLine2020"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public FabLine2020(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// The 2020 format adds StandortnummerBehandlungsort at index 4 and shifts the
			// department columns by one (9 columns). Entgeltbereich and Fallnummer keep indices 2
			// and 3.
			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);
			StandortnummerBehandlungsort = GetField(fields, 4);
			Abteilungsname = GetField(fields, 5);
			Aufnahmedatum = GetField(fields, 6);
			Entlassdatum = GetField(fields, 7);
			KennungIntensivbett = GetField(fields, 8);
        }


		/// <summary>
		/// Unchanged from 2019 because the new column was inserted after the case number.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2020;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _ik;

		/// <summary>
		/// Liefert den krankenhaus-internen Namen des Standortes, der in der Vereinbarung
		/// gemäß § 21 Krankenhausentgeltgesetz benannt wurde.
		/// </summary>
		public override string Standort => _standort;

		/// <summary>
		/// Liefert den einheitlichen Entgeltbereich.
		/// </summary>
		public override string Entgeltbereich => _entgeltbereich;

		/// <summary>
		/// Liefert die krankenhausinterne, eindeutige und fallbezogene Nummer.
		/// </summary>
		public override string Fallnummer => _fallnummer;

		/// <summary>
		/// Liefert die Standortnummer gemäß Datensatz "Standorte".
		/// </summary>
		public string StandortnummerBehandlungsort { get; }

		/// <summary>
		/// Liefert den Namen der Abteilung am Behandlungsort.
		/// </summary>
		public string Abteilungsname { get; }

		/// <summary>
		/// Liefert das Datum der Aufnahme in die Abteilung.
		/// </summary>
		public string Aufnahmedatum { get; }

		/// <summary>
		/// Liefert das Datum der Entlassung aus der Abteilung.
		/// </summary>
		public string Entlassdatum { get; }

		/// <summary>
		/// Liefert den vom Krankenhaus gepflegten internen Namen der Abteilung.
		/// </summary>
		public string InternerName_Echt => Abteilungsname;

		/// <summary>
		/// Liefert die Station.
		/// </summary>
		public string Station => String.Empty;

		/// <summary>
		/// Liefert den Typ der Fachabteilung.
		/// </summary>
		public string FabTyp => String.Empty;

		/// <summary>
		/// Liefert die Kennung, ob es sich um ein Intensivbett handelt.
		/// </summary>
		public string KennungIntensivbett { get; }

		/// <summary>
		/// Liefert die Anzahl der Beatmungsstunden.
		/// </summary>
		public string Beatmungsstunden => String.Empty;


		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
			_ik + ";" +
			_standort + ";" +
			_entgeltbereich + ";" +
			_fallnummer + ";" +
			StandortnummerBehandlungsort + ";" +
			Abteilungsname + ";" +
			Aufnahmedatum + ";" +
			Entlassdatum + ";" +
			KennungIntensivbett;
	}

	#endregion


	#region FabLinePlus2019

	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Fab" im Formatzustand Plus 2019 bereit.
	/// </summary>
	internal sealed class FabLinePlus2019 : FalldatenParagraph21Line, IFabLine
	{
		private readonly string _ik;
		private readonly string _standort;
		private readonly string _entgeltbereich;
		private readonly string _fallnummer;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="FabLinePlus2019"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public FabLinePlus2019(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// The Plus 2019 format keeps the 2019 layout for indices 0 to 7 and appends
			// InternerName_Echt, Station and FabTyp (11 columns). StandortnummerBehandlungsort and
			// Beatmungsstunden are not in the file and stay empty.
			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);
			Abteilungsname = GetField(fields, 4);
			Aufnahmedatum = GetField(fields, 5);
			Entlassdatum = GetField(fields, 6);
			KennungIntensivbett = GetField(fields, 7);
			InternerName_Echt = GetField(fields, 8);
			Station = GetField(fields, 9);
			FabTyp = GetField(fields, 10);
		}


		/// <summary>
		/// The extra Plus columns are appended at the end, so the key column indices stay the same
		/// as in 2019.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2019;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _ik;

		/// <summary>
		/// Liefert den krankenhaus-internen Namen des Standortes, der in der Vereinbarung
		/// gemäß § 21 Krankenhausentgeltgesetz benannt wurde.
		/// </summary>
		public override string Standort => _standort;

		/// <summary>
		/// Liefert den einheitlichen Entgeltbereich.
		/// </summary>
		public override string Entgeltbereich => _entgeltbereich;

		/// <summary>
		/// Liefert die krankenhausinterne, eindeutige und fallbezogene Nummer.
		/// </summary>
		public override string Fallnummer => _fallnummer;

		/// <summary>
		/// Liefert die Standortnummer gemäß Datensatz "Standorte".
		/// </summary>
		public string StandortnummerBehandlungsort => String.Empty;

		/// <summary>
		/// Liefert den Namen der Abteilung am Behandlungsort.
		/// </summary>
		public string Abteilungsname { get; }

		/// <summary>
		/// Liefert das Datum der Aufnahme in die Abteilung.
		/// </summary>
		public string Aufnahmedatum { get; }

		/// <summary>
		/// Liefert das Datum der Entlassung aus der Abteilung.
		/// </summary>
		public string Entlassdatum { get; }

		/// <summary>
		/// Liefert den vom Krankenhaus gepflegten internen Namen der Abteilung.
		/// </summary>
		public string InternerName_Echt { get; }

		/// <summary>
		/// Liefert die Station.
		/// </summary>
		public string Station { get; }

		/// <summary>
		/// Liefert den Typ der Fachabteilung.
		/// </summary>
		public string FabTyp { get; }

		/// <summary>
		/// Liefert die Kennung, ob es sich um ein Intensivbett handelt.
		/// </summary>
		public string KennungIntensivbett { get; }

		/// <summary>
		/// Liefert die Anzahl der Beatmungsstunden.
		/// </summary>
		public string Beatmungsstunden => String.Empty;


		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
			_ik + ";" +
			_standort + ";" +
			_entgeltbereich + ";" +
			_fallnummer + ";" +
			Abteilungsname + ";" +
			Aufnahmedatum + ";" +
			Entlassdatum + ";" +
			KennungIntensivbett + ";" +
			InternerName_Echt + ";" +
			Station + ";" +
			FabTyp;
	}

	#endregion


	#region FabLinePlus2020

	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Fab" im Formatzustand Plus 2020 bereit.
	/// </summary>
	internal sealed class FabLinePlus2020 : FalldatenParagraph21Line, IFabLine
	{
		private readonly string _ik;
		private readonly string _standort;
		private readonly string _entgeltbereich;
		private readonly string _fallnummer;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="FabLinePlus2020"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public FabLinePlus2020(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// Plus 2020 is the 2020 layout (indices 0 to 8) with the three Plus columns appended
			// at 9 to 11, 12 columns in all; only Beatmungsstunden has no column.
			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);
			StandortnummerBehandlungsort = GetField(fields, 4);
			Abteilungsname = GetField(fields, 5);
			Aufnahmedatum = GetField(fields, 6);
			Entlassdatum = GetField(fields, 7);
			KennungIntensivbett = GetField(fields, 8);
			InternerName_Echt = GetField(fields, 9);
			Station = GetField(fields, 10);
			FabTyp = GetField(fields, 11);
		}


		/// <summary>
		/// The indices stay the same as in 2020 because both inserted columns follow the case
		/// number.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2020;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _ik;

		/// <summary>
		/// Liefert den krankenhaus-internen Namen des Standortes, der in der Vereinbarung
		/// gemäß § 21 Krankenhausentgeltgesetz benannt wurde.
		/// </summary>
		public override string Standort => _standort;

		/// <summary>
		/// Liefert den einheitlichen Entgeltbereich.
		/// </summary>
		public override string Entgeltbereich => _entgeltbereich;

		/// <summary>
		/// Liefert die krankenhausinterne, eindeutige und fallbezogene Nummer.
		/// </summary>
		public override string Fallnummer => _fallnummer;

		/// <summary>
		/// Liefert die Standortnummer gemäß Datensatz "Standorte".
		/// </summary>
		public string StandortnummerBehandlungsort { get; }

		/// <summary>
		/// Liefert den Namen der Abteilung am Behandlungsort.
		/// </summary>
		public string Abteilungsname { get; }

		/// <summary>
		/// Liefert das Datum der Aufnahme in die Abteilung.
		/// </summary>
		public string Aufnahmedatum { get; }

		/// <summary>
		/// Liefert das Datum der Entlassung aus der Abteilung.
		/// </summary>
		public string Entlassdatum { get; }

		/// <summary>
		/// Liefert den vom Krankenhaus gepflegten internen Namen der Abteilung.
		/// </summary>
		public string InternerName_Echt { get; }

		/// <summary>
		/// Liefert die Station.
		/// </summary>
		public string Station { get; }

		/// <summary>
		/// Liefert den Typ der Fachabteilung.
		/// </summary>
		public string FabTyp { get; }

		/// <summary>
		/// Liefert die Kennung, ob es sich um ein Intensivbett handelt.
		/// </summary>
		public string KennungIntensivbett { get; }

		/// <summary>
		/// Liefert die Anzahl der Beatmungsstunden.
		/// </summary>
		public string Beatmungsstunden => String.Empty;


		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
			_ik + ";" +
			_standort + ";" +
			_entgeltbereich + ";" +
			_fallnummer + ";" +
			StandortnummerBehandlungsort + ";" +
			Abteilungsname + ";" +
			Aufnahmedatum + ";" +
			Entlassdatum + ";" +
			KennungIntensivbett + ";" +
			InternerName_Echt + ";" +
			Station + ";" +
			FabTyp;
	}

	#endregion


	#region FabLine

	/// <summary>
	/// FAB-Zeile im Paragraph 21; liest über die Zeile im Format der angegebenen Version.
	/// </summary>
	public sealed class FabLine : FalldatenParagraph21Line, IFabLine
	{
		private readonly IFabLine _state;

		/// <summary>
		/// Zeile von String, Format wird anhand der Spaltenanzahl erkannt
		/// </summary>
		public FabLine(string s) : this(s, Formaterkennung(s))
		{
		}

		/// <summary>
		/// Every failure, including an unknown version, is rethrown as Paragraph21FileException.
		/// </summary>
		public FabLine(string s, Paragraph21Version version)
		{
			try
			{
				var fields = GetFields(s);
				switch (version)
				{
					case Paragraph21Version.Version2010: _state = new FabLine2010(fields); break;
					case Paragraph21Version.Version2010Erweitert: _state = new FabLine2010Erweitert(fields); break;
					case Paragraph21Version.Version2019: _state = new FabLine2019(fields); break;
					case Paragraph21Version.Version2020: _state = new FabLine2020(fields); break;
					case Paragraph21Version.Version2024Hybrid: _state = new FabLine2024Hybrid(fields); break;
					case Paragraph21Version.Paragraph21Plus1_0: _state = new FabLinePlus10(fields); break;
					case Paragraph21Version.Paragraph21Plus2019: _state = new FabLinePlus2019(fields); break;
					case Paragraph21Version.Paragraph21Plus2020: _state = new FabLinePlus2020(fields); break;
					default: throw new System.ComponentModel.InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
				}
			}
			catch (Exception ex)
			{
				throw new Paragraph21FileException(ExceptionMessages.ErrorReadingFabFile, ex);
			}
		}

		public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;
		public override string IK => _state.IK;
		public override string Standort => _state.Standort;
		public override string Entgeltbereich => _state.Entgeltbereich;
		public override string Fallnummer => _state.Fallnummer;
		public override int IndexEntgeltbereich => _state.IndexEntgeltbereich;
		public override int IndexFallnummer => _state.IndexFallnummer;
		public string StandortnummerBehandlungsort => _state.StandortnummerBehandlungsort;
		public string Abteilungsname => _state.Abteilungsname;
		public string Aufnahmedatum => _state.Aufnahmedatum;
		public string Entlassdatum => _state.Entlassdatum;
		public string KennungIntensivbett => _state.KennungIntensivbett;
		public string InternerName_Echt => _state.InternerName_Echt;
		public string Station => _state.Station;
		public string FabTyp => _state.FabTyp;
		public string Beatmungsstunden => _state.Beatmungsstunden;

		protected override string ToStringCore() => _state.ToString();

		/// <summary>
		/// Column count to version: 7 is 2010, 8 is 2019, 9 is 2020 when the third field is a
		/// billing area (else Paragraph21Plus1_0, which has no such column), 10 is 2024Hybrid, 11 is
		/// Paragraph21Plus2019, 12 is Paragraph21Plus2020.
		/// </summary>
		public static Paragraph21Version Formaterkennung(string s)
		{
			int count = CountFields(s);
			switch (count)
			{
				case 7: return Paragraph21Version.Version2010;
				case 8: return Paragraph21Version.Version2019;
				case 9: return EntgeltLine.EnthältEntgeltbereich(s) ? Paragraph21Version.Version2020 : Paragraph21Version.Paragraph21Plus1_0;
				case 10: return Paragraph21Version.Version2024Hybrid;
				case 11: return Paragraph21Version.Paragraph21Plus2019;
				case 12: return Paragraph21Version.Paragraph21Plus2020;
				default: throw new ArgumentException(string.Format("Unbekanntes Format: Datei FAB enthält {0} Spalten", count));
			}
		}

		/// <summary>
		/// FAB-Zeilen parsen
		/// </summary>
		public static IEnumerable<FabLine> ParseCollection(IEnumerable<string> lines)
		{
			return lines.Select(s => new FabLine(s));
		}

		/// <summary>
		/// The four-digit §301 key at the end of the department ("HA0100" gives 100); 0 if it is
		/// not a number, as for the internal names of the 2010 layout.
		/// </summary>
		private static int Schlüssel301(string abteilung)
		{
			string s = NotNullString(abteilung).Trim();
			return Paragraph21Helper.ConvertToInt(s.Length > 4 ? s.Substring(s.Length - 4) : s);
		}

		/// <summary>
		/// §301-Schlüssel der Abteilung
		/// </summary>
		public static int Paragraph301Static(IFabLine line)
		{
			return Schlüssel301(line.Abteilungsname);
		}

		/// <summary>
		/// Pseudo departments have the §301 keys 0001 to 0004.
		/// </summary>
		public static bool IstPseudoAbteilungStatic(string abteilung)
		{
			int schlüssel = Schlüssel301(abteilung);
			return 1 <= schlüssel && schlüssel <= 4;
		}

		/// <summary>
		/// Pseudo departments 0003 and 0004.
		/// </summary>
		public static bool IstPseudoAbteilung0003Static(string abteilung)
		{
			int schlüssel = Schlüssel301(abteilung);
			return 3 <= schlüssel && schlüssel <= 4;
		}

		/// <summary>
		/// Interner Name der Abteilung; ohne eigenen Wert der Abteilungsname.
		/// </summary>
		public static string InternerName(IFabLine line)
		{
			return string.IsNullOrEmpty(line.InternerName_Echt) ? line.Abteilungsname : line.InternerName_Echt;
		}

		/// <summary>
		/// Abteilungstyp aus dem Feld FabTyp (Paragraph21+), 0 wenn leer
		/// </summary>
		public static int GetAbteilungstypParagraph21Plus(IFabLine line)
		{
			return Paragraph21Helper.ConvertToInt(line.FabTyp);
		}

		/// <summary>
		/// Hauptabteilung eines Falls: die Abteilung (ohne Pseudoabteilungen) mit dem längsten
		/// Aufenthalt, bei Gleichstand die erste; null, wenn es keine gibt.
		/// </summary>
		public static IFabLine GetHauptabteilung(IEnumerable<IFabLine> fabLines)
		{
			IFabLine hauptabteilung = null;
			TimeSpan längsterAufenthalt = TimeSpan.MinValue;
			foreach (var line in fabLines.Where(x => !IstPseudoAbteilungStatic(x.Abteilungsname)))
			{
				TimeSpan aufenthalt = line.Entlassdate() - line.Aufnahmedate();
				if (aufenthalt > längsterAufenthalt)
				{
					hauptabteilung = line;
					längsterAufenthalt = aufenthalt;
				}
			}
			return hauptabteilung;
		}

		/// <summary>
		/// Gibt an, ob die Hauptabteilung eine Hauptabteilung (HA) und keine Belegabteilung (BA) ist;
		/// ohne Hauptabteilung true.
		/// </summary>
		public static bool Hauptabteilungsfall(IEnumerable<IFabLine> fabLines)
		{
			IFabLine hauptabteilung = GetHauptabteilung(fabLines);
			return hauptabteilung == null || !hauptabteilung.Abteilungsname.StartsWith("BA", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Abteilungen eines Falls aus den FAB-Zeilen, in der Reihenfolge der Zeilen, nummeriert ab 1.
		/// </summary>
		public static AbteilungCodes Abteilungen(string fallnummer, IEnumerable<IFabLine> fabLines)
		{
			var collection = new AbteilungCodeCollection();
			if (fabLines == null)
				return collection.AsReadOnly();

			int nummer = 0;
			foreach (var line in fabLines)
			{
				if (line.Fallnummer != fallnummer)
					continue;
				collection.Add(new AbteilungCode(++nummer, line.Abteilungsname, line.Aufnahmedate(), line.Entlassdate()) { Zeilennummer = line.LineNumber });
			}
			return collection.AsReadOnly();
		}
	}

	#endregion
}
