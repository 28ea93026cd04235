using System;

namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// Das Ergebnis des XML-Lesens von Diagnosen und Prozeduren
    /// </summary>
    /// <remarks>
    /// Annahme: nur die Propertiy Code muss zum erfolgreichen
    /// Lesen gesetzt sein.
    /// <para>
    /// Lokalisation ist optional.
    /// </para>
    /// </remarks>
    public class ReadCodeCollectionXmlResult
    {
        /// <summary>
        /// The arrays are indexed from 0 while codeNr starts at 1; a codeNr of 0 or above maxCodes
        /// throws IndexOutOfRangeException, so ReadCodeCollectionXml skips such entries.
        /// </summary>
        private readonly string[] _codes;
        private readonly string[] _lokalisationen;
        private readonly DateTime?[] _datum;

        public ReadCodeCollectionXmlResult(int maxCodes)
        {
            _codes = new string[maxCodes];
            _lokalisationen = new string[maxCodes];
            _datum = new DateTime?[maxCodes];
        }

        public void SetCode(int codeNr, string code)
        {
            _codes[codeNr - 1] = code;
        }
        public void SetLokalisation(int codeNr, string lokalisation)
        {
            _lokalisationen[codeNr - 1] = lokalisation;
        }
        public void SetDatum(int codeNr, DateTime? datum)
        {
            _datum[codeNr - 1] = datum;
        }

        public string GetCode(int codeNr)
        {
            // An unset slot is returned as an empty string, never null.
            return _codes[codeNr - 1] ?? string.Empty;
        }

        public string GetLokalisation(int codeNr)
        {
            return _lokalisationen[codeNr - 1] ?? string.Empty;
        }
        public DateTime? GetDatum(int codeNr)
        {
            return _datum[codeNr - 1];
        }
        public bool HasValues(int codeNr)
        {
            // An entry with only a localisation or only a date also counts as having values.
            return GetCode(codeNr).Length > 0 || GetLokalisation(codeNr).Length>0 
                || GetDatum(codeNr) != null;
        }
    }
}
