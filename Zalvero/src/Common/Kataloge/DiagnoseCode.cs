using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// Die Hauptdiagnose/Nebendiagnose
    /// </summary>
    /// <remarks>
    /// Die Beispiele beziehen sich auf die formatierte Code-Darstellung.
    /// <para>
    ///     Die Nummer der Hauptdiagnose ist 1, aller Nebendiagnosen sind 2 bis 100.
    /// </para> 
    /// </remarks>
    [Serializable]
    public class DiagnoseCode : AbstractCode, ISerializable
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
        public const int MaxCodes = 100;
        /// <summary>
        /// XML-Knotenname
        /// </summary>
        public new const string XmlNodeName = "Diagnosen";
        private readonly string _CodeFormatiert;
        private readonly string _CodeFormatiertMitLok;
        #endregion Attribute

        #region Konstruktor
        public DiagnoseCode(int nummer, string code, string lokalisation)
            : base(nummer, code, lokalisation)
        {
            // Die formatierte Version muss nur einmal erzeugt werden.
            _CodeFormatiert = Formatieren(code, string.Empty, false);
            // Both forms are computed once here because the code is immutable, and Equals compares
            // only these cached strings.
            _CodeFormatiertMitLok = Formatieren(code, lokalisation, true);
        }
        #endregion

        #region Serialisierung
        #region .NET-Serialisierung
        protected DiagnoseCode(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Die formatierte Version muss nur einmal erzeugt werden.
            _CodeFormatiert = Formatieren(Code, string.Empty, false);
            // The formatted fields are not serialized; they are rebuilt from the deserialized Code
            // and Lokalisation.
            _CodeFormatiertMitLok = Formatieren(Code, Lokalisation, true);
        }
        #endregion
        #endregion
        #region Eigenschaften
        #region CodeFormatiert
        /// <summary>
        /// Der Code in der formatierten Version
        /// (ohne Formatierung der Lokalisation, da die Länge beliebig ist).
        /// </summary>
        public override string CodeFormatiert
        {
            get { return _CodeFormatiert; }
        }
        /// <summary>
        /// Der Code in der formatierten Version (mit Lokalisation und Formatierung der Lokalisation, da die Länge beliebig ist).
        /// </summary>
        public override string CodeFormatiertMitLok
        {
            get { return _CodeFormatiertMitLok; }
        }
        #endregion
        #region IsEmpty
        /// <summary>
        /// Gibt an, ob der Code nicht gesetzt ist
        /// </summary>
        /// <remarks>
        /// Achtung: Das nullwerdige kann nicht verwendet werden, da dann
        /// die Trinity-Objekt falsch umgewandelt werden.
        /// </remarks>
        public bool IsEmpty
        {
            get
            {
                // A diagnosis that has only a localisation still counts as not empty.
                return !(((Code != null) && (Code.Trim().Length > 0))
                    || ((Lokalisation != null) && (Lokalisation.Trim().Length > 0)));
            }
        }
        #endregion
        #region Nummer setzen

        /// <summary>
        /// Gibt die gleichen Diagnosedaten mit einer anderen Nummer zurück
        /// </summary>
        /// <param name="nummer"></param>
        /// <returns>Die neuen Diagnosedaten</returns>
        public override AbstractCode SetNummer(int nummer)
        {
            // Returns a new object because the code fields are read-only; Version is copied
            // across.
            return new DiagnoseCode(nummer, Code, Lokalisation) { Version = Version };
        }
        #endregion
        #endregion
        #region Equals
        public override bool Equals(string other, CodeComparison mode)
        {
            // A null or blank string parses to NullDiagnose, which equals other empty diagnoses.
            return Equals(Parse(other), mode);
        }

        public override bool Equals(AbstractCode other, CodeComparison mode)
        {
            // A code of another type, for example a procedure, becomes null here and is never
            // equal.
            return Equals(other as DiagnoseCode, mode);
        }
        public bool Equals(DiagnoseCode other, CodeComparison mode)
        {
            if (other == null) { return false; }
            switch (mode)
            {
                case CodeComparison.OhneLokalisation:
                    // Formatting has already removed spaces and the marks !, *, # and +, so "i201"
                    // equals "I20.1*".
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

        /// <summary>
        /// Eine leere Diagnose
        /// </summary>
        internal static DiagnoseCode NullDiagnose
        {
            // A new instance is created on every call, so the result can be changed without
            // affecting other callers.
            get { return new DiagnoseCode(0, string.Empty, string.Empty); }
        }
        /// <summary>
        /// Convert a string to a DiagnoseCode
        /// </summary>
        /// <remarks>
        /// The input string is a <see cref="CodeArt.Diagnose"/> code, including the optional lokalisation.
        /// <para>
        /// Code and lokalisation is separated by a seperator (at the moment this is ":").
        /// </para>
        /// </remarks>
        ///<example>
        /// I20.1:B
        /// I20.1
        /// </example>>
        public static DiagnoseCode Parse(string code)
        {
            return Parse(code, -1);
        }
        /// <summary>
        /// Convert a string to a DiagnoseCode
        /// </summary>
        /// <remarks>
        /// The input string is a <see cref="CodeArt.Diagnose"/> code, including the optional lokalisation.
        /// <para>
        /// Code and lokalisation is separated by a seperator (at the moment this is ":").
        /// </para>
        /// </remarks>
        ///<example>
        /// I20.1:B
        /// I20.1
        /// </example>>
        public static DiagnoseCode Parse(string code, int nummer)
        {
            // Null, empty and whitespace input all give the empty diagnosis with number 0, not the
            // number that was passed in.
            if (string.IsNullOrWhiteSpace(code))
            {
                return NullDiagnose;
            }
            // Only the first ':' splits the input; any later colons stay in the localisation.
            int pos = code.IndexOf(':');
            string c;
            string lokalisation;
            if (pos < 0)
            {
                c = code;
                lokalisation = string.Empty;
            }
            else
            {
                c = code.Substring(0, pos);
                lokalisation = code.Substring(pos + 1);
            }
            return new DiagnoseCode(nummer, c, lokalisation);
        }
        #region Formatieren/Umbrechen
        private static string Formatieren(string code, string lok, bool mitLokalisation)
        {
            if (code == null)
            {
                return string.Empty;
            }
            // Kode in Großbuchstaben umformatieren
            var sb = new StringBuilder(code.Length);
            for (int i = 0; i < code.Length; i++)
            {
                var c = code[i];
                // These characters are dropped from the code before it is compared.
                if(c == ' ' || c == '!' || c == '*' || c == '#' || c == '+')
                {
                    continue;
                }
                sb.Append(char.ToUpper(c));
            }
            string s = sb.ToString();
            if( s.Length == 0) { return s; }
            // A dot goes after the third character when it is not already there: "I201" becomes
            // "I20.1". A code of three or fewer characters stays as it is.
            if ((s.Length > 3) && (s[3] != '.'))
            {
                s = s.Insert(3, ".");
            }
            if (mitLokalisation)
            {
                string l = (lok ?? "");
                if (l.Length > 0)
                {
                    // The localisation is trimmed and upper-cased; one that is only whitespace
                    // still adds the ':'.
                    s = s + ":" + l.Trim().ToUpper();
                }
            }
            return s;
        }
        #endregion
    }
    #endregion Funktionalität
    
    #region Zeta

    /// <summary>
    /// A mutable list of diagnoses; the principal diagnosis is the entry with number 1.
    /// </summary>
    public class DiagnoseCodeCollection : AbstractCodeCollection<DiagnoseCode>, IDiagnoseCodeList
    {
        #region Methoden
        #region Konstruktoren
        /// <summary>
        ///  Initialisiert eine leere Liste von Diagnosen
        /// </summary>
        public DiagnoseCodeCollection()
            : base()
        {
        }
        /// <summary>
        /// Erzeugt eine neue Liste mit Diagnosen aus einer Auflistung von Diagnose-Objekten.
        /// </summary>
        /// <param name="collection">Diagnose-Objekte</param>
        public DiagnoseCodeCollection(IEnumerable<DiagnoseCode> collection)
            : base(collection)
        {
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Ruft die Hauptdiagnose aus der Liste der Diagnosen ab.
        /// </summary>
        /// <returns>Das DiagnoseCode-Objekt mit der Hauptdiagnose.</returns>
        public DiagnoseCode Hauptdiagnose
        {
            get
            {
                // With no number 1 present, the empty diagnosis is returned instead of null.
                return GetByNumber(1); //Hauptdiagnose ist immer der Code mit Nummer 1.
            }
        }
        /// <summary>
        /// Gibt an, ob die Liste der Diagnosen eine Hauptdiagnose enthält.
        /// </summary>
        /// <value><see langword="TRUE"/>, wenn die Liste der Diagnosen eine Hauptdiagnose enthält, andernfalls <see langword="FALSE"/>.</value>
        public bool HatHauptdiagnose
        {
            get
            {
                return this.Any(x=>x.Nummer == 1);
            }
        }
        #endregion Eigenschaften
        /// <summary>
        /// Erstellt  nur Lesbare version der Kollektion
        /// </summary>
        /// <returns></returns>
        public DiagnoseCodes AsReadOnly()
        {
            return new DiagnoseCodes(this);
        }
        #endregion Methoden
    }
    #endregion

    #region Readonly

    /// <summary>
    /// A read-only view over the list it is given; changes to that list show through, and Add and
    /// LöschenAußer throw.
    /// </summary>
    public sealed class DiagnoseCodes : System.Collections.ObjectModel.ReadOnlyCollection<DiagnoseCode>, IDiagnoseCodeList, IEquatable<DiagnoseCodes>
    {
        public DiagnoseCodes(IList<DiagnoseCode> list) : base(list) { }

        public bool Contains(string code, CodeComparison mode)
        {
            // Comparison uses formatted codes, so the input need not be formatted.
            return Contains(DiagnoseCode.Parse(code), mode);
        }
        public bool Contains(DiagnoseCode code, CodeComparison mode)
        {
            foreach (DiagnoseCode dx in this)
            {
                if (dx.Equals(code, mode)) { return true; }
            }
            return false;
        }
        #region IDiagnoseCodeList Members

        public DiagnoseCode Hauptdiagnose
        {
            get { return GetByNumber(1); }
        }


        public bool HatHauptdiagnose
        {
            get { return this.Any(x => x.Nummer == 1); }
        }

        #endregion

        #region IAbstractCodeList Member
        void IAbstractCodeList<DiagnoseCode>.Add(DiagnoseCode item)
        {
            throw new NotSupportedException("Diese Liste ist schreibgeschützt");
        }
        public int FreieNummer()
        {
            int nummer = 1;
            foreach (DiagnoseCode code in this)
            {
                if (code.Nummer >= nummer) { nummer = code.Nummer + 1; }
            }
            return nummer;
        }

        public DiagnoseCode GetByNumber(int i)
        {
            foreach (DiagnoseCode code in this)
            {
                if (code.Nummer == i) { return code; }
            }
            return DiagnoseCode.NullDiagnose;
        }
        void IAbstractCodeList<DiagnoseCode>.LöschenAußer(System.Collections.ObjectModel.ReadOnlyCollection<string> codesToKeep)
        {
            throw new NotSupportedException("Diese Liste ist schreibgeschützt");
        }
        #endregion
           
        

        #region Equals

        public bool Equals(DiagnoseCodes other)
        {
            if (other == null) { return false; }
            if (Count != other.Count) { return false; }

            for (int i = 0; i < Count; i++)
            {
                // Entries are compared in order, including the localisation, so the same set in a
                // different order is not equal.
                if (!this[i].Equals(other[i], CodeComparison.MitLokalisation)) { return false; }
            }
            return true;
        }
        #endregion
    }

    #endregion
}
