/*
 * Parses the five-column Kostenmodul layout used for 2005, 2007 and Paragraph21Plus1_0, keeping
 * the fields exactly as read.
 */
using System;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class KostenmodulLine2005 : Paragraph21Line, IKostenmodulLine
    {
        /// <summary>
        /// Column order is IK, Kostenstellengruppe, Kostenartengruppe, Kalkulationsverfahren,
        /// Leistungsart; the array must not be null.
        /// </summary>
        public KostenmodulLine2005(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");

            _IK = GetField(fields, 0);
            Kostenstellengruppe = GetField(fields, 1);
            Kostenartengruppe = GetField(fields, 2);
            Kalkulationsverfahren = GetField(fields, 3);
            Leistungsart = GetField(fields, 4);
        }

        public override string IK { get { return _IK; } }
        public string Kostenstellengruppe { get; private set; }
        public string Kostenartengruppe { get; private set; }
        public string Kalkulationsverfahren { get; private set; }
        public string Leistungsart { get; private set; }
        public override Paragraph21Version Paragraph21Version { get { return   Paragraph21Version.Version2005; } }

        private readonly string _IK;

        public override string UniqueKey
        {
            // No key exists at this level; KostenmodulLine builds the key from the normalised
            // group values.
            get { throw new NotSupportedException(); }
        }

        protected override string ToStringCore()
        {
            // Writes the five fields back in read order, unnormalised, separated by semicolons.
            var array = new[] { _IK, Kostenstellengruppe, Kostenartengruppe, Kalkulationsverfahren, Leistungsart };
            return string.Join(';'.ToString(), array);
        }
    }
}
