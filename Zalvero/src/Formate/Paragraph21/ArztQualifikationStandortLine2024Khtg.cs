/*
 * Parses the ten columns of the 2024 KHTG layout of the physician-qualification-by-site file,
 * taking each field by position from a row that has already been split. All values stay as text.
 * The constructor rejects only a null array and leaves the handling of each field to GetField.
 * ToStringCore rebuilds the row by joining all ten values with ';' in constructor order.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    public class ArztQualifikationStandortLine2024Khtg : Paragraph21Line, IArztQualifikationStandortLine
    {

        public ArztQualifikationStandortLine2024Khtg(string[] fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            // Positions 0 to 9 must line up with the ten columns that the wrapper's
            // Formaterkennung requires. The IK comes first.
            this._IK = GetField(fields, 0);
            this.Erfassungszeitraum = GetField(fields, 1);
            this.Standortnummer = GetField(fields, 2);
            this.MerkmalBeschäftigungsverhältnis = GetField(fields, 3);
            this.Entgeltbereich = GetField(fields, 4);
            this.MerkmalFacharztWeiterbildung = GetField(fields, 5);
            this.Fachexpertise = GetField(fields, 6);
            this.ÄrztlichesPersonalInsgesamt = GetField(fields, 7);
            this.ÄrztlichesPersonalUnmittelbarePatientenversorgung = GetField(fields, 8);
            this.Belegärzte = GetField(fields, 9);
        }

        public override Paragraph21Version Paragraph21Version
        {
            get { return Paragraph21Version.Version2024Khtg; }
        }

        /// <summary>
        /// Reading the key throws NotSupportedException, so rows of this layout have no unique key.
        /// </summary>
        public override string UniqueKey
        {
            get { throw new NotSupportedException(); }
        }
        private readonly string _IK;
        public override string IK { get { return _IK; } }

        public string Erfassungszeitraum { get; }
        public string Standortnummer { get; }
        public string MerkmalBeschäftigungsverhältnis { get; }
        public string Entgeltbereich { get; }
        public string MerkmalFacharztWeiterbildung { get; }
        public string Fachexpertise { get; }
        public string ÄrztlichesPersonalInsgesamt { get; }
        public string ÄrztlichesPersonalUnmittelbarePatientenversorgung { get; }
        public string Belegärzte { get; }

        /// <summary>
        /// The order here must match the constructor's indices so that the joined text keeps the
        /// file's column order.
        /// </summary>
        protected override string ToStringCore()
        {
            string[] parts = {
                _IK, Erfassungszeitraum, Standortnummer, MerkmalBeschäftigungsverhältnis,
                Entgeltbereich, MerkmalFacharztWeiterbildung, Fachexpertise,
                ÄrztlichesPersonalInsgesamt, ÄrztlichesPersonalUnmittelbarePatientenversorgung, Belegärzte };
            return string.Join(';'.ToString(), parts);
        }

    }
}
