/*
 * Parses the twelve columns of the 2024 KHTG layout of the physician-staff file, taking each field
 * by position from a row that has already been split. Values are kept as text. The constructor
 * rejects only a null array and leaves each field to GetField. ToStringCore joins all twelve
 * values with ';' in the same order, so a row is written back with its original column order.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
    public class ArztpersonalLine2024Khtg : Paragraph21Line, IArztpersonalLine
    {

        public ArztpersonalLine2024Khtg(string[] fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            // Positions 0 to 11 must match the twelve columns that the wrapper's Formaterkennung
            // requires. Fachabteilung sits at 5, which shifts every later field by one compared
            // with the qualification-by-site layout.
            this._IK = GetField(fields, 0);
            this.Erfassungszeitraum = GetField(fields, 1);
            this.Standortnummer = GetField(fields, 2);
            this.MerkmalBeschäftigungsverhältnis = GetField(fields, 3);
            this.Entgeltbereich = GetField(fields, 4);
            this.Fachabteilung = GetField(fields, 5);
            this.MerkmalFacharztWeiterbildung = GetField(fields, 6);
            this.Facharztbezeichnung = GetField(fields, 7);
            this.ZusatzWeiterbildung = GetField(fields, 8);
            this.ÄrztlichesPersonalGesamt = GetField(fields, 9);
            this.ÄrztlichesPersonalUnmittelbarePatientenversorgung = GetField(fields, 10);
            this.Belegärzte = GetField(fields, 11);
        }

        public override Paragraph21Version Paragraph21Version
        {
            get { return Paragraph21Version.Version2024Khtg; }
        }

        /// <summary>
        /// Reading the key throws NotSupportedException, so this layout offers no unique key.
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
        public string Fachabteilung { get; }
        public string MerkmalFacharztWeiterbildung { get; }
        public string Facharztbezeichnung { get; }
        public string ZusatzWeiterbildung { get; }
        public string ÄrztlichesPersonalGesamt { get; }
        public string ÄrztlichesPersonalUnmittelbarePatientenversorgung { get; }
        public string Belegärzte { get; }

        /// <summary>
        /// The join order must match the constructor's indices so that the text keeps the column
        /// order of the file.
        /// </summary>
        protected override string ToStringCore()
        {
            string[] parts = {
                _IK, Erfassungszeitraum, Standortnummer, MerkmalBeschäftigungsverhältnis,
                Entgeltbereich, Fachabteilung, MerkmalFacharztWeiterbildung, Facharztbezeichnung,
                ZusatzWeiterbildung, ÄrztlichesPersonalGesamt, ÄrztlichesPersonalUnmittelbarePatientenversorgung, Belegärzte };
            return string.Join(';'.ToString(), parts);
        }

    }
}
