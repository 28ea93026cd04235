namespace Zalvero.Formate.Paragraph21
{
	using System;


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
}
