/*
 * Holds one line of the 2005 Abrechnung layout, with seven columns read by position from an
 * already split field array. Members for columns this layout lacks return empty strings, and
 * ToStringCore writes the seven values back in input order, separated by semicolons.
 */
namespace Zalvero.Formate.Paragraph21
{
    using Zalvero.Common;
    using System;

    internal sealed class AbrechnungLine2005 : Paragraph21Line, IAbrechnungLine, IParagraph21Line
    {
        private readonly string _IK;
        /// <summary>
        /// Positions 0 to 6 fill IK and then the six stored properties in their declared order;
        /// this must match the 7-column count that AbrechnungLine.Formaterkennung maps to
        /// Version2005.
        /// </summary>
        public AbrechnungLine2005(string[] fields)
        {
            System.Guard.ThrowIfNull(fields, nameof(fields));
            this._IK = Paragraph21Line.GetField(fields, 0);
            this.DrgFälleVereinbart = Paragraph21Line.GetField(fields, 1);
            this.DrgFälleAbgerechnet = Paragraph21Line.GetField(fields, 2);
            this.BewertungsrelationenVereinbart = Paragraph21Line.GetField(fields, 3);
            this.BewertungsrelationenAbgerechnet = Paragraph21Line.GetField(fields, 4);
            this.ErlösausgleichParagraph3Absatz6 = Paragraph21Line.GetField(fields, 5);
            this.ErlösausgleichParagraph4Absatz9 = Paragraph21Line.GetField(fields, 6);
        }

        public override string IK
        {
            get
            {
                return this._IK;
            }
        }

        public override Paragraph21Version Paragraph21Version
        {
            get
            {
                return Paragraph21Version.Version2005;
            }
        }

        public string DrgFälleVereinbart { get; }

        public string DrgFälleAbgerechnet { get; }

        public string BewertungsrelationenVereinbart { get; }

        public string BewertungsrelationenAbgerechnet { get; }

        public string ErlösausgleichParagraph3Absatz6 { get; }

        public string ErlösausgleichParagraph4Absatz9 { get; }

        /// <summary>
        /// The 2005 layout has no Pflegeerlösbudget or Ausgleichsbetrag column, so these three
        /// members return string.Empty instead of throwing. This keeps every IAbrechnungLine member
        /// readable for this version.
        /// </summary>
        public string PflegeerlösbudgetVereinbart
        {
            get
            {
                return string.Empty;
            }
        }

        public string PflegeerlösbudgetAbgerechnet
        {
            get
            {
                return string.Empty;
            }
        }

        public string AusgleichsbetragKhEntgG6aAbs2
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string ToStringCore()
        {
            // The array lists the fields in the same order the constructor read them, so the
            // output has the same seven columns in the same positions.
            string[] strArray = new string[7]
            {
                this._IK,
                this.DrgFälleVereinbart,
                this.DrgFälleAbgerechnet,
                this.BewertungsrelationenVereinbart,
                this.BewertungsrelationenAbgerechnet,
                this.ErlösausgleichParagraph3Absatz6,
                this.ErlösausgleichParagraph4Absatz9
            };
            return string.Join(';'.ToString(), strArray);
        }

        /// <summary>
        /// Not supported here; AbrechnungLine builds its key from the IK instead and does not call
        /// this member.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                throw new NotSupportedException();
            }
        }
    }
}
