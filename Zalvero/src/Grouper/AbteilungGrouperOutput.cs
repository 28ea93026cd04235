/*
 * Holds one Abteilung result record: its source row (Zeilennummer), position (Index), code,
 * admission and discharge dates as strings, a result flag, and an optional validity range with
 * individual validity dates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Silences code-analysis rule CA1812 for this type.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class AbteilungGrouperOutput
    {
        public int Zeilennummer { get; set; }
        public int Index { get; set; }
        public string Code { get; set; }
        public string Aufnahmedatum { get; set; }
        public string Entlassdatum { get; set; }
        public string ResultFlag { get; set; }
        public DateTime? GültigVon { get; set; }
        public DateTime? GültigBis { get; set; }
        public IEnumerable<DateTime> GültigAn { get; set; }
    }
}
