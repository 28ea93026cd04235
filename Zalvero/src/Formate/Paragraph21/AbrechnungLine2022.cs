/*
 * Holds one billing record of the 2022 layout as nine text fields, taken by position from a row
 * that has already been split. The constructor copies fields 0 to 8 into read-only properties.
 * ToStringCore joins the same nine values with ';' in the same order, so a parsed row is written
 * back in its column order. ErlösausgleichParagraph3Absatz6 has no column in this layout.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    internal sealed class AbrechnungLine2022 : Paragraph21Line, IAbrechnungLine
    {
        public AbrechnungLine2022(string[] fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            // Index 0 is the IK, and each later index feeds the property listed next to it.
            // ToStringCore relies on this order, so any change here must also be made there.
            this._IK = GetField(fields, 0);
            this.DrgFälleVereinbart = GetField(fields, 1);
            this.DrgFälleAbgerechnet = GetField(fields, 2);
            this.BewertungsrelationenVereinbart = GetField(fields, 3);
            this.BewertungsrelationenAbgerechnet = GetField(fields, 4);
            this.ErlösausgleichParagraph4Absatz9 = GetField(fields, 5);
            this.PflegeerlösbudgetVereinbart = GetField(fields, 6);
            this.PflegeerlösbudgetAbgerechnet = GetField(fields, 7);
            this.AusgleichsbetragKhEntgG6aAbs2 = GetField(fields, 8);
        }

        private readonly string _IK;
        public override string IK
        {
            get { return _IK; }
        }
        public override Paragraph21Version Paragraph21Version
        {
            get { return Paragraph21Version.Version2022; }
        }

        public string DrgFälleVereinbart { get; }
        public string DrgFälleAbgerechnet { get; }
        public string BewertungsrelationenVereinbart { get; }
        public string BewertungsrelationenAbgerechnet { get; }
        /// <summary>
        /// This layout has no column for this value, so the property returns an empty string and
        /// ToStringCore leaves it out. The written row therefore has nine parts.
        /// </summary>
        public string ErlösausgleichParagraph3Absatz6
        {
            get { return string.Empty; }
        }
        public string ErlösausgleichParagraph4Absatz9 { get; }
        public string PflegeerlösbudgetVereinbart { get; }
        public string PflegeerlösbudgetAbgerechnet { get; }
        public string AusgleichsbetragKhEntgG6aAbs2 { get; }

        protected override string ToStringCore()
        {
            string[] parts = {
                _IK,
                this.DrgFälleVereinbart,
                this.DrgFälleAbgerechnet,
                this.BewertungsrelationenVereinbart,
                this.BewertungsrelationenAbgerechnet,
                this.ErlösausgleichParagraph4Absatz9,
                this.PflegeerlösbudgetVereinbart,
                this.PflegeerlösbudgetAbgerechnet,
                this.AusgleichsbetragKhEntgG6aAbs2
            };
            return string.Join(';'.ToString(), parts);
        }

        /// <summary>
        /// Reading the key throws NotSupportedException, so this line type cannot be used where a
        /// unique key is needed.
        /// </summary>
        public override string UniqueKey
        {
            get { throw new NotSupportedException(); }
        }
    }
}
