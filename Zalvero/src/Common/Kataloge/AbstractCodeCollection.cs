/*
 * Holds a list of codes and assigns numbers to codes added through Add without one. Lookups by
 * number fall back to a per-type null object. LöschenAußer filters the list in place by caption.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Zalvero.Common.Kataloge
{
	public abstract class AbstractCodeCollection<T> : List<T>, IAbstractCodeList<T> where T : AbstractCode
	{
		protected AbstractCodeCollection ()
		{
		}

		protected AbstractCodeCollection ( IEnumerable<T> collection ) : base ( collection )
		{
		}

		public new void Add ( T item )
		{
			if ( item != null )
			{
				// Items with a zero or negative number get FreieNummer; SetNummer returns the
				// renumbered code, and that result is what gets stored.
				if ( item.Nummer <= 0 )
					item = (T) item.SetNummer ( FreieNummer () );
			}
			base.Add ( item );
		}

		/// <summary>
		/// Eine freie Nummer ermitteln
		/// </summary>
		public int FreieNummer ()
		{
			// Yields one past the highest number present: numbers 2, 7, 3 give 8, and an empty
			// list gives 1. Gaps are never reused.
			var nummer = 1;
			foreach ( var immutableCode in this )
			{
				if ( immutableCode.Nummer >= nummer )
					nummer = immutableCode.Nummer + 1;
			}
			return nummer;
		}

		public T GetByNumber ( int i )
		{
			foreach ( var code in this )
			{
				if ( code.Nummer == i )
					return code;
			}

			return (T) AbstractCode.NullObject ( typeof ( T ) );
		}

		public void LöschenAußer ( ReadOnlyCollection<string> codesToKeep )
		{
			var keep = new List<T> ();
			foreach ( var item in this )
			{
				foreach ( var caption in codesToKeep )
				{
					if ( item.Equals ( caption, CodeComparison.OhneLokalisation ) )
					{
						keep.Add ( item );
						break;
					}
				}
			}

			Clear ();
			AddRange ( keep );
		}
	}
}
