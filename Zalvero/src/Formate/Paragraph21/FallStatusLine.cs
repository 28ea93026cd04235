namespace Zalvero.Formate.Paragraph21
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;

	using Zalvero.Common;


	/// <summary>
	/// Stellt eine Zeile der Strukturdatei "Fallstatus" bereit.
	/// </summary>
	public class FallStatusLine : FalldatenParagraph21Line, IFallStatusLine
	{
		/// <summary>
		/// All column access goes to this per-version line. Only Plus 2016 exists, so it is always
		/// a FallStatusLinePlus2016.
		/// </summary>
		private readonly IFallStatusLine _state;


		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse <see cref="FallStatusLine"/>.
		/// </summary>
		/// <param name="s">
		/// Die interpretierte Zeile aus der Strukturdatei.
		/// </param>
		/// <exception cref="Paragraph21FileException">
		/// Beim Einlesen der Datei trat ein Fehler auf.
		/// </exception>
		public FallStatusLine(string s)
			: this(s, Formaterkennung(s))
		{ }

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse <see cref="FallStatusLine"/>.
		/// </summary>
		/// <param name="s">
		/// Die interpretierte Zeile aus der Strukturdatei.
		/// </param>
		/// <param name="version">
		/// Der Formatzustand der Zeile.
		/// </param>
		/// <exception cref="Paragraph21FileException">
		/// Beim Einlesen der Datei trat ein Fehler auf.
		/// </exception>
		[SuppressMessage(
			"Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Es müssen alle denkbaren Fehler abgefangen und " +
			"eine sprechende Fehlermeldung ausgegeben werden.")]
		public FallStatusLine(string s, Paragraph21Version version)
		{
			// Every failure, including unknown versions and bad fields, is wrapped in a
			// Paragraph21FileException, so callers only have to handle one exception type.
			try
			{
				var fields = GetFields(s);

				if (version == Paragraph21Version.Paragraph21Plus2016)
				{
					_state = new FallStatusLinePlus2016(fields);
				}
				else
				{
					// Any version other than Plus 2016 is rejected here, even if Formaterkennung
					// were to return it.
					throw new InvalidEnumArgumentException(
						"version", (int)version, typeof(Paragraph21Version));
				}
			}
			catch (Exception exc)
			{
				throw new Paragraph21FileException(
					ExceptionMessages.ErrorReadingFallstatusFile, exc);
			}
		}


		/// <summary>
		/// Liefert die Version des Paragraph-21-Datensatzes, 
		/// auf welcher der Inhalt der Datei basiert.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

		/// <summary>
		/// Liefert den Index der Spalte, welche den "einheitlicher Entgeltbereich" enthält.
		/// </summary>
		public override int IndexEntgeltbereich => _state.IndexEntgeltbereich;

		/// <summary>
		/// Liefert den Index der Spalte, welche die "krankenhausinterne eindeutige Fallnummer" enthält.
		/// </summary>
		public override int IndexFallnummer => _state.IndexFallnummer;

		/// <summary>
		/// Liefert das Institutionskennzeichen des Anbieters gemäß Krankenhaus-Stammdatei.
		/// </summary>
		public override string IK => _state.IK;

		/// <summary>
		/// Liefert den krankenhaus-internen Namen des Standortes, der in der Vereinbarung
		/// gemäß § 21 Krankenhausentgeltgesetz benannt wurde.
		/// </summary>
		public override string Standort => _state.Standort;

		/// <summary>
		/// Liefert den einheitlichen Entgeltbereich.
		/// </summary>
		public override string Entgeltbereich => _state.Entgeltbereich;

		/// <summary>
		/// Liefert die krankenhausinterne, eindeutige und fallbezogene Nummer.
		/// </summary>
		public override string Fallnummer => _state.Fallnummer;

		/// <summary>
		/// Liefert die Kodierung des Status des Falls.
		/// </summary>
		public string Fallstatus => _state.Fallstatus;

		/// <summary>
		/// Liefert das Datum des Fallstatus.
		/// </summary>
		public string Datum => _state.Datum;


		/// <summary>
		/// Liefert einen Schlüssel, der eine Zeile innerhalb einer Datei eindeutig identifiziert.
		/// </summary>
		public override string UniqueKey =>
			IK + ";" + Fallnummer + ";" + Fallstatus + ";" + Datum;


		/// <summary>
		/// Liefert eine textuelle Repräsentation der Zeile im Paragraph-21-Format.
		/// </summary>
		protected override string ToStringCore() => _state.ToString();


		/// <summary>
		/// Ermittelt den Formatzustand einer Zeile anhand der Anzahl ihrer Spalten.
		/// </summary>
		public static Paragraph21Version Formaterkennung(string s)
		{
			int fields = CountFields(s);

			// Exactly 6 columns means Plus 2016. Any other count, including a blank line, throws
			// an ArgumentException. The one-argument constructor turns that into a
			// Paragraph21FileException.
			if (fields == 6) return Paragraph21Version.Paragraph21Plus2016;
			throw new ArgumentException(string.Format(
				"Unbekanntes Format: Datei Fallstatus enthält {0} Spalten",
				fields));
		}

		#region Static members

		/// <summary>
		/// Parses eagerly into a list, so the first bad line stops the whole collection and the
		/// result can be enumerated repeatedly.
		/// </summary>
		public static IEnumerable<FallStatusLine> ParseCollection(IEnumerable<string> lines)
		{
			var parsed = new List<FallStatusLine>();

			foreach (var line in lines)
			{
				parsed.Add(new FallStatusLine(line));
			}

			return parsed;
		}
		#endregion
	}
}
