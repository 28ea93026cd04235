/*
 * Holds one row of the cost file in the 2005 layout. The row has six semicolon-separated columns,
 * read either from an already split field array or from explicit values, and written back in
 * Headline order. It always reports the DRG billing area and the 2005 version, and has no
 * billing-area column of its own.
 */
using System;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Eine Zeile in der Datei Kosten.txt vom 11.06.2005
    /// </summary>
    public sealed class KostenLine2005 : FalldatenParagraph21Line, IKostenLine
    {
        /// <summary>
        /// Reads columns by position 0 to 5, so the order must match Headline; the case number sits
        /// at position 2, which is what IndexFallnummer reports.
        /// </summary>
        internal KostenLine2005(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");

            _IK = GetField(fields, 0);
            _Standort = GetField(fields, 1);
            _Fallnummer = GetField(fields, 2);
            _Kostenstellengruppe = GetField(fields, 3);
            _Kostenartengruppe = GetField(fields, 4);
            _Kostenwert = GetField(fields, 5);
        }

        /// <summary>
        /// Takes the values as given, with no null check, unlike the array constructor.
        /// </summary>
        public KostenLine2005(string iK, string standort, string fallnummer, string kostenstellengruppe, string kostenartengruppe, string kostenwert)
        {
            this._IK = iK;
            this._Standort = standort;
            this._Fallnummer = fallnummer;
            this._Kostenstellengruppe = kostenstellengruppe;
            this._Kostenartengruppe = kostenartengruppe;
            this._Kostenwert = kostenwert;
        }

        /// <summary>
        /// Returns -1 because this layout has no billing-area column; Entgeltbereich is fixed to
        /// DRG instead.
        /// </summary>
        public override int IndexEntgeltbereich { get { return -1; } }
        public override int IndexFallnummer { get { return 2; } }
        public override string IK { get { return _IK; } }
        public override string Standort { get { return _Standort; } }
        public override string Entgeltbereich { get { return "DRG"; } }
        public override string Fallnummer { get { return _Fallnummer; } }
        public string Kostenstellengruppe { get { return _Kostenstellengruppe; } }
        public string Kostenartengruppe { get { return _Kostenartengruppe; } }
        public string Kostenwert { get { return _Kostenwert; } }
        /// <summary>
        /// Always empty, since the 2005 layout carries no care-day column.
        /// </summary>
        public string Pflegetag { get { return String.Empty; } }
        public override Paragraph21Version Paragraph21Version { get { return Paragraph21Version.Version2005; } }


        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Fallnummer;
        private readonly string _Kostenstellengruppe;
        private readonly string _Kostenartengruppe;
        private readonly string _Kostenwert;

        //IK;Entlassender-Standort;KH-internes-Kennzeichen;Kostenstellengruppe;Kostenartengruppe;Kostenwert
        public const string Headline = "IK;Entlassender-Standort;KH-internes-Kennzeichen;Kostenstellengruppe;Kostenartengruppe;Kostenwert";

        protected override string ToStringCore()
        {
            // Emits the six values in Headline order, joined by semicolons and without quoting.
            return IK + ";" + Standort + ";" + Fallnummer + ";" + Kostenstellengruppe + ";" + Kostenartengruppe + ";" + Kostenwert;
        }
    }
}
