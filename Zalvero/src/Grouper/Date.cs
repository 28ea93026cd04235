using System;

namespace Zalvero.Grouper
{
	/// <summary>
	/// Date inclusive time with minutes.
	/// </summary>
	[System.ComponentModel.ImmutableObject ( true )]
	public sealed class Date
	{
		/// <summary>
		/// Only the month is range-checked; the other parts are stored as given, so an invalid day
		/// or hour shows up later, when a calendar turns it into a DateTime.
		/// </summary>
		public Date ( int year, int monthIndex, int day, int hour, int minute, int second )
		{
			if ( ( monthIndex < 0 ) || ( monthIndex > 11 ) )
				throw new ArgumentOutOfRangeException ( "monthIndex", monthIndex, "Ungültiger Monat" );

			Year = year;
			MonthIndex = monthIndex;
			Day = day;
			Hour = hour;
			Minute = minute;
			Second = second;
		}

		public int Day { get; }
		public int Hour { get; }
		public int Minute { get; }
		public int MonthIndex { get; }
		public int Second { get; }
		public int Year { get; }

		/// <summary>
		/// Ist ein Datum vor einem anderen .<br></br><br></br>
		/// <code>return d2 &lt;= d1;</code>
		/// <br></br>
		/// </summary>
		/// <param name="d1">Erstes Date</param>
		/// <param name="d2">Zweites Date</param>
		/// <returns>Datum1 vor Datum2</returns>
		public static bool dateBefore ( Date d2, Date d1 )
		{
			// A missing date never counts as "before", in either argument position.
			if ( ( d1 == null ) || ( d2 == null ) )
				return false;

			try
			{
				var gc = new GregorianCalendar ();
				gc.setTime ( d1 );

				var gc1 = new GregorianCalendar ();
				gc1.setTime ( d2 );

				var x = gc1.before ( gc );
				var y = gc.before ( gc1 );

				// True when d2 is earlier than d1 or the two are equal. For example, two identical
				// timestamps give x = false and y = false, so the result is true.
				return x || !y;
			}
			catch ( Exception e )
			{
				// An exception here makes the result false, the same as a null argument.
				return false;
			}
		}

		/// <summary>
		/// Number of days between DateObject y2 and y1.<br></br><br></br>
		/// Y2 must be greater (at a later time) than y1.
		/// <br></br>
		/// </summary>
		/// <param name="d1">1</param>
		/// <param name="d2">2</param>
		/// <returns>Number of days between y2 and y1, -100 if a date is missing or invalid</returns>
		public static int getDays ( Date d1, Date d2 )
		{
			// -100 is the error marker, so a real difference of -100 days cannot be told apart
			// from a failure.
			if ( ( d2 == null ) || ( d1 == null ) )
				return -100;

			try
			{
				var gc2 = new GregorianCalendar ();
				gc2.setTime ( d2 );

				var gc1 = new GregorianCalendar ();
				gc1.setTime ( d1 );

				long time2 = gc2.getTimeInMilliseconds ();
				long time1 = gc1.getTimeInMilliseconds ();

				// Both instants are turned into whole day numbers before subtracting, so only the
				// day counts. For example, 01.01.2020 12:00 and 02.01.2020 00:00 are 12 hours
				// apart but give 1. Division truncates toward zero, which matters for instants
				// before 1970.
				var tmp2 = System.Convert.ToInt32 ( time2 / 86400000L );
				var tmp1 = System.Convert.ToInt32 ( time1 / 86400000L );

				var diff = tmp2 - tmp1;

				return diff;
			}
			catch ( System.Exception e )
			{
				// Reached on overflow in Convert.ToInt32 or when ToDateTime rejects the stored
				// parts.
				return -100;
			}
		}

		/// <summary>
		/// Number of years between dates d1 and d2.<br></br><br></br>
		/// d1 must be less (at an earlier time) than y1.
		/// <br></br>
		/// </summary>
		/// <param name="d1">earlier date</param>
		/// <param name="d2">later date</param>
		/// <returns>number of years</returns>
		public static int getYears ( Date d1, Date d2 )
		{
			if ( ( d1 == null ) || ( d2 == null ) )
				return -1;

			// There is no try/catch here, so a date that DateTime rejects makes this method throw,
			// unlike the others.
			var gc1 = new GregorianCalendar ();
			gc1.setTime ( d1 );

			var gc2 = new GregorianCalendar ();
			gc2.setTime ( d2 );

			int dayOfYear1 = gc1.get ( Calendar.DAY_OF_YEAR );
			int year1 = gc1.get ( Calendar.YEAR );

			int dayOfYear2 = gc2.get ( Calendar.DAY_OF_YEAR );
			int year2 = gc2.get ( Calendar.YEAR );

			// In a year that is not a leap year, days after 28 February move up by one so that
			// equal calendar dates compare equal. For example, 1 March is day 60 and becomes 61,
			// which matches 1 March in a leap year.
			if ( !System.DateTime.IsLeapYear ( year1 ) && ( dayOfYear1 > 59 ) )
				++dayOfYear1;

			if ( !System.DateTime.IsLeapYear ( year2 ) && ( dayOfYear2 > 59 ) )
				++dayOfYear2;

			var diff = year2 - year1;

			// A birthday not yet reached in the later year takes one year off.
			if ( dayOfYear1 > dayOfYear2 )
				--diff;

			return diff;
		}

		/// <summary>
		/// MonthIndex is zero-based, so 1 is added for display.
		/// </summary>
		public string ToTTMMJJJJ () =>
			string.Format ( "{0:00}.{1:00}.{2:0000}", Day, MonthIndex + 1, Year );

		public override string ToString () =>
			string.Format ( "{0} {1:00}:{2:00}:{3:00}", ToTTMMJJJJ (), Hour, Minute, Second );
	}
}
