/*
 * Holds one Tagesentgelt record with a non-nullable GültigVon to GültigBis range, an
 * AnzahlEntgelte count, and an OpsCode with its OpsNummer.
 */
using System;

namespace Zalvero.Grouper
{
    public class TagesentgeltGrouperOutput
    {
        public int Index { get; set; }

        public string Code { get; set; }
        public DateTime GültigVon { get; set; }
        public DateTime GültigBis { get; set; }
        public int AnzahlEntgelte { get; set; }
        public string OpsCode { get; set; }
        public int OpsNummer { get; set; }
    }
}
