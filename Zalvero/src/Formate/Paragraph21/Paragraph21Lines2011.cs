/*
 * Holds line classes for several record types: ICD diagnoses, costs and hospital master data in
 * the Version2011 layout, plus an info record in the Version2018 layout. Each class takes a field
 * array that is already split and reads fixed positions in its constructor. Properties its layout
 * lacks return constants, and ToStringCore writes the read values back with semicolons.
 * IIcdLineExtensions adds a filter that drops ICD lines with no version or no code.
 */
using Zalvero.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Twelve fields: four case keys at 0 to 3, then the primary diagnosis fields at 4 to 8 and the
    /// secondary code, localisation and certainty at 9 to 11.
    /// </summary>
    internal sealed class IcdLine2011 : FalldatenParagraph21Line, IIcdLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _entgeltbereich;
        private readonly string _fallnummer;
        /// <summary>
        /// Both codes are stored as read. The Code and Sekundärcode properties pass them through
        /// IcdLine.CodeZusatzEntfernen on every access, while ToStringCore writes these raw values.
        /// </summary>
        private readonly string _Code;
        private readonly string _Sekundärcode;
        public IcdLine2011(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            _ik = Paragraph21Line.GetField(fields, 0);
            _standort = Paragraph21Line.GetField(fields, 1);
            _entgeltbereich = Paragraph21Line.GetField(fields, 2);
            _fallnummer = Paragraph21Line.GetField(fields, 3);
            Diagnoseart = Paragraph21Line.GetField(fields, 4);
            IcdVersion = Paragraph21Line.GetField(fields, 5);
            _Code = Paragraph21Line.GetField(fields, 6);
            Lokalisation = Paragraph21Line.GetField(fields, 7);
            Diagnosensicherheit = Paragraph21Line.GetField(fields, 8);
            _Sekundärcode = Paragraph21Line.GetField(fields, 9);
            Sekundärlokalisation = Paragraph21Line.GetField(fields, 10);
            Sekundärdiagnosensicherheit = Paragraph21Line.GetField(fields, 11);
        }

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2011;
        public override string IK => _ik;
        public override string Standort => _standort;
        public override string Entgeltbereich => _entgeltbereich;
        public override string Fallnummer => _fallnummer;
        public string Diagnoseart { get; }
        public string IcdVersion { get; }
        public string Code => IcdLine.CodeZusatzEntfernen(_Code);
        public string Lokalisation { get; }
        public string Diagnosensicherheit { get; }
        public string Sekundärcode => IcdLine.CodeZusatzEntfernen(_Sekundärcode);
        public string Sekundärlokalisation { get; }
        public string Sekundärdiagnosensicherheit { get; }
        /// <summary>
        /// Always "J" in this layout; the properties after it have no column here and return empty
        /// strings.
        /// </summary>
        public string ZurGruppierungVerwenden => "J";
        public string Diagnosetyp => string.Empty;
        public string Fab => string.Empty;
        public string FabIntern => string.Empty;
        public string Station => string.Empty;
        public string StandortnummerBehandlungsort => string.Empty;
        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;

        protected override string ToStringCore()
        {
            string[] fieldValues = new string[]
            {
                this._ik,
                this._standort,
                this._entgeltbereich,
                this._fallnummer,
                this.Diagnoseart,
                this.IcdVersion,
                this._Code,
                this.Lokalisation,
                this.Diagnosensicherheit,
                this._Sekundärcode,
                this.Sekundärlokalisation,
                this.Sekundärdiagnosensicherheit
            };
            return string.Join(';'.ToString(), fieldValues);
        }
    }
    public static class IIcdLineExtensions
    {
        /// <summary>
        /// Keeps a line only when both IcdVersion and Code contain a non-whitespace character; for
        /// IcdLine2011 the Code checked is the value after CodeZusatzEntfernen. The filter is lazy
        /// and runs during enumeration, not at this call.
        /// </summary>
        public static IEnumerable<IIcdLine> SkipEmptyLines(this IEnumerable<IIcdLine> lines)
        {
            return lines.Where(x => !string.IsNullOrWhiteSpace(x.IcdVersion) && !string.IsNullOrWhiteSpace(x.Code));
        }
    }
    /// <summary>
    /// Version2018 info record with eight fields, read in the order IK, Datenerhebung,
    /// DatumDerErstellung, EMailAdresse, DrgGrouper, Softwarelösung, Versionskennung,
    /// EMailAdresse2. KostendatenVon, KostendatenBis and Krankenhausinformationssystem have no
    /// column and return empty strings.
    /// </summary>
    internal sealed class InfoLine2018 : Paragraph21Line, IInfoLine, IParagraph21Line
    {
        private readonly string _IK;
        public InfoLine2018(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            _IK = Paragraph21Line.GetField(fields, 0);
            Datenerhebung = Paragraph21Line.GetField(fields, 1);
            DatumDerErstellung = Paragraph21Line.GetField(fields, 2);
            EMailAdresse = Paragraph21Line.GetField(fields, 3);
            DrgGrouper = Paragraph21Line.GetField(fields, 4);
            Softwarelösung = Paragraph21Line.GetField(fields, 5);
            Versionskennung = Paragraph21Line.GetField(fields, 6);
            EMailAdresse2 = Paragraph21Line.GetField(fields, 7);
        }
        public override string IK => _IK;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2018;
        public string Datenerhebung { get; }
        public string DatumDerErstellung { get; }
        public string EMailAdresse { get; }
        public string DrgGrouper { get; }
        public string KostendatenVon => string.Empty;
        public string KostendatenBis => string.Empty;
        public string Softwarelösung { get; }
        public string Versionskennung { get; }
        public string EMailAdresse2 { get; }
        public string Krankenhausinformationssystem => string.Empty;
        /// <summary>
        /// Info records have no unique key; reading this property always throws
        /// NotSupportedException, so callers must not ask these lines for keys.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }
        protected override string ToStringCore()
        {
            // Writes the eight stored values in constructor order; the constant empty properties
            // are not written.
            return _IK + ";" + Datenerhebung + ";" + DatumDerErstellung + ";" + EMailAdresse + ";" + DrgGrouper + ";" + Softwarelösung + ";" + Versionskennung + ";" + EMailAdresse2;
        }
    }
    /// <summary>
    /// Cost record of eight fields: the four case keys, then cost centre group, cost type group,
    /// cost value and care day. It can be read from split fields or built from separate values.
    /// </summary>
    public sealed class KostenLine2011 : FalldatenParagraph21Line, IKostenLine, IFalldatenParagraph21Line, IParagraph21Line, IKostenmodulParagraph21Line
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Entgeltbereich;
        private readonly string _Fallnummer;
        private readonly string _Kostenstellengruppe;
        private readonly string _Kostenartengruppe;
        private readonly string _Kostenwert;
        private readonly string _Pflegetag;
        /// <summary>
        /// Header text naming the eight columns in the order ToStringCore writes them.
        /// </summary>
        public const string Headline = "IK;Entlassender-Standort;Entgeltbereich;KH-internes-Kennzeichen;Kostenstellengruppe;Kostenartengruppe;Kostenwert;Pflegetag";
        /// <summary>
        /// Internal, so only this assembly builds it from split fields; a null array fails the
        /// guard.
        /// </summary>
        internal KostenLine2011(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            _IK = Paragraph21Line.GetField(fields, 0);
            _Standort = Paragraph21Line.GetField(fields, 1);
            _Entgeltbereich = Paragraph21Line.GetField(fields, 2);
            _Fallnummer = Paragraph21Line.GetField(fields, 3);
            _Kostenstellengruppe = Paragraph21Line.GetField(fields, 4);
            _Kostenartengruppe = Paragraph21Line.GetField(fields, 5);
            _Kostenwert = Paragraph21Line.GetField(fields, 6);
            _Pflegetag = Paragraph21Line.GetField(fields, 7);
        }
        /// <summary>
        /// Public constructor that builds a line from values. Unlike the field constructor it does
        /// no null check, and each argument is stored as given.
        /// </summary>
        public KostenLine2011(string iK, string standort, string entgeltbereich, string fallnummer, string kostenstellengruppe, string kostenartengruppe, string kostenwert, string pflegetag)
        {
            _IK = iK;
            _Standort = standort;
            _Entgeltbereich = entgeltbereich;
            _Fallnummer = fallnummer;
            _Kostenstellengruppe = kostenstellengruppe;
            _Kostenartengruppe = kostenartengruppe;
            _Kostenwert = kostenwert;
            _Pflegetag = pflegetag;
        }

        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;
        public override string IK => _IK;
        public override string Standort => _Standort;
        public override string Entgeltbereich => _Entgeltbereich;
        public override string Fallnummer => _Fallnummer;
        public string Kostenstellengruppe => _Kostenstellengruppe;
        public string Kostenartengruppe => _Kostenartengruppe;
        public string Kostenwert => _Kostenwert;
        public string Pflegetag => _Pflegetag;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2011;
        protected override string ToStringCore()
        {
            // The properties return the stored fields unchanged, so the output column order
            // matches Headline and the two must change together.
            return IK + ";" + Standort + ";" + Entgeltbereich + ";" + Fallnummer + ";" + Kostenstellengruppe + ";" + Kostenartengruppe + ";" + Kostenwert + ";" + this._Pflegetag;
        }
    }
    /// <summary>
    /// Hospital master-data record of eight fields. Properties with no column in this layout, such
    /// as Erfassungszeitraum, the Intensiv bed counts and the Teilstat places, return empty
    /// strings.
    /// </summary>
    public class KrankenhausLine2011 : Paragraph21Line, IKrankenhausLine, IParagraph21Line
    {
        private readonly string _IK;
        public KrankenhausLine2011(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            _IK = Paragraph21Line.GetField(fields, 0);
            Name = Paragraph21Line.GetField(fields, 1);
            Art = Paragraph21Line.GetField(fields, 2);
            Träger = Paragraph21Line.GetField(fields, 3);
            BettenDrg = Paragraph21Line.GetField(fields, 4);
            BettenPsy = Paragraph21Line.GetField(fields, 5);
            MerkmalZuAbschläge = Paragraph21Line.GetField(fields, 6);
            RegionaleVersorgungsverpflichtung = Paragraph21Line.GetField(fields, 7);
        }

        public override string IK => _IK;
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2011;
        public string Erfassungszeitraum => string.Empty;
        public string Name { get; }
        public string Art { get; }
        public string Träger { get; }
        public string BettenDrg { get; }
        public string BettenPsy { get; }
        public string BettenDrgIntensiv => string.Empty;
        public string BettenPsyIntensiv => string.Empty;
        public string MerkmalZuAbschläge { get; }
        public string RegionaleVersorgungsverpflichtung { get; }
        public string TeilstatBehandlungsplätzeDrg => string.Empty;
        public string TeilstatBehandlungsplätzePsy => string.Empty;
        public string MerkmalBesondereEinrichtung => string.Empty;

        protected override string ToStringCore()
        {
            string[] fieldValues = new string[]
            {
                this._IK,
                this.Name,
                this.Art,
                this.Träger,
                this.BettenDrg,
                this.BettenPsy,
                this.MerkmalZuAbschläge,
                this.RegionaleVersorgungsverpflichtung
            };
            return string.Join(';'.ToString(), fieldValues);
        }

        /// <summary>
        /// Hospital records carry no unique key; any read of this property throws
        /// NotSupportedException.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
