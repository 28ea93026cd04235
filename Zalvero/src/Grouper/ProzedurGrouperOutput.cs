/*
 * Holds one Prozedur result record: source row, position, code, date and Lokalisation as strings,
 * result flag, an ignored flag, an integer Validity, and an optional validity range with
 * individual validity dates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zalvero.Grouper
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class ProzedurGrouperOutput
    {
        public int Zeilennummer { get; set; }
        public int Index { get; set; }

        public string Code { get; set; }
        public string Datum { get; set; }
        public string ResultFlag { get; set; }
        public string Lokalisation { get; set; }
        
        public bool isIgnored { get; set; }
        public int Validity { get; set; }
        public DateTime? GültigVon { get; set; }
        public DateTime? GültigBis { get; set; }
        public IEnumerable<DateTime> GültigAn { get; set; }

    }
}
