/*
 * Holds one ICD line in the 2004 layout of eight positional fields. IcdLine creates it when the
 * version is Version2004, which Formaterkennung picks for eight fields, and forwards its
 * properties here. Columns the layout lacks get constants: Entgeltbereich is always "DRG" and
 * ZurGruppierungVerwenden always "J", while Standort, Diagnosetyp, Fab, FabIntern, Station and
 * both certainty fields are empty. Codes are kept raw and cleaned only when read, so ToStringCore
 * writes the line back as stored.
 */
using System;
using Zalvero.Common.Kataloge;


namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// ICD-Zeile im Paragraph21-Format 2004 (nicht öffentlich, nur intern verwendet in <see cref="IcdLine" />)
    /// </summary>
    internal sealed class IcdLine2004 : FalldatenParagraph21Line, IIcdLine
    {
        /// <summary>
        /// Raw values as read; _code and _sekundaercode keep their suffixes, which Code and
        /// Sekundärcode strip again on every read.
        /// </summary>
        private readonly string _ik;
        private readonly string _fallnummer;
        private readonly string _code;
        private readonly string _sekundaercode;


        /// <summary>
        /// Zeile von Feldern wie im Paragraph21-Format 2004
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="fields"/> ist <see langword="null"/></exception>
        public IcdLine2004(string[] fields)
        {
            // Checked before any GetField call, so a null array fails here with
            // ArgumentNullException, which the IcdLine constructor catches and wraps in
            // Paragraph21FileException.
            Guard.ThrowIfNull(fields, nameof(fields));

            // Positions 0 to 7 in fixed order. ToStringCore and IndexFallnummer rely on the same
            // order, so a change here must be made there too.
            this._ik = GetField(fields, 0);
            this._fallnummer = GetField(fields, 1);
            this.Diagnoseart = GetField(fields, 2);
            this.IcdVersion = GetField(fields, 3);
            this._code = GetField(fields, 4);
            this.Lokalisation = GetField(fields, 5);
            this._sekundaercode = GetField(fields, 6);
            this.Sekundärlokalisation = GetField(fields, 7);
        }


        #region Felder

        /// <inheritdoc />
        public override Paragraph21Version Paragraph21Version
        {
            get { return Paragraph21Version.Version2004; }
        }


        /// <inheritdoc />
        public override string IK { get { return _ik; } }


        /// <inheritdoc />
        public override string Entgeltbereich
        {
            // The layout has no Entgeltbereich column, hence the constant and an
            // IndexEntgeltbereich of -1.
            get { return "DRG"; }
        }


        /// <inheritdoc />
        public override string Standort
        {
            get { return string.Empty; }
        }


        /// <inheritdoc />
        public override string Fallnummer { get { return _fallnummer; } }


        /// <inheritdoc />
        public string Diagnoseart { get; }


        /// <inheritdoc />
        public string IcdVersion { get; }


        /// <inheritdoc />
        public string Code { get { return IcdLine.CodeZusatzEntfernen(_code); } }


        /// <inheritdoc />
        public string Lokalisation { get; }


        /// <inheritdoc />
        public string Sekundärcode { get { return IcdLine.CodeZusatzEntfernen(_sekundaercode); } }


        /// <inheritdoc />
        public string Sekundärlokalisation { get; }


        /// <inheritdoc />
        public string ZurGruppierungVerwenden { get { return "J"; } }


        /// <inheritdoc />
        public string Diagnosetyp { get { return string.Empty; } }


        /// <inheritdoc />
        public string Fab { get { return string.Empty; } }


        /// <inheritdoc />
        public string FabIntern { get { return string.Empty; } }

        /// <inheritdoc />
        public string Station { get { return string.Empty; } }


        /// <inheritdoc />
        public string Diagnosensicherheit
        {
            // This layout carries no certainty columns, so both certainty fields are always empty.
            get { return string.Empty; }
        }


        /// <inheritdoc />
        public string Sekundärdiagnosensicherheit
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// StandortnummerBehandlungsort
        /// </summary>
        public string StandortnummerBehandlungsort
        {
            get { return string.Empty; }
        }

        #endregion

        /// <inheritdoc />
        protected override string ToStringCore()
        {
            // Uses the raw _code and _sekundaercode, not Code and Sekundärcode, so a stored "E11.9
            // *" is written back with its space and asterisk, whereas Code would return "E11.9".
            var fields = new[] { _ik, _fallnummer, Diagnoseart, IcdVersion, _code, Lokalisation, _sekundaercode, Sekundärlokalisation };
            return string.Join(';'.ToString(), fields);
        }


        #region Spaltenindizes

        /// <inheritdoc />
        public override int IndexEntgeltbereich { get { return -1; } }

        /// <inheritdoc />
        public override int IndexFallnummer { get { return 1; } }

        #endregion
    }
}
