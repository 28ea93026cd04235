using System;
using System.Linq;
using Zalvero.Common.Kataloge;
using Zalvero.Formate.Reader;
using Zalvero.Grouper;

namespace Zalvero.Formate.Paragraph21
{
	public static class OpsLineExtensions
	{
		/// <summary>
		/// Anzahl der Beatmungsstunden als Ganzzahl;  0 = wenn feligend oder keine gültige Angabe
		/// </summary>
		public static Int32 Beatmungsstunden_int(this IOpsLine line)
		{
			// A missing or non-numeric value gives 0, as documented above, so 0 hours and "no
			// entry" cannot be told apart.
			return Paragraph21Helper.ConvertToInt(line.Beatmungsstunden);
		}

		/// <summary>
		/// Ist der Wert im Feld Belegoperateur Ja/J ?
		/// </summary>
		public static Boolean Belegoperateur_bool(this IOpsLine line)
		{
			return Paragraph21Helper.ConvertToBoolean(line.Belegoperateur);
		}

		/// <summary>
		/// Ist der Wert im Feld Beleganästhesist Ja/J ?
		/// </summary>
		public static Boolean Beleganästhesist_bool(this IOpsLine line)
		{
			return Paragraph21Helper.ConvertToBoolean(line.Beleganästhesist);
		}

		/// <summary>
		/// Ist der Wert im Beleghebamme Ja/J ?
		/// </summary>
		public static Boolean Beleghebamme_bool(this IOpsLine line)
		{
			return Paragraph21Helper.ConvertToBoolean(line.Beleghebamme);
		}

		/// <summary>
		/// OP-Datum liefert <c>null</c> wenn keine gültige Datumsangabe
		/// </summary>
		public static DateTime? OpDatum(this IOpsLine line)
		{
			try
			{
				// An empty field means no OP date and gives null rather than an error; only
				// non-empty, unparseable text throws.
				if (String.IsNullOrEmpty(line.Datum))
					return null;

				var datum = Paragraph21Helper.ConvertToDate(line.Datum);
				// A date that parses but lies outside the SQL Server datetime range is rejected
				// here, so it cannot be stored later; it is reported like a parse failure.
				if (datum.IsValidSqlDateTime() == false)
					throw new Paragraph21FileException(String.Format("Ungültige Datumsangabe in OPS (Fallnummer \"{0}\", Zeile {1}: OP-Datum=\"{2}\")", line.Fallnummer, line.LineNumber, line.Datum));

				return datum;
			}
			catch (ArgumentOutOfRangeException ex)
			{
				throw new Paragraph21FileException(String.Format("Ungültige Datumsangabe in OPS (Fallnummer \"{0}\", Zeile {1}: OP-Datum=\"{2}\")", line.Fallnummer, line.LineNumber, line.Datum), ex);
			}
			catch (InvalidDateTimeException ex)
			{
				throw new Paragraph21FileException(String.Format("Ungültige Zeitangabe in OPS (Fallnummer \"{0}\", Zeile {1}: OP-Datum=\"{2}\")", line.Fallnummer, line.LineNumber, line.Datum), ex);
			}
		}

		/// <summary>
		/// OP-Datum bis liefert <c>null</c> wenn keine gültige Datumsangabe
		/// </summary>
		public static DateTime? OpDatumBis(this IOpsLine line)
		{
			try
			{
				// The optional end date follows the same rule as OpDatum: empty gives null,
				// malformed text throws.
				if (String.IsNullOrEmpty(line.OpsDatumBis))
					return null;

				var datum = Paragraph21Helper.ConvertToDate(line.OpsDatumBis);
				if (datum.IsValidSqlDateTime() == false)
					throw new Paragraph21FileException(String.Format("Ungültige Datumsangabe in OPS (Fallnummer \"{0}\", Zeile {1}: OP-Datum=\"{2}\")", line.Fallnummer, line.LineNumber, line.Datum));

				return datum;
			}
			catch (ArgumentOutOfRangeException ex)
			{
				throw new Paragraph21FileException("Ungültige Datumsangabe in OPS (Fallnummer \"" + line.Fallnummer + "\": OP-Datum bis=\"" + line.OpsDatumBis + "\")", ex);
			}
			catch (InvalidDateTimeException ex)
			{
				throw new Paragraph21FileException("Ungültige Zeitangabe in OPS (Fallnummer \"" + line.Fallnummer + "\": OP-Datum bis=\"" + line.OpsDatumBis + "\")", ex);
			}
		}

		/// <summary>
		/// Berechnet Differenz von OpDatumBis zu OpDatum
		/// </summary>
		/// <returns>null wenn keine gültige Datumsangabe</returns>
		public static TimeSpan? OpDauer(this IOpsLine line)
		{
			// OpDatum can throw Paragraph21FileException, so OpDauer throws for a malformed start
			// date instead of returning null; only an empty or default start date gives null.
			var ausfuehrung = line.OpDatum();
			// default(DateTime) is treated like a missing value, so a field that parses to
			// 01.01.0001 gives no duration.
			if (ausfuehrung.HasValue == false || ausfuehrung.Value == default(DateTime))
				return null;

			// OpsLine2004 and OpsLine2005 always return an empty OpsDatumBis, so OpDauer is always
			// null for those formats.
			var beendigung = line.OpDatumBis();
			if (beendigung.HasValue == false || beendigung.Value == default(DateTime))
				return null;

			// The result is negative when the end lies before the start; no ordering is enforced.
			// Example: start 08:00, end 10:30 on the same day gives 02:30:00.
			return beendigung.Value.Subtract(ausfuehrung.Value);
		}

		/// <summary>
		/// The caller supplies the running procedure number; the source line number is copied so
		/// later messages can point back to the file.
		/// </summary>
		public static ProzedurCode ToProzedurCode(this IOpsLine ops, Int32 nummer)
		{
			// OpDatum may throw for a malformed date, so building a ProzedurCode fails for such a
			// line instead of carrying a null date.
			var datum = ops.OpDatum();
			var proz = new ProzedurCode(nummer, ops.Code, ops.Lokalisation, datum);
			proz.LineNumber = ops.LineNumber;
			// The catalogue version is converted with the same helper as the ventilation hours, so
			// an empty version field becomes 0.
			proz.Version = Paragraph21Helper.ConvertToInt(ops.OpsVersion);
			return proz;
		}
	}

	/// <summary>
	/// Column layout of the 2004 format: IK, case number, OPS version, code, date, ventilation
	/// hours and the three Beleg flags. This format has no location, localisation or end date.
	/// </summary>
	internal sealed class OpsLine2004 : FalldatenParagraph21Line, IOpsLine
	{
		private readonly String _ik;
		private readonly String _fallnummer;
		public OpsLine2004(String[] fields)
		{
			if (fields == null) throw new ArgumentNullException("fields");
			_ik = GetField(fields, 0);
			_fallnummer = GetField(fields, 1);
			OpsVersion = GetField(fields, 2);
			Code = GetField(fields, 3);
			Datum = GetField(fields, 4);
			Beatmungsstunden = GetField(fields, 5);
			Belegoperateur = GetField(fields, 6);
			Beleganästhesist = GetField(fields, 7);
			Beleghebamme = GetField(fields, 8);
		}


		/// <summary>
		/// -1 means the line has no column for the billing area; Entgeltbereich is fixed to "DRG"
		/// instead.
		/// </summary>
		public override Int32 IndexEntgeltbereich { get { return -1; } }
		/// <summary>
		/// The case number is column 1 in this format and must match the order used in the
		/// constructor.
		/// </summary>
		public override Int32 IndexFallnummer { get { return 1; } }
		public override Paragraph21Version Paragraph21Version { get { return Paragraph21Version.Version2004; } }

		/// <inheritdoc/>
		public override String IK { get { return _ik; } }
		/// <inheritdoc/>
		public override String Standort { get { return String.Empty; } }
		/// <inheritdoc/>
		public override String Entgeltbereich { get { return "DRG"; } }
		/// <inheritdoc/>
		public override String Fallnummer { get { return _fallnummer; } }

		/// <summary>
		/// Version des verwendeten OPS-Katalogs (vierstellig, z.B. 2012)
		/// </summary>
		public String OpsVersion { get; private set; }
		/// <summary>
		/// OPS-Prozedurencode
		/// </summary>
		public String Code { get; private set; }
		/// <summary>
		/// Lokalisation
		/// </summary>
		public String Lokalisation { get { return String.Empty; } }
		/// <summary>
		/// Datum als Zeitpunkt mit Referenz auf Fallstart
		/// </summary>
		public String Datum { get; private set; }
		/// <summary>
		/// Beatmungsstunden
		/// </summary>
		public String Beatmungsstunden { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld Belegoperateur Ja/J ?
		/// </summary>
		/// <remarks><see cref="OpsLineExtensions.Belegoperateur_bool(IOpsLine)"/></remarks>
		public String Belegoperateur { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld Beleganästhesist Ja/J ?
		/// </summary>
		/// <remarks><see cref="OpsLineExtensions.Beleganästhesist_bool(IOpsLine)"/></remarks>
		public String Beleganästhesist { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld Beleghebamme Ja/J ?
		/// </summary>
		/// <remarks><see cref="OpsLineExtensions.Beleghebamme_bool(IOpsLine)"/></remarks>
		public String Beleghebamme { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld GroupingRelevant Ja/J ?
		/// </summary>
		public String GroupingRelevant { get { return "J"; } }
		/// <summary>
		/// Enddatum des OP.
		/// </summary>
		/// <remarks>
		/// Optional, darf leer sein!
		/// <para>Alle Angaben relativ zum Datum der Fallbeginns (wie OpDatum)</para>
		/// </remarks>
		public String OpsDatumBis { get { return String.Empty; } }
		/// <summary>
		/// Intern - Dateizugehörigkeit der einzelnen Felder: Fachabteilungsschlüssel (leer beim Export). 
		/// </summary>
		public String Fab { get { return String.Empty; } }
		/// <summary>
		/// Intern - Dateizugehörigkeit der einzelnen Felder: Fachabteilungsschlüssel (leer beim Export).
		/// </summary>
		public String FabIntern { get { return String.Empty; } }
		/// <summary>
		/// Intern - Dateizugehörigkeit der einzelnen Felder: Stationsschlüsselnummer (leer beim Export).
		/// </summary>
		public String Station { get { return String.Empty; } }
		/// <summary>
		/// Behandlungsort des OP
		/// </summary>
		public String StandortnummerBehandlungsort { get { return String.Empty; } }

		protected override string ToStringCore()
		{
			// Fields are written back semicolon-separated in the same order they were read, so the
			// output matches the input column layout.
			return String.Join(';'.ToString(), new[] { _ik, _fallnummer, OpsVersion, Code, Datum, Beatmungsstunden, Belegoperateur, Beleganästhesist, Beleghebamme });
		}
	}

	/// <summary>
	/// Column layout of the 2005 format: a location column at index 1 shifts the case number to 2,
	/// and localisation is added. Ventilation hours are absent and reported as "0".
	/// </summary>
	internal sealed class OpsLine2005 : FalldatenParagraph21Line, IOpsLine
	{
		private readonly String _ik;
		private readonly String _standort;
		private readonly String _fallnummer;
		public OpsLine2005(String[] fields)
		{
			if (fields == null) throw new ArgumentNullException("fields");
			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_fallnummer = GetField(fields, 2);
			OpsVersion = GetField(fields, 3);
			Code = GetField(fields, 4);
			Lokalisation = GetField(fields, 5);
			Datum = GetField(fields, 6);
			Belegoperateur = GetField(fields, 7);
			Beleganästhesist = GetField(fields, 8);
			Beleghebamme = GetField(fields, 9);
		}

		public override Paragraph21Version Paragraph21Version { get { return Paragraph21Version.Version2005; } }
		/// <inheritdoc/>
		public override String IK { get { return _ik; } }
		/// <inheritdoc/>
		public override String Standort { get { return _standort; } }
		/// <inheritdoc/>
		public override String Entgeltbereich { get { return "DRG"; } }
		/// <inheritdoc/>
		public override String Fallnummer { get { return _fallnummer; } }

		/// <summary>
		/// Version des verwendeten OPS-Katalogs (vierstellig, z.B. 2012)
		/// </summary>
		public String OpsVersion { get; private set; }
		/// <summary>
		/// OPS-Prozedurencode
		/// </summary>
		public String Code { get; private set; }
		/// <summary>
		/// Lokalisation
		/// </summary>
		public String Lokalisation { get; private set; }
		/// <summary>
		/// Datum als Zeitpunkt mit Referenz auf Fallstart
		/// </summary>
		public String Datum { get; private set; }
		/// <summary>
		/// Beatmungsstunden
		/// </summary>
		public String Beatmungsstunden { get { return "0"; } }
		/// <summary>
		/// Ist der Wert im Feld Belegoperateur Ja/J ?
		/// </summary>
		/// <remarks><see cref="OpsLineExtensions.Belegoperateur_bool(IOpsLine)"/></remarks>
		public String Belegoperateur { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld Beleganästhesist Ja/J ?
		/// </summary>
		/// <remarks><see cref="OpsLineExtensions.Beleganästhesist_bool(IOpsLine)"/></remarks>
		public String Beleganästhesist { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld Beleghebamme Ja/J ?
		/// </summary>
		/// <remarks><see cref="OpsLineExtensions.Beleghebamme_bool(IOpsLine)"/></remarks>
		public String Beleghebamme { get; private set; }
		/// <summary>
		/// Ist der Wert im Feld GroupingRelevant Ja/J ?
		/// </summary>
		public String GroupingRelevant { get { return "J"; } }
		/// <summary>
		/// Enddatum des OP.
		/// </summary>
		/// <remarks>
		/// Optional, darf leer sein!
		/// <para>Alle Angaben relativ zum Datum der Fallbeginns (wie OpDatum)</para>
		/// </remarks>
		public String OpsDatumBis { get { return String.Empty; } }
		/// <summary>
		/// Intern - Dateizugehörigkeit der einzelnen Felder: Fachabteilungsschlüssel (leer beim Export). 
		/// </summary>
		public String Fab { get { return String.Empty; } }
		/// <summary>
		/// Intern - Dateizugehörigkeit der einzelnen Felder: Fachabteilungsschlüssel (leer beim Export).
		/// </summary>
		public String FabIntern { get { return String.Empty; } }
		/// <summary>
		/// Intern - Dateizugehörigkeit der einzelnen Felder: Stationsschlüsselnummer (leer beim Export).
		/// </summary>
		public String Station { get { return String.Empty; } }
		/// <summary>
		/// Behandlungsort des OP
		/// </summary>
		public String StandortnummerBehandlungsort { get { return String.Empty; } }

		public override Int32 IndexEntgeltbereich { get { return -1; } }
		/// <summary>
		/// The index must match the constructor, where the case number is read from column 2.
		/// </summary>
		public override Int32 IndexFallnummer { get { return 2; } }
		protected override string ToStringCore()
		{
			// Beatmungsstunden is left out because this format has no such column; the join
			// restores the ten read fields in their original order.
			return String.Join(';'.ToString(), new[] { _ik, _standort, _fallnummer, OpsVersion, Code, Lokalisation, Datum, Belegoperateur, Beleganästhesist, Beleghebamme });
		}
	}
}
