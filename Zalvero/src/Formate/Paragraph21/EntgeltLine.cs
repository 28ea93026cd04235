using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    ///     Zeile in Entgelt-Datei
    /// </summary>
    public sealed class EntgeltLine : FalldatenParagraph21Line, IEntgeltLine
    {
        /// <summary>
        /// Every property of this class reads through to this per-version record, so a line built
        /// from state keeps that state's version and field layout.
        /// </summary>
        private readonly IEntgeltLine _state;

        /// <summary>
        ///     Entgeltart, unter der die Tage ohne Berechnung angegeben werden
        /// </summary>
        public const string EntgeltArtSumme = "00000000";

        /// <summary>
        ///     Erstellt ein neues <see cref="EntgeltLine"/>-Objekt
        /// </summary>
        /// <param name="line">Zeile mit Formaterkennung</param>
        public EntgeltLine(string line)
            : this(line, Formaterkennung(line))
        { }

        /// <summary>
        ///     Erstellt ein neues <see cref="EntgeltLine"/>-Objekt aus bereits eingelesenen Satzartdaten
        /// </summary>
        /// <param name="state">Satzdaten</param>
        public EntgeltLine(IEntgeltLine state)
        {
            Guard.ThrowIfNull(state, nameof(state));

            _state = state;
        }

        /// <summary>
        ///     Erstellt ein neues <see cref="EntgeltLine"/>-Objekt mit fester Versionsangabe
        /// </summary>
        /// <param name="line">Zeile</param>
        /// <param name="version">Format-Version</param>
        public EntgeltLine(string line, Paragraph21Version version)
        {
            Guard.ThrowIfNull(line, nameof(line));

            // Any failure while splitting or mapping fields, including the unsupported 2004 case,
            // is rethrown wrapped as a Paragraph21FileException; callers never see the inner
            // exception type directly.
            try
            {
                String[] l = GetFields(line);

                switch (version)
                {
                    case Paragraph21Version.Version2004:
                        // Version 2004 is a known enum value that is deliberately rejected, unlike
                        // unknown values, which fall to the default branch below.
                        throw new ArgumentOutOfRangeException(nameof(version), version, ExceptionMessages.UnsupportedP21Version);

                    case Paragraph21Version.Version2005:
                        _state = new EntgeltLine2005(l);
                        break;

                    case Paragraph21Version.Version2007:
                        _state = new EntgeltLine2007(l);
                        break;

                    case Paragraph21Version.Version2010:
                        _state = new EntgeltLine2010(l);
                        break;

                    case Paragraph21Version.Version2012:
                        _state = new EntgeltLine2012(l);
                        break;

                    default:
                        throw new InvalidEnumArgumentException(nameof(version), (int) version, typeof (Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingEntgeltFile, ex);
            }
        }

        /// <summary>
        ///     IK
        /// </summary>
        public override string IK => _state.IK;

        /// <summary>
        ///     Standort
        /// </summary>
        public override string Standort => _state.Standort;

        /// <summary>
        ///     Entgeltbereich
        /// </summary>
        public override string Entgeltbereich => _state.Entgeltbereich;

        /// <summary>
        ///     Fallnummer
        /// </summary>
        public override string Fallnummer => _state.Fallnummer;

        /// <summary>
        ///     IK der Krankenkasse
        /// </summary>
        public string IkDerKrankenkasse => Paragraph21Helper.FixIknr(_state.IkDerKrankenkasse);

        /// <summary>
        ///     Entgeltart
        /// </summary>
        public string EntgeltArt => _state.EntgeltArt;

        /// <summary>
        ///     Entgeltbetrag
        /// </summary>
        public string EntgeltBetrag => _state.EntgeltBetrag;

        /// <summary>
        ///     Entgeltanzahl, die in der Regel mit <b>1</b> aufgefüllt ist und auch die Tage ohne Berechnung beinhalten kann.
        /// </summary>
        /// <seealso cref="TageOhneBerechnung"/>
        public string EntgeltAnzahl => _state.EntgeltAnzahl;

        /// <summary>
        ///     Paragraph21Format-Version dieser Zeile
        /// </summary>
        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;

        /// <summary>
        ///     Fallzusammenführung
        /// </summary>
        public string Fallzusammenführung => _state.Fallzusammenführung;

        /// <summary>
        ///     Fallzusammenführungsgrund
        /// </summary>
        public string Fallzusammenführungsgrund => _state.Fallzusammenführungsgrund;

        /// <summary>
        ///     Anzahl der Tage ohne Berechnung.
        /// </summary>
        public string TageOhneBerechnung => _state.TageOhneBerechnung;

        /// <summary>
        ///     Beginn des Zeitraums, für den ein Entgelt abgerechnet wird (nur für Entgelte der Entgeltart 70 gefüllt).
        /// </summary>
        public string AbrechnungVon => _state.AbrechnungVon;

        /// <summary>
        ///     Ende des Zeitraums, für den ein Entgelt abgerechnet wird (nur für Entgelte der Entgeltart 70 gefüllt).
        /// </summary>
        public string AbrechnungBis => _state.AbrechnungBis;

        /// <summary>
        ///     Tag, an dem eine nichtindividuelle Leistung (z.B. Wasserbett, Fremdröntgen) im Medizincontrolling behandelt
        ///     wurde.
        /// </summary>
        public string TagDerBehandlung => _state.TagDerBehandlung;

        /// <summary>
        /// Statische Version von <see cref="IstDrgEntgelt"/>.
        /// </summary>
        /// <returns>Wahr, wenn <paramref name="line"/> als DRG-Entgelt gilt</returns>
        public static bool IstDrgEntgeltStatic(IEntgeltLine line)
        {
            Guard.ThrowIfNull(line, nameof(line));
            // Only the first character is checked, so any fee type starting with 7 counts, not
            // just the 70 prefix used for the main department. A null EntgeltArt throws here.
            return line.EntgeltArt.StartsWith("7");
        }

        /// <summary>
        ///     Gibt an, ob dieses Entgelt als DRG-Entgelt zu werten ist.
        /// </summary>
        public bool IstDrgEntgelt => IstDrgEntgeltStatic(this);

        /// <summary>
        /// Statische Version von <see cref="IstPsyEntgelt"/>.
        /// </summary>
        /// <returns>Wahr, wenn <paramref name="entgeltart"/> als PSY-Entgelt gilt</returns>
        public static bool IstPsyEntgeltStatic(string entgeltart)
        {
            Guard.ThrowIfNull(entgeltart, nameof(entgeltart));
            // Matching ignores case, so "a1..." counts as well as "A1...". Only the three-letter
            // prefixes A1 to A3 and B1 to B3 are accepted.
            return entgeltart.StartsWith("A1", StringComparison.OrdinalIgnoreCase)
                   || entgeltart.StartsWith("A2", StringComparison.OrdinalIgnoreCase)
                   || entgeltart.StartsWith("A3", StringComparison.OrdinalIgnoreCase)
                   || entgeltart.StartsWith("B1", StringComparison.OrdinalIgnoreCase)
                   || entgeltart.StartsWith("B2", StringComparison.OrdinalIgnoreCase)
                   || entgeltart.StartsWith("B3", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Statische Version von <see cref="IstPsyEntgelt"/>.
        /// </summary>
        public static bool IstPsyEntgeltStatic(IEntgeltLine line)
        {
            Guard.ThrowIfNull(line, nameof(line));
            return IstPsyEntgeltStatic(line.EntgeltArt);
        }

        /// <summary>
        ///     Gibt an, ob dieses Entgelt als PSY-Entgelt zu werten ist.
        /// </summary>
        public bool IstPsyEntgelt => IstPsyEntgeltStatic(this.EntgeltArt);

        /// <summary>
        ///     Gibt die größte Anzahl von Tagen ohne Berechnung in dieser Entgelt-Datei an (s. auch <see
        ///     cref="TageOhneBerechnung" />).
        /// </summary>
        /// <param name="entgelte">
        ///     Entgeltdatensätze <b>nur eines Falles</b>, in der Regel aus der
        ///     <see cref="EntgeltFile" />.
        /// </param>
        /// <returns>Anzahl der Tage ohne Berechnung</returns>
        /// <remarks>
        ///     <para>
        ///         In der Entgeltdatei sind unter der Entgeltart <b>00000000</b> die
        ///         <b>Tage ohne Berechnung</b> anzugeben.
        ///         Die Angabe kann sowohl in der Spalte <see cref="TageOhneBerechnung" /> als auch in der Spalte <see
        ///          cref="EntgeltAnzahl" /> erfolgen.
        ///         Diese Methode ermittelt die größte Tagesanzahl ohne Berechnung in dieser Datei (durch Vergleich der
        ///         Angaben in einer oder mehrerer Zeilen und in einer oder beiden Spalten).
        ///     </para>
        ///     <para>
        ///         Die betreffenden Datensätze müssen sich auf einen einzigen Fall beziehen.
        ///     </para>
        /// </remarks>
        public static int GetTageOhneBerechnung(IEnumerable<IEntgeltLine> entgelte)
        {
            if (entgelte == null)
                return 0;

            // Only called for its check that all lines share one case number; its return value is
            // not needed here.
            NurEinFallInCollection(entgelte);
            return GetTageOhneBerechnung_NoCheck(entgelte);
        }

        /// <summary>
        /// Same result as GetTageOhneBerechnung but without the single-case check, for callers that
        /// have already checked. Lines from several cases would be mixed into one maximum.
        /// </summary>
        internal static int GetTageOhneBerechnung_NoCheck(IEnumerable<IEntgeltLine> entgelte)
        {
            if (entgelte == null)
                return 0;

            // Only summary rows with fee type 00000000 carry days without charge, in either
            // column. Several such rows are allowed, and the largest value wins, for example 3
            // and 5 give 5.
            IEnumerable<int> values = entgelte
                .Where(row => row.EntgeltArt == EntgeltArtSumme)
                .Select(row => Math.Max(row.TageOhneBerechnung_int(), row.EntgeltAnzahl_int()));

            // Max on an empty sequence throws, so having no summary row yields 0 instead.
            if (!values.Any())
                return 0;

            return values.Max();
        }

        /// <summary>
        ///     Gibt einen eindeutigen Bezeichner für die Gruppenbildung im Rahmen der Verschlüsselung an
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                // Line numbers are only unique within one file. Lines without a number (0) get a
                // new GUID on every read, so the key is not stable between calls.
                if (LineNumber != 0)
                    return $"Zeile {LineNumber}";

                return Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        ///     Erkennt das Paragraph21-Format einer Zeile
        /// </summary>
        /// <param name="line">Zeile</param>
        /// <returns>Format der Zeile</returns>
        /// <exception cref="ArgumentException">Unbekanntes Format</exception>
        public static Paragraph21Version Formaterkennung(string line)
        {
            // The version is chosen only by column count: 7 means 2005, 12 means 2012, and 9 is
            // shared by 2007 and 2010.
            int fields = CountFields(line);

            switch (fields)
            {
                case 7:
                    return Paragraph21Version.Version2005;

                case 9:
                    // With 9 columns, 2010 is told apart from 2007 by the third field holding a
                    // known area or the header word ENTGELTBEREICH. Any other value is read as
                    // 2007.
                    return EnthältEntgeltbereich(line) ? Paragraph21Version.Version2010 : Paragraph21Version.Version2007;

                case 12:
                    return Paragraph21Version.Version2012;

                default:
                    throw new ArgumentException($"Unbekanntes Format: Datei Entgelte enthält {fields} Spalten");
            }
        }

        internal static bool EnthältEntgeltbereich(string line)
        {
            string entgeltbereich = GetField(GetFields(line), 2);
            if (entgeltbereich == null)
                return false;

            // The comparison ignores surrounding blanks and case, so " drg " counts as DRG.
            entgeltbereich = entgeltbereich.Trim().ToUpperInvariant();
            return entgeltbereich == "DRG" || entgeltbereich == "PSY" || entgeltbereich == "PIA" || entgeltbereich == "ENTGELTBEREICH";
        }

        /// <summary>
        ///     Erstellt eine Textrepräsentation dieser Zeile
        /// </summary>
        /// <returns>Text</returns>
        protected override string ToStringCore()
        {
            return _state.ToString();
        }

        public static int GetTypHfa(IEnumerable<IEntgeltLine> entgelte)
        {
            if (entgelte == null)
                return 0;

            string fallnummer = NurEinFallInCollection(entgelte);
            // More than one distinct valid department type among the 70 lines is an error. Repeats
            // of the same type are allowed because they are counted once.
            if (AnzahlEntgeltart70(entgelte) > 1)
                throw new ArgumentException("Mehrere Datensätze mit Entgeltart 70 und unterschiedlichem Abteilungstyp gefunden (Fallnummer " + fallnummer + ")", nameof(entgelte));

            foreach (IEntgeltLine e in entgelte)
            {
                // The first 70 line with a valid department type wins; if there is none, 0 is
                // returned.
                if (IstEntgeltart70(e) && Zalvero.Common.Abteilungstyp.IsValid(Abteilungstyp(e)))
                    return Abteilungstyp(e);
            }

            return 0;
        }

        public static string GetDRG(IEnumerable<IEntgeltLine> entgelte)
        {
            if (entgelte == null)
                return null;

            string fallnummer = NurEinFallInCollection(entgelte);
            // Distinct DRG values are counted, so several 70 lines with the same DRG pass. A null
            // from a badly sized fee type also counts as one value.
            if (AnzahlDRG(entgelte) > 1)
                throw new ArgumentException("Mehrere Datensätze mit Entgeltart 70 und unterschiedlichen DRGs gefunden (Fallnummer " + fallnummer + ")", nameof(entgelte));

            foreach (IEntgeltLine e in entgelte)
            {
                if (IstEntgeltart70(e))
                    return DRG(e);
            }

            return null;
        }

        private static int Abteilungstyp(IEntgeltLine line)
        {
            if (!IstEntgeltart70(line))
                throw new InvalidOperationException("EntgeltArt ist nicht 70");

            // The department type is the third character of the fee type, for example 70112345
            // gives 1. IstEntgeltart70 makes sure it is at least 3 characters long.
            int z = Paragraph21Helper.ConvertToInt(line.EntgeltArt.Substring(2, 1));
            if (!Zalvero.Common.Abteilungstyp.IsValid(z))
                return 0;

            return z;
        }

        private static string DRG(IEntgeltLine line)
        {
            if (!IstEntgeltart70(line))
                throw new InvalidOperationException("EntgeltArt ist nicht 70");

            // Only an 8-character fee type has a DRG part. It is the last four characters, for
            // example 70112345 gives 2345.
            if (line.EntgeltArt == null || line.EntgeltArt.Length != 8)
                return null;

            return line.EntgeltArt.Substring(4);
        }

        public static bool IstEntgeltart70(IEntgeltLine line)
        {
            Guard.ThrowIfNull(line, nameof(line));
            if (string.IsNullOrEmpty(line.EntgeltArt))
                return false;

            // This value starts with 70 but is explicitly never treated as a main department line.
            if (line.EntgeltArt == "70888888")
                return false;

            // The length check keeps a bare "70" from reaching Substring(2, 1) in Abteilungstyp.
            return line.EntgeltArt.StartsWith("70", StringComparison.OrdinalIgnoreCase)
                   && line.EntgeltArt.Length >= 3;
        }

        public override int IndexFallnummer => _state.IndexFallnummer;

        public override int IndexEntgeltbereich => _state.IndexEntgeltbereich;

        public static int AnzahlEntgeltart70(IEnumerable<IEntgeltLine> entgelte)
        {
            Guard.ThrowIfNull(entgelte, nameof(entgelte));

            NurEinFallInCollection(entgelte);
            // Invalid department types are dropped before the distinct count, so they can never
            // cause the several-types error.
            return entgelte
                .Where(line => IstEntgeltart70(line))
                .Select(line => Abteilungstyp(line))
                .Where(typHfa => Zalvero.Common.Abteilungstyp.IsValid(typHfa))
                .Distinct()
                .Count();
        }

        public static int AnzahlDRG(IEnumerable<IEntgeltLine> entgelte)
        {
            Guard.ThrowIfNull(entgelte, nameof(entgelte));

            NurEinFallInCollection(entgelte);
            return entgelte.Where(line => IstEntgeltart70(line))
                .Select(line => DRG(line))
                .Distinct()
                .Count();
        }

        public static IEnumerable<EntgeltLine> ParseCollection(IEnumerable<string> lines)
        {
            if (lines == null)
                return Enumerable.Empty<EntgeltLine>();

            // The lines are parsed lazily. Format errors only appear when the result is
            // enumerated, and each enumeration parses again.
            return lines
                .Select(s => new EntgeltLine(s));
        }
    }
}
