namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Stellt Erweiterungsmethoden für die Schnittstelle <see cref="IEntgeltLine"/> bereit.
	/// </summary>
	public static class EntgeltLineExtensions
	{
		/// <summary>
		/// Liefert den Wert der Spalte "Entgeltbetrag" als Gleitkommazahl mit doppelter Genauigkeit.
		/// </summary>
		public static double EntgeltBetrag_double(this IEntgeltLine line) =>
			Paragraph21Helper.ConvertToDouble(line.EntgeltBetrag);

		/// <summary>
		/// Liefert den Wert der Spalte "Entgelt – Anzahl" als ganze Zahl.
		/// </summary>
		public static int EntgeltAnzahl_int(this IEntgeltLine line) =>
			Paragraph21Helper.ConvertToInt(line.EntgeltAnzahl);

		/// <summary>
		/// Liefert den Wert der Spalte "Entgelt – Anzahl Tage ohne Berechnung" als ganze Zahl.
		/// </summary>
		public static int TageOhneBerechnung_int(this IEntgeltLine line) =>
			Paragraph21Helper.ConvertToInt(line.TageOhneBerechnung);
	}
}
