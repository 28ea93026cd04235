/*
 * Turns semicolon-separated text records of three kinds (charge lines in the 2012 layout,
 * department lines in an extended 2010 layout, and case lines in the 2013 and 2016 layouts) into
 * read-only line objects. Each class's array constructor reads fixed column positions through
 * Paragraph21Line.GetField, its getters expose those values under the shared interfaces, and
 * ToStringCore writes the same columns back in input order. Columns a layout lacks are answered
 * with fixed values such as "0", "1" or an empty string, so callers can treat every version
 * through one interface. FabLineExtensions parses a department line's dates into DateTime values
 * that fit SQL Server, and takes the highest numeric department type over a set of lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Charge record in the 2012 layout, twelve columns from IK (index 0) to TagDerBehandlung
    /// (index 11); there are no case-merge columns in this layout.
    /// </summary>
    internal sealed class EntgeltLine2012 : FalldatenParagraph21Line, IEntgeltLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        /// <summary>
        /// Back the four identifying columns that FalldatenParagraph21Line declares as overrides;
        /// the remaining columns live in get-only auto properties.
        /// </summary>
        private readonly string _IK;

        private readonly string _Standort;

        private readonly string _Entgeltbereich;

        private readonly string _Fallnummer;

        /// <summary>
        /// Reads columns 0 to 11 strictly by position, so a file whose columns are in a different
        /// order would silently fill the wrong properties; the values are stored as read, without
        /// CleanString.
        /// </summary>
        public EntgeltLine2012(string[] fields)
        {
            // Rejects a null array before any column is read.
            Guard.ThrowIfNull(fields, "fields");
            _IK             = Paragraph21Line.GetField(fields, 0);
            _Standort       = Paragraph21Line.GetField(fields, 1);
            _Entgeltbereich = Paragraph21Line.GetField(fields, 2);
            _Fallnummer     = Paragraph21Line.GetField(fields, 3);
            IkDerKrankenkasse = Paragraph21Line.GetField(fields, 4);
            EntgeltArt = Paragraph21Line.GetField(fields, 5);
            EntgeltBetrag = Paragraph21Line.GetField(fields, 6);
            AbrechnungVon = Paragraph21Line.GetField(fields, 7);
            AbrechnungBis = Paragraph21Line.GetField(fields, 8);
            EntgeltAnzahl = Paragraph21Line.GetField(fields, 9);
            TageOhneBerechnung = Paragraph21Line.GetField(fields, 10);
            TagDerBehandlung = Paragraph21Line.GetField(fields, 11);
        }

        /// <summary>
        /// Builds a line directly from values, taking each argument as given without any null check
        /// or cleaning, in the same order as the file columns.
        /// </summary>
        public EntgeltLine2012(string ik, string standort, string entgeltbereich, string fallnummer, string ikDerKrankenkasse, string entgeltArt, string entgeltBetrag, string abrechnungVon, string abrechnungBis, string entgeltAnzahl, string tageOhneBerechnung, string tagDerBehandlung)
        {
            _IK                = ik;
            _Standort          = standort;
            _Entgeltbereich    = entgeltbereich;
            _Fallnummer        = fallnummer;
            IkDerKrankenkasse  = ikDerKrankenkasse;
            EntgeltArt         = entgeltArt;
            EntgeltBetrag      = entgeltBetrag;
            AbrechnungVon      = abrechnungVon;
            AbrechnungBis      = abrechnungBis;
            EntgeltAnzahl      = entgeltAnzahl;
            TageOhneBerechnung = tageOhneBerechnung;
            TagDerBehandlung   = tagDerBehandlung;
        }

        public override string IK => _IK;

        public override string Standort => _Standort;

        public override string Entgeltbereich => _Entgeltbereich;

        public override string Fallnummer => _Fallnummer;

        public string IkDerKrankenkasse { get; }

        public string EntgeltArt { get; }

        public string EntgeltBetrag { get; }

        public string EntgeltAnzahl { get; }

        /// <summary>
        /// The 2012 charge layout has no merge columns, so both merge properties return an empty
        /// string rather than null.
        /// </summary>
        public string Fallzusammenführung => string.Empty;

        public string Fallzusammenführungsgrund => string.Empty;

        public string TageOhneBerechnung { get; }

        /// <summary>
        /// Lets callers tell this layout apart from other charge-line versions behind IEntgeltLine.
        /// </summary>
        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2012;

        public string AbrechnungVon { get; }

        public string AbrechnungBis { get; }

        public string TagDerBehandlung { get; }

        /// <summary>
        /// Rebuilds the record in the exact column order the array constructor reads (von and bis
        /// at 7 and 8, before Anzahl at 9), so parsing the result gives back the same values.
        /// </summary>
        protected override string ToStringCore() => $"{_IK};{_Standort};{_Entgeltbereich};{_Fallnummer};{IkDerKrankenkasse};{EntgeltArt};{EntgeltBetrag};{AbrechnungVon};{AbrechnungBis};{EntgeltAnzahl};{TageOhneBerechnung};{TagDerBehandlung}";

        /// <summary>
        /// Neither value can be derived from this layout; reading either property throws
        /// NotSupportedException, so code working through the interfaces must not touch them for
        /// 2012 lines.
        /// </summary>
        public int TageOhneBerechnung_int => throw new NotSupportedException();

        public bool IstDrgEntgelt => throw new NotSupportedException();

        /// <summary>
        /// Positions match the constructor's reads of Entgeltbereich (index 2) and Fallnummer
        /// (index 3).
        /// </summary>
        public override int IndexEntgeltbereich => 2;

        public override int IndexFallnummer => 3;
    }
}
namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Department record in the extended 2010 layout with nine columns: the four identifying ones,
    /// then Abteilungsname, Aufnahmedatum, Entlassdatum, FabTyp and InternerName_Echt.
    /// </summary>
    internal sealed class FabLine2010Erweitert : FalldatenParagraph21Line, IFabLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        private readonly string _ik;

        private readonly string _standort;

        private readonly string _entgeltbereich;

        private readonly string _fallnummer;

        /// <summary>
        /// Maps columns 0 to 8 by position; FabTyp sits at 7, before InternerName_Echt at 8, and
        /// ToStringCore follows the same order.
        /// </summary>
        public FabLine2010Erweitert(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            _ik = Paragraph21Line.GetField(fields, 0);
            _standort = Paragraph21Line.GetField(fields, 1);
            _entgeltbereich = Paragraph21Line.GetField(fields, 2);
            _fallnummer = Paragraph21Line.GetField(fields, 3);
            Abteilungsname = Paragraph21Line.GetField(fields, 4);
            Aufnahmedatum = Paragraph21Line.GetField(fields, 5);
            Entlassdatum = Paragraph21Line.GetField(fields, 6);
            FabTyp = Paragraph21Line.GetField(fields, 7);
            InternerName_Echt = Paragraph21Line.GetField(fields, 8);
        }

        public override int IndexEntgeltbereich => 2;

        public override int IndexFallnummer => 3;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2010Erweitert;

        public override string IK => _ik;

        public override string Standort => _standort;

        public override string Entgeltbereich => _entgeltbereich;

        public override string Fallnummer => _fallnummer;

        /// <summary>
        /// Columns missing from this layout (site of treatment, ward, intensive-bed flag,
        /// ventilation hours) return empty strings so IFabLine consumers get no null.
        /// </summary>
        public string StandortnummerBehandlungsort => string.Empty;

        public string Abteilungsname { get; }

        public string Aufnahmedatum { get; }

        public string Entlassdatum { get; }

        public string InternerName_Echt { get; }

        public string Station => string.Empty;

        public string FabTyp { get; }

        public string KennungIntensivbett => string.Empty;

        public string Beatmungsstunden => string.Empty;

        /// <summary>
        /// Writes the nine stored values back in their original column order, unchanged.
        /// </summary>
        protected override string ToStringCore() => $"{_ik};{_standort};{_entgeltbereich};{_fallnummer};{Abteilungsname};{Aufnahmedatum};{Entlassdatum};{FabTyp};{InternerName_Echt}";
    }

    /// <summary>
    /// Helpers shared by every IFabLine version for turning its raw date and type strings into
    /// typed values.
    /// </summary>
    public static class FabLineExtensions
    {
        /// <summary>
        /// Parses Aufnahmedatum and wraps every parse or range failure in a
        /// Paragraph21FileException naming the case number and the line number, so errors point to
        /// the offending record.
        /// </summary>
        public static DateTime Aufnahmedate(this IFabLine line)
        {
            try
            {
                // The conversion's result is only accepted if it also lies inside SQL Server's
                // datetime range.
                DateTime dateTime = Paragraph21Helper.ConvertToDate(line.Aufnahmedatum);
                if (!DateTimeExtensions.IsValidSqlDateTime(dateTime))
                {
                    // Thrown inside the try on purpose: the catch below turns it, together with
                    // any range error from ConvertToDate, into the same file-level message.
                    throw new ArgumentOutOfRangeException("line", dateTime, "Ungültige Datumsangabe für SQL Server");
                }
                return dateTime;
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Both the original argument text and the inner exception are kept for diagnosis.
                throw new Paragraph21FileException($"Ungültiges Datum in FAB (Fallnummer \"{line.Fallnummer}\", Zeile {line.LineNumber}: Aufnahmedatum=\"{line.Aufnahmedatum}\")", e);
            }
            catch (Zalvero.Grouper.InvalidDateTimeException e2)
            {
                // A Zalvero.Grouper.InvalidDateTimeException gets its own message about an invalid
                // time value rather than an invalid date.
                throw new Paragraph21FileException($"Ungültige Zeitangabe in FAB (Fallnummer \"{line.Fallnummer}\", Zeile {line.LineNumber}: Aufnahmedatum=\"{line.Aufnahmedatum}\")", e2);
            }
        }

        /// <summary>
        /// Same pattern as Aufnahmedate, applied to Entlassdatum; messages name Entlassdatum
        /// instead.
        /// </summary>
        public static DateTime Entlassdate(this IFabLine line)
        {
            try
            {
                DateTime dateTime = Paragraph21Helper.ConvertToDate(line.Entlassdatum);
                if (!DateTimeExtensions.IsValidSqlDateTime(dateTime))
                {
                    throw new ArgumentOutOfRangeException("line", dateTime, "Ungültige Datumsangabe für SQL Server");
                }
                return dateTime;
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw new Paragraph21FileException($"Ungültiges Datum in FAB (Fallnummer \"{line.Fallnummer}\", Zeile {line.LineNumber}: Entlassdatum=\"{line.Entlassdatum}\")", e);
            }
            catch (Zalvero.Grouper.InvalidDateTimeException e2)
            {
                throw new Paragraph21FileException($"Ungültige Zeitangabe in FAB (Fallnummer \"{line.Fallnummer}\", Zeile {line.LineNumber}: Entlassdatum=\"{line.Entlassdatum}\")", e2);
            }
        }

        /// <summary>
        /// Returns the highest numeric FabTyp over all department lines of one case, or null when
        /// no line carries a usable number.
        /// </summary>
        public static int? Abteilungstyp(IEnumerable<IFabLine> p21PlusLines)
        {
            // The collection is passed to NurEinFallInCollection before any FabTyp is read; its
            // return value is not used here.
            FalldatenParagraph21Line.NurEinFallInCollection(p21PlusLines);
            List<int> list = new List<int>();
            foreach (IFabLine p21PlusLine in p21PlusLines)
            {
                // Blank or whitespace-only types are skipped without being converted.
                if (!string.IsNullOrWhiteSpace(p21PlusLine.FabTyp))
                {
                    // Only values for which the conversion yields a number count; a null result is
                    // dropped.
                    int? num = Paragraph21Helper.ConvertToNullableInt32(p21PlusLine.FabTyp);
                    if (num.HasValue)
                    {
                        list.Add(num.Value);
                    }
                }
            }
            // Covers an empty input and input where no type converted, so Max is never called on
            // an empty list, which would throw.
            if (list.Count == 0)
            {
                return default(int?);
            }
            // Example: types "1", "" and "3" give the list [1, 3] and the result 3.
            return list.Max();
        }
    }
}
namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Case record in the 2013 layout with thirty columns; most values are kept raw and cleaned
    /// only when read.
    /// </summary>
    internal sealed class FallLine2013 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        /// <summary>
        /// Raw column texts, exactly as GetField returned them; ToStringCore writes these, not the
        /// cleaned getter values.
        /// </summary>
        private readonly string ik;

        private readonly string standort;

        private readonly string entgeltbereich;

        private readonly string fallnummer;

        private readonly string versichertenId;

        private readonly string krankenkasse;

        private readonly string geburtsjahr;

        private readonly string geburtsmonat;

        private readonly string geschlecht;

        private readonly string plz;

        private readonly string aufnahmedatum;

        private readonly string aufnahmeanlass;

        private readonly string aufnahmegrund;

        private readonly string fallzusammenführung;

        private readonly string fallzusammenführungsgrund;

        private readonly string aufnahmegewicht;

        private readonly string entlassdatum;

        private readonly string entlassgrund;

        private readonly string altertage;

        private readonly string alterjahre;

        private readonly string patientennummer;

        private readonly string interkurrentedialysen;

        private readonly string beatmungsstunden;

        private readonly string behandlungsbeginn_vorstationaer;

        private readonly string behandlungstage_vorstationaer;

        private readonly string behandlungsende_nachstationaer;

        private readonly string behandlungstage_nachstationaer;

        private readonly string ik_verlegungskh;

        private readonly string belegungstage_anderer_entgeltbereich;

        private readonly string beurlaubungstage_bpflv_entgeltbereich;

        /// <summary>
        /// Reads columns 0 to 29 by position; nothing is cleaned here, so CleanString runs again on
        /// every getter call.
        /// </summary>
        public FallLine2013(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            ik                                    = Paragraph21Line.GetField(fields, 0);
            standort                              = Paragraph21Line.GetField(fields, 1);
            entgeltbereich                        = Paragraph21Line.GetField(fields, 2);
            fallnummer                            = Paragraph21Line.GetField(fields, 3);
            versichertenId                        = Paragraph21Line.GetField(fields, 4);
            krankenkasse                          = Paragraph21Line.GetField(fields, 5);
            geburtsjahr                           = Paragraph21Line.GetField(fields, 6);
            geburtsmonat                          = Paragraph21Line.GetField(fields, 7);
            geschlecht                            = Paragraph21Line.GetField(fields, 8);
            plz                                   = Paragraph21Line.GetField(fields, 9);
            aufnahmedatum                         = Paragraph21Line.GetField(fields, 10);
            aufnahmeanlass                        = Paragraph21Line.GetField(fields, 11);
            aufnahmegrund                         = Paragraph21Line.GetField(fields, 12);
            fallzusammenführung                   = Paragraph21Line.GetField(fields, 13);
            fallzusammenführungsgrund             = Paragraph21Line.GetField(fields, 14);
            aufnahmegewicht                       = Paragraph21Line.GetField(fields, 15);
            entlassdatum                          = Paragraph21Line.GetField(fields, 16);
            entlassgrund                          = Paragraph21Line.GetField(fields, 17);
            altertage                             = Paragraph21Line.GetField(fields, 18);
            alterjahre                            = Paragraph21Line.GetField(fields, 19);
            patientennummer                       = Paragraph21Line.GetField(fields, 20);
            interkurrentedialysen                 = Paragraph21Line.GetField(fields, 21);
            beatmungsstunden                      = Paragraph21Line.GetField(fields, 22);
            behandlungsbeginn_vorstationaer       = Paragraph21Line.GetField(fields, 23);
            behandlungstage_vorstationaer         = Paragraph21Line.GetField(fields, 24);
            behandlungsende_nachstationaer        = Paragraph21Line.GetField(fields, 25);
            behandlungstage_nachstationaer        = Paragraph21Line.GetField(fields, 26);
            ik_verlegungskh                       = Paragraph21Line.GetField(fields, 27);
            belegungstage_anderer_entgeltbereich  = Paragraph21Line.GetField(fields, 28);
            beurlaubungstage_bpflv_entgeltbereich = Paragraph21Line.GetField(fields, 29);
        }

        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;
        /// <summary>
        /// Column positions of the personal fields in this layout; there is no Wohnort column, so
        /// its index is -1 and Wohnort returns an empty string.
        /// </summary>
        public int IndexPatientenNummer => 20;
        public int IndexVersichertenID  => 4;
        public int IndexPLZ             => 9;
        public int IndexWohnort         => -1;
        public int IndexGeburtsjahr     => 6;
        public int IndexGeburtsmonat    => 7;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2013;

        /// <summary>
        /// Cleaned on read; Entgeltbereich, Fallnummer, VersichertenID and Patientennummer are the
        /// exceptions and are returned raw.
        /// </summary>
        public override string IK => Paragraph21Line.CleanString(ik);

        public override string Standort => Paragraph21Line.CleanString(standort);

        public override string Entgeltbereich => entgeltbereich;

        public override string Fallnummer => fallnummer;

        public string VersichertenID => versichertenId;

        public string Krankenkasse => Paragraph21Line.CleanString(krankenkasse);

        public string Geburtsjahr => Paragraph21Line.CleanString(geburtsjahr);

        public string Geburtsmonat => Paragraph21Line.CleanString(geburtsmonat);

        public string Geschlecht => Paragraph21Line.CleanString(geschlecht);

        public string PLZ => Paragraph21Line.CleanString(plz);

        public string Aufnahmedatum => Paragraph21Line.CleanString(aufnahmedatum);

        public string Aufnahmeanlass => Paragraph21Line.CleanString(aufnahmeanlass);

        public string Aufnahmegrund => Paragraph21Line.CleanString(aufnahmegrund);

        public string Fallzusammenführung => Paragraph21Line.CleanString(fallzusammenführung);

        public string Fallzusammenführungsgrund => Paragraph21Line.CleanString(fallzusammenführungsgrund);

        public string Aufnahmegewicht => Paragraph21Line.CleanString(aufnahmegewicht);

        public string Entlassdatum => Paragraph21Line.CleanString(entlassdatum);

        public string Entlassgrund => Paragraph21Line.CleanString(entlassgrund);

        public string AlterTage => Paragraph21Line.CleanString(altertage);

        public string AlterJahre => Paragraph21Line.CleanString(alterjahre);

        /// <summary>
        /// The 2013 layout has no leave-day or supply-day column, so both report "0".
        /// </summary>
        public string Urlaubstage => "0";

        public string Patientennummer => patientennummer;

        public string InterkurrenteDialysen => Paragraph21Line.CleanString(interkurrentedialysen);

        public string Versorgungstage => "0";

        public string Beatmungsstunden => Paragraph21Line.CleanString(beatmungsstunden);

        public string BehandlungsbeginnVorstationär => Paragraph21Line.CleanString(behandlungsbeginn_vorstationaer);

        public string BehandlungstageVorstationär => Paragraph21Line.CleanString(behandlungstage_vorstationaer);

        public string BehandlungsendeNachstationär => Paragraph21Line.CleanString(behandlungsende_nachstationaer);

        public string BehandlungstageNachstationär => Paragraph21Line.CleanString(behandlungstage_nachstationaer);

        public string IkVerlegungsKh => Paragraph21Line.CleanString(ik_verlegungskh);

        public string BelegungstageAusserhalbKhEntgG => Paragraph21Line.CleanString(belegungstage_anderer_entgeltbereich);

        public string BeurlaubungstageImBpflvEntgeltbereich => Paragraph21Line.CleanString(beurlaubungstage_bpflv_entgeltbereich);

        /// <summary>
        /// Without episode and merge counters in the file, every case counts as a single episode
        /// with no merges.
        /// </summary>
        public string AnzahlEpisoden => "1";

        public string ZusammenlegungenInnerhalb30Tage => "0";

        public string ZusammenlegungenKomplikation => "0";

        public string ZusammenlegungenRückverlegung => "0";

        /// <summary>
        /// Fields this layout does not carry come back as empty strings.
        /// </summary>
        public string HFA301 => string.Empty;

        public string HFA => string.Empty;

        public string TypHFA => string.Empty;

        public string AnzahlTeilstationäreLeistungen => string.Empty;

        /// <summary>
        /// Explicit interface member, reachable only through IFallLine; it converts the cleaned
        /// Beatmungsstunden text.
        /// </summary>
        int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);

        public string VertragskennzeichenP64Modell => string.Empty;

        public string Wohnort => string.Empty;

        public string BesondererFallModellvorhaben => string.Empty;

        public string FallStatus => string.Empty;

        public string VerweildauerIntensiv => string.Empty;

        public string DatumErsteSchlussrechnung => string.Empty;

        public string DatumLetzteRechnungskorrektur => string.Empty;

        /// <summary>
        /// Emits the stored raw fields in input order, so the output reproduces the record even
        /// where getters would clean it.
        /// </summary>
        protected override string ToStringCore() => $"{ik};{standort};{entgeltbereich};{fallnummer};{versichertenId};{krankenkasse};{geburtsjahr};{geburtsmonat};{geschlecht};{plz};{aufnahmedatum};{aufnahmeanlass};{aufnahmegrund};{fallzusammenführung};{fallzusammenführungsgrund};{aufnahmegewicht};{entlassdatum};{entlassgrund};{altertage};{alterjahre};{patientennummer};{interkurrentedialysen};{beatmungsstunden};{behandlungsbeginn_vorstationaer};{behandlungstage_vorstationaer};{behandlungsende_nachstationaer};{behandlungstage_nachstationaer};{ik_verlegungskh};{belegungstage_anderer_entgeltbereich};{beurlaubungstage_bpflv_entgeltbereich}";
    }
}
namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Case record in the 2016 layout with thirty-three columns; unlike FallLine2013 it cleans
    /// values once, in the constructor.
    /// </summary>
    internal sealed class FallLine2016 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
    {
        private readonly string ik;

        private readonly string standort;

        private readonly string entgeltbereich;

        private readonly string fallnummer;

        /// <summary>
        /// Two columns added against 2013 shift the later positions: VertragskennzeichenP64Modell
        /// at 5 moves everything after by one, Wohnort at 11 by one more, so Patientennummer moves
        /// from 20 to 22 and Geburtsjahr from 6 to 7.
        /// </summary>
        public FallLine2016(string[] fields)
        {
            Guard.ThrowIfNull(fields, "fields");
            // Cleaned at construction; Entgeltbereich, Fallnummer, VersichertenID,
            // VertragskennzeichenP64Modell and Patientennummer are stored uncleaned.
            ik = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 0));
            standort = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 1));
            entgeltbereich = Paragraph21Line.GetField(fields, 2);
            fallnummer = Paragraph21Line.GetField(fields, 3);
            VersichertenID = Paragraph21Line.GetField(fields, 4);
            VertragskennzeichenP64Modell = Paragraph21Line.GetField(fields, 5);
            Krankenkasse = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 6));
            Geburtsjahr = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 7));
            Geburtsmonat = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 8));
            Geschlecht = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 9));
            PLZ = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 10));
            // Wohnort goes through Unquote rather than CleanString, the only column treated this
            // way.
            Wohnort = Paragraph21Line.Unquote(Paragraph21Line.GetField(fields, 11));
            Aufnahmedatum = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 12));
            Aufnahmeanlass = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 13));
            Aufnahmegrund = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 14));
            Fallzusammenführung = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 15));
            Fallzusammenführungsgrund = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 16));
            Aufnahmegewicht = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 17));
            Entlassdatum = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 18));
            Entlassgrund = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 19));
            AlterTage = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 20));
            AlterJahre = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 21));
            Patientennummer = Paragraph21Line.GetField(fields, 22);
            InterkurrenteDialysen = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 23));
            Beatmungsstunden = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 24));
            BehandlungsbeginnVorstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 25));
            BehandlungstageVorstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 26));
            BehandlungsendeNachstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 27));
            BehandlungstageNachstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 28));
            IkVerlegungsKh = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 29));
            BelegungstageAusserhalbKhEntgG = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 30));
            BeurlaubungstageImBpflvEntgeltbereich = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 31));
            // Column 32 has no counterpart in 2013 and is the last one read.
            BesondererFallModellvorhaben = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 32));
        }

        public override int IndexEntgeltbereich => 2;
        public override int IndexFallnummer => 3;
        /// <summary>
        /// Positions match the constructor reads, e.g. PLZ 10 and Wohnort 11, and differ from
        /// FallLine2013's 9 and -1.
        /// </summary>
        public int IndexPatientenNummer => 22;
        public int IndexVersichertenID  => 4;
        public int IndexPLZ             => 10;
        public int IndexWohnort         => 11;
        public int IndexGeburtsjahr     => 7;
        public int IndexGeburtsmonat    => 8;

        public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2016;

        public override string IK => ik;

        public override string Standort => standort;

        public override string Entgeltbereich => entgeltbereich;

        public override string Fallnummer => fallnummer;

        public string VersichertenID { get; }

        public string VertragskennzeichenP64Modell { get; }

        public string Krankenkasse { get; }

        public string Geburtsjahr { get; }

        public string Geburtsmonat { get; }

        public string Geschlecht { get; }

        public string PLZ { get; }

        public string Aufnahmedatum { get; }

        public string Aufnahmeanlass { get; }

        public string Aufnahmegrund { get; }

        public string Fallzusammenführung { get; }

        public string Fallzusammenführungsgrund { get; }

        public string Aufnahmegewicht { get; }

        public string Entlassdatum { get; }

        public string Entlassgrund { get; }

        public string AlterTage { get; }

        public string AlterJahre { get; }

        /// <summary>
        /// As in 2013, no leave-day or supply-day column exists, so both are "0".
        /// </summary>
        public string Urlaubstage => "0";

        public string Patientennummer { get; }

        public string InterkurrenteDialysen { get; }

        public string Versorgungstage => "0";

        public string Beatmungsstunden { get; }

        public string BehandlungsbeginnVorstationär { get; }

        public string BehandlungstageVorstationär { get; }

        public string BehandlungsendeNachstationär { get; }

        public string BehandlungstageNachstationär { get; }

        public string IkVerlegungsKh { get; }

        public string BelegungstageAusserhalbKhEntgG { get; }

        public string BeurlaubungstageImBpflvEntgeltbereich { get; }

        /// <summary>
        /// Fixed episode and merge counts, as in 2013: one episode and no merges.
        /// </summary>
        public string AnzahlEpisoden => "1";

        public string ZusammenlegungenInnerhalb30Tage => "0";

        public string ZusammenlegungenKomplikation => "0";

        public string ZusammenlegungenRückverlegung => "0";

        public string HFA301 => string.Empty;

        public string HFA => string.Empty;

        public string TypHFA => string.Empty;

        public string AnzahlTeilstationäreLeistungen => string.Empty;

        /// <summary>
        /// Explicit IFallLine member converting the already cleaned ventilation hours.
        /// </summary>
        int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(Beatmungsstunden);

        public string Wohnort { get; }

        public string BesondererFallModellvorhaben { get; }

        public string FallStatus => string.Empty;

        public string VerweildauerIntensiv => string.Empty;

        public string DatumErsteSchlussrechnung => string.Empty;

        public string DatumLetzteRechnungskorrektur => string.Empty;

        /// <summary>
        /// Writes the cleaned stored values in input order, so unlike FallLine2013 the output can
        /// differ from the input text wherever cleaning or Unquote changed a column.
        /// </summary>
        protected override string ToStringCore() => $"{ik};{standort};{entgeltbereich};{fallnummer};{VersichertenID};{VertragskennzeichenP64Modell};{Krankenkasse};{Geburtsjahr};{Geburtsmonat};{Geschlecht};{PLZ};{Wohnort};{Aufnahmedatum};{Aufnahmeanlass};{Aufnahmegrund};{Fallzusammenführung};{Fallzusammenführungsgrund};{Aufnahmegewicht};{Entlassdatum};{Entlassgrund};{AlterTage};{AlterJahre};{Patientennummer};{InterkurrenteDialysen};{Beatmungsstunden};{BehandlungsbeginnVorstationär};{BehandlungstageVorstationär};{BehandlungsendeNachstationär};{BehandlungstageNachstationär};{IkVerlegungsKh};{BelegungstageAusserhalbKhEntgG};{BeurlaubungstageImBpflvEntgeltbereich};{BesondererFallModellvorhaben}";

    }
}
