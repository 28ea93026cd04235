/*
 * Parses one 17-field diagnosis line in the Paragraph21Plus2011 format. The constructor reads
 * fields 0 to 16 by position, and ToStringCore writes them back in that order. Code and
 * Sekundärcode pass through IcdLine.CodeZusatzEntfernen at construction, so the written line holds
 * the processed codes. Compared with the Plus2010 line, the two Diagnosensicherheit columns at 8
 * and 11 push every later field on, so Station moves from 14 to 16.
 */
namespace Zalvero.Formate.Paragraph21
{
	sealed class IcdLinePlus2011 : FalldatenParagraph21Line, IIcdLine
	{
		readonly string _ik;
		readonly string _standort;
		readonly string _entgeltbereich;
		readonly string _fallnummer;

		public IcdLinePlus2011(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);

			Diagnoseart = GetField(fields, 4);
			IcdVersion = GetField(fields, 5);
			Code = IcdLine.CodeZusatzEntfernen(GetField(fields, 6));
			Lokalisation = GetField(fields, 7);
			// Index 8 holds Diagnosensicherheit here, so the secondary code moves to 9. Any change
			// to the column order must be repeated in ToStringCore.
			Diagnosensicherheit = GetField(fields, 8);
			Sekundärcode = IcdLine.CodeZusatzEntfernen(GetField(fields, 9));
			Sekundärlokalisation = GetField(fields, 10);
			Sekundärdiagnosensicherheit = GetField(fields, 11);
			ZurGruppierungVerwenden = GetField(fields, 12);
			Diagnosetyp = GetField(fields, 13);
			Fab = GetField(fields, 14);
			FabIntern = GetField(fields, 15);
			Station = GetField(fields, 16);
		}

		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2011;
		public override string IK => _ik;
		public override string Standort => _standort;
		public override string Entgeltbereich => _entgeltbereich;
		public override string Fallnummer => _fallnummer;
		public string Diagnoseart { get; }
		public string IcdVersion { get; }
		public string Code { get; }
		public string Lokalisation { get; }
		public string Diagnosensicherheit { get; }
		public string Sekundärcode { get; }
		public string Sekundärlokalisation { get; }
		public string Sekundärdiagnosensicherheit { get; }
		public string ZurGruppierungVerwenden { get; }
		public string Diagnosetyp { get; }
		public string Fab { get; }
		public string FabIntern { get; }
		public string Station { get; }
		/// <summary>
		/// No column supplies StandortnummerBehandlungsort in this format, so it returns empty text
		/// and is not written.
		/// </summary>
		public string StandortnummerBehandlungsort => string.Empty;

		protected override string ToStringCore()
		{
			var fields = new[] { _ik, _standort, _entgeltbereich, _fallnummer, Diagnoseart, IcdVersion, Code,
						Lokalisation, Diagnosensicherheit, Sekundärcode, Sekundärlokalisation, Sekundärdiagnosensicherheit,
						ZurGruppierungVerwenden, Diagnosetyp, Fab, FabIntern, Station };

			return string.Join(";", fields);
		}

		/// <summary>
		/// These match the constructor's positions 2 and 3.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;
	}
}
