/*
 * Holds one cost record of the 2010 layout, with seven text columns: IK, discharging location,
 * billing area, case number, cost-center group, cost-type group and cost value. The internal
 * constructor reads a split line by position. The public one builds a record from single values,
 * for example to write out. Headline gives the matching header text. The layout has no care-day
 * column, so Pflegetag is empty. ToStringCore writes the columns in Headline order, separated by
 * def.
 */
namespace Zalvero.Formate.Paragraph21
{
    public sealed class KostenLine2010 : FalldatenParagraph21Line, IKostenLine
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Entgeltbereich;
        private readonly string _Fallnummer;

        private readonly string _Kostenstellengruppe;

        private readonly string _Kostenartengruppe;

        /// <summary>
        /// Kept as text exactly as read; no number parsing happens here.
        /// </summary>
        private readonly string _Kostenwert;

        /// <summary>
        /// Column names in the same order as field indexes 0 to 6 in the constructor and in
        /// ToStringCore. Changing one of the three means changing all.
        /// </summary>
        public const string Headline =
            "IK;Entlassender-Standort;Entgeltbereich;KH-internes-Kennzeichen;Kostenstellengruppe;Kostenartengruppe;Kostenwert";

        internal KostenLine2010(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);
            _Standort = GetField(fields, 1);
            _Entgeltbereich = GetField(fields, 2);
            _Fallnummer = GetField(fields, 3);
            _Kostenstellengruppe = GetField(fields, 4);
            _Kostenartengruppe = GetField(fields, 5);
            _Kostenwert = GetField(fields, 6);
        }

        /// <summary>
        /// No null check; the values are stored as given and written back unchanged.
        /// </summary>
        public KostenLine2010(string iK, string standort, string entgeltbereich, string fallnummer,
            string kostenstellengruppe, string kostenartengruppe, string kostenwert)
        {
            _IK = iK;
            _Standort = standort;
            _Entgeltbereich = entgeltbereich;
            _Fallnummer = fallnummer;
            _Kostenstellengruppe = kostenstellengruppe;
            _Kostenartengruppe = kostenartengruppe;
            _Kostenwert = kostenwert;
        }

        /// <summary>
        /// These match the positions read above: billing area at 2 and case number at 3.
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        public override int IndexFallnummer => 3;

        public override string IK => _IK;

        public override string Standort => _Standort;

        public override string Entgeltbereich => _Entgeltbereich;

        public override string Fallnummer => _Fallnummer;

        public string Kostenstellengruppe => _Kostenstellengruppe;

        public string Kostenartengruppe => _Kostenartengruppe;

        public string Kostenwert => _Kostenwert;

        public string Pflegetag => string.Empty;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        protected override string ToStringCore()
        {
            return IK + def +
                   Standort + def +
                   Entgeltbereich + def +
                   Fallnummer + def +
                   Kostenstellengruppe + def +
                   Kostenartengruppe + def +
                   Kostenwert;
        }
    }
}
