/*
 * Holds one ICD line of the 2010 layout, with ten columns read by position from a split field
 * array, and fills the rest of IIcdLine with fixed values. The two code properties are cleaned
 * through IcdLine.CodeZusatzEntfernen on each read, while ToStringCore writes the stored raw
 * codes. The text form therefore keeps whatever the properties strip. The Entgeltbereich and
 * Fallnummer positions reported to the file base match the positions the constructor reads.
 */
namespace Zalvero.Formate.Paragraph21
{
    using Zalvero.Common;

    internal sealed class IcdLine2010 : FalldatenParagraph21Line, IIcdLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _entgeltbereich;
        private readonly string _fallnummer;
        private readonly string _Code;
        private readonly string _Sekundärcode;

        /// <summary>
        /// Positions 0 to 9 in order: IK, Standort, Entgeltbereich, Fallnummer, Diagnoseart,
        /// IcdVersion, Code, Lokalisation, Sekundärcode, Sekundärlokalisation.
        /// </summary>
        public IcdLine2010(string[] fields)
        {
            System.Guard.ThrowIfNull(fields, "fields");
            this._ik = Paragraph21Line.GetField(fields, 0);
            this._standort = Paragraph21Line.GetField(fields, 1);
            this._entgeltbereich = Paragraph21Line.GetField(fields, 2);
            this._fallnummer = Paragraph21Line.GetField(fields, 3);
            this.Diagnoseart = Paragraph21Line.GetField(fields, 4);
            this.IcdVersion = Paragraph21Line.GetField(fields, 5);
            this._Code = Paragraph21Line.GetField(fields, 6);
            this.Lokalisation = Paragraph21Line.GetField(fields, 7);
            this._Sekundärcode = Paragraph21Line.GetField(fields, 8);
            this.Sekundärlokalisation = Paragraph21Line.GetField(fields, 9);
        }

        public override Paragraph21Version Paragraph21Version
        {
            get
            {
                return Paragraph21Version.Version2010;
            }
        }

        public override string IK
        {
            get
            {
                return this._ik;
            }
        }

        public override string Standort
        {
            get
            {
                return this._standort;
            }
        }

        public override string Entgeltbereich
        {
            get
            {
                return this._entgeltbereich;
            }
        }

        public override string Fallnummer
        {
            get
            {
                return this._fallnummer;
            }
        }

        public string Diagnoseart { get; }

        public string IcdVersion { get; }

        /// <summary>
        /// The cleaning runs again on every read; the result is not stored.
        /// </summary>
        public string Code
        {
            get
            {
                return IcdLine.CodeZusatzEntfernen(this._Code);
            }
        }

        public string Lokalisation { get; }

        public string Sekundärcode
        {
            get
            {
                return IcdLine.CodeZusatzEntfernen(this._Sekundärcode);
            }
        }

        public string Sekundärlokalisation { get; }

        /// <summary>
        /// Fixed at "J" for every 2010 line; no column of this layout is read for it.
        /// </summary>
        public string ZurGruppierungVerwenden
        {
            get
            {
                return "J";
            }
        }

        /// <summary>
        /// From here on, the IIcdLine members without a 2010 column return string.Empty.
        /// </summary>
        public string Diagnosetyp
        {
            get
            {
                return string.Empty;
            }
        }

        public string Fab
        {
            get
            {
                return string.Empty;
            }
        }

        public string FabIntern
        {
            get
            {
                return string.Empty;
            }
        }

        public string Station
        {
            get
            {
                return string.Empty;
            }
        }

        public string Diagnosensicherheit
        {
            get
            {
                return string.Empty;
            }
        }

        public string Sekundärdiagnosensicherheit
        {
            get
            {
                return string.Empty;
            }
        }

        public string StandortnummerBehandlungsort
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Joins the ten stored values with ';' in constructor order, using the raw codes rather
        /// than the cleaned Code and Sekundärcode.
        /// </summary>
        protected override string ToStringCore()
        {
            return this._ik + ";" + this._standort + ";" + this._entgeltbereich + ";" + this._fallnummer + ";" + this.Diagnoseart + ";" + this.IcdVersion + ";" + this._Code + ";" + this.Lokalisation + ";" + this._Sekundärcode + ";" + this.Sekundärlokalisation;
        }

        /// <summary>
        /// Equal to the position the constructor reads Entgeltbereich from; IndexFallnummer
        /// likewise matches position 3 for Fallnummer. Changing the column order therefore means
        /// changing these values too.
        /// </summary>
        public override int IndexEntgeltbereich
        {
            get
            {
                return 2;
            }
        }

        public override int IndexFallnummer
        {
            get
            {
                return 3;
            }
        }
    }
}
