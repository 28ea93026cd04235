/*
 * Parses the six-column 2005 Krankenhaus row and supplies fixed values for every field that later
 * layouts added. This lets callers read all IKrankenhausLine properties whatever the version.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    public class KrankenhausLine2005 : Paragraph21Line, IKrankenhausLine
    {
        //IK;Name;Art;Träger;Anzahl DRG-Betten;Abschlagmerkmaleantwort
        public KrankenhausLine2005(string[] fields)
        {
            // Reads columns 0 to 5 in the order of the comment above; the array must not be null.
            Guard.ThrowIfNull(fields, "fields");

            _IK = GetField(fields, 0);
            Name = GetField(fields, 1);
            Art = GetField(fields, 2);
            Träger = GetField(fields, 3);
            BettenDrg = GetField(fields, 4);
            MerkmalZuAbschläge = GetField(fields, 5);
        }

        public override string IK { get { return _IK; } }
        public override Paragraph21Version Paragraph21Version { get { return Paragraph21Version.Version2005; } }
        public string Name { get; private set; }
        public string Art { get; private set; }
        public string Träger { get; private set; }
        public string BettenDrg { get; private set; }
        /// <summary>
        /// BettenPsy defaults to "0", unlike the other added fields, which are empty strings.
        /// </summary>
        public string BettenPsy { get { return "0"; } }
        public string BettenDrgIntensiv { get { return string.Empty; } }
        public string BettenPsyIntensiv { get { return string.Empty; } }
        public string MerkmalZuAbschläge { get; private set; }
        public string RegionaleVersorgungsverpflichtung { get { return string.Empty; } }
        public string TeilstatBehandlungsplätzeDrg { get { return string.Empty; } }
        public string TeilstatBehandlungsplätzePsy { get { return string.Empty; } }
        public string MerkmalBesondereEinrichtung { get { return string.Empty; } }
        public string Erfassungszeitraum { get { return string.Empty; } }

        private readonly string _IK;

        protected override string ToStringCore()
        {
            // Only the six original columns are written, so the filled-in values never appear in
            // the output.
            var array = new[] { _IK, Name, Art, Träger, BettenDrg, MerkmalZuAbschläge };
            return string.Join(';'.ToString(), array);
        }

        public override string UniqueKey
        {
            // Throws because KrankenhausLine supplies the key from IK.
            get { throw new NotSupportedException(); }
        }
    }
}
