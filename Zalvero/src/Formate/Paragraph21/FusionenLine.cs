/*
 * Wraps one line of a merger file (Fusionen) and hands all parsing to a parser chosen by the given
 * version. Every property and the text output are forwarded to that parser. Formaterkennung lets a
 * caller find the version from a line's field count before constructing: 4 fields means
 * Version2007 and 5 means Version2024Hybrid. Every failure during splitting or parsing comes back
 * to the caller as Paragraph21FileException, with the original exception as the inner one.
 */
using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class FusionenLine : Paragraph21Line, IFusionenLine
    {
        /// <summary>
        /// Set once in the constructor, and every member below reads through it, so a FusionenLine
        /// always has the layout of the version it was built with.
        /// </summary>
        private readonly IFusionenLine _state;

        public FusionenLine(string line, Paragraph21Version version)
        {
            try
            {
                string[] fields = GetFields(line);

                switch (version)
                {
                    case Paragraph21Version.Version2007:
                        _state = new FusionenLine2007(fields);
                        break;
                    case Paragraph21Version.Version2024Hybrid:
                        _state = new FusionenLine2024Hybrid(fields);
                        break;
                    case Paragraph21Version.Version2005:
                        // Version2005 has no merger layout here. It throws instead of falling
                        // back to another version.
                        throw new ArgumentOutOfRangeException(nameof(version), version,
                            ExceptionMessages.UnsupportedP21Version);
                    default:
                        throw new InvalidEnumArgumentException(nameof(version), (int)version,
                            typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                // This also wraps the ArgumentOutOfRangeException and InvalidEnumArgumentException
                // thrown above, so callers only need to catch Paragraph21FileException and can
                // read the cause from InnerException.
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingFusionenFile, ex);
            }
        }

        public static Paragraph21Version Formaterkennung(string s)
        {
            Guard.ThrowIfNull(s, nameof(s));

            // Only the column count decides the version. For example, a line with 5 fields is read
            // as Version2024Hybrid, and a line with 3 or 6 fields throws ArgumentException.
            int felder = CountFields(s);
            switch (felder)
            {
                case 4:
                    return Paragraph21Version.Version2007;
                case 5:
                    return Paragraph21Version.Version2024Hybrid;
                default:
                    throw new ArgumentException(
                        $"Unbekanntes Format: Datei Fusionen enthält {felder} Spalten");
            }
        }

        /// <summary>
        /// The key is built here and not taken from _state, because FusionenLine2007.UniqueKey
        /// throws NotSupportedException. IK "A" and delivered hospital IK "B" give "A;B".
        /// </summary>
        public override string UniqueKey => $"{IK};{IkDesMitgeliefertenKrankenhauses}";

        protected override string ToStringCore()
        {
            // Delegating keeps the output in the column layout of the wrapped version.
            return _state.ToString();
        }

        public override string IK => _state.IK;

        public string IkDesMitgeliefertenKrankenhauses => _state.IkDesMitgeliefertenKrankenhauses;

        public string FalldatenVon => _state.FalldatenVon;

        public string FalldatenBis => _state.FalldatenBis;

        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

        public string Erfassungszeitraum => _state.Erfassungszeitraum;
    }
}
