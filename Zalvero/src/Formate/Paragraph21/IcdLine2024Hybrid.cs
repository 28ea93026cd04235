/*
 * Parses one 13-field diagnosis line in the Version2024Hybrid format, storing fields 0 to 12 by
 * position. The main and secondary codes are kept raw and passed through
 * IcdLine.CodeZusatzEntfernen each time Code or Sekundärcode is read, while ToStringCore writes
 * the raw values back. Interface members that have no column in this format return constants.
 */
namespace Zalvero.Formate.Paragraph21
{
	sealed class IcdLine2024Hybrid : FalldatenParagraph21Line, IIcdLine
	{
		readonly string _ik;
		readonly string _standort;
		readonly string _entgeltbereich;
		readonly string _fallnummer;
		readonly string _Code;
		readonly string _Sekundärcode;

		public IcdLine2024Hybrid(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);
			Diagnoseart = GetField(fields, 4);
			IcdVersion = GetField(fields, 5);
			// This is stored unchanged so that ToStringCore can reproduce the input. The processed
			// form is only produced by the Code getter.
			_Code = GetField(fields, 6);
			Lokalisation = GetField(fields, 7);
			Diagnosensicherheit = GetField(fields, 8);
			_Sekundärcode = GetField(fields, 9);
			Sekundärlokalisation = GetField(fields, 10);
			Sekundärdiagnosensicherheit = GetField(fields, 11);
			StandortnummerBehandlungsort = GetField(fields, 12);
		}

		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;
		public override string IK => _ik;
		public override string Standort => _standort;
		public override string Entgeltbereich => _entgeltbereich;
		public override string Fallnummer => _fallnummer;
		public string Diagnoseart { get; }
		public string IcdVersion { get; }
		public string Code => IcdLine.CodeZusatzEntfernen(_Code);
		public string Lokalisation { get; }
		public string Diagnosensicherheit { get; }
		public string Sekundärcode => IcdLine.CodeZusatzEntfernen(_Sekundärcode);
		public string Sekundärlokalisation { get; }
		public string Sekundärdiagnosensicherheit { get; }

		/// <summary>
		/// No column exists for these, so every line reports J for ZurGruppierungVerwenden and
		/// empty text for the other four.
		/// </summary>
		public string ZurGruppierungVerwenden => "J";
		public string Diagnosetyp => string.Empty;
		public string Fab => string.Empty;
		public string FabIntern => string.Empty;
		public string Station => string.Empty;
		public string StandortnummerBehandlungsort { get; }

		protected override string ToStringCore()
		{
			// This uses the raw _Code and _Sekundärcode. The Plus2010 and Plus2011 lines differ:
			// they write the codes that were already processed at construction.
			var fields = new[] { _ik, _standort, _entgeltbereich, _fallnummer, Diagnoseart, IcdVersion, _Code,
						Lokalisation, Diagnosensicherheit,	_Sekundärcode, Sekundärlokalisation, Sekundärdiagnosensicherheit,
					StandortnummerBehandlungsort
};

			return string.Join(";", fields);
		}

		/// <summary>
		/// These must agree with the constructor, which reads Entgeltbereich at 2 and Fallnummer at
		/// 3.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;
	}
}
