/*
 * Wraps one Krankenhaus row, chooses the layout class for its Paragraph 21 version, and forwards
 * every property to it. Formaterkennung derives that version from the column count. The
 * constructor turns any parse or version error into a Paragraph21FileException. UniqueKey is the
 * IK alone.
 */
using System;
using System.ComponentModel;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class KrankenhausLine : Paragraph21Line, IKrankenhausLine
    {
        public KrankenhausLine(string line, Paragraph21Version version)
        {
            // Every exception in this block is wrapped, so callers see a single exception type
            // while the cause stays in the inner exception.
            try
            {
                string[] fields = GetFields(line);
                switch (version)
                {
                    // 2004 has no Krankenhaus layout and is rejected explicitly.
                    case Paragraph21Version.Version2004:
                        throw new ArgumentOutOfRangeException("version", version, ExceptionMessages.UnsupportedP21Version);

                    case Paragraph21Version.Version2005:
                        state = new KrankenhausLine2005(fields);
                        break;

                    case Paragraph21Version.Version2010:
                        state = new KrankenhausLine2010(fields);
                        break;

                    case Paragraph21Version.Version2011:
                        state = new KrankenhausLine2011(fields);
                        break;

                    case Paragraph21Version.Version2020:
                        state = new KrankenhausLine2020(fields);
                        break;

                    case Paragraph21Version.Version2021:
                        state = new KrankenhausLine2021(fields);
                        break;

                    case Paragraph21Version.Version2024Hybrid:
                        state = new KrankenhausLine2024Hybrid(fields);
                        break;

                    // Any other version, including Paragraph21Plus1_0 and 2007, throws here and is
                    // wrapped like the rest.
                    default:
                        throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingKrankenhausFile, ex);
            }
        }

        /// <summary>
        /// Properties that a layout lacks are filled in by that layout class, as
        /// KrankenhausLine2005 does with fixed defaults.
        /// </summary>
        public override string IK { get { return state.IK; } }
        public override Paragraph21Version Paragraph21Version { get { return state.Paragraph21Version; } }
        public string Name { get { return state.Name; } }
        public string Art { get { return state.Art; } }
        public string Träger { get { return state.Träger; } }
        public string BettenDrg { get { return state.BettenDrg; } }
        public string BettenPsy { get { return state.BettenPsy; } }
        public string BettenDrgIntensiv { get { return state.BettenDrgIntensiv; } }
        public string BettenPsyIntensiv { get { return state.BettenPsyIntensiv; } }
        public string MerkmalZuAbschläge { get { return state.MerkmalZuAbschläge; } }
        public string TeilstatBehandlungsplätzeDrg { get { return state.TeilstatBehandlungsplätzeDrg; } }
        public string TeilstatBehandlungsplätzePsy { get { return state.TeilstatBehandlungsplätzePsy; } }
        public string MerkmalBesondereEinrichtung { get { return state.MerkmalBesondereEinrichtung; } }
        public string RegionaleVersorgungsverpflichtung { get { return state.RegionaleVersorgungsverpflichtung; } }
        public string Erfassungszeitraum { get { return state.Erfassungszeitraum; } }

        public static Paragraph21Version Formaterkennung(string s)
        {
            // A null row throws before counting; the count must then match one case exactly.
            Guard.ThrowIfNull(s, "s");

            int count = CountFields(s);

            // Each layout has its own width: 6 columns give 2005, 7 give 2010, 8 give 2011, 10
            // give 2020, 13 give 2021 and 14 give 2024 hybrid. A row with 9, 11 or 12 columns, for
            // example, raises ArgumentException naming the count.
            switch (count)
            {
                case 6:
                    return Paragraph21Version.Version2005;

                case 7:
                    return Paragraph21Version.Version2010;

                case 8:
                    return Paragraph21Version.Version2011;

                case 10:
                    return Paragraph21Version.Version2020;

                case 13:
                    return Paragraph21Version.Version2021;

                case 14:
                    return Paragraph21Version.Version2024Hybrid;

                default:
                    throw new ArgumentException(string.Format("Unbekanntes Format: Datei Krankenhaus enthält {0} Spalten", count));
            }
        }

        private readonly IKrankenhausLine state;

        public override string UniqueKey
        {
            // Keyed by IK only, so two rows for the same IK produce the same key whatever their
            // version.
            get { return IK; }
        }

        protected override string ToStringCore()
        {
            // Text comes from the layout object, so the column order is that of the detected
            // version.
            return state.ToString();
        }
    }
}
