namespace Zalvero.Grouper
{
	/// <summary>
	/// Felder eines <see cref="GregorianCalendar"/>
	/// </summary>
	public enum Calendar
	{
		YEAR,
		DAY_OF_MONTH,
		DAY_OF_YEAR
	}
}
