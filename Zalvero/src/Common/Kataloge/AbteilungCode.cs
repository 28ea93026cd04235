using System;
using System.Xml;
using System.Collections.Generic;

namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// Abteilung/Subabteilung
    /// <para>
    /// Nummern werden bei der Eingabe 1-100 oder 1001-1100 vergeben und im XML intern in Nummern von 1-199 gewandelt
    /// </para>
    /// <para>
    /// In externem XML werden die Nummern auch von 1-100 und 1001-1100 verwendet!
    /// </para>
    /// </summary>
    public class AbteilungCode : IEquatable<AbteilungCode>
    {
        /// <summary>
        /// Maximale Anzahl Codes. 
        /// </summary>
        /// <remarks>
        /// Wird bei einer Codeart die Zahl überschritten
        /// wird die XML-Datei nicht gelesen.
        /// Es erfolgt kein fehler auswurf!
        /// </remarks>
        public const int MaxCodes = 10000;
        /// <summary>
        /// XML-Knotenname
        /// </summary>
        public const string XmlNodeName = "Abteilungen";
        /// <summary>
        /// Name des Nummer-Attributs
        /// </summary>
        private const string NummerAttributeName = "Nummer";
        /// <summary>
        /// Name des Code-Attributs
        /// </summary>
        private const string CodeAttributeName = "Code";
        /// <summary>
        /// Name des Aufnahmedatum-Attributs
        /// </summary>
        private const string AufnahmedatumAttributeName = "Aufnahmedatum";
        /// <summary>
        /// Name des Entlassdatum-Attributs
        /// </summary>
        private const string EntlassdatumAttributeName = "Entlassdatum";
        /// <summary>
        /// Initialisiert einen neuen Wert der Klasse AbteilungCode
        /// </summary>
        public AbteilungCode()
        {
        }
        /// <summary>
        /// Initialisiert einen neuen Wert der Klasse AbteilungCode
        /// </summary>
        /// <param name="nummer">Nummer</param>
        /// <param name="code">Code</param>
        /// <param name="aufdat">Aufnahmedatum</param>
        /// <param name="entdat">Austrittsdatum</param>
        public AbteilungCode(int nummer, string code, DateTime aufdat, DateTime entdat)
        {
            Nummer = nummer;
            Code = code;
            Aufnahmedatum = aufdat;
            Entlassdatum = entdat;
        }
        /// <summary>
        /// Nummer
        /// </summary>
        public int Nummer { get; set; }
        /// <summary>
        /// Gibt an, ob der Code nicht gesetzt ist
        /// </summary>
        /// <remarks>
        /// Achtung: Das nullwerdige kann nicht verwendet werden, da dann
        /// die Trinity-Objekt falsch umgewandelt werden.
        /// </remarks>
        public bool IsEmpty { get { return string.IsNullOrEmpty(Code); } }
        #region xml
        /// <summary>
        /// Schreibt den Kodeinhalt als Xml
        /// </summary>
        public void WriteXmlElement(XmlWriter writer, string xmlNamespace, string name)
        {

            Guard.ThrowIfNull(writer, "writer");
            Guard.ThrowIfNullOrEmpty(name, "name");

            // A null or whitespace-only code writes no element at all, so Nummer and the dates of
            // such an entry are lost on output.
            if (Code == null) { return; }
            string s = Code.Trim();

            if (s.Length == 0) { return; }

            // The element content is the trimmed code; Nummer and both dates go into attributes
            // and are written even when the dates are default values.
            writer.WriteStartElement(name, xmlNamespace);

            WriteXmlAttribute(writer, NummerAttributeName, Nummer.ToString());
            WriteXmlAttribute(writer, AufnahmedatumAttributeName, Aufnahmedatum);
            WriteXmlAttribute(writer, EntlassdatumAttributeName, Entlassdatum);

            writer.WriteString(s);
            writer.WriteEndElement();
        }
        protected static void WriteXmlAttribute(XmlWriter writer, string name, DateTime value)
        {
            Guard.ThrowIfNull(writer, "writer");

            // RoundtripKind keeps the DateTimeKind, so a UTC value is written with a "Z" suffix
            // and a local value with its offset.
            string s = XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind);
            writer.WriteAttributeString(name, s);
        }

        protected static void WriteXmlAttribute(XmlWriter writer, string name, string value)
        {
            Guard.ThrowIfNull(writer, "writer");

            // A null or whitespace-only value writes no attribute at all rather than an empty one.
            if (value == null) { return; }
            string s = value.Trim();
            if (s.Length > 0)
                writer.WriteAttributeString(name, s);
        }

        /// <summary>
        /// Liest die Codes aus einem XmlReader 
        /// </summary>
        /// <returns>Eingebunde Kodes</returns>
        public static AbteilungCodeCollectionXmlResult ReadCodeCollectionXml(XmlReader reader, string nodeName)
        {
            AbteilungCodeCollectionXmlResult r = new AbteilungCodeCollectionXmlResult();
            bool inNode = false;
            // Reads forward until the end tag of nodeName; every element between the start and end
            // tag counts as one entry, whatever its name. The node the reader stands on is looked
            // at first, as it may already be the start tag.
            for (bool gelesen = reader.NodeType != XmlNodeType.None || reader.Read(); gelesen; gelesen = reader.Read())
            {
                if (reader.Name == nodeName)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // An empty element such as <Abteilungen/> has no entries and no end tag,
                        // so reading stops here.
                        if (reader.IsEmptyElement) { break; }
                        inNode = true;
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // The end tag of the node ends reading; whatever follows in the reader is
                        // left unread.
                        break;
                    }
                    else
                    {
                        // Any other node type with the same name, such as an attribute, is treated
                        // as malformed input.
                        throw new XmlException(string.Format("Unerwarteter XmlNodeType {0} von XmlNode {1}", reader.NodeType, nodeName));
                    }
                }
                else if (inNode && (reader.NodeType == XmlNodeType.Element))
                {
                    int? nummer = AbstractCode.ReadXmlAttributeInt32(reader, NummerAttributeName);
                    // An entry without a readable Nummer attribute is skipped silently.
                    if (nummer != null)
                    {
                        string sAufnahmedatum = (AbstractCode.ReadXmlAttribute(reader, AufnahmedatumAttributeName));
                        // A missing or empty date attribute leaves that date unset for this
                        // Nummer, so HasValues returns false for it.
                        if ((sAufnahmedatum != null) && (sAufnahmedatum.Length > 0))
                        {
                            r.SetAufnahmedatumdatum(nummer.Value, AbstractCode.ConvertXmlToDate(sAufnahmedatum));
                        }
                        string sEntlassdatum = (AbstractCode.ReadXmlAttribute(reader, EntlassdatumAttributeName));
                        if ((sEntlassdatum != null) && (sEntlassdatum.Length > 0))
                        {
                            r.SetEntlassdatum(nummer.Value, AbstractCode.ConvertXmlToDate(sEntlassdatum));
                        }
                        // ReadString is called after the attributes because it moves the reader
                        // past the element content. A repeated Nummer overwrites the earlier
                        // entry.
                        r.SetCode(nummer.Value, reader.ReadString());
                    }
                }
            }
            return r;
        }
        #endregion
        #region Equals
        public bool Equals(AbteilungCode other)
        {
            if (other == null) { return false; }
            if (Nummer != other.Nummer) { return false; }
            // Code is compared ordinally and case-sensitively, untrimmed, unlike the code
            // comparisons in the diagnosis and procedure classes.
            if (Code != other.Code) { return false; }
            if (!Aufnahmedatum.Equals(other.Aufnahmedatum)) { return false; }
            if (!Entlassdatum.Equals(other.Entlassdatum)) { return false; }
            return true;
        }
        #endregion

        /// <summary>
        /// Code
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Das Aufnahme-Datum des Behandlungsfalls 
        /// </summary>
        public DateTime Aufnahmedatum { get; set; }
        /// <summary>
        /// Das Entlass-Datum des Behandlungsfalls 
        /// </summary>
        public DateTime Entlassdatum { get; set; }
        /// <summary>
        /// Zeilennummer in der Kodierung
        /// </summary>
        public int Zeilennummer { get; set; }
        /// <summary>
        /// Eine leere Abteilung
        /// </summary>
        internal static readonly AbteilungCode NullAbteilung = new AbteilungCode(0, string.Empty, new DateTime(), new DateTime());
    }
    /// <summary>
    /// A mutable list of departments that fills in a missing number when an entry is added.
    /// </summary>
    public class AbteilungCodeCollection : List<AbteilungCode>
    {
        public AbteilungCodeCollection() : base() { }
        public AbteilungCodeCollection(IEnumerable<AbteilungCode> collection) : base(collection) { }

        /// <summary>
        /// Fügt einen Code hinzu; hat er keine gültige Nummer, so erhält er die erste freie Nummer
        /// </summary>
        public new void Add(AbteilungCode item)
        {
            // ungültige Nummern: eine neue freie Nummer vergeben
            if ((item != null) && (item.Nummer <= 0))
                item.Nummer = FreieNummer();

            // A null item is added as it is; FreieNummer and GetByNumber would then throw on it.
            base.Add(item);
        }

        /// <summary>
        /// Gibt die erste freie Nummer zurück (Minimum 1)
        /// </summary>
        /// <returns>die erste freie Nummer</returns>
        public int FreieNummer()
        {
            // Returns one more than the highest number in use, not the first gap: for numbers 1, 2
            // and 5 it returns 6.
            int nummer = 1;
            foreach (AbteilungCode code in this)
            {
                if (code.Nummer >= nummer) { nummer = code.Nummer + 1; }
            }
            return nummer;
        }
        /// <summary>
        /// Gibt einen Code mit angegebener Nummer zurück
        /// </summary>
        /// <remarks>
        /// Falls kein Code gefunden wird, so wird eine Dummycode zurückgegeben: <see cref="AbteilungCode.NullAbteilung"/>
        /// </remarks>
        /// <param name="i">Die gesuchte Nummer</param>
        /// <returns>Die gefundene Abteilungsnummer</returns>
        public AbteilungCode GetByNumber(int i)
        {
            foreach (AbteilungCode code in this)
            {
                if (code.Nummer == i) { return code; }
            }
            // The shared NullAbteilung instance is returned, so callers must not change it; doing
            // so would affect every later miss.
            return AbteilungCode.NullAbteilung;
        }

        public AbteilungCodes AsReadOnly()
        {
            // The copy is another List, so it can still be changed, and changes do not reach this
            // collection.
            return new AbteilungCodes(this);
        }
    }
    /// <summary>
    /// Holds the department values read from XML, keyed by Nummer; each value is stored separately.
    /// </summary>
    public class AbteilungCodeCollectionXmlResult
    {
        private readonly Dictionary<int, string> _codes = new Dictionary<int, string>();
        private readonly Dictionary<int, DateTime> _auf = new Dictionary<int, DateTime>();
        private readonly Dictionary<int, DateTime> _ent = new Dictionary<int, DateTime>();
        
        public void SetAufnahmedatumdatum(int index, DateTime value)
        {
            _auf[index] = value;
        }
        public void SetEntlassdatum(int index, DateTime value)
        {
            _ent[index] = value;
        }        
        public void SetCode(int index, string value)
        {
            _codes[index] = value;
        }
        public bool HasValues(int index)
        {
            // Only an entry with a code and both dates is complete; the Get methods throw
            // KeyNotFoundException for a key that is missing.
            return _auf.ContainsKey(index) && _ent.ContainsKey(index) && _codes.ContainsKey(index);
        }
        public string GetCode(int index)
        {
            return _codes[index];
        }
        public DateTime GetAufnahmedatum(int index)
        {
            return _auf[index];
        }
        public DateTime GetEntlassdatum(int index)
        {
            return _ent[index];
        }
    }
    public class AbteilungCodes : List<AbteilungCode>, IEquatable<AbteilungCodes>
    {
        public AbteilungCodes()
            : base()
        { }
        public AbteilungCodes(IEnumerable<AbteilungCode> collection)
            : base(collection) { }

        /// <summary>
        /// Gibt die erste freie Nummer zurück (Minimum 1)
        /// </summary>
        /// <returns>die erste freie Nummer</returns>
        public int FreieNummer()
        {
            int nummer = 1;
            foreach (AbteilungCode code in this)
            {
                if (code.Nummer >= nummer) { nummer = code.Nummer + 1; }
            }
            return nummer;
        }
        /// <summary>
        /// Gibt einen Code mit angegebener Nummer zurück
        /// </summary>
        /// <remarks>
        /// Falls kein Code gefunden wird, so wird eine Dummycode zurückgegeben: <see cref="AbteilungCode.NullAbteilung"/>
        /// </remarks>
        /// <param name="i">Die gesuchte Nummer</param>
        /// <returns>Die gefundene Abteilungsnummer</returns>
        public AbteilungCode GetByNumber(int i)
        {
            foreach (AbteilungCode code in this)
            {
                if (code.Nummer == i) { return code; }
            }
            return AbteilungCode.NullAbteilung;
        }

        #region Equals
        /// <summary>
        /// The order matters: the same departments in a different order are not equal.
        /// </summary>
        public bool Equals(AbteilungCodes other)
        {
            if (other == null) { return false; }
            if (Count != other.Count) { return false; }
            for (int i = 0; i < Count; i++)
            {
                if (!this[i].Equals(other[i])) { return false; }
            }
            return true;
        }
        #endregion
    }
}
