/*
 * Wraps one row of the physician-qualification-by-site file behind a type that does not depend on
 * the version. The constructor splits the raw line, builds the layout class for the given version
 * and stores it in _state; every property then reads through to that object. Formaterkennung is a
 * separate step that decides the version from a sample line by counting its columns, and its
 * result is what the constructor expects as version. Only the 2024 KHTG layout is known, and any
 * failure while building a row surfaces as Paragraph21FileException.
 */
using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public class ArztQualifikationStandortLine : Paragraph21Line, IArztQualifikationStandortLine
    {

        /// <summary>
        /// Holds the version-specific row with the parsed values. It is set once in the constructor
        /// and is never null afterwards, because every failure path throws instead of returning.
        /// </summary>
        private readonly IArztQualifikationStandortLine _state;

        /// <summary>
        /// Konstruktor für eine Datensatzzeile.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="version"></param>
        /// <exception cref="Paragraph21FileException"></exception>
        public ArztQualifikationStandortLine(string line, Paragraph21Version version)
        {
            // Wrapping the whole body, including the unknown-version case, means callers see one
            // exception type, with the original error kept as the inner exception.
            try
            {
                var fields = GetFields(line);
                if (version == Paragraph21Version.Version2024Khtg)
                {
                    _state = new ArztQualifikationStandortLine2024Khtg(fields);
                }
                else
                {
                    throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }

            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingArztQualifikationStandortFile, ex);
            }
        }

        public static Paragraph21Version Formaterkennung(string line)
        {
            int felder = CountFields(line);
            // Exactly ten counted fields identify the 2024 KHTG layout. For example, ten fields
            // return Version2024Khtg, while eleven throw an ArgumentException that reports 11
            // columns.
            if (felder == 10)
            {   // Version 2024 nach KHTG
                return Paragraph21Version.Version2024Khtg;
            }
            else
            {   // nicht bekannt
                throw new ArgumentException($"Unbekanntes Format: Datei Arztqualifikation Standort enthält {felder} Spalten");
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
        public string MerkmalFacharztWeiterbildung
        {
            get { return this._state.MerkmalFacharztWeiterbildung; }
        }
        public string Fachexpertise
        {
            get { return this._state.Fachexpertise; }
        }
        public string ÄrztlichesPersonalInsgesamt
        {
            get { return this._state.ÄrztlichesPersonalInsgesamt; }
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
        /// Reading the key throws NotSupportedException, the same as in the layout class.
        /// </summary>
        public override string UniqueKey
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Delegates to the stored row's ToString, so the text comes from the version-specific
        /// class.
        /// </summary>
        protected override string ToStringCore()
        {
            return _state.ToString();
        }

    }
}
