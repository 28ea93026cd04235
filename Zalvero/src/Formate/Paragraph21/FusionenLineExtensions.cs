using System;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Both conversions parse the raw text on each call. Format handling and failures are those of
    /// Paragraph21Helper.ConvertToDate.
    /// </summary>
    public static class FusionenLineExtensions
    {
        /// <summary>
        ///     Umwandlung von FalldatenVon in ein DateTime
        /// </summary>
        public static DateTime FalldatenVon_Date(this IFusionenLine line)
        {
            return Paragraph21Helper.ConvertToDate(line.FalldatenVon);
        }

        /// <summary>
        ///     Umwandlung von FalldatenBis in ein DateTime
        /// </summary>
        public static DateTime FalldatenBis_Date(this IFusionenLine line)
        {
            return Paragraph21Helper.ConvertToDate(line.FalldatenBis);
        }
    }
}
