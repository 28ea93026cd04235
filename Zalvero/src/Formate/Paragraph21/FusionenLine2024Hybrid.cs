/*
 * Holds one five-field line in the Version2024Hybrid format. The constructor copies fields 0 to 4
 * into private fields that are exposed read-only, and ToStringCore joins them back with semicolons
 * in the same order; for example, A, B, C, D, E becomes A;B;C;D;E.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
	sealed class FusionenLine2024Hybrid : Paragraph21Line, IFusionenLine
	{
		readonly string _IK;
		readonly string _Erfassungszeitraum;
		readonly string _IkDesMitgeliefertenKrankenhauses;
		readonly string _FalldatenVon;
		readonly string _FalldatenBis;

		public FusionenLine2024Hybrid(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_IK = GetField(fields, 0);
			_Erfassungszeitraum = GetField(fields, 1);
			_IkDesMitgeliefertenKrankenhauses = GetField(fields, 2);
			_FalldatenVon = GetField(fields, 3);
			_FalldatenBis = GetField(fields, 4);
		}

		public override string IK => _IK;

		public string Erfassungszeitraum => _Erfassungszeitraum;
		public string IkDesMitgeliefertenKrankenhauses => _IkDesMitgeliefertenKrankenhauses;
		public string FalldatenVon => _FalldatenVon;
		public string FalldatenBis => _FalldatenBis;

		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Hybrid;

		/// <summary>
		/// Asking for UniqueKey throws NotSupportedException, so these lines cannot be keyed by it.
		/// </summary>
		public override string UniqueKey => throw new NotSupportedException();

		protected override string ToStringCore()
		{
			return _IK + ";" + _Erfassungszeitraum + ";" + _IkDesMitgeliefertenKrankenhauses + ";" + _FalldatenVon + ";" + _FalldatenBis;
		}
	}
}
