/*
 * Holds one ten-field case line in the Version2024Hybrid format. The constructor copies fields 0
 * to 9 by position, the base-class overrides expose the first four, and ToStringCore joins all ten
 * with semicolons in the same order. Members the interface asks for but this line does not carry
 * return fixed values.
 */
namespace Zalvero.Formate.Paragraph21
{
	sealed class FabLine2024Hybrid : FalldatenParagraph21Line, IFabLine
	{
		readonly string _ik;
		readonly string _standort;
		readonly string _entgeltbereich;
		readonly string _fallnummer;

		public FabLine2024Hybrid(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_ik = GetField(fields, 0);
			_standort = GetField(fields, 1);
			_entgeltbereich = GetField(fields, 2);
			_fallnummer = GetField(fields, 3);
			StandortnummerBehandlungsort = GetField(fields, 4);
			Abteilungsname = GetField(fields, 5);
			Aufnahmedatum = GetField(fields, 6);
			Entlassdatum = GetField(fields, 7);
			KennungIntensivbett = GetField(fields, 8);
			Beatmungsstunden = GetField(fields, 9);
		}


		/// <summary>
		/// These must match the positions read in the constructor: 2 for the Entgeltbereich field
		/// and 3 for the Fallnummer field. Changing only one side points callers at the wrong
		/// column.
		/// </summary>
		public override int IndexEntgeltbereich => 2;

		public override int IndexFallnummer => 3;

		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;

		public override string IK => _ik;
		public override string Standort => _standort;
		public override string Entgeltbereich => _entgeltbereich;
		public override string Fallnummer => _fallnummer;
		public string StandortnummerBehandlungsort { get; }
		public string Abteilungsname { get; }
		public string Aufnahmedatum { get; }
		public string Entlassdatum { get; }
		/// <summary>
		/// InternerName_Echt simply mirrors Abteilungsname. Station and FabTyp below are always
		/// empty because no column supplies them, and none of the three is written by ToStringCore.
		/// </summary>
		public string InternerName_Echt => Abteilungsname;
		public string Station => string.Empty;
		public string FabTyp => string.Empty;
		public string KennungIntensivbett { get; }
		public string Beatmungsstunden { get; }

		protected override string ToStringCore()
		{
			var fields = new[]
			{
					_ik,
					_standort,
					_entgeltbereich,
					_fallnummer,
					StandortnummerBehandlungsort,
					Abteilungsname,
					Aufnahmedatum,
					Entlassdatum,
					KennungIntensivbett,
					Beatmungsstunden,
			};
			return string.Join(";", fields);
		}
	}
}
