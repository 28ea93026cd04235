using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvero.Common;
using Zalvero.Common.Kataloge;


namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// ICD-Zeile im Paragraph 21
    /// </summary>
    public sealed class IcdLine : FalldatenParagraph21Line, IIcdLine
    {
        /// <summary>
        /// Every property reads through this per-layout line; the layout is fixed at construction
        /// and never changes afterwards.
        /// </summary>
        private readonly IIcdLine _state;

        /// <summary>
        /// Zeile von String, Format wird anhand der Spaltenanzahl erkannt
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="s"/> ist <see langword="null"/></exception>
        /// <exception cref="Paragraph21FileException">Es ist ein Fehler beim Parsen aufgetreten</exception>
        public IcdLine(string s) : this(s, Formaterkennung(s))
        {
        }

        /// <summary>
        /// Zeile von String, bei Bedarf mit ausdrücklicher Angabe der <see cref="Paragraph21Version"/>
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="s"/> ist <see langword="null"/></exception>
        /// <exception cref="InvalidEnumArgumentException"><paramref name="version"/> ist ungültig</exception>
        /// <exception cref="Paragraph21FileException">Es ist ein Fehler beim Parsen aufgetreten</exception>
        public IcdLine(string s, Paragraph21Version version)
        {
            // Every failure in here, including the InvalidEnumArgumentException from the default
            // branch, reaches the caller only as the inner exception of a
            // Paragraph21FileException.
            try
            {
                var fields = Paragraph21Line.GetFields(s);

                switch (version)
                {
                    case Paragraph21Version.Version2004: _state = new IcdLine2004(fields); break;

                    case Paragraph21Version.Version2005: _state = new IcdLine2005(fields); break;

                    case Paragraph21Version.Paragraph21Plus1_0: _state = new IcdLinePlus10(fields); break;

                    case Paragraph21Version.Version2010: _state = new IcdLine2010(fields); break;

                    case Paragraph21Version.Paragraph21Plus2010: _state = new IcdLinePlus2010(fields); break;

                    case Paragraph21Version.Version2011: _state = new IcdLine2011(fields); break;

                    case Paragraph21Version.Paragraph21Plus2011: _state = new IcdLinePlus2011(fields); break;

                    case Paragraph21Version.Version2024Hybrid: _state = new IcdLine2024Hybrid(fields); break;

                    default: throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingIcdFile, ex);
            }
        }

        /// <summary>
        /// Zeile im DRG5 Format 1.0 (Paragraph21+2005) + F-AB-Feld
        /// </summary>
        public IcdLine(
            string ik,
            string standort,
            string fallnummer,
            string diagnoseart,
            string icdversion,
            string code,
            string lokalisation,
            string sekundaercode,
            string sekundaerlokalisation,
            string grpRel,
            string diagnoseTyp,
            string fab,
            string fabIntern,
            string station)
        {
            // This constructor always produces the Paragraph21Plus1_0 layout, whatever the values
            // passed in.
            _state = new IcdLinePlus10(ik, standort, fallnummer, diagnoseart, icdversion, code, lokalisation, sekundaercode, sekundaerlokalisation, grpRel, diagnoseTyp, fab, fabIntern, station);
        }

        /// <inheritdoc />
        public override Paragraph21Version Paragraph21Version { get { return _state.Paragraph21Version; } }

        #region Felder

        /// <inheritdoc />
        public override string IK { get { return _state.IK; } }

        /// <inheritdoc />
        public override string Standort { get { return _state.Standort; } }

        /// <inheritdoc />
        public override string Entgeltbereich { get { return _state.Entgeltbereich; } }

        /// <inheritdoc />
        public override string Fallnummer { get { return _state.Fallnummer; } }

        /// <summary>
        /// Diagnoseart (Paragraph21+2004/2005)
        /// </summary>
        public string Diagnoseart { get { return _state.Diagnoseart; } }

        /// <summary>
        /// ICD-Version (Paragraph21+2004/2005) </summary>
        public string IcdVersion { get { return _state.IcdVersion; } }

        /// <summary>
        /// ICD-Code (Paragraph21+2004/2005), leer falls nicht vorhanden
        /// </summary>
        public string Code { get { return NotNullString(_state.Code); } }

        /// <summary>
        /// Lokalisation (Paragraph21+2004/2005), leer falls nicht vorhanden
        /// </summary>
        public string Lokalisation { get { return NotNullString(_state.Lokalisation); } }

        /// <summary>
        /// ICD-Sekundärcode (Paragraph21+2004/2005), leer falls nicht vorhanden</summary>
        public string Sekundärcode { get { return NotNullString(_state.Sekundärcode); } }

        /// <summary>
        /// Lokalisation (Paragraph21+2004/2005), leer falls nicht vorhanden
        /// </summary>
        public string Sekundärlokalisation { get { return NotNullString(_state.Sekundärlokalisation); } }

        /// <summary>
        /// Feld "zur Gruppierung verwenden" (Paragraph21+2004/2005), leer falls nicht vorhanden.
        /// </summary>
        public string ZurGruppierungVerwenden { get { return NotNullString(_state.ZurGruppierungVerwenden); } }

        /// <summary>
        /// Diagnosetyp (Paragraph21+2010)
        /// </summary>
        public string Diagnosetyp { get { return NotNullString(_state.Diagnosetyp); } }

        /// <summary>
        /// FAB-Kennzeichen (Paragraph21+2010)
        /// </summary>
        public string Fab { get { return NotNullString(_state.Fab); } }

        /// <summary>
        /// FAB-BetriebsstätteninternesKennzeichen (Paragraph21+2010)
        /// </summary>
        public string FabIntern { get { return NotNullString(_state.FabIntern); } }

        /// <summary>
        /// Feld "Diagnosensicherheit" (NICHT Paragraph21+2004/2005) </summary>
        public string Diagnosensicherheit { get { return NotNullString(_state.Diagnosensicherheit); } }

        /// <summary>
        /// Feld "Sekundärdiagnosensicherheit" (NICHT Paragraph21+2004/2005) </summary>
        public string Sekundärdiagnosensicherheit { get { return NotNullString(_state.Sekundärdiagnosensicherheit); } }

        /// <summary>
        /// Feld "Station" (NICHT Paragraph21+2004/2005) </summary>
        public string Station { get { return NotNullString(_state.Station); } }


        /// <summary>
        /// StandortnummerBehandlungsort
        /// </summary>
        public string StandortnummerBehandlungsort { get { return _state.StandortnummerBehandlungsort; } }

        #endregion

        #region Spaltenindizes

        /// <inheritdoc />
        public override int IndexEntgeltbereich { get { return _state.IndexEntgeltbereich; } }

        /// <inheritdoc />
        public override int IndexFallnummer { get { return _state.IndexFallnummer; } }

        #endregion


        #region IcdLine Spezifisches


        /// <summary>
        /// Gibt an, ob die Zeile die Hauptdiagnose enthält
        /// </summary>
        public static bool IstHauptdiagnoseStatic(IIcdLine line)
        {
            // Matches "HD" regardless of case, so "hd" also counts as the main diagnosis.
            return line.Diagnoseart.Equals("HD", StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Gibt an, ob es sich um die Hauptdiagnose handelt
        /// </summary>
        public bool IstHauptdiagnose { get { return IstHauptdiagnoseStatic(this); } }



        /// <summary>
        /// Diagnosenkatalog für Diagnosen, Voraussetzung für die <see cref="Klartext"/>-Auflösung
        /// </summary>
        public IDiagnosenKatalog Diagnosenkatalog { get; set; }


        /// <summary>
        /// Diagnosecode, rein informativ, berücksichtigt nicht die <see cref="DiagnoseCode.Version"/>
        /// </summary>
        public DiagnoseCode ToDiagnoseCode()
        {
            // Index 0 and no version are set, so the result is only good for lookups such as
            // Klartext, not for the ordered list built in Diagnosen.
            return new DiagnoseCode(0, Code, Lokalisation);
        }


        /// <summary>
        /// Sekundär-Diagnosecode, rein informativ, berücksichtigt nicht die <see cref="DiagnoseCode.Version"/>
        /// </summary>
        public DiagnoseCode ToSekundärDiagnoseCode()
        {
            return new DiagnoseCode(0, Sekundärcode, Sekundärlokalisation);
        }


        /// <summary>
        /// Klartext der ICD-Zeile. Der Diagnosenkatalog <see cref="Diagnosenkatalog"/> muss gesetzt sein.
        /// </summary>
        /// <exception cref="InvalidOperationException">Diagnosenkatalog nicht gesetzt</exception>
        public string Klartext
        {
            get
            {
                if (Diagnosenkatalog == null)
                {
                    throw new InvalidOperationException("Diagnosenkatalog nicht gesetzt");
                }
                else
                {
                    // Looks up the code after CodeZusatzEntfernen has removed spaces and trailing
                    // "*", "+" or "!".
                    return Diagnosenkatalog.Klartext(ToDiagnoseCode());
                }
            }
        }


        /// <summary>
        /// Sekundär-Klartext der ICD-Zeile. Der Diagnosenkatalog <see cref="Diagnosenkatalog"/> muss gesetzt sein.
        /// </summary>
        /// <exception cref="InvalidOperationException">Diagnosenkatalog nicht gesetzt</exception>
        public string SekundärKlartext
        {
            get
            {
                if (Diagnosenkatalog == null)
                {
                    throw new InvalidOperationException("Diagnosenkatalog nicht gesetzt");
                }
                else
                {
                    return Diagnosenkatalog.Klartext(ToSekundärDiagnoseCode());
                }
            }
        }


        /// <summary>
        /// Erkennung des Formats anhand der Anzahl der Felder
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="s"/> ist <see langword="null"/></exception>
        /// <exception cref="ArgumentException">Nicht unterstütztes/unbekanntes Format</exception>
        public static Paragraph21Version Formaterkennung(string s)
        {
            Guard.ThrowIfNull(s, nameof(s));

            int fieldCount = CountFields(s);

            // The counts are not in year order, so a new layout must get a field count that no
            // other case here uses, or detection becomes ambiguous. For example, a 13-field line
            // is read as Version2024Hybrid and a 12-field line as Version2011.
            switch (fieldCount)
            {
                case 8: return Paragraph21Version.Version2004;
                case 9: return Paragraph21Version.Version2005;
                case 14: return Paragraph21Version.Paragraph21Plus1_0;
                case 10: return Paragraph21Version.Version2010;
                case 15: return Paragraph21Version.Paragraph21Plus2010;
                case 12: return Paragraph21Version.Version2011;
                case 17: return Paragraph21Version.Paragraph21Plus2011;
                case 13: return Paragraph21Version.Version2024Hybrid;

                default: throw new ArgumentException(string.Format("Unbekanntes Format: Datei ICD enthält {0} Spalten", fieldCount));
            }
        }


        /// <summary>
        /// Diagnosen inkl. Sekundärdiagnosen eines Falls aus den ICD-Zeilen, in der Reihenfolge der Zeilen.
        /// </summary>
        public static DiagnoseCodes Diagnosen(string fallnummer, IEnumerable<IIcdLine> icdLines)
        {
            // A null list of lines is allowed and gives an empty read-only result, but a null case
            // number throws.
            Guard.ThrowIfNull(fallnummer, nameof(fallnummer));

            DiagnoseCodeCollection result = new DiagnoseCodeCollection();

            if (icdLines == null)
            {
                return result.AsReadOnly();
            }

            // Only the first main-diagnosis line of the case contributes its code; any later "HD"
            // line adds just its secondary code.
            bool mainDiagnoselNotAdded = true;
            // The main diagnosis always gets number 1; every other entry takes ++index, so
            // numbering continues at 2 whether or not a main diagnosis was found.
            int index = 1;

            List<IIcdLine> icdlr = icdLines.ToList();

            for (int i = 0; i < icdlr.Count; i++)
            {
                IIcdLine icdLine = icdlr[i];

                // Lines of other cases are skipped here, but they stay in icdlr and can still be
                // the predecessor checked below.
                if (icdLine.Fallnummer != fallnummer)
                {
                    continue;
                }

                // ICD-HD/ND
                if (IstHauptdiagnoseStatic(icdLine))
                {
                    if (mainDiagnoselNotAdded)
                    {
                        DiagnoseCode dx = new DiagnoseCode(1, icdLine.Code, icdLine.Lokalisation);
                        dx.LineNumber = icdLine.LineNumber;
                        dx.Version = Paragraph21Helper.ConvertToInt(icdLine.IcdVersion);
                        result.Add(dx);

                        mainDiagnoselNotAdded = false;
                    }

                    // ICD-Sekundär in derselben Zeile
                    if (icdLine.Sekundärcode.Length > 0)
                    {
                        DiagnoseCode dx = new DiagnoseCode(++index, icdLine.Sekundärcode, icdLine.Sekundärlokalisation);
                        dx.LineNumber = icdLine.LineNumber;
                        dx.Version = Paragraph21Helper.ConvertToInt(icdLine.IcdVersion);
                        result.Add(dx);
                    }
                }
                // ICD-ND + Sekundärcodes
                else
                {
                    // When the previous line has the same code and both lines carry different,
                    // non-empty secondary codes, the code was already added, and only the new
                    // secondary code is added. Example: "S72.0 / X" followed by "S72.0 / Y" yields
                    // S72.0, X, Y rather than S72.0, X, S72.0, Y.
                    bool isPredecessorAD = false;

                    if (i > 0)
                    {
                        IIcdLine predecessor = icdlr[i - 1];

                        if (predecessor.Code == icdLine.Code
                            && !string.IsNullOrEmpty(predecessor.Sekundärcode)
                            && !string.IsNullOrEmpty(icdLine.Sekundärcode)
                            && predecessor.Sekundärcode != icdLine.Sekundärcode)
                        {
                            isPredecessorAD = true;
                        }
                    }

                    if (!isPredecessorAD)
                    {
                        DiagnoseCode dxND = new DiagnoseCode(++index, icdLine.Code, icdLine.Lokalisation);
                        dxND.LineNumber = icdLine.LineNumber;
                        dxND.Version = Paragraph21Helper.ConvertToInt(icdLine.IcdVersion);
                        result.Add(dxND);
                    }

                    // ICD-Sekundär in derselben Zeile
                    if (icdLine.Sekundärcode.Length > 0)
                    {
                        DiagnoseCode dxAD = new DiagnoseCode(++index, icdLine.Sekundärcode, icdLine.Sekundärlokalisation);
                        dxAD.LineNumber = icdLine.LineNumber;
                        dxAD.Version = Paragraph21Helper.ConvertToInt(icdLine.IcdVersion);
                        result.Add(dxAD);
                    }
                }

            }

            return result.AsReadOnly();
        }


        /// <summary>
        /// ICD-Zeilen parsen
        /// </summary>
        public static IEnumerable<IcdLine> ParseCollection(IEnumerable<string> lines)
        {
            return lines.Select(s => new IcdLine(s));
        }


        /// <inheritdoc />
        public override string UniqueKey
        {
            get
            {
                // A line number of 0 gets a new random key on every call, so two reads of the same
                // line then give different keys.
                if (LineNumber != 0)
                {
                    return string.Format("Zeile {0}", LineNumber);
                }
                else
                {
                    return Guid.NewGuid().ToString();
                }
            }
        }


        #endregion


        /// <inheritdoc />
        protected override string ToStringCore()
        {
            return _state.ToString();
        }


        /// <summary>
        /// Removes all spaces and any run of trailing "*", "+" or "!" markers. For example, "A01.0
        /// *" becomes "A01.0" and "B20+!" becomes "B20". Null or empty input gives an empty string.
        /// </summary>
        internal static string CodeZusatzEntfernen(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }

            code = code.Replace(" ", "");

            // Repeats because several markers can be stacked at the end of the code.
            while (code.EndsWith("*", StringComparison.OrdinalIgnoreCase) || code.EndsWith("+", StringComparison.OrdinalIgnoreCase) || code.EndsWith("!", StringComparison.OrdinalIgnoreCase))
            {
                code = code.Substring(0, code.Length - 1);
            }

            return code;
        }

    }
}
