/*
 * Reads the four-column 2010 cost-module layout: IK, cost-center group, cost-type group and
 * Leistungsart. Kalkulationsverfahren has no column here and is empty. UniqueKey throws
 * NotSupportedException, so these lines cannot be used where a key is needed.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class KostenmodulLine2010 : Paragraph21Line, IKostenmodulLine
    {
        private readonly string _IK;

        public KostenmodulLine2010(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);
            Kostenstellengruppe = GetField(fields, 1);
            Kostenartengruppe = GetField(fields, 2);
            Leistungsart = GetField(fields, 3);
        }

        public override string IK => _IK;

        public string Kostenstellengruppe { get; }

        public string Kostenartengruppe { get; }

        public string Kalkulationsverfahren => string.Empty;

        public string Leistungsart { get; }

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        public override string UniqueKey => throw new NotSupportedException();

        protected override string ToStringCore()
        {
            string[] felder =
            {
                _IK, Kostenstellengruppe, Kostenartengruppe, Leistungsart
            };
            // Writes the four parsed columns in read order, separated by def.
            return string.Join(def.ToString(), felder);
        }
    }
}
