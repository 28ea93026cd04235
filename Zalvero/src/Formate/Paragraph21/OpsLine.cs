/*
 * Wraps one OPS row and chooses the layout class from the Paragraph 21 version, either given or
 * detected from the column count. It forwards the fields to that class, cleaning the Beleg flags
 * along the way. Static helpers work on sequences of IOpsLine. They number a case's procedures and
 * find Beatmungsstunden, with the case file taking priority. They also reduce the three Beleg
 * flags of a case to one Abteilungstyp from 1 to 6.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Zalvero.Common;
using Zalvero.Common.Kataloge;

namespace Zalvero.Formate.Paragraph21
{
    public sealed class OpsLine : FalldatenParagraph21Line, IOpsLine
    {
        private readonly IOpsLine state;

        /// <summary>
        /// The version is detected before the other constructor's try block, so an unknown column
        /// count surfaces as ArgumentException, not as Paragraph21FileException.
        /// </summary>
        public OpsLine(string s)
            : this(s, Formaterkennung(s))
        {
        }

        public OpsLine(string s, Paragraph21Version version)
        {
            // Every error in parsing or in choosing the layout is rethrown as
            // Paragraph21FileException, with the cause as the inner exception.
            try
            {
                string[] fields = GetFields(s);
                switch (version)
                {
                    case Paragraph21Version.Version2004:
                        state = new OpsLine2004(fields);
                        break;

                    case Paragraph21Version.Version2005:
                        state = new OpsLine2005(fields);
                        break;

                    case Paragraph21Version.Version2010:
                        state = new OpsLine2010(fields);
                        break;

                    case Paragraph21Version.Version2024Hybrid:
                        state = new OpsLine2024Hybrid(fields);
                        break;

                    case Paragraph21Version.Paragraph21Plus1_0:
                        state = new OpsLinePlus10(fields);
                        break;

                    case Paragraph21Version.Paragraph21Plus2010:
                        state = new OpsLinePlus2010(fields);
                        break;

                    default:
                        throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception e)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingOpsFile, e);
            }
        }

        /// <summary>
        /// Both value constructors always build the OpsLinePlus10 layout, whichever overload is
        /// used.
        /// </summary>
        public OpsLine(string ik, string standort, string fallnummer, string opsversion, string code, string lokalisation, DateTime datum, string belegoperateur, string beleganaesthesist, string beleghebamme, string groupingRelevant, DateTime opsDatumBis, string fab, string fabIntern, string station)
        {
            state = new OpsLinePlus10(ik, standort, fallnummer, opsversion, code, lokalisation, datum, belegoperateur, beleganaesthesist, beleghebamme, groupingRelevant, opsDatumBis, fab, fabIntern, station);
        }

        public OpsLine(string ik, string standort, string fallnummer, string opsversion, string code, string lokalisation, string datum, string belegoperateur, string beleganaesthesist, string beleghebamme, string groupingRelevant, string opsDatumBis, string fab, string fabIntern, string station)
        {
            state = new OpsLinePlus10(ik, standort, fallnummer, opsversion, code, lokalisation, datum, belegoperateur, beleganaesthesist, beleghebamme, groupingRelevant, opsDatumBis, fab, fabIntern, station);
        }

        public override Paragraph21Version Paragraph21Version { get { return state.Paragraph21Version; } }

        public override string IK { get { return state.IK; } }
        public override string Standort { get { return state.Standort; } }
        public override string Entgeltbereich { get { return state.Entgeltbereich; } }
        public override string Fallnummer { get { return state.Fallnummer; } }
        public string OpsVersion { get { return state.OpsVersion; } }
        public string Code { get { return NotNullString(state.Code); } }
        public string Lokalisation { get { return NotNullString(state.Lokalisation); } }
        public string Datum { get { return state.Datum; } }
        public string Beatmungsstunden { get { return state.Beatmungsstunden; } }
        public string StandortnummerBehandlungsort { get { return state.StandortnummerBehandlungsort; } }

        public string Belegoperateur
        {
            get
            {
                // Tabs are stripped first, so a value that is null, empty or only tabs yields "N",
                // while "\tJ" becomes "J". The other two Beleg flags follow the same rule.
                var s = CleanBelegFlag(state.Belegoperateur);
                if (string.IsNullOrEmpty(s))
                    return "N";
                else
                    return s;
            }
        }
        public string Beleganästhesist
        {
            get
            {
                var s = CleanBelegFlag(state.Beleganästhesist);
                if (string.IsNullOrEmpty(s))
                    return "N";
                else
                    return s;
            }
        }
        public string Beleghebamme
        {
            get
            {
                var s = CleanBelegFlag(state.Beleghebamme);
                if (string.IsNullOrEmpty(s))
                    return "N";
                else
                    return s;
            }
        }

        /// <summary>
        /// Null passes through, so the callers' empty check treats it like an empty value.
        /// </summary>
        private string CleanBelegFlag(string s)
        {
            if (s == null)
                return null;
            else
                return s.Replace("\t", "");
        }

        public string GroupingRelevant { get { return NotNullString(state.GroupingRelevant); } }
        public string OpsDatumBis { get { return NotNullString(state.OpsDatumBis); } }
        public string Fab { get { return NotNullString(state.Fab); } }
        public string FabIntern { get { return NotNullString(state.FabIntern); } }
        public string Station { get { return NotNullString(state.Station); } }

        /// <summary>
        /// Works on any IOpsLine and converts its raw flag values, without the tab removal and "N"
        /// default of the instance properties.
        /// </summary>
        public static int AbteilungstypStatic(IOpsLine line)
        {
            return GetAbteilungstyp(Paragraph21Helper.ConvertToBoolean(line.Belegoperateur), Paragraph21Helper.ConvertToBoolean(line.Beleganästhesist), Paragraph21Helper.ConvertToBoolean(line.Beleghebamme));
        }

        public int Abteilungstyp
        {
            // Same mapping as AbteilungstypStatic, but fed from this line's cleaned flag
            // properties.
            get { return GetAbteilungstyp(this.Belegoperateur_bool(), this.Beleganästhesist_bool(), this.Beleghebamme_bool()); }
        }

        /// <summary>
        /// Column positions come from the layout, so they change with the version.
        /// </summary>
        public override int IndexFallnummer
        {
            get { return state.IndexFallnummer; }
        }

        public override int IndexEntgeltbereich
        {
            get { return state.IndexEntgeltbereich; }
        }

        public IProzedurenKatalog Prozedurenkatalog { get; set; }

        public string Klartext
        {
            get
            {
                // The catalogue must be assigned before Klartext is read; otherwise this throws
                // InvalidOperationException.
                if (Prozedurenkatalog == null)
                    throw new InvalidOperationException("Prozedurenkatalog nicht gesetzt");

                // Looks up the text for this line's procedure code, built with running number 0.
                return Prozedurenkatalog.Klartext(this.ToProzedurCode(0));
            }
        }


        public static Paragraph21Version Formaterkennung(string s)
        {
            int count = CountFields(s);
            // Each layout has its own width: 9 columns give 2004, 10 give 2005, 11 give 2010, 12
            // give 2024 hybrid, 15 give Paragraph21Plus1_0 and 16 give Paragraph21Plus2010. A row
            // with 13 or 14 columns, for instance, throws ArgumentException.
            switch (count)
            {
                case 9:
                    return Paragraph21Version.Version2004;

                case 10:
                    return Paragraph21Version.Version2005;

                case 11:
                    return Paragraph21Version.Version2010;

                case 12:
                    return Paragraph21Version.Version2024Hybrid;

                case 15:
                    return Paragraph21Version.Paragraph21Plus1_0;

                case 16:
                    return Paragraph21Version.Paragraph21Plus2010;

                default:
                    throw new ArgumentException(string.Format("Unbekanntes Format: Datei OPS enthält {0} Spalten", count));
            }
        }

        public static IEnumerable<OpsLine> ParseCollection(IEnumerable<string> lines)
        {
            // Lazy: each row is parsed, with its own detected version, only when the sequence is
            // enumerated, and again on every enumeration.
            return lines.Select(s => new OpsLine(s));
        }

        public static int GetAbteilungstyp(bool op, bool anä, bool heb)
        {
            // Maps the flags as follows: none set gives 1, heb only 2, op only 3, op and anä 4, op
            // and heb 5, all three 6. Any mix with anä but without op falls back to 1, so
            // op=false, anä=true, heb=true gives 1.
            if (!op && !anä && heb)
                return 2;
            if (op && !anä && !heb)
                return 3;
            if (op && anä && !heb)
                return 4;
            if (op && !anä && heb)
                return 5;
            if (op && anä && heb)
                return 6;

            return 1;
        }

        public static ProzedurCodes Prozeduren(string fallnummer, IEnumerable<IOpsLine> opsLines)
        {
            var collection = new ProzedurCodeCollection();
            // Null input yields an empty read-only collection rather than an exception.
            if (opsLines == null)
                return collection.AsReadOnly();

            // The counter advances only for rows of the requested case. For rows of cases A, B, A
            // queried for A, the two A rows get 1 and 2.
            int seitenlokalisation = 0;
            foreach (var line in opsLines)
            {
                if (line.Fallnummer != fallnummer)
                    continue;
                var prozedur = line.ToProzedurCode(++seitenlokalisation);
                collection.Add(prozedur);
            }

            return collection.AsReadOnly();
        }

        public static int GetBeatmungsstunden(IFallLine fall, IEnumerable<IOpsLine> opsLines)
        {
            Guard.ThrowIfNull(fall, "fall");

            // A non-zero value from the case file wins over any OPS row.
            if (fall.Beatmungsstunden_int != 0)
                return fall.Beatmungsstunden_int; // aus der Falldatei
            if (opsLines == null)
                return 0; // niemand beatmet
            // Otherwise the first OPS row of the same case with a positive value decides: rows
            // with 0 and then 48 hours give 48, and later rows are not looked at.
            foreach (var opsLine in opsLines)
            {
                if (opsLine.Fallnummer == fall.Fallnummer)
                {
                    if (Paragraph21Helper.ConvertToInt(opsLine.Beatmungsstunden) > 0)
                        return Paragraph21Helper.ConvertToInt(opsLine.Beatmungsstunden);
                }
            }

            return 0; // der Fall wurde nicht beatmet
        }

        public static int KumulierterAbteilungstyp(IEnumerable<IOpsLine> opsLines)
        {
            NurEinFallInCollection(opsLines);

            // Flags are OR-ed across all rows, so one row with op and another with heb together
            // give type 5, though neither row alone would.
            bool op = false;
            bool anä = false;
            bool heb = false;

            foreach (var ops in opsLines)
            {
                op |= Paragraph21Helper.ConvertToBoolean(ops.Belegoperateur);
                anä |= Paragraph21Helper.ConvertToBoolean(ops.Beleganästhesist);
                heb |= Paragraph21Helper.ConvertToBoolean(ops.Beleghebamme);
            }

            return GetAbteilungstyp(op, anä, heb);
        }

        public override string UniqueKey
        {
            get
            {
                // Numbered lines are keyed by their line number. Unnumbered ones get a fresh GUID
                // on every call, so such a key never matches another key, not even the same line's
                // earlier one.
                if (LineNumber != 0) //lineIndex = 0 in der Regex-Fehlererkennung
                    return string.Format("Zeile {0}", LineNumber);
                else
                    return Guid.NewGuid().ToString();
            }
        }

        protected override string ToStringCore()
        {
            // Text comes from the layout object, so the column order is that of the line's
            // version.
            return state.ToString();
        }
    }
}
