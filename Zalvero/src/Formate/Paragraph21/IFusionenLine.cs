namespace Zalvero.Formate.Paragraph21
{
	/// <summary>
	/// Interface für eine Zeile der Datei Fusionsdatei (Datenlieferung).
	/// </summary>
	public interface IFusionenLine : IParagraph21Line
	{
		/// <summary>
		/// IKNR des absendenden Krankenhauses.
		/// </summary>
		string AbsenderIknr
		{
			get;
		}
		/// <summary>
		/// IKNR des Krankenhauses, in dem die Patientenfälle wiederaufgefunden wurden.
		/// </summary>
		string EmpfaengerIknr
		{
			get;
		}
		/// <summary>
		/// Aufnahmedatum der Zielbehandlung.
		/// </summary>
		System.DateTime Aufnahmedatum
		{
			get;
		}
		/// <summary>
		/// Aufnahmeuhrzeit der Zielbehandlung.
		/// </summary>
		System.TimeSpan Aufnahmezeit
		{
			// The admission time of day is held apart from the admission date.
			get;
		}
		/// <summary>
		/// Fallzahl des absendenden Krankenhauses.
		/// </summary>
		long AbsenderFallzahl
		{
			// Each case number belongs to the hospital with the matching IKNR, and the sender and
			// receiver pairs together link one case to its counterpart.
			get;
		}
		/// <summary>
		/// Fallzahl des Krankenhauses, in dem die Patientenfälle wiederaufgefunden wurden.
		/// </summary>
		long EmpfaengerFallzahl
		{
			get;
		}
	}
}
