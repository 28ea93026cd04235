using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// Die Prozedur
    /// </summary>
    /// <remarks>
    /// Die Beispiele beziehen sich auf die formatierte Code-Darstellung.
    /// </remarks>
    [Serializable]
    public sealed class ProzedurCode : AbstractCode, ISerializable
    {
        #region Attribute
        /// <summary>
        /// Maximale Anzahl Codes. 
        /// </summary>
        /// <remarks>
        /// Wird bei einer Codeart die Zahl überschritten
        /// wird die XML-Datei nicht gelesen.
        /// Es erfolgt kein fehler auswurf!
        /// </remarks>
        public const int MaxCodes = 999;
        /// <summary>
        /// XML-Knotenname
        /// </summary>
        public new const string XmlNodeName = "Prozeduren";
        private readonly bool _amtlich;
        private readonly DateTime? _opsDatum;
        #endregion Attribute

        #region Konstruktor
        public ProzedurCode(int nummer, string code, string lokalisation, int amtlich, DateTime? opsDatum)
            : base(nummer, code, lokalisation)
        {

            // Only the value 1 means official; any other value means not official.
            _amtlich = (amtlich == 1);
            _opsDatum = opsDatum;
            // Die formatierte Version muss nur einmal erzeugt werden.
            _CodeFormatiert = Formatieren(code, string.Empty, false);
            _CodeFormatiertMitLok = Formatieren(code, lokalisation, true);
        }
        public ProzedurCode(int nummer, string code, string lokalisation, DateTime? opsDatum)
        : this(nummer, code, lokalisation, 1, opsDatum)
        {
            
        }
        [Obsolete("Datum angeben - nur alte Grouper dürfen dies verwenden")]
        public ProzedurCode(int nummer, string code, string lokalisation)
        :this(nummer, code, lokalisation, 1, null)
        {
            //Nur alte Grouper setzen noch Datum auf null 
        }
        #endregion

        #region Serialisierung
        #region .NET-Serialisierung
        private ProzedurCode(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _amtlich = info.GetBoolean("Amtlich");
            // The date is stored under the same name as the XML attribute, so both read and write
            // must use DatumAttributeName.
            _opsDatum = (DateTime?) info.GetValue(DatumAttributeName, typeof(DateTime?));
            // Die formatierte Version muss nur einmal erzeugt werden.
            _CodeFormatiert = Formatieren(Code, string.Empty, false);
            _CodeFormatiertMitLok = Formatieren(Code, Lokalisation, true);
        }
        #endregion

        #region Xml
        private static void WriteXmlAttribute(XmlWriter writer, string name, DateTime? value)
        {
            // An unset date writes no attribute, so it stays null when read back.
            if (value == null) { return; }
            string s = XmlConvert.ToString(value.Value, XmlDateTimeSerializationMode.RoundtripKind);
            writer.WriteAttributeString(name, s);
        }
        /// <summary>
        /// Called after the base element is written, so the date is added as an attribute of that
        /// same element.
        /// </summary>
        protected override void OnXmlElementWritten(XmlWriter writer)
        {
            WriteXmlAttribute(writer, DatumAttributeName, NullableDatum);
        }
        #endregion
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Amtlich", _amtlich);
            // The date is written as a nullable value to match the nullable read in the
            // deserialization constructor.
            info.AddValue(DatumAttributeName, _opsDatum);
        }
        #endregion
        #region Eigenschaften
        #region CodeFormatiert
        private readonly string _CodeFormatiert;
        /// <summary>
        /// Der Code in der formatierten Version (normalerweise vierstellig, bei OPS-301 fünfstellig).
        /// </summary>
        public override string CodeFormatiert
        {
            get { return _CodeFormatiert; }
        }
        private readonly string _CodeFormatiertMitLok;
        /// <summary>
        /// Der Code in der formatierten Version (mit Lokalisation und Formatierung der Lokalisation, da die Länge beliebig ist).
        /// </summary>
        public override string CodeFormatiertMitLok
        {
            get { return _CodeFormatiertMitLok; }
        }
        #endregion
        #region Amtlich
        /// <summary>
        /// 1 wenn der Code amtlich ist, andernfalls 0
        /// </summary>
        /// <remarks>
        /// Nicht amtliche Kodes, dürfen nicht verschlüsselt nach aussen gehen. 
        /// </remarks>
        public int Amtlich
        {
            get { return (IstAmtlich ? 1 : 0); }
        }
        /// <summary>
        /// Gibt an ob der Code amtlich ist
        /// </summary>
        /// <remarks>
        /// Nicht amtliche Kodes, dürfen nicht verschlüsselt nach aussen gehen. 
        /// </remarks>
        public bool IstAmtlich
        {
            get { return _amtlich; }
        }
        #endregion
        #region OPS Datum

        /// <summary>
        /// ist true wenn ein OPS Datum gesetzt ist
        /// </summary>
        public bool HatDatum
        {
            get { return _opsDatum.HasValue; }
        }
        /// <summary>
        /// Das OPS Datum
        /// Wirft eine Exception wenn kein Datum gesetzt ist
        /// </summary>
        public DateTime Datum
        {
            get
            {
                // Check HatDatum first, or use NullableDatum to avoid the exception.
                if (!HatDatum) { throw new InvalidOperationException("Kein Datum gesetzt"); }
                return _opsDatum.Value;
            }
        }

        public DateTime? NullableDatum {
            get {
                return _opsDatum;
            }
        }
        #endregion OPS Datum
        #region Nummer setzen

        /// <summary>
        /// Gibt die gleichen Prozedurendaten mit einer anderen Nummer zurück
        /// </summary>
        /// <param name="nummer"></param>
        /// <returns>Die neuen Prozedurendaten</returns>
        public override AbstractCode SetNummer(int nummer)
        {
            // The official flag and the OPS date are carried over, as well as Version.
            return new ProzedurCode(nummer, Code, Lokalisation, Amtlich, _opsDatum) { Version = Version };
        }
        #endregion
        #region IsEmpty
        /// <summary>
        /// Gibt an, ob der Code nicht gesetzt ist
        /// </summary>
        /// <remarks>
        /// Das Amtlich-Flag hat keinen Einfluss
        /// <para>
        /// Das Datum kann auch default sein. 
        /// </para>
        /// <para>
        /// Achtung: Das nullwerdige kann nicht verwendet werden, da dann
        /// die Trinity-Objekt falsch umgewandelt werden.
        /// </para>
        /// </remarks>
        public bool IsEmpty
        {
            get
            {
                // A date that is set and not default also makes the procedure non-empty; the
                // official flag does not count.
                return !((((Code != null) && (Code.Trim().Length > 0))
                    || ((Lokalisation != null) && (Lokalisation.Trim().Length > 0)))
                    || (_opsDatum != null) && _opsDatum != new DateTime());
            }
        }
        #endregion Empty
        #endregion
        #region Equals
        
        public override bool Equals(string other, CodeComparison mode)
        {
            return Equals(Parse(other), mode);
        }
        public override bool Equals(AbstractCode other, CodeComparison mode)
        {
            return Equals(other as ProzedurCode, mode);
        }
        public bool Equals(ProzedurCode other, CodeComparison mode)
        {
            if (other == null) { return false; }
            switch (mode)
            {
                case CodeComparison.OhneLokalisation:
                    // Spaces, '-' and '.' are removed before formatting, so "5590" equals "5-590".
                    return CodeFormatiert.Equals(other.CodeFormatiert, StringComparison.OrdinalIgnoreCase);
                case CodeComparison.MitLokalisation:
                    return CodeFormatiertMitLok.Equals(other.CodeFormatiertMitLok, StringComparison.OrdinalIgnoreCase);
                default:
                    throw new InvalidEnumArgumentException("mode", (int)mode, typeof(CodeComparison));
            }
        }
        #endregion

        #region Parsing, Textdarstellung

        #endregion

        #region Funktionalität
        #region Default-Wert
        /// <summary>
        /// Eine leere Prozedur
        /// </summary>
        internal static ProzedurCode NullProzedur
        {
            get { return new ProzedurCode(0, string.Empty, string.Empty, 0, null); }
        }
        #endregion

        #region Parsing
        /// <summary>
        /// Convert a string to a ProzedurCode  
        /// </summary>
        /// <remarks>
        /// Setzt voraus, das der code einen Standarddarstellung entspricht (HL7-Darstellung wird nicht unterstützt).
        /// <para>
        /// Code und Lokalisation sind mit einem Trennzeichen getrennt (aktuell  ":")
        /// </para>
        /// </remarks>
        ///<example>
        /// 5-590:SS
        /// 5-590
        /// </example>>
        public static ProzedurCode Parse(string code)
        {
            return Parse(code, -1);
        }
        /// <summary>
        /// Convert a string to a ProzedurCode  
        /// </summary>
        /// <remarks>
        /// Setzt voraus, das der code einen Standarddarstellung entspricht (HL7-Darstellung wird nicht unterstützt).
        /// <para>
        /// Code und Lokalisation sind mit einem Trennzeichen getrennt (aktuell  ":")
        /// </para>
        /// </remarks>
        ///<example>
        /// 5-590:SS
        /// 5-590
        /// </example>>
        public static ProzedurCode Parse(string code, int nummer)
        {
            // Codes parsed without an explicit flag are treated as official.
            return Parse(code, nummer, 1);
        }
        public static ProzedurCode Parse(string code, int nummer, int amtlich)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                // The empty procedure is marked not official, unlike the default of 1 used for
                // parsed codes.
                return NullProzedur; 
            }
            if (!code.Contains(":"))
            {
                return new ProzedurCode(nummer, code, string.Empty,amtlich, null);
            }
            // Format code:localisation:date; items beyond the third are ignored.
            string[] items =  code.Split(':');
            string c = items[0];
            string lokalisation = items[1];
            DateTime? datum = null;
            if(items.Length>2)
                datum = ConvertXmlToDate(items[2]);
            return new ProzedurCode(nummer, c, lokalisation,amtlich, datum);
        }
        #endregion
        #region Formatieren/Umbrechen
        private static string Formatieren(string code, string lok, bool mitLokalisation)
        {
            if (code == null)
            {
                return string.Empty;
            }
            // Kode in Kleinbuchstaben umformatieren
            var sb = new StringBuilder(code.Length);
            for (int i = 0; i < code.Length; i++)
            {
                // Unlike diagnoses, procedure codes are lower-cased, while the localisation is
                // upper-cased.
                if (code[i] != ' ' && code[i]!= '-' && code[i]!= '.')
                    sb.Append(char.ToLower(code[i]));
            }
            string s = sb.ToString();
            if (s.Length == 0) { return s; }
            // A '-' always goes after the first character and a '.' after position 5: "5590ab"
            // becomes "5-590.ab". A one-character code gets a trailing '-'.
            s = s.Insert(1, "-");
            if (s.Length > 5)
                s = s.Insert(5, ".");
            var l = (lok ?? "").Trim().ToUpper();
            if (mitLokalisation && l.Length > 0)
            {
                s = s + ":" + l;
            }
            return s;
        }
        #endregion

        internal static void ValidateNr(int prozedurNummer, string argName)
        {
            // Valid numbers run from 1 to MaxCodes, which is 999.
            if (prozedurNummer < 1 || prozedurNummer > MaxCodes)
            {
                throw new ArgumentOutOfRangeException(argName,prozedurNummer,
                    $"Prozedurnummer muss >=1 und <={MaxCodes} sein");
            }
        }
    }
    #endregion Funktionalität
    #region Zeta
    /// <summary>
    /// Unlike DiagnoseCodeCollection, this list does not implement a code list interface of its
    /// own.
    /// </summary>
    public class ProzedurCodeCollection : AbstractCodeCollection<ProzedurCode>
    {

        public ProzedurCodeCollection() : base()
        {
        }

        public ProzedurCodeCollection(IEnumerable<ProzedurCode> collection)
            : base(collection)
        {
        }
        public ProzedurCodes AsReadOnly()
        {
            return new ProzedurCodes(this);
        }
    }
    #endregion
    #region Readonly

    public sealed class ProzedurCodes : System.Collections.ObjectModel.ReadOnlyCollection<ProzedurCode>, IAbstractCodeList<ProzedurCode>, IEquatable<ProzedurCodes>
    {
        //Für Linq
        public ProzedurCodes(IEnumerable<ProzedurCode> prozeduren)
            :this(prozeduren.ToList())
        {
        }
        public ProzedurCodes(IList<ProzedurCode> list) : base(list) { }

        #region IProzedurenKatalogGruppenItem Members
        public bool Contains(string code, CodeComparison mode)
        {
            return Contains(ProzedurCode.Parse(code), mode);
        }
        public bool Contains(ProzedurCode code, CodeComparison mode)
        {
            // Null elements would throw here, since Equals is called on each entry.
            return this.Any(px => px.Equals(code, mode));
        }
        #endregion

        #region IAbstractCodeList Member
        void IAbstractCodeList<ProzedurCode>.Add(ProzedurCode item)
        {
            throw new NotSupportedException("Diese Liste ist schreibgeschützt");
        }
       
        public int FreieNummer()
        {
            int nummer = 1;
            foreach (ProzedurCode code in this)
            {
                if (code.Nummer >= nummer) { nummer = code.Nummer + 1; }
            }
            return nummer;
        }

        public ProzedurCode GetByNumber(int i)
        {
            foreach (ProzedurCode code in this)
            {
                if (code.Nummer == i) { return code; }
            }
            return ProzedurCode.NullProzedur;
        }
        void IAbstractCodeList<ProzedurCode>.LöschenAußer(System.Collections.ObjectModel.ReadOnlyCollection<string> codesToKeep)
        {
            throw new NotSupportedException("Diese Liste ist schreibgeschützt");
        }
        #endregion

        #region Equals

        public bool Equals(ProzedurCodes other)
        {
            if (other == null) { return false; }
            if (Count != other.Count) { return false; }

            for (int i = 0; i < Count; i++)
            {
                if (!this[i].Equals(other[i], CodeComparison.MitLokalisation)) { return false; }
            }
            return true;
        }
        #endregion
    }
    #endregion
}
