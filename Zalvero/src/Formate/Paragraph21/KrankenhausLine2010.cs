/*
 * Reads the seven-column 2010 hospital layout: IK, name, type, operator, DRG beds, psychiatric
 * beds and surcharge marker. Fields of later layouts, such as intensive beds, regional care duty,
 * day-clinic places, special-facility marker and Erfassungszeitraum, have no column here and
 * return empty strings. UniqueKey throws NotSupportedException.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    public class KrankenhausLine2010 : Paragraph21Line, IKrankenhausLine
    {
        private readonly string _IK;

        public KrankenhausLine2010(string[] fields)
        {
            Guard.ThrowIfNull(fields, nameof(fields));

            _IK = GetField(fields, 0);
            Name = GetField(fields, 1);
            Art = GetField(fields, 2);
            Träger = GetField(fields, 3);
            BettenDrg = GetField(fields, 4);
            BettenPsy = GetField(fields, 5);
            MerkmalZuAbschläge = GetField(fields, 6);
        }

        public override string IK => _IK;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010;

        public string Erfassungszeitraum => string.Empty;

        public string Name { get; }

        public string Art { get; }

        public string Träger { get; }

        public string BettenDrg { get; }

        public string BettenPsy { get; }

        public string BettenDrgIntensiv => string.Empty;

        public string BettenPsyIntensiv => string.Empty;

        public string MerkmalZuAbschläge { get; }

        public string RegionaleVersorgungsverpflichtung => string.Empty;

        public string TeilstatBehandlungsplätzeDrg => string.Empty;

        public string TeilstatBehandlungsplätzePsy => string.Empty;

        public string MerkmalBesondereEinrichtung => string.Empty;

        protected override string ToStringCore()
        {
            // Only the seven parsed columns are written, so the always-empty properties never
            // appear in the output.
            string[] felder = { _IK, Name, Art, Träger, BettenDrg, BettenPsy, MerkmalZuAbschläge };
            return string.Join(def.ToString(), felder);
        }

        public override string UniqueKey => throw new NotSupportedException();
    }
}
