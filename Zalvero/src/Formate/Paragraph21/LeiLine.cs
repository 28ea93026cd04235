/*
 * Parses one LEI line by splitting it into fields and handing them to the layout class for the
 * requested version, where LeiLine2014 is the only case handled. LeiLine forwards every property
 * and ToString to that inner object, so callers see one type whatever layout produced it.
 * Formaterkennung picks the version from the field count alone. LeiLine2014 builds the unique key
 * and the semicolon output from its six fields.
 */
using Zalvero.Common;
using System;
using System.ComponentModel;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    public class LeiLine : FalldatenParagraph21Line, ILeiLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        private readonly ILeiLine _state;
        public LeiLine(string line, Paragraph21Version version)
        {
            // Any failure while splitting or parsing, including the unknown-version exception
            // thrown below, is rethrown as a Paragraph21FileException with the LEI read message
            // and the original exception as the inner one.
            try
            {
                string[] fields = GetFields(line);
                switch (version)
                {
                    case Paragraph21Version.Version2014:
                        _state = new LeiLine2014(fields);
                        break;
                    default:
                        throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception exception)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingLeiFile, exception);
            }
        }

        public string PiaLeistungsschlüssel => _state.PiaLeistungsschlüssel;
        public string PiaLeistungstag => _state.PiaLeistungstag;

        public override string Entgeltbereich => _state.Entgeltbereich;
        public override string Fallnummer => _state.Fallnummer;
        public override string IK => _state.IK;

        public override int IndexFallnummer => _state.IndexFallnummer;
        public override int IndexEntgeltbereich => _state.IndexEntgeltbereich;
        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;
        public override string Standort => _state.Standort;
        public override string UniqueKey => _state.UniqueKey;

        protected override string ToStringCore()
        {
            return _state.ToString();
        }
        public static Paragraph21Version Formaterkennung(string s)
        {
            Guard.ThrowIfNull(s, "s");
            // Only a count of exactly 6 is accepted; a line with 7 fields, for example, throws
            // ArgumentException naming 7, so the caller sees which count failed.
            int fieldCount = Paragraph21Line.CountFields(s);
            if (fieldCount == 6)
            {
                return Paragraph21Version.Version2014;
            }
            throw new ArgumentException($"Unbekanntes Format: Datei LEI enthält {fieldCount} Spalten");
        }
    }
    public class LeiLine2014 : FalldatenParagraph21Line, ILeiLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        private readonly string _IK;
        private readonly string _Standort;
        private readonly string _Entgeltbereich;
        private readonly string _Fallnummer;
        public LeiLine2014(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            _IK = Paragraph21Line.GetField(fields, 0);
            _Standort = Paragraph21Line.GetField(fields, 1);
            _Entgeltbereich = Paragraph21Line.GetField(fields, 2);
            _Fallnummer = Paragraph21Line.GetField(fields, 3);
            PiaLeistungsschlüssel = Paragraph21Line.GetField(fields, 4);
            PiaLeistungstag = Paragraph21Line.GetField(fields, 5);
        }

        public string PiaLeistungsschlüssel { get; }
        public string PiaLeistungstag { get; }
        public override string IK => _IK;
        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;
        public override string Standort => _Standort;
        public override string Entgeltbereich => _Entgeltbereich;
        public override string Fallnummer => _Fallnummer;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2014;
        /// <summary>
        /// The key is Fallnummer;PiaLeistungsschlüssel;PiaLeistungstag, so Fallnummer "100", key
        /// "A" and day "2" give "100;A;2". IK, Standort and Entgeltbereich are not part of it, so
        /// lines that differ only there produce the same key.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                return string.Format("{0};{1};{2}", Fallnummer, PiaLeistungsschlüssel, PiaLeistungstag);
            }
        }
        /// <summary>
        /// Writes the six values back in read order joined by semicolons, the same field count
        /// Formaterkennung requires.
        /// </summary>
        protected override string ToStringCore()
        {
            string[] fieldValues = new string[]
            {
                this._IK,
                this._Standort,
                this._Entgeltbereich,
                this._Fallnummer,
                this.PiaLeistungsschlüssel,
                this.PiaLeistungstag
            };
            return string.Join(';'.ToString(), fieldValues);
        }
    }
}
