/*
 * Parses one 15-field diagnosis line in the Paragraph21Plus2010 format and writes it back with
 * semicolons in the same order. Code and Sekundärcode go through IcdLine.CodeZusatzEntfernen once,
 * at construction, so ToStringCore writes the processed values rather than the input text.
 */
namespace Zalvero.Formate.Paragraph21
{
	sealed class IcdLinePlus2010 : FalldatenParagraph21Line, IIcdLine
	{
		readonly string _ik;
		readonly string _standort;
		readonly string _entgeltbereich;
		readonly string _fallnummer;

		public IcdLinePlus2010(string[] fields)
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
			// This format has no Diagnosensicherheit column. The secondary code therefore sits at
			// index 8, and every later field is shifted against the Plus2011 layout.
			// Diagnosensicherheit and Sekundärdiagnosensicherheit below return empty text.
			Sekundärcode = IcdLine.CodeZusatzEntfernen(GetField(fields, 8));
			Sekundärlokalisation = GetField(fields, 9);

			ZurGruppierungVerwenden = GetField(fields, 10);
			Diagnosetyp = GetField(fields, 11);
			Fab = GetField(fields, 12);
			FabIntern = GetField(fields, 13);
			Station = GetField(fields, 14);
		}

		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2010;
		public override string IK => _ik;
		public override string Standort => _standort;
		public override string Entgeltbereich => _entgeltbereich;
		public override string Fallnummer => _fallnummer;
		public string Diagnoseart { get; }
		public string IcdVersion { get; }
		public string Code { get; }
		public string Lokalisation { get; }
		public string Diagnosensicherheit => string.Empty;
		public string Sekundärcode { get; }
		public string Sekundärlokalisation { get; }
		public string Sekundärdiagnosensicherheit => string.Empty;
		public string ZurGruppierungVerwenden { get; }
		public string Diagnosetyp { get; }
		public string Fab { get; }
		public string FabIntern { get; }
		public string Station { get; }
		/// <summary>
		/// StandortnummerBehandlungsort also has no column in this format and is left out of
		/// ToStringCore.
		/// </summary>
		public string StandortnummerBehandlungsort => string.Empty;

		protected override string ToStringCore()
		{
			var fields = new[] { _ik, _standort, _entgeltbereich, _fallnummer, Diagnoseart, IcdVersion, Code,
						Lokalisation, Sekundärcode, Sekundärlokalisation, ZurGruppierungVerwenden,
						Diagnosetyp, Fab, FabIntern, Station };

			return string.Join(";", fields);
		}

		/// <summary>
		/// These must agree with the positions read in the constructor, 2 and 3.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;
	}
}
