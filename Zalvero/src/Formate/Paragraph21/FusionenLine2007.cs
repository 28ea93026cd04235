/*
 * Reads the four-column 2007 merger layout by fixed position: IK, IK of the delivered hospital,
 * case data from, case data to. The layout has no collection-period column, so Erfassungszeitraum
 * is empty. UniqueKey throws NotSupportedException, and keys come from the FusionenLine wrapper
 * instead.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    internal sealed class FusionenLine2007 : Paragraph21Line, IFusionenLine
    {
        private readonly string _IK;

        public FusionenLine2007(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);
            IkDesMitgeliefertenKrankenhauses = GetField(fields, 1);
            FalldatenVon = GetField(fields, 2);
            FalldatenBis = GetField(fields, 3);
        }

        public override string IK => _IK;

        public string IkDesMitgeliefertenKrankenhauses { get; }

        public string FalldatenVon { get; }

        public string FalldatenBis { get; }

        public string Erfassungszeitraum => string.Empty;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2007;

        public override string UniqueKey => throw new System.NotSupportedException();

        protected override string ToStringCore()
        {
            // Writes the four columns back in the order they were read, separated by def.
            return _IK + def + IkDesMitgeliefertenKrankenhauses + def + FalldatenVon + def + FalldatenBis;
        }
    }
}
