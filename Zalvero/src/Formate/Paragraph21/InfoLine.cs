using System;
using System.ComponentModel;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Sonderklasse für Zeile der Paragraph21-Infodatei
    /// </summary>
    public sealed class InfoLine : Paragraph21Line, Zalvero.Formate.Paragraph21.IInfoLine
    {
        /// <summary>
        /// All field access is delegated to a version-specific line object, chosen once in the
        /// constructor.
        /// </summary>
        readonly IInfoLine _state;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="line">Zeile der Infodatei</param>
        /// <param name="version">Paragraph21-Format der Datei</param>
        public InfoLine(string line, Paragraph21Version version)
        {
            try
            {
                string[] fields = Paragraph21Line.GetFields(line);
                // The version decides the column layout. Version2004 and any version not listed
                // are rejected, and those exceptions are also wrapped as Paragraph21FileException
                // by the catch below.
                switch (version)
                {
                    case Paragraph21Version.Version2004:
                        throw new ArgumentOutOfRangeException("version", version, ExceptionMessages.UnsupportedP21Version);
                    case Paragraph21Version.Version2005:
                        _state = new InfoLine2005(fields);
                        break;
                    case Paragraph21Version.Version2007:
                        _state = new InfoLine2007(fields);
                        break;
                    case Paragraph21Version.Version2018:
                        _state = new InfoLine2018(fields);
                        break;
                    case Paragraph21Version.Version2023:
                        _state = new InfoLine2023(fields);
                        break;
                    default:
                        throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception e)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingInfoFile, e);
            }
        }

        /// <summary>
        /// IK-Nummer
        /// </summary>
        public override string IK { get { return _state.IK; } }

        #region Felddefinitionen

        /// <summary>
        /// Paragraph21-Versionsnummer
        /// </summary>
        public override Paragraph21Version Paragraph21Version { get { return _state.Paragraph21Version; } }

        /// <summary>
        /// Feld 2 Datenerhebung
        /// </summary>
        public string Datenerhebung { get { return _state.Datenerhebung; } }

        /// <summary>
        /// Feld 3 Erstellungsdatum der Daten
        /// </summary>
        public string DatumDerErstellung { get { return _state.DatumDerErstellung; } }

        /// <summary>
        /// Feld 4 E-Mail-Adresse
        /// </summary>
        /// <remarks>(Feld auch schon in p21 des Jahres 2005)</remarks>
        public string EMailAdresse { get { return _state.EMailAdresse; } }

        /// <summary>
        /// Feld 5 DRG-Grouper
        /// </summary>
        public string DrgGrouper { get { return _state.DrgGrouper; } }

        /// <summary>
        /// Feld 8 Krankenhausinformationssystem
        /// </summary>
        public string Krankenhausinformationssystem { get { return _state.Krankenhausinformationssystem; } }

        /// <summary>
        /// Feld 6 Kostendaten Von
        /// </summary>
        public string KostendatenVon { get { return _state.KostendatenVon; } }

        /// <summary>
        /// Feld 7 Kostendaten Bis
        /// </summary>
        public string KostendatenBis { get { return _state.KostendatenBis; } }

        /// <summary>
        /// Feld 8 Softwarelösung
        /// </summary>
        public string Softwarelösung { get { return _state.Softwarelösung; } }

        /// <summary>
        /// Feld 9 Versionskennung
        /// </summary>
        public string Versionskennung { get { return _state.Versionskennung; } }

        /// <summary>
        /// Zweite E-Mail-Adresse
        /// </summary>
        public string EMailAdresse2 { get { return _state.EMailAdresse2; } }

        #endregion

        /// <summary>
        /// Bestimmt aus Inhalt einer Zeile das P21-Format
        /// </summary>
        /// <param name="line">Zeile</param>
        /// <returns>P21-Format</returns>
        public static Paragraph21Version Formaterkennung(string line)
        {
            // The format is taken only from the number of columns: 7 gives Version2007, 8 gives
            // Version2018 and 9 gives Version2023. Version2005 is never returned here, even though
            // the constructor accepts it. Any other count throws ArgumentException.
            int colums = Paragraph21Line.CountFields(line);
            switch (colums)
            {
                case 7:
                    return Paragraph21Version.Version2007;
                case 8:
                    return Paragraph21Version.Version2018;
                case 9:
                    return Paragraph21Version.Version2023;
                default:
                    throw new ArgumentException(String.Format("Unbekanntes Format: Datei Info enthält {0} Spalten", colums));
            }
        }

        /// <summary>
        /// Eindeutiger Schlüssel fuer InfoLine
        /// </summary>
        public override string UniqueKey { get { return this.IK; } }

        /// <summary>
        /// The text form comes from the version-specific line, so its column order follows that
        /// version.
        /// </summary>
        protected override string ToStringCore()
        {
            return _state.ToString();
        }
    }

    /// <summary>
    /// Klasse für Paragraph21-Infodatei 2005
    /// </summary>
    internal sealed class InfoLine2005 : Paragraph21Line, Zalvero.Formate.Paragraph21.IInfoLine
    {
        readonly string _IK;
        readonly string _Datenerhebung;
        readonly string _DatumDerErstellung;
        readonly string _EMailAdresse;
        readonly string _DrgGrouper;
        readonly string _KostendatenVon;
        readonly string _KostendatenBis;
        readonly string _Softwarelösung;
        readonly string _Versionskennung;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="fields">Felder eine Zeile der Infodatei</param>
        public InfoLine2005(string[] fields)
        {
            // fields must not be null. Missing trailing columns are handled by GetField, not here.
            System.Guard.ThrowIfNull(fields, "fields");
            // The 2005 layout reads nine columns, indexes 0 to 8. EMailAdresse2 and
            // Krankenhausinformationssystem are not in this layout and return empty text.
            _IK = Paragraph21Line.GetField(fields, 0);
            _Datenerhebung = Paragraph21Line.GetField(fields, 1);
            _DatumDerErstellung = Paragraph21Line.GetField(fields, 2);
            _EMailAdresse = Paragraph21Line.GetField(fields, 3);
            _DrgGrouper = Paragraph21Line.GetField(fields, 4);
            _KostendatenVon = Paragraph21Line.GetField(fields, 5);
            _KostendatenBis = Paragraph21Line.GetField(fields, 6);
            _Softwarelösung = Paragraph21Line.GetField(fields, 7);
            _Versionskennung = Paragraph21Line.GetField(fields, 8);
        }

        /// <summary>
        /// IK-Nummer
        /// </summary>
        public override string IK { get { return _IK; } }

        #region Felddefinitionen

        /// <summary>
        /// Paragraph21-Versionsnummer
        /// </summary>
        public override Paragraph21Version Paragraph21Version { get { return Paragraph21Version.Version2005; } }

        /// <summary>
        /// Feld 1 Datenerhebung
        /// </summary>
        public string Datenerhebung { get { return _Datenerhebung; } }

        /// <summary>
        /// Feld 2 Erstellungsdatum der Daten
        /// </summary>
        public string DatumDerErstellung { get { return _DatumDerErstellung; } }

        /// <summary>
        /// Feld 3 E-Mail-Adresse
        /// </summary>
        /// <remarks>(Feld auch schon in p21 des Jahres 2005)</remarks>
        public string EMailAdresse { get { return _EMailAdresse; } }

        /// <summary>
        /// Feld 4 DRG-Grouper
        /// </summary>
        public string DrgGrouper { get { return _DrgGrouper; } }

        /// <summary>
        /// Feld 5 Kostendaten Von
        /// </summary>
        public string KostendatenVon { get { return _KostendatenVon; } }

        /// <summary>
        /// Feld 6 Kostendaten Bis
        /// </summary>
        public string KostendatenBis { get { return _KostendatenBis; } }

        /// <summary>
        /// Feld 7 Softwarelösung
        /// </summary>
        public string Softwarelösung { get { return _Softwarelösung; } }

        /// <summary>
        /// Feld 8 Versionskennung
        /// </summary>
        public string Versionskennung { get { return _Versionskennung; } }

        /// <summary>
        /// Zweite E-Mail-Adresse
        /// </summary>
        public string EMailAdresse2 { get { return string.Empty; } }

        /// <summary>
        /// Krankenhausinformationssystem (im Format 2005 nicht vorhanden)
        /// </summary>
        public string Krankenhausinformationssystem { get { return string.Empty; } }

        #endregion


        /// <summary>
        /// Eindeutiger Schlüssel fuer Infodatei
        /// </summary>
        public override string UniqueKey { get { throw new System.NotSupportedException(); } }

        protected override string ToStringCore()
        {
            // The nine fields are joined with ";" in the order they were read. Empty fields show
            // up as adjacent separators.
            return string.Join(";", 
                _IK,
                _Datenerhebung,
                _DatumDerErstellung,
                _EMailAdresse,
                _DrgGrouper,
                _KostendatenVon,
                _KostendatenBis,
                _Softwarelösung,
                _Versionskennung
            );
        }
    }
}
