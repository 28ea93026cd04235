/*
 * Reads the Kostenmodul file through the generic Paragraph 21 file base. When lines are
 * enumerated, it merges rows that share IK, Kostenstellengruppe and Kostenartengruppe into one
 * line whose Leistungsart values are joined by commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class KostenmodulFile : Paragraph21File<KostenmodulLine>
    {
        public KostenmodulFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false) 
            : base(satz, fileName, version, (s, v) => new KostenmodulLine(s, v), allowMultipleIknr)
        {
        }

        public override string Name { get { return NameID; } }

        public const string NameID = "Kostenmodul";

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            // Detects the version from the column count of the file's rows, passing
            // Paragraph21Plus1_0 as the default version to the shared routine.
            return Formaterkennung(fileName, KostenmodulLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
        }

        public override IEnumerable<KostenmodulLine> ReadLines()
        {
            // Grouping uses each row's group values after FixKostenmodul has been applied. For
            // example, two rows with equal keys and Leistungsart A and B become one line with
            // Leistungsart "A,B". Groups keep the order in which their keys first appear.
            var q = from row in base.ReadLines()
                    group row by new { row.IK, row.Kostenstellengruppe, row.Kostenartengruppe } into key
                    select new
                    {
                        IK = key.Key.IK,
                        Kostenstellengruppe = key.Key.Kostenstellengruppe,
                        Kostenartengruppe = key.Key.Kostenartengruppe,
                        Leistungsarten = (from x in key select x.Leistungsart).ToList()
                    };

            foreach (var r in q)
            {
                yield return new KostenmodulLine(r.IK, r.Kostenstellengruppe, r.Kostenartengruppe, String.Join(",", r.Leistungsarten)); 
            }
        }
    }
}
