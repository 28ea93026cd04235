/*
 * Holds one ICD line in the 2005 layout of nine positional fields. IcdLine selects it for
 * Version2005 and forwards its properties to it. Compared with 2004 it adds Standort at position
 * 1, which shifts Fallnummer to position 2 and every later field by one. Columns the layout lacks
 * return constants: Entgeltbereich is "DRG", ZurGruppierungVerwenden is "J", and the rest are
 * empty. Only Code and Sekundärcode are transformed on read.
 */
using System;
using Zalvero.Common.Kataloge;


namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// ICD-Zeile im Paragraph21-Format 2005 (nicht öffentlich, nur intern verwendet in <see cref="IcdLine" />)
    /// </summary>
    internal sealed class IcdLine2005 : FalldatenParagraph21Line, IIcdLine
    {
        /// <summary>
        /// All nine values are stored as read; the codes keep any trailing "*", "+" or "!" until
        /// Code or Sekundärcode strips them.
        /// </summary>
        private readonly string _ik;
        private readonly string _standort;
        private readonly string _fallnummer;
        private readonly string _diagnoseart;
        private readonly string _icdversion;
        private readonly string _code;
        private readonly string _lokalisation;
        private readonly string _sekundaercode;
        private readonly string _sekundaerlokalisation;


        /// <summary>
        /// Zeile von Feldern wie im Paragraph21-Format 2005
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="fields"/> ist <see langword="null"/></exception>
        public IcdLine2005(string[] fields)
        {
            // Guards the array before indexing; the resulting ArgumentNullException is caught by
            // the IcdLine constructor and wrapped in Paragraph21FileException.
            Guard.ThrowIfNull(fields, nameof(fields));
            this._ik = GetField(fields, 0);
            // Standort sits at position 1 here, so Fallnummer follows at 2, matching
            // IndexFallnummer; keep both and ToStringCore in step.
            this._standort = GetField(fields, 1);
            this._fallnummer = GetField(fields, 2);
            this._diagnoseart = GetField(fields, 3);
            this._icdversion = GetField(fields, 4);
            this._code = GetField(fields, 5);
            this._lokalisation = GetField(fields, 6);
            this._sekundaercode = GetField(fields, 7);
            this._sekundaerlokalisation = GetField(fields, 8);
        }


        #region Felder

        /// <inheritdoc />
        public override Paragraph21Version Paragraph21Version
        {
            get { return Paragraph21Version.Version2005; }
        }


        /// <inheritdoc />
        public override string IK { get { return _ik; } }


        /// <inheritdoc />
        public override string Standort { get { return _standort; } }


        /// <inheritdoc />
        public override string Entgeltbereich
        {
            // No Entgeltbereich column exists in this layout, so the value is fixed and
            // IndexEntgeltbereich is -1.
            get { return "DRG"; }
        }


        /// <inheritdoc />
        public override string Fallnummer { get { return _fallnummer; } }


        /// <inheritdoc />
        public string Diagnoseart { get { return _diagnoseart; } }


        /// <inheritdoc />
        public string IcdVersion { get { return _icdversion; } }


        /// <inheritdoc />
        public string Code { get { return IcdLine.CodeZusatzEntfernen(_code); } }


        /// <inheritdoc />
        public string Lokalisation { get { return _lokalisation; } }


        /// <inheritdoc />
        public string Sekundärcode { get { return IcdLine.CodeZusatzEntfernen(_sekundaercode); } }


        /// <inheritdoc />
        public string Sekundärlokalisation { get { return _sekundaerlokalisation; } }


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
            // Certainty fields do not exist in this layout, so both are always empty here.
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
            // No Behandlungsort column in this layout, so the value is empty.
            get { return string.Empty; }
        }


        #endregion

        /// <inheritdoc />
        protected override string ToStringCore()
        {
            // Rebuilds the line from the raw fields in constructor order, so codes keep their
            // suffixes: a stored "F32.1!" is written back as "F32.1!" although Code returns
            // "F32.1".
            var fields = new[] { _ik, _standort, _fallnummer, _diagnoseart, _icdversion, _code, _lokalisation, _sekundaercode, _sekundaerlokalisation };
            return string.Join(';'.ToString(), fields);
        }


        #region Spaltenindizes

        /// <inheritdoc />
        public override int IndexEntgeltbereich { get { return -1; } }

        /// <inheritdoc />
        public override int IndexFallnummer { get { return 2; } }

        #endregion
    }
}
