namespace Zalvero.Formate.Paragraph21
{
	using System;



	#region StandorteLine 2021

	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Standorte" im Formatzustand 2021 bereit.
	/// </summary>
	public class StandorteLine2021 : Paragraph21Line, IStandorteLine
	{
		/// <summary>
		/// Kept in a private field because IK overrides a base member; the other columns are plain
		/// auto-properties.
		/// </summary>
		private readonly string _IK;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="StandorteLine2021"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public StandorteLine2021(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// Column order here must match ToStringCore exactly, so that writing a parsed line
			// back gives the same column sequence; 2021 has 13 columns, indices 0 to 12.
			_IK = GetField(fields, 0);
			Standortnummer = GetField(fields, 1);
			Standortname = GetField(fields, 2);
			AnzahlBettenDrg = GetField(fields, 3);
			AnzahlIntensivbettenDrg = GetField(fields, 4);
			AnzahlTeilstatBehandlungsplätzeDrg = GetField(fields, 5);
			AnzahlBettenPsy = GetField(fields, 6);
			AnzahlIntensivbettenPsy = GetField(fields, 7);
			AnzahlTeilstatBehandlungsplätzePsy = GetField(fields, 8);
			// The four Merkmal columns are kept as raw strings; no value check happens at parse
			// time.
			MerkmalBesondereEinrichtung = GetField(fields, 9);
			MerkmalKomplexbehandlungIntensivmedizin = GetField(fields, 10);
			MerkmalKomplexbehandlungKinderintensivmedizin = GetField(fields, 11);
			MerkmalKomplexbehandlungSchlaganfall = GetField(fields, 12);
		}


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2021;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _IK;

		/// <summary>
		/// Gibt die Standortnummer gemäß Krankenhaus-Stammdatei innerhalb der IK-Nr. an.
		/// </summary>
		public string Standortnummer { get; }

		/// <summary>
		/// Gibt den Namen des Standortes gemäß Krankenhaus-Stammdatei an.
		/// </summary>
		public string Standortname { get; }

		/// <summary>
		/// Gibt die Anzahl der Betten im DRG-Bereich an.
		/// </summary>
		public string AnzahlBettenDrg { get; }

		/// <summary>
		/// Gibt die Anzahl der Intensivbetten im DRG-Bereich an.
		/// </summary>
		public string AnzahlIntensivbettenDrg { get; }

		/// <summary>
		/// Gibt die Anzahl der teilstationären Behandlungsplätze im DRG-Bereich an.
		/// </summary>
		public string AnzahlTeilstatBehandlungsplätzeDrg { get; }

		/// <summary>
		/// Gibt die Anzahl der Betten im psychiatrischen Bereich an.
		/// </summary>
		public string AnzahlBettenPsy { get; }

		/// <summary>
		/// Gibt die Anzahl der Intensivbetten im psychiatrischen Bereich an.
		/// </summary>
		public string AnzahlIntensivbettenPsy { get; }

		/// <summary>
		/// Gibt die Anzahl der teilstationären Behandlungsplätze im psychiatrischen Bereich an.
		/// </summary>
		public string AnzahlTeilstatBehandlungsplätzePsy { get; }

		/// <summary>
		/// Gibt das Merkmal "Besondere Einrichtung" des Standortes an.
		/// </summary>
		public string MerkmalBesondereEinrichtung { get; }

		/// <summary>
		/// Gibt das Merkmal "Komplexbehandlung Intensivmedizin" des Standortes an.
		/// </summary>
		public string MerkmalKomplexbehandlungIntensivmedizin { get; }

		/// <summary>
		/// Gibt das Merkmal "Komplexbehandlung Kinderintensivmedizin" des Standortes an.
		/// </summary>
		public string MerkmalKomplexbehandlungKinderintensivmedizin { get; }

		/// <summary>
		/// Gibt das Merkmal "Komplexbehandlung Schlaganfall" des Standortes an.
		/// </summary>
		public string MerkmalKomplexbehandlungSchlaganfall { get; }

		/// <summary>
		/// Liefert den Erfassungszeitraum; in diesem Formatzustand immer leer.
		/// </summary>
		public string Erfassungszeitraum => String.Empty;

		/// <summary>
		/// Liefert einen Schlüssel, der eine Zeile innerhalb einer Datei eindeutig identifiziert.
		/// </summary>
		public override string UniqueKey =>
			$"{IK};{Standortnummer}";

		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
			IK + ";" +
            Standortnummer + ";" +
            Standortname + ";" +
            AnzahlBettenDrg + ";" +
            AnzahlIntensivbettenDrg + ";" +
            AnzahlTeilstatBehandlungsplätzeDrg + ";" +
            AnzahlBettenPsy + ";" +
            AnzahlIntensivbettenPsy + ";" +
            AnzahlTeilstatBehandlungsplätzePsy + ";" +
            MerkmalBesondereEinrichtung + ";" +
            MerkmalKomplexbehandlungIntensivmedizin + ";" +
            MerkmalKomplexbehandlungKinderintensivmedizin + ";" +
            MerkmalKomplexbehandlungSchlaganfall;
	}

	#endregion


	#region StandorteLine 2024 Hybrid

	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Standorte" im Formatzustand "2024 Hybrid" bereit.
	/// </summary>
	public class StandorteLine2024Hybrid : Paragraph21Line, IStandorteLine
	{
		/// <summary>
		/// Same role as in the 2021 class; only the column positions differ.
		/// </summary>
		private readonly string _IK;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="StandorteLine2024Hybrid"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public StandorteLine2024Hybrid(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_IK = GetField(fields, 0);
			// The 2024 Hybrid format inserts Erfassungszeitraum at index 1, so every later column
			// is shifted by one compared with 2021 (14 columns, indices 0 to 13).
			Erfassungszeitraum = GetField(fields, 1);
			Standortnummer = GetField(fields, 2);
			Standortname = GetField(fields, 3);
			AnzahlBettenDrg = GetField(fields, 4);
			AnzahlIntensivbettenDrg = GetField(fields, 5);
			AnzahlTeilstatBehandlungsplätzeDrg = GetField(fields, 6);
			AnzahlBettenPsy = GetField(fields, 7);
			AnzahlIntensivbettenPsy = GetField(fields, 8);
			AnzahlTeilstatBehandlungsplätzePsy = GetField(fields, 9);
			MerkmalBesondereEinrichtung = GetField(fields, 10);
			MerkmalKomplexbehandlungIntensivmedizin = GetField(fields, 11);
			MerkmalKomplexbehandlungKinderintensivmedizin = GetField(fields, 12);
			// Keep this order in step with ToStringCore, which writes Erfassungszeitraum second as
			// well.
			MerkmalKomplexbehandlungSchlaganfall = GetField(fields, 13);
		}


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _IK;

		/// <summary>
		/// Liefert den Erfassungszeitraum der Zeile.
		/// </summary>
		public string Erfassungszeitraum { get; }

		/// <summary>
		/// Gibt die Standortnummer gemäß Krankenhaus-Stammdatei innerhalb der IK-Nr. an.
		/// </summary>
		public string Standortnummer { get; }

		/// <summary>
		/// Gibt den Namen des Standortes gemäß Krankenhaus-Stammdatei an.
		/// </summary>
		public string Standortname { get; }

		/// <summary>
		/// Gibt die Anzahl der Betten im DRG-Bereich an.
		/// </summary>
		public string AnzahlBettenDrg { get; }

		/// <summary>
		/// Gibt die Anzahl der Intensivbetten im DRG-Bereich an.
		/// </summary>
		public string AnzahlIntensivbettenDrg { get; }

		/// <summary>
		/// Gibt die Anzahl der teilstationären Behandlungsplätze im DRG-Bereich an.
		/// </summary>
		public string AnzahlTeilstatBehandlungsplätzeDrg { get; }

		/// <summary>
		/// Gibt die Anzahl der Betten im psychiatrischen Bereich an.
		/// </summary>
		public string AnzahlBettenPsy { get; }

		/// <summary>
		/// Gibt die Anzahl der Intensivbetten im psychiatrischen Bereich an.
		/// </summary>
		public string AnzahlIntensivbettenPsy { get; }

		/// <summary>
		/// Gibt die Anzahl der teilstationären Behandlungsplätze im psychiatrischen Bereich an.
		/// </summary>
		public string AnzahlTeilstatBehandlungsplätzePsy { get; }

		/// <summary>
		/// Gibt das Merkmal "Besondere Einrichtung" des Standortes an.
		/// </summary>
		public string MerkmalBesondereEinrichtung { get; }

		/// <summary>
		/// Gibt das Merkmal "Komplexbehandlung Intensivmedizin" des Standortes an.
		/// </summary>
		public string MerkmalKomplexbehandlungIntensivmedizin { get; }

		/// <summary>
		/// Gibt das Merkmal "Komplexbehandlung Kinderintensivmedizin" des Standortes an.
		/// </summary>
		public string MerkmalKomplexbehandlungKinderintensivmedizin { get; }

		/// <summary>
		/// Gibt das Merkmal "Komplexbehandlung Schlaganfall" des Standortes an.
		/// </summary>
		public string MerkmalKomplexbehandlungSchlaganfall { get; }

		/// <summary>
		/// Liefert einen Schlüssel, der eine Zeile innerhalb einer Datei eindeutig identifiziert.
		/// </summary>
		public override string UniqueKey =>
            $"{IK};{Standortnummer}";

		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
            IK + ";" +
            Erfassungszeitraum + ";" +
            Standortnummer + ";" +
            Standortname + ";" +
            AnzahlBettenDrg + ";" +
            AnzahlIntensivbettenDrg + ";" +
            AnzahlTeilstatBehandlungsplätzeDrg + ";" +
            AnzahlBettenPsy + ";" +
            AnzahlIntensivbettenPsy + ";" +
            AnzahlTeilstatBehandlungsplätzePsy + ";" +
            MerkmalBesondereEinrichtung + ";" +
            MerkmalKomplexbehandlungIntensivmedizin + ";" +
            MerkmalKomplexbehandlungKinderintensivmedizin + ";" +
            MerkmalKomplexbehandlungSchlaganfall;
	}

	#endregion
}
