using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Klasse für eine Zeile in einem Modellvorhaben-Abschnitt.
    /// </summary>
    /// <seealso cref="Paragraph21Line" />
    /// <seealso cref="IModellvorhabenLine" />
    /// <seealso cref="IFalldatenParagraph21Line" />
    /// <seealso cref="IParagraph21Line" />
    public class ModellvorhabenLine : Paragraph21Line, IModellvorhabenLine
    {
        #region Felder

        /// <summary>
        /// Holds the version-specific reader that every property below delegates to; it is set once
        /// in the constructor and never replaced.
        /// </summary>
        private readonly IModellvorhabenLine _state;

        /// <summary>
        /// Ursprünglicher Datensatz der Zeile.
        /// </summary>
        private readonly string _s;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Diverse Informationen bezogen auf einen einzelnen Fall im Modellvorhaben nach § 64b.
        /// </summary>
        /// <param name="s">Datensatz mit Informationen zu einem Fall im Modellabschnitt.</param>
        public ModellvorhabenLine(string s) : this(s, Formaterkennung(s))
        {
        }

        /// <summary>
        /// Besondere Fallzeile im Modell-Abschnitt.
        /// </summary>
        /// <param name="s">Zeile aus dem Modell-Abschnitt.</param>
        /// <param name="version">Version der § 21-Datei.</param>
        /// <exception cref="Zalvero.Formate.Paragraph21.Paragraph21FileException">Wenn die Zeile nicht gelesen werden kann oder die Version unbekannt ist.</exception>
        /// <seealso cref="Paragraph21Version" />
        public ModellvorhabenLine(string s, Paragraph21Version version)
        {
            // Every failure while reading is wrapped in one exception type, so callers only need
            // to catch Paragraph21FileException, with the real cause kept as the inner exception.
            try
            {
                // The raw line is stored before splitting, so the original text is kept even when
                // the line is later passed on.
                _s = s;
                // The field split is version-independent; only the mapping from field positions to
                // properties differs between versions.
                string[] felder = Paragraph21Line.GetFields(s);

                // Only the 2014 layout exists for model-project lines. Any other version ends in
                // the exception below, which the surrounding catch turns into a
                // Paragraph21FileException.
                if (version == Paragraph21Version.Version2014)
                {
                    // The 2014 reader reads the fields in a fixed order; see
                    // ModellvorhabenLine2014 for their positions.
                    _state = new ModellvorhabenLine2014(felder);
                }
                else
                {
                    // This is thrown inside the try block on purpose, so an unsupported version
                    // reaches the caller in the same wrapper type as a parse error.
                    throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                // The message names the model-project section; the inner exception says whether
                // the split, the field mapping or the version check failed.
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingModellvorhabenFile, ex);
            }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt den Index des Felds VersichertenID wieder.
        /// </summary>
        /// <value>Positionsindex des Felds VersichertenID.</value>
        public int IndexVersichertenID => _state.IndexVersichertenID;
        /// <summary>
        /// Gibt die Versicherten-ID wieder.
        /// </summary>
        public string VersichertenID => _state.VersichertenID;

        /// <summary>
        /// Gibt das Vertragskennzeichen zum Modell nach § 64b wieder.
        /// </summary>
        public string Vertragskennzeichen64b => _state.Vertragskennzeichen64b;

        /// <summary>
        /// Gibt den Leistungsschlüssel im Modellvorhaben wieder.
        /// </summary>
        public string ModLeistungsschlüssel => _state.ModLeistungsschlüssel;

        /// <summary>
        /// Gibt das Leistungsdatum im Modellvorhaben wieder.
        /// </summary>
        public string ModLeistungsdatum => _state.ModLeistungsdatum;

        /// <summary>
        /// Index der Fallnummer.
        /// </summary>
        public int IndexFallnummer => _state.IndexFallnummer;

        /// <summary>
        /// Gibt den Index des Entgeltbereichs wieder.
        /// </summary>
        /// <value>Positionsindex des Felds Entgeltbereich.</value>
        public int IndexEntgeltbereich => _state.IndexEntgeltbereich;

        /// <summary>
        /// Gibt den Standort an (Standortnummer), für den die Informationen bestimmt sind.
        /// </summary>
        public string Standort => _state.Standort;

        /// <summary>
        /// Gibt den Entgeltbereich an.
        /// </summary>
        public string Entgeltbereich => _state.Entgeltbereich;

        /// <summary>
        /// Gibt die Fallnummer des entsprechenden Modellvorhabens an.
        /// </summary>
        public string Fallnummer => _state.Fallnummer;

        /// <summary>
        /// Wird für Modellvorhaben nicht unterstützt.
        /// </summary>
        public bool CheckerGenerierterWiederkehrer => throw new NotSupportedException();

        /// <summary>
        /// Gibt die Institutionskennzeichnung des Krankenhauses an (IKH).
        /// </summary>
        public override string IK => _state.IK;

        /// <summary>
        /// The version comes from the delegated reader, so it always matches the layout actually
        /// used to read the fields.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;
        #endregion

        #region Methoden

        /// <summary>
        /// Wird für Modellvorhaben nicht unterstützt.
        /// </summary>
        public override string UniqueKey => throw new NotSupportedException();

        /// <summary>
        /// Formaterkennung der Zeile.
        /// </summary>
        /// <param name="s">Datensatz zur Prüfung, ob das Format geändert wurde.</param>
        public static Paragraph21Version Formaterkennung(string s) => Paragraph21Version.Version2014;

        /// <summary>
        /// Creates one line object for each input line. A line that cannot be read causes an
        /// exception during enumeration, not when this method is called.
        /// </summary>
        public static IEnumerable<ModellvorhabenLine> ParseCollection(IEnumerable<string> lines)
        {
            // Only the sequence itself is checked here; null or malformed entries inside it are
            // found later, line by line.
            System.Guard.ThrowIfNull(lines, nameof(lines));

            // The result is lazily evaluated by Select. Each enumeration parses the lines again
            // and creates new objects, so materialise it if the result is used more than once.
            return lines.Select(s => new ModellvorhabenLine(s));
        }

        /// <summary>
        /// The text form is that of the delegated 2014 reader, not the stored raw line, so it
        /// contains only the eight mapped fields, joined by semicolons.
        /// </summary>
        protected override string ToStringCore() => _state.ToString();

        #endregion
    }
}
