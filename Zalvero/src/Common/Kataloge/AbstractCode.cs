/*
 * Models a catalog code made of a running number, a code string and an optional side marker, with
 * object equality, ordering, == and hashing all based only on the code string, compared ordinally
 * and ignoring case. Codes are written to XML as an element carrying Nummer and Lokalisation
 * attributes, then any attributes a derived type adds in OnXmlElementWritten, then the trimmed
 * code as text. ReadCodeCollectionXml walks a collection element and files each child under its
 * Nummer in a result object. Static helpers parse compact and dotted date strings, and
 * ISerializable keeps Nummer, Code and Lokalisation.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using Zalvero.Grouper;

namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// AbstractCode is an abstract class from DiagnoseCode and ProzedurCode - do not use this class in client code
    /// </summary>
    [Serializable, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Nummer", Justification = "Do not care about this")]
    public abstract class AbstractCode : IComparable, IComparable<AbstractCode>, ISerializable
    {
        /// <summary>
        /// Trimmed, upper-cased copy of Lokalisation, or empty for null, so the side checks also
        /// match " r" or "l ". Lokalisation itself keeps the raw value.
        /// </summary>
        private readonly string _safeLokalisation;
        private const string LokalisationAttributeName = "Lokalisation";
        private const string NummerAttributeName = "Nummer";
        /// <summary>
        /// Protected so derived types can write a Datum attribute; ReadCodeCollectionXml reads it
        /// back under the same name.
        /// </summary>
        protected const string DatumAttributeName = "Datum";

        public abstract AbstractCode SetNummer(int nummer);
        
        public abstract string CodeFormatiert { get; }

        public abstract string CodeFormatiertMitLok { get; }

        public abstract bool Equals(AbstractCode code, CodeComparison mode);
        public abstract bool Equals(string code, CodeComparison mode);

        /// <summary>
        /// DefaultValue is only metadata; the initializer is what sets -1, and it also runs in the
        /// deserialization constructor.
        /// </summary>
        [DefaultValue(-1)]
        public int LineNumber { get; set; } = -1;

        protected AbstractCode(int nummer, string code, string lokalisation)
        {
            // Code is later used without null checks by HatCode, StartsWith, ToString and
            // GetHashCode.
            Guard.ThrowIfNull(code, "code");
            Nummer = nummer;
            Code = code;
            Lokalisation = lokalisation;
            // Example: lokalisation "  l" gives "L", so LokalisationL is true and HatLokalisation
            // is true.
            _safeLokalisation = lokalisation == null ? string.Empty : lokalisation.Trim().ToUpper();
        }

        /// <summary>Laufende Nummer des Codes im Textfile</summary>
        public int Nummer { get; }

        public int Version { get; set; }

        public string Code { get; }

        public bool HatCode
        {
            // A code of only whitespace counts as having no code.
            get { return Code.Trim().Length > 0; }
        }

        public string Lokalisation { get; }

        public bool HatLokalisation
        {
            get { return _safeLokalisation.Length > 0; }
        }

        public bool LokalisationR
        {
            get { return _safeLokalisation == "R"; }
        }

        public bool LokalisationL
        {
            get { return _safeLokalisation == "L"; }
        }

        public bool LokalisationB
        {
            get { return _safeLokalisation == "B"; }
        }

        public bool StartsWith(string s)
        {
            Guard.ThrowIfNull(s, "s");

            // Dashes and dots are removed from both sides, so formatting does not matter: Code
            // "A12.3" becomes "A123", and both "A12" and "a1-2" match as prefixes because case is
            // ignored too.
            string code = Code.Replace("-", String.Empty).Replace(".", String.Empty);
            string arg = s.Replace("-", String.Empty).Replace(".", String.Empty);

            return code.StartsWith(arg, StringComparison.OrdinalIgnoreCase);
        }
        
        public override bool Equals(object obj)
        {
            // A non-AbstractCode becomes null through the cast, CompareTo returns 1, and the
            // result is false. Nummer and Lokalisation are ignored, so "A1:R" equals "A1:L", which
            // matches GetHashCode.
            return CompareTo(obj as AbstractCode) == 0;
        }

        public override string ToString()
        {
            if (!HatLokalisation)
            {
                return this.Code;
            }

            // Uses the raw Lokalisation, so " r" prints as "A12: r" while a blank marker prints
            // just the code.
            return this.Code + ":" + this.Lokalisation;
        }

        public bool Equals(string s)
        {
            // Every call throws, so callers must use the overload that takes a CodeComparison.
            throw new InvalidOperationException("Provide CodeComparison argument");
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Code);
        }

        #region Implementation of IComparable

        /// <summary>
        /// Unlike the generic CompareTo, this throws for null or for any other type instead of
        /// ranking null first.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is AbstractCode)
            {
                return String.Compare(Code, ((AbstractCode) obj).Code, StringComparison.OrdinalIgnoreCase);
            }

            throw new ArgumentException("obj must be of type " + GetType().FullName);
        }

        #endregion

        #region Implementation of IComparable<AbstractCode>

        public int CompareTo(AbstractCode other)
        {
            // null sorts before every code.
            if (other == null)
            {
                return 1;
            }

            return String.Compare(Code, other.Code, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        private static bool IsNull(object reference)
        {
            // The parameter is typed object, so this is a reference check and does not call the
            // overloaded == again.
            return reference == null;
        }

        public static bool operator ==(AbstractCode lhs, AbstractCode rhs)
        {
            if (IsNull(lhs) && IsNull(rhs))
            {
                return true;
            }

            if (IsNull(lhs) && !IsNull(rhs))
            {
                return false;
            }

            if (!IsNull(lhs) && IsNull(rhs))
            {
                return false;
            }

            // Both sides are non-null here; the comparison ignores case like Equals(object).
            return String.Equals(lhs.Code, rhs.Code, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator !=(AbstractCode lhs, AbstractCode rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// No element is written at all when the code is blank, so a reader sees nothing for that
        /// code.
        /// </summary>
        public void WriteXmlElement(XmlWriter writer, string xmlNamespace, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (Code == null)
            {
                return;
            }

            string code = Code.Trim();
            if (code.Length == 0)
            {
                return;
            }

            // The order is fixed: base attributes, then the hook, then the text. The hook is the
            // last point at which attributes can still be added before WriteString starts the
            // content.
            writer.WriteStartElement(name, xmlNamespace);

            WriteXmlAttribute(writer, NummerAttributeName, Nummer.ToString());
            // A null or blank Lokalisation is left out by WriteXmlAttribute, and the reader then
            // treats it as empty.
            WriteXmlAttribute(writer, LokalisationAttributeName, Lokalisation);
            OnXmlElementWritten(writer);
            
            writer.WriteString(code);
            writer.WriteEndElement();
        }

        protected virtual void OnXmlElementWritten(XmlWriter writer)
        {
        }

        /// <summary>
        /// Values are trimmed, and null or blank values write no attribute.
        /// </summary>
        protected static void WriteXmlAttribute(XmlWriter writer, string name, string value)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (value == null)
            {
                return;
            }

            string s = value.Trim();
            if (s.Length > 0)
            {
                writer.WriteAttributeString(name, s);
            }   
        }

        /// <summary>
        /// Returns null when the attribute is missing, so callers can tell "absent" apart from
        /// "empty".
        /// </summary>
        internal static string ReadXmlAttribute(XmlReader reader, string attributeName)
        {
            if (!reader.HasAttributes)
            {
                return null;
            }

            return reader.GetAttribute(attributeName);
        }

        /// <summary>
        /// Returns null both for a missing attribute and for text that is not an integer, such as
        /// "abc" or "3.0".
        /// </summary>
        internal static int? ReadXmlAttributeInt32(XmlReader reader, string attributeName)
        {
            string s = ReadXmlAttribute(reader, attributeName);
            if (s == null)
            {
                return null;
            }

            int result;
            if (Int32.TryParse(s, out result))
            {
                return result;
            }

            return null;
        }

        internal static int GetCodeNummer(XmlReader reader)
        {
            int? n = ReadXmlAttributeInt32(reader, NummerAttributeName);
            if (!n.HasValue)
            {
                // -1 lies outside 1..maxCodes, so ReadCodeCollectionXml skips children without a
                // usable Nummer.
                return -1;
            }

            return n.Value;
        }

        private static string GetLokalisation(XmlReader reader)
        {
            string s = ReadXmlAttribute(reader, LokalisationAttributeName);
            if (s == null)
            {
                return string.Empty;
            }

            return s.Trim();
        }

        private static string GetDatum(XmlReader reader)
        {
            string s = ReadXmlAttribute(reader, DatumAttributeName);
            if (s == null)
            {
                return string.Empty;
            }

            return s.Trim();
        }

        /// <summary>
        /// An empty or unrecognised string yields the default DateTime (DateTime.MinValue). Invalid
        /// components, such as month 0 in a compact string, still throw.
        /// </summary>
        internal static DateTime ConvertXmlToDate(string s)
        {
            DateTime? d = ConvertToNullableDateTime(s);
            if (!d.HasValue)
            {
                return new DateTime();
            }

            return d.Value;
        }
        
        private static DateTime? ConvertToNullableDateTime(int intJahr, int intMonat, int intTag, int intStunde, int intMinute, int intSekunde, string s)
        {
            // Only exactly 24:00:00 gets this message. Other out-of-range values, such as hour 24
            // with minute 30, reach the DateTime constructor and throw ArgumentOutOfRangeException
            // there.
            if (intStunde == 24 && intMinute == 0 && intSekunde == 0)
            {
                throw new InvalidDateTimeException("Ungültige Zeitangabe 24:00:00, muss entweder 23:59:59 oder 00:00:00 sein", s);
            }

            return new DateTime(intJahr, intMonat, intTag, intStunde, intMinute, intSekunde);
        }

        public static DateTime? ConvertToNullableDateTime(string s)
        {
            return ConvertToNullableDateTime(s, false);
        }

        /// <summary>
        /// The format is picked only by length after spaces are removed: 8, 10, 12, 14 or 18
        /// characters. Separator positions are never checked, and the original s is kept for error
        /// messages and for the fallback parse.
        /// </summary>
        public static DateTime? ConvertToNullableDateTime(string s, bool replaceTime2400with2359)
        {
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }

            // Removing spaces turns "TT.MM.JJJJ hh:mm:ss" (19 characters) into the 18-character
            // case below.
            var dtString = s.Replace(" ", string.Empty);

            // Trennzeichen können wegfallen (YYYYMMDD, YYYYMMDDhhmm)
            if (dtString.Length == 8) // YYYYMMDD
            {
                int year = ConvertToInt(dtString.Substring(0, 4));
                int month = ConvertToInt(dtString.Substring(4, 2));
                int day = ConvertToInt(dtString.Substring(6, 2));

                return ConvertToNullableDateTime(year, month, day, 0, 0, 0, s);
            }
            else if (dtString.Length == 10) // TT.MM.JJJJ
            {
                int year = ConvertToInt(dtString.Substring(6, 4));
                int month = ConvertToInt(dtString.Substring(3, 2));
                int day = ConvertToInt(dtString.Substring(0, 2));

                return ConvertToNullableDateTime(year, month, day, 0, 0, 0, s);
            }
            else if (dtString.Length == 12)
            {
                // YYYYMMDDhhmm
                int year = ConvertToInt(dtString.Substring(0, 4));
                int month = ConvertToInt(dtString.Substring(4, 2));
                int day = ConvertToInt(dtString.Substring(6, 2));
                int hour = ConvertToInt(dtString.Substring(8, 2));
                int minute = ConvertToInt(dtString.Substring(10, 2));

                // With the flag, hour 24 becomes 23:59 whatever the minutes were. Without it, 2400
                // throws InvalidDateTimeException.
                if (replaceTime2400with2359 && hour == 24)
                {
                    hour = 23;
                    minute = 59;
                }

                return ConvertToNullableDateTime(year, month, day, hour, minute, 0, s);
            }
            else if (dtString.Length == 14)
            {
                // YYYYMMDDhhmmss
                int year = ConvertToInt(dtString.Substring(0, 4));
                int month = ConvertToInt(dtString.Substring(4, 2));
                int day = ConvertToInt(dtString.Substring(6, 2));
                int hour = ConvertToInt(dtString.Substring(8, 2));
                int minute = ConvertToInt(dtString.Substring(10, 2));
                int second = ConvertToInt(dtString.Substring(12, 2));

                // The same clamp applies here, and seconds are set to 59 as well.
                if (replaceTime2400with2359 && hour == 24)
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }

                return ConvertToNullableDateTime(year, month, day, hour, minute, second, s);
            }
            else if (dtString.Length == 18)
            {
                // TT.MM.JJJJhh:mm:ss
                int year = ConvertToInt(dtString.Substring(6, 4));
                int month = ConvertToInt(dtString.Substring(3, 2));
                int day = ConvertToInt(dtString.Substring(0, 2));
                int hour = ConvertToInt(dtString.Substring(10, 2));
                int minute = ConvertToInt(dtString.Substring(13, 2));
                int second = ConvertToInt(dtString.Substring(16, 2));

                if (replaceTime2400with2359 && hour == 24)
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }

                return ConvertToNullableDateTime(year, month, day, hour, minute, second, s);
            }

            DateTime dt;
            // Any other length falls back to DateTime.TryParse on the unmodified string with the
            // current culture, and null comes back if that fails too.
            if (DateTime.TryParse(s, out dt))
            {
                return dt;
            }

            return null;
        }

        /// <summary>
        /// Empty or non-numeric parts become 0, so garbage digits surface as a DateTime constructor
        /// error for month or day 0 rather than as null.
        /// </summary>
        private static int ConvertToInt(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }

            int n;
            if (!int.TryParse(s, out n))
            {
                return 0;
            }

            return n;
        }

        public static ReadCodeCollectionXmlResult ReadCodeCollectionXml(XmlReader reader, string nodeName, int maxCodes)
        {
            // The loop ends at the end tag of nodeName, or at once if nodeName is an empty
            // element. Elements seen before its start tag are ignored because inNode is still
            // false.
            var result = new ReadCodeCollectionXmlResult(maxCodes);

            bool inNode = false;
            // The node the reader stands on is looked at first: without whitespace before it, the
            // caller's ReadElementString leaves the reader on the start tag of nodeName.
            for (bool gelesen = reader.NodeType != XmlNodeType.None || reader.Read(); gelesen; gelesen = reader.Read())
            {
                if (reader.Name == nodeName)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.IsEmptyElement)
                        {
                            break;
                        }

                        inNode = true;
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                    else
                    {
                        // A node named nodeName that is neither a start nor an end tag, for
                        // example a same-named attribute-less node type, aborts the read.
                        throw new XmlException(string.Format("Unerwarteter XmlNodeType {0} von XmlNode {1}", reader.NodeType,
                                                             nodeName));
                    }
                }
                else if (inNode && reader.NodeType == XmlNodeType.Element)
                {
                    // Children without an integer Nummer from 1 to maxCodes are skipped, and the
                    // code's Nummer is its key in the result.
                    int n = GetCodeNummer(reader);
                    // Example with maxCodes 50: Nummer 0, 51 or a missing Nummer (-1) is skipped,
                    // and Nummer 7 is stored at key 7.
                    if (n >= 1 && n <= maxCodes)
                    {
                        // The attributes are read before ReadString, because ReadString moves the
                        // reader off the element, after which its attributes are no longer
                        // available.
                        result.SetLokalisation(n, GetLokalisation(reader));
                        string datum = GetDatum(reader);
                        if (datum.Length > 0)
                        {
                            // A Datum the parser cannot recognise is stored as the default
                            // DateTime rather than skipped.
                            result.SetDatum(n, ConvertXmlToDate(datum));
                        }
                        result.SetCode(n, reader.ReadString());
                    }
                }
            }

            return result;
        }

        internal static AbstractCode NullObject(Type type)
        {
            // The match is on the exact type, so a subclass of either type falls through to the
            // exception.
            if (type == typeof(DiagnoseCode))
            {
                return DiagnoseCode.NullDiagnose;
            }

            if (type == typeof(ProzedurCode))
            {
                return ProzedurCode.NullProzedur;
            }

            throw new ArgumentException("Unknown type to construct NullObject. Must be DiagnoseCode or ProzedurCode.");
        }

        #region Implementation of ISerializable

        protected AbstractCode(SerializationInfo info, StreamingContext context)
        {
            // These keys must match GetObjectData. Version is not stored and comes back as 0, and
            // LineNumber comes back as -1 from its initializer.
            Nummer = info.GetInt32(NummerAttributeName);
            Code = info.GetString("Code");
            Lokalisation = info.GetString(LokalisationAttributeName);
            _safeLokalisation = Lokalisation == null ? string.Empty : Lokalisation.Trim().ToUpper();
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The deserialization constructor reads exactly these three keys, so an override that
            // skips the base call leaves them missing for that constructor.
            info.AddValue(NummerAttributeName, Nummer);
            info.AddValue("Code", Code);
            info.AddValue(LokalisationAttributeName, Lokalisation);
        }

        #endregion
    }
}
