/*
 * Wraps one row of the physician-staff file behind a type that does not depend on the version. The
 * constructor splits the raw line, builds the layout class for the given version and keeps it in
 * _state, and every property reads through to it. Formaterkennung decides the version from a
 * sample line by its column count before rows are built. Only the 2024 KHTG layout is known, and
 * any failure during construction is rethrown as Paragraph21FileException.
 */
using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public class ArztpersonalLine : Paragraph21Line, IArztpersonalLine
    {

        /// <summary>
        /// Holds the version-specific row. It is assigned once in the constructor and is never null
        /// afterwards, because every other path ends in an exception.
        /// </summary>
        private readonly IArztpersonalLine _state;

        /// <summary>
        /// Konstruktor für eine Datensatzzeile.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="version"></param>
        /// <exception cref="Paragraph21FileException"></exception>
        public ArztpersonalLine(string line, Paragraph21Version version)
        {
            // Catching every exception, including the InvalidEnumArgumentException for an unknown
            // version, gives callers a single exception type with the cause kept as the inner
            // exception.
            try
            {
                var fields = GetFields(line);
                if (version == Paragraph21Version.Version2024Khtg)
                {
                    _state = new ArztpersonalLine2024Khtg(fields);
                }
                else
                {
                    throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }

            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingArztpersonalFile, ex);
            }
        }

        public static Paragraph21Version Formaterkennung(string line)
        {
            int felder = CountFields(line);
            // Exactly twelve counted fields identify the 2024 KHTG layout. For example, a line
            // with ten fields throws an ArgumentException that reports 10 columns.
            if (felder == 12)
            {   // Version 2024 nach KHTG
                return Paragraph21Version.Version2024Khtg;
            }
            else
            {   // nicht bekannt
                throw new ArgumentException($"Unbekanntes Format: Datei Arztpersonal enthält {felder} Spalten");
            }
        }

        public override string IK
        {
            get { return _state.IK; }
        }

        public override Paragraph21Version Paragraph21Version
        {
            get { return _state.Paragraph21Version; }
        }

        public string Erfassungszeitraum
        {
            get { return this._state.Erfassungszeitraum; }
        }

        public string Standortnummer
        {
            get { return this._state.Standortnummer; }
        }
        public string MerkmalBeschäftigungsverhältnis
        {
            get { return this._state.MerkmalBeschäftigungsverhältnis; }
        }
        public string Entgeltbereich
        {
            get { return this._state.Entgeltbereich; }
        }
        public string Fachabteilung
        {
            get { return this._state.Fachabteilung; }
        }
        public string MerkmalFacharztWeiterbildung
        {
            get { return this._state.MerkmalFacharztWeiterbildung; }
        }
        public string Facharztbezeichnung
        {
            get { return this._state.Facharztbezeichnung; }
        }
        public string ZusatzWeiterbildung
        {
            get { return this._state.ZusatzWeiterbildung; }
        }
        public string ÄrztlichesPersonalGesamt
        {
            get { return this._state.ÄrztlichesPersonalGesamt; }
        }
        public string ÄrztlichesPersonalUnmittelbarePatientenversorgung
        {
            get { return this._state.ÄrztlichesPersonalUnmittelbarePatientenversorgung; }
        }
        public string Belegärzte
        {
            get { return this._state.Belegärzte; }
        }
        /// <summary>
        /// Reading the key throws NotSupportedException.
        /// </summary>
        public override string UniqueKey
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Delegates to the stored row, so the text is whatever the version-specific class
        /// produces.
        /// </summary>
        protected override string ToStringCore()
        {
            return _state.ToString();
        }

    }
}
