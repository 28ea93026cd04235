/*
 * Wraps one line of the cost file. The constructor picks a version-specific state object
 * (KostenLine2005, 2010 or 2011) from the given format, and every field getter forwards to it.
 * Kostenstellengruppe and Kostenartengruppe pass through FixKostenmodul on each read, and
 * Kostenwert is converted to double or decimal on each access. Pflegetag_DateTime parses the date
 * once, caches it, and turns conversion errors into Paragraph21FileException naming Fallnummer and
 * line number. Formaterkennung maps a column count to a format, and UniqueKey joins IK,
 * Fallnummer, both groups and Pflegetag with semicolons.
 */
using System;
using System.ComponentModel;
using Zalvero.Common;
using Zalvero.Grouper;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Zeile (= 1 Kostensatz eines Paragraph21-EK-Falles) der Paragraph21-Kostendatei
    /// </summary>
    public sealed class KostenLine : FalldatenParagraph21Line, IKostenLine, IKostenmodulParagraph21Line
    {
        /// <summary>
        /// Set once in the constructor; every field, index and ToString call is delegated to this
        /// version-specific object.
        /// </summary>
        readonly IKostenLine _state;
        /// <summary>
        /// Cache for Pflegetag_DateTime; stays null until a parse succeeds and is reset to null
        /// when the date fails the SQL range check, so the next read parses and throws again.
        /// </summary>
        DateTime? _PflegetagDate;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="line">Zeile der Kostendatei</param>
        /// <param name="version">Paragraph21-Format der Datei</param>
        public KostenLine(string line, Paragraph21Version version)
        {
          // Every exception inside, including the version errors thrown below, is wrapped in one
          // Paragraph21FileException carrying the cost-file message.
          try
          {
            // KostenFile also calls this constructor with an empty string only to read
            // IndexFallnummer and IndexEntgeltbereich for its version.
            string[] fields = Paragraph21Line.GetFields(line);
            switch (version)
            {
                // Version2004 is rejected explicitly as unsupported instead of falling into the
                // default branch.
                case Paragraph21Version.Version2004:
                    throw new ArgumentOutOfRangeException("version", version, ExceptionMessages.UnsupportedP21Version);
                // Version2005, Version2007 and Paragraph21Plus1_0 share the 2005 layout;
                // KostenFile.Formaterkennung passes Paragraph21Plus1_0 as its fallback format, so
                // that value must map to a layout here.
                case Paragraph21Version.Version2005:
                case Paragraph21Version.Version2007:
                case Paragraph21Version.Paragraph21Plus1_0:
                    _state = new KostenLine2005(fields);
                    break;
                case Paragraph21Version.Version2010:
                    _state = new KostenLine2010(fields);
                    break;
                case Paragraph21Version.Version2011:
                    _state = new KostenLine2011(fields);
                    break;
                // Any value not listed, for example Version2018, throws
                // InvalidEnumArgumentException, which the catch block then wraps.
                default:
                    throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
            }
          }
          catch (Exception e)
          {
              throw new Paragraph21FileException(ExceptionMessages.ErrorReadingKostenFile, e);
          }
        }

        /// <summary>
        /// IK-Nummer
        /// </summary>
        public override string IK { get { return _state.IK; } }

        /// <summary>
        /// Standort
        /// </summary>
        public override string Standort { get { return _state.Standort; } }

        /// <summary>
        /// Entgeltbereich
        /// </summary>
        public override string Entgeltbereich { get { return _state.Entgeltbereich; } }

        /// <summary>
        /// Interne Fallnummer
        /// </summary>
        public override string Fallnummer { get { return _state.Fallnummer; } }

        /// <summary>
        /// Kostenstellengruppe
        /// </summary>
        public string Kostenstellengruppe
        {
            // The value is normalized on every read, so UniqueKey and callers see the normalized
            // text, not the raw field.
            get { return Paragraph21Helper.FixKostenmodul(_state.Kostenstellengruppe); }
        }

        /// <summary>
        /// Kostenartengruppe
        /// </summary>
        public string Kostenartengruppe
        {
            get { return Paragraph21Helper.FixKostenmodul(_state.Kostenartengruppe); }
        }

        /// <summary>
        /// Kostenwert
        /// </summary>
        public string Kostenwert { get { return _state.Kostenwert; } }

        /// <summary>
        /// Pflegetag
        /// </summary>
        public string Pflegetag { get { return _state.Pflegetag; } }

        /// <summary>
        /// Paragraph21-Versionsnummer
        /// </summary>
        public override Paragraph21Version Paragraph21Version { get { return _state.Paragraph21Version; } }

        /// <summary>
        /// Kostenwert konvertiert auf Double
        /// </summary>
        public double Kostenwert_double { get { return Paragraph21Helper.ConvertToDouble(this.Kostenwert); } }

        /// <summary>
        /// Kostenwert konvertiert auf Decimal
        /// </summary>
        public decimal Kostenwert_decimal { get { return Paragraph21Helper.ConvertToDecimal(this.Kostenwert); } }

        /// <summary>
        /// Pflegetag konvertiert auf DateTime
        /// </summary>
        public DateTime Pflegetag_DateTime
        {
            get
            {
                try
                {
                    if (_PflegetagDate.HasValue == false)
                    {
                        // A blank Pflegetag throws directly; this exception type is not caught by
                        // either catch block below, so it reaches the caller unchanged.
                        if (String.IsNullOrWhiteSpace(this.Pflegetag))
                            throw new Paragraph21FileException(
                                String.Format("Fehlende Datumsangabe in Pflegetag (Fallnummer \"{0}\", Zeile {1})", this.Fallnummer, this.LineNumber)
                                );
                        _PflegetagDate = Paragraph21Helper.ConvertToDate(this.Pflegetag);
                        // Dates outside the SQL Server datetime range are rejected; the cache is
                        // cleared first so an invalid value is never returned later.
                        if (_PflegetagDate.Value.IsValidSqlDateTime() == false)
                        {
                            _PflegetagDate = null;
                            throw new Paragraph21FileException(
                                String.Format("Ungültige Datumsangabe für SQL Server in Kosten (Fallnummer \"{0}\", Zeile {1})", this.Fallnummer, this.LineNumber)
                                );
                        }
                    }
                }
                catch (ArgumentOutOfRangeException e)
                {
                    // An ArgumentOutOfRangeException from the date conversion becomes a
                    // Paragraph21FileException that names the case and its line.
                    throw new Paragraph21FileException(
                        String.Format("Ungültiges Datum in Kosten (Fallnummer \"{0}\", Zeile {1})", this.Fallnummer, this.LineNumber), e
                        );
                }
                catch (InvalidDateTimeException e)
                {
                    throw new Paragraph21FileException(
                        String.Format("Ungültige Zeitangabe in Kosten (Fallnummer \"{0}\", Zeile {1})", this.Fallnummer, this.LineNumber), e
                        );
                }
                // Reached only after the cache was filled by this call or by an earlier one.
                return _PflegetagDate.Value;
            }
        }

        /// <summary>
        /// Spaltenindex für Fallnummer
        /// </summary>
        public override int IndexFallnummer { get { return _state.IndexFallnummer; } }

        /// <summary>
        /// Spaltenindex für Entgeltbereich
        /// </summary>
        public override int IndexEntgeltbereich { get { return _state.IndexEntgeltbereich; } }

        /// <summary>
        /// Gibt es bei einer Zeile in der Kostendatei einen Kostenwert ungleich 0
        /// </summary>
        public bool HatKostenwert { get { return (Kostenwert_double != 0); } }

        /// <summary>
        /// Bestimmt aus Inhalt einer Zeile das P21-Format
        /// </summary>
        /// <param name="line">Zeile</param>
        /// <returns>P21-Format</returns>
        public static Paragraph21Version Formaterkennung(string line)
        {
            // The column count alone decides the format: 6 gives Version2005, 7 gives Version2010,
            // 8 gives Version2011. Any other count, for example 9, throws ArgumentException.
            int colums = Paragraph21Line.CountFields(line);
            switch (colums)
            {
                case 6:
                    return Paragraph21Version.Version2005;
                case 7:
                    return Paragraph21Version.Version2010;
                case 8:
                    return Paragraph21Version.Version2011;
                default:
                    throw new ArgumentException(String.Format("Unbekanntes Format: Datei Kosten enthält {0} Spalten", colums));
            }
        }

        /// <summary>
        /// Eindeutiger Schlüssel fuer ZALVERO KostenLine
        /// </summary>
        public override string UniqueKey { get { return this.IK + ";" + this.Fallnummer + ";" + this.Kostenstellengruppe + ";" + this.Kostenartengruppe + ";" + this.Pflegetag; } }

        /// <summary>
        /// The text form comes from the state object, so the column layout matches the version
        /// chosen in the constructor.
        /// </summary>
        protected override string ToStringCore()
        {
            return _state.ToString();
        }
    }
}
