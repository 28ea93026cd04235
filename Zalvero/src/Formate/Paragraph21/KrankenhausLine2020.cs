/*
 * Represents one hospital master-data record in the 2020 layout, read from a split,
 * semicolon-delimited line by fixed column position and written back out in the same column order
 * by ToStringCore. Columns that this layout does not carry are exposed as empty strings, so
 * callers working through IKrankenhausLine can read every member regardless of version.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    public class KrankenhausLine2020 : Paragraph21Line, IKrankenhausLine
    {
        private readonly string _IK;

        public KrankenhausLine2020(string[] fields)
        {
            // The null check runs before any GetField call, so a null array fails here rather than
            // partway through reading columns.
            Guard.ThrowIfNull(fields, "fields");
            // Positions 0 to 9 are fixed, and ToStringCore lists the values in this same index
            // order (intensive beds after their normal counterparts), so a parsed line is rebuilt
            // with its columns in place.
            this._IK = GetField(fields, 0);
            this.Name = GetField(fields, 1);
            this.Art = GetField(fields, 2);
            this.Träger = GetField(fields, 3);
            this.BettenDrg = GetField(fields, 4);
            this.BettenDrgIntensiv = GetField(fields, 5);
            this.BettenPsy = GetField(fields, 6);
            this.BettenPsyIntensiv = GetField(fields, 7);
            this.MerkmalZuAbschläge = GetField(fields, 8);
            this.RegionaleVersorgungsverpflichtung = GetField(fields, 9);
        }

        public override string IK => _IK;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2020;

        /// <summary>
        /// The constructor reads no column for this member or the other members that return
        /// string.Empty, and ToStringCore leaves them out.
        /// </summary>
        public string Erfassungszeitraum => string.Empty;

        public string Name { get; }

        public string Art { get; }

        public string Träger { get; }

        public string BettenDrg { get; }

        public string BettenPsy { get; }

        public string BettenDrgIntensiv { get; }

        public string BettenPsyIntensiv { get; }

        public string MerkmalZuAbschläge { get; }

        public string RegionaleVersorgungsverpflichtung { get; }

        public string TeilstatBehandlungsplätzeDrg => string.Empty;

        public string TeilstatBehandlungsplätzePsy => string.Empty;

        public string MerkmalBesondereEinrichtung => string.Empty;

        protected override string ToStringCore()
        {
            var fields = new[]
            {
                _IK,
                Name,
                Art,
                Träger,
                BettenDrg,
                BettenDrgIntensiv,
                BettenPsy,
                BettenPsyIntensiv,
                MerkmalZuAbschläge,
                RegionaleVersorgungsverpflichtung
            };

            return string.Join(';'.ToString(), fields);
        }

        /// <summary>
        /// Any read of UniqueKey throws, so code that builds keys over lines must not use this
        /// type.
        /// </summary>
        public override string UniqueKey => throw new NotSupportedException();
    }
}
