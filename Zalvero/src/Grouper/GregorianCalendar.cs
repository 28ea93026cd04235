/*
 * A mutable holder for year, zero-based month index, day, hour, minute and second, with
 * calendar-style calls layered over System.DateTime. Fields are filled by set or setTime and read
 * back as Date or DateTime. set does no range checks, so an invalid combination surfaces only when
 * ToDateTime builds a DateTime and it throws. Day arithmetic and day-of-year go through DateTime,
 * so month and year rollover is handled there.
 */
using System;

namespace Zalvero.Grouper
{
	/// <summary>
	/// This class is an adapter for the date and calendar functions of vgrouper.<br></br>
	///
	/// </summary>
	public class GregorianCalendar
	{
		public GregorianCalendar ()
		{
		}

		public GregorianCalendar ( int year, int monthIndex, int day ) =>
			set ( year, monthIndex, day, 0, 0, 0 );

		public void set ( int year, int monthIndex, int day, int hour, int minute, int second )
		{
			_year = year;
			_monthIndex = monthIndex;
			_day = day;
			_hour = hour;
			_minute = minute;
			_second = second;
		}

		public Date getTime () =>
			new Date ( _year, _monthIndex, _day, _hour, _minute, _second );

		public int getMaximum ( Calendar calendarPart )
		{
			if ( calendarPart == Calendar.DAY_OF_MONTH )
				return System.DateTime.DaysInMonth ( _year, _monthIndex + 1 );

			throw new ArgumentOutOfRangeException ();
		}

		public void add ( Calendar calendarPart, int value )
		{
			// Adding days goes through DateTime, so day 31 of month index 0 plus one becomes day 1
			// of month index 1; YEAR only changes _year.
			if ( calendarPart == Calendar.DAY_OF_MONTH )
				set ( ToDateTime ().AddDays ( value ) );
			else if ( calendarPart == Calendar.YEAR )
				_year += value;
			else
				throw new ArgumentOutOfRangeException ();
		}

		/// <summary>
		/// Compares field by field from year down to second. Equal values return false, so true
		/// means strictly earlier.
		/// </summary>
		public bool before ( GregorianCalendar gc1 )
		{
			if ( _year < gc1._year )
				return true;
			if ( _year > gc1._year )
				return false;

			if ( _monthIndex < gc1._monthIndex )
				return true;
			if ( _monthIndex > gc1._monthIndex )
				return false;

			if ( _day < gc1._day )
				return true;
			if ( _day > gc1._day )
				return false;

			if ( _hour < gc1._hour )
				return true;
			if ( _hour > gc1._hour )
				return false;

			if ( _minute < gc1._minute )
				return true;
			if ( _minute > gc1._minute )
				return false;

			if ( _second < gc1._second )
				return true;
			if ( _second > gc1._second )
				return false;

			return false;
		}

		public void setTime ( Date date )
		{
			_year = date.Year;
			_monthIndex = date.MonthIndex;
			_day = date.Day;
			_hour = date.Hour;
			_minute = date.Minute;
			_second = date.Second;
		}

		public void set ( System.DateTime date )
		{
			_year = date.Year;
			// DateTime months run 1 to 12 while this class stores 0 to 11, so one is subtracted
			// here and added back in ToDateTime.
			_monthIndex = date.Month - 1;
			_day = date.Day;
			_hour = date.Hour;
			_minute = date.Minute;
			_second = date.Second;
		}

		public int get ( Calendar calendarPart )
		{
			if ( calendarPart == Calendar.YEAR )
				return _year;

			if ( calendarPart == Calendar.DAY_OF_YEAR )
				return ToDateTime ().DayOfYear;

			throw new ArgumentOutOfRangeException ();
		}

		/// <summary>
		/// Returns the time represented by this Calendar object, in millisecond.<br></br>
		///
		/// </summary>
		public long getTimeInMilliseconds ()
		{
			// Measures milliseconds from the Unix epoch without any time zone conversion; times
			// before the epoch give negative values.
			System.DateTime time = ToDateTime ();
			var d = new System.DateTime ( 1970, 1, 1 );

			return (long) ( time - d ).TotalMilliseconds;
		}

		public System.DateTime ToDateTime () =>
			new System.DateTime ( _year, _monthIndex + 1, _day, _hour, _minute, _second );

		private int _year;
		private int _monthIndex;
		private int _day;
		private int _hour;
		private int _minute;
		private int _second;
	}
}
