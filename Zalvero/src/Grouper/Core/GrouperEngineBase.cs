/*
 * Static helpers check and parse digit strings in year, month, day order, optionally followed by
 * hour and minute, into DateTime values and a sortable long form. The parsers check the month
 * range and the day against the month length before building a DateTime, so bad input returns
 * false instead of throwing. IsValidDate instead relies on catching exceptions. Derived engines
 * also get Min and Max for DateTime values.
 */
using System;

namespace Zalvero.Grouper.Core
{
	public abstract class GrouperEngineBase
	{
		protected GrouperEngineBase ()
		{
		}

		public static bool IsValidDate ( string s )
		{
			if ( s == null )
				return false;

			if ( s.Trim ().Length < 8 )
				return false;

			// Non-numeric parts make Convert throw, as does a year outside DaysInMonth's range;
			// the catch turns both into false.
			try
			{
				int jahr = System.Convert.ToInt32 ( s.Substring ( 0, 4 ) );
				int monat = System.Convert.ToInt32 ( s.Substring ( 4, 2 ) );
				int tag = System.Convert.ToInt32 ( s.Substring ( 6, 2 ) );

				if ( monat < 1 || monat > 12 )
					return false;

				if ( tag < 1 || tag > System.DateTime.DaysInMonth ( jahr, monat ) )
					return false;

				new DateTime ( jahr, monat, tag );

				return true;
			}
			catch ( Exception e )
			{
				return false;
			}
		}

		public static bool TryParseDateJJJJMMTT ( string s, out System.DateTime dateTime )
		{
			dateTime = default ( System.DateTime );

			if ( s == null )
				return false;

			// Only the first eight characters are read, so any longer tail is ignored; month 13,
			// or day 31 in a 30-day month, returns false.
			if ( s.Length < 8 )
				return false;
			if ( !int.TryParse ( s.Substring ( 0, 4 ), out int jahr ) )
				return false;
			if ( !int.TryParse ( s.Substring ( 4, 2 ), out int monat ) )
				return false;
			if ( monat < 1 || monat > 12 )
				return false;
			if ( !int.TryParse ( s.Substring ( 6, 2 ), out int tag ) )
				return false;
			// jahr < 1 is checked first because DaysInMonth throws for years below 1. int.TryParse
			// accepts a leading sign, so a year such as "-001" can reach this check.
			if ( jahr < 1 || tag < 1 || tag > System.DateTime.DaysInMonth ( jahr, monat ) )
				return false;

			dateTime = new DateTime ( jahr, monat, tag );
			return true;
		}

		public static bool TryParseDateJJJJMMTT ( string s, out System.DateTime dateTime, out long dateTimeInt )
		{
			dateTime = default;
			// long.MaxValue is left in place on failure, so a failed parse compares greater than
			// any value DateToInt64 can produce.
			dateTimeInt = long.MaxValue;

			if ( s == null )
				return false;

			if ( s.Length < 8 )
				return false;
			if ( !int.TryParse ( s.Substring ( 0, 4 ), out int jahr ) )
				return false;
			if ( !int.TryParse ( s.Substring ( 4, 2 ), out int monat ) )
				return false;
			if ( monat < 1 || monat > 12 )
				return false;
			if ( !int.TryParse ( s.Substring ( 6, 2 ), out int tag ) )
				return false;
			if ( jahr < 1 || tag < 1 || tag > System.DateTime.DaysInMonth ( jahr, monat ) )
				return false;

			dateTime = new DateTime ( jahr, monat, tag );
			dateTimeInt = DateToInt64 ( dateTime );

			return true;
		}

		public static bool TryParseDateJJJJMMTTHHMM ( string s, out System.DateTime dateTime,
			bool setMissingTimeTo2359 = false )
		{
			dateTime = default;

			if ( s == null )
				return false;

			if ( s.Length < 8 )
				return false;
			if ( !int.TryParse ( s.Substring ( 0, 4 ), out int jahr ) )
				return false;
			if ( !int.TryParse ( s.Substring ( 4, 2 ), out int monat ) )
				return false;
			if ( monat < 1 || monat > 12 )
				return false;
			if ( !int.TryParse ( s.Substring ( 6, 2 ), out int tag ) )
				return false;
			if ( jahr < 1 || tag < 1 || tag > System.DateTime.DaysInMonth ( jahr, monat ) )
				return false;

			// Without hour and minute the time is midnight, or 23:59 when setMissingTimeTo2359 is
			// true.
			int stunde = setMissingTimeTo2359 ? 23 : 0;
			int min = setMissingTimeTo2359 ? 59 : 0;

			// Time is read only when the length is exactly twelve; lengths 9 to 11 or above 12
			// keep the default time.
			if ( s.Length == 12 )
			{
				if ( !int.TryParse ( s.Substring ( 8, 2 ), out stunde ) )
					return false;
				if ( stunde < 0 || stunde > 23 )
					return false;
				if ( !int.TryParse ( s.Substring ( 10, 2 ), out min ) )
					return false;
				if ( min < 0 || min > 59 )
					return false;
			}

			dateTime = new DateTime ( jahr, monat, tag, stunde, min, 0 );
			return true;
		}

		public static bool TryParseDateJJJJMMTTHHMM ( string s, out System.DateTime dateTime, out long dateTimeInt )
		{
			dateTime = default;
			dateTimeInt = long.MaxValue;

			if ( s == null )
				return false;

			if ( s.Length < 8 )
				return false;
			if ( !int.TryParse ( s.Substring ( 0, 4 ), out int jahr ) )
				return false;
			if ( !int.TryParse ( s.Substring ( 4, 2 ), out int monat ) )
				return false;
			if ( monat < 1 || monat > 12 )
				return false;
			if ( !int.TryParse ( s.Substring ( 6, 2 ), out int tag ) )
				return false;
			if ( jahr < 1 || tag < 1 || tag > System.DateTime.DaysInMonth ( jahr, monat ) )
				return false;

			// Unlike the other overload, a missing time here is always midnight.
			int stunde = 0;
			int min = 0;

			if ( s.Length == 12 )
			{
				if ( !int.TryParse ( s.Substring ( 8, 2 ), out stunde ) )
					return false;
				if ( stunde < 0 || stunde > 23 )
					return false;
				if ( !int.TryParse ( s.Substring ( 10, 2 ), out min ) )
					return false;
				if ( min < 0 || min > 59 )
					return false;
			}

			dateTime = new DateTime ( jahr, monat, tag, stunde, min, 0 );
			dateTimeInt = DateToInt64 ( dateTime );
			return true;
		}

		/// <summary>
		/// Packs the digits YYYYMMDDHHmm into a long, so numeric order matches time order; year 1,
		/// month 2, day 3, 04:05 gives 102030405. Seconds are dropped.
		/// </summary>
		private static long DateToInt64 ( System.DateTime value ) =>
			value.Year * 100000000L + value.Month * 1000000L + value.Day * 10000L + value.Hour * 100L + value.Minute;

		/// <summary>
		/// On equal values both Min and Max return a.
		/// </summary>
		protected static DateTime Min ( System.DateTime a, System.DateTime b ) =>
			a <= b ? a : b;

		protected static DateTime Max ( System.DateTime a, System.DateTime b ) =>
			( b > a ) ? b : a;
	}
}
