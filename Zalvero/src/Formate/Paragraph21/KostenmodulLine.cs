/*
 * Wraps one Kostenmodul row, picks the column layout from the Paragraph 21 version, and forwards
 * every value to that inner layout object. The two group values are normalised with FixKostenmodul
 * on read, and those normalised values also form UniqueKey. Formaterkennung maps a row's column
 * count to a version that the constructor accepts.
 */
using System;
using System.ComponentModel;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class KostenmodulLine : Paragraph21Line, IKostenmodulLine
    {
        public KostenmodulLine(string line, Paragraph21Version version)
        {
            // Any failure inside this block, including the version checks below, surfaces as a
            // Paragraph21FileException with the original exception as its inner exception.
            try
            {
                string[] fields = GetFields(line);

                switch (version)
                {
                    case Paragraph21Version.Version2004:
                        throw new ArgumentOutOfRangeException("version", version, ExceptionMessages.UnsupportedP21Version);

                    // 2005, 2007 and Paragraph21Plus1_0 share the five-column layout.
                    case Paragraph21Version.Version2005:
                    case Paragraph21Version.Version2007:
                    case Paragraph21Version.Paragraph21Plus1_0:
                        state = new KostenmodulLine2005(fields);
                        break;

                    case Paragraph21Version.Version2010:
                        state = new KostenmodulLine2010(fields);
                        break;

                    default:
                        throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception e)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingKostenmodulFile, e);
            }
        }

        /// <summary>
        /// Builds a row in the four-column 2010 layout from merged values, as
        /// KostenmodulFile.ReadLines does. No try block wraps this path, so errors reach the caller
        /// unwrapped.
        /// </summary>
        public KostenmodulLine(string ik, string kst, string ka, string leistungsart)
        {
            state = new KostenmodulLine2010(new[] { ik, kst, ka, leistungsart });
        }

        public override string IK { get { return state.IK; } }
        public string Kostenstellengruppe { get { return Paragraph21Helper.FixKostenmodul(state.Kostenstellengruppe); } }
        public string Kostenartengruppe { get { return Paragraph21Helper.FixKostenmodul(state.Kostenartengruppe); } }
        public string Kalkulationsverfahren { get { return state.Kalkulationsverfahren; } }
        public string Leistungsart { get { return state.Leistungsart; } }
        public override Paragraph21Version Paragraph21Version { get { return state.Paragraph21Version; } }

        public static Paragraph21Version Formaterkennung(string line)
        {
            int count = CountFields(line);
            // Only 4 and 5 columns are known: 4 gives 2010 and 5 gives 2005. Any other count
            // throws ArgumentException naming that count.
            switch (count)
            {
                case 4:
                    return Paragraph21Version.Version2010;

                case 5:
                    return Paragraph21Version.Version2005;

                default:
                    throw new ArgumentException(string.Format("Unbekanntes Format: Datei Kostenmodul enthält {0} Spalten", count));
            }
        }

        private readonly IKostenmodulLine state;

        public override string UniqueKey
        {
            get { return IK + ";" + Kostenstellengruppe + ";" + Kostenartengruppe; }
        }

        protected override string ToStringCore()
        {
            return state.ToString();
        }

    }
}
