namespace Zalvero.Formate.Paragraph21
{
	using System;



	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Fallstatus" im Formatzustand Plus 2016 bereit.
	/// </summary>
	public class FallStatusLinePlus2016 : FalldatenParagraph21Line, IFallStatusLine
	{
		#region Fields

		/// <summary>
		/// Raw values as read. IK and Standort go through CleanString only when read, while
		/// Entgeltbereich and Fallnummer are returned unchanged.
		/// </summary>
		private readonly string ik;
		private readonly string standort;
		private readonly string entgeltbereich;
		private readonly string fallnummer;

		#endregion


		#region Constructors and Destructors

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse "<see cref="FallStatusLinePlus2016"/>".
		/// </summary>
		/// <param name="fields">
		/// Das interpretierte Textfragment, welches die Informationen der Zeile beinhaltet.
		/// </param>
		public FallStatusLinePlus2016(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			// Six columns, indices 0 to 5. Indices 2 and 3 must stay in line with
			// IndexEntgeltbereich and IndexFallnummer below.
			ik = GetField(fields, 0);
			standort = GetField(fields, 1);
			entgeltbereich = GetField(fields, 2);
			fallnummer = GetField(fields, 3);
			// Fallstatus and Datum are kept as raw text; together with IK and Fallnummer they form
			// the UniqueKey of FallStatusLine, so one case may have several status rows.
			this.Fallstatus = GetField(fields, 4);
			this.Datum = GetField(fields, 5);
		}

		#endregion


		#region Properties

		/// <summary>
		/// Liefert den Index der Spalte, welche den "einheitlicher Entgeltbereich" enthält.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		/// <summary>
		/// Liefert den Index der Spalte, welche die "krankenhausinterne eindeutige Fallnummer" enthält.
		/// </summary>
		public override int IndexFallnummer => 3;

		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2016;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => CleanString(this.ik);

		/// <summary>
		/// Liefert den krankenhaus-internen Namen des Standortes, der in der Vereinbarung
		/// gemäß § 21 Krankenhausentgeltgesetz benannt wurde.
		/// </summary>
		public override string Standort => CleanString(this.standort);

		/// <summary>
		/// Liefert den einheitlichen Entgeltbereich.
		/// </summary>
		public override string Entgeltbereich => this.entgeltbereich;

		/// <summary>
		/// Liefert die krankenhausinterne, eindeutige und fallbezogene Nummer.
		/// </summary>
		public override string Fallnummer => fallnummer;

		/// <summary>
		/// Liefert die Kodierung des Status des Falls.
		/// </summary>
		public string Fallstatus { get; }

		/// <summary>
		/// Liefert das Datum des Fallstatus.
		/// </summary>
		public string Datum { get; }

		#endregion


		#region Other Members

		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() =>
			IK + ";" +
			Standort + ";" +
			Entgeltbereich + ";" +
			Fallnummer + ";" +
			Fallstatus + ";" +
			Datum;
		#endregion
	}
}
