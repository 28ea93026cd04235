/*
 * Collects one case's input for grouping. Header fields are kept as strings, with dates formatted
 * by the Set... helpers. Three 1-based slot tables hold Diagnose, Prozedur and Abteilung codes in
 * private Codes instances. Setters check the slot number and write the code, the line number and,
 * where used, Lokalisation and dates into parallel arrays, while getters read single slots or
 * build read-only collections. Diagnosen returns every slot up to the last filled one, but
 * Prozeduren and Abteilungen return only filled slots.
 */
using System;
using System.Collections.Generic;
using Zalvero.Common.Kataloge;

namespace Zalvero.Grouper
{
    public sealed class GrouperInput
    {
        /// <summary>
        /// Diagnose slots 1 to 100. This 100 matches the literal range checks in Diagnose,
        /// DiagnoseZeile and SetDiagnose, so changing one means changing all of them.
        /// </summary>
        private readonly Codes _diagnosen = new Codes(100);
        /// <summary>
        /// Prozedur slots 1 to Codes.Max (999); Prozeduren and LastPx loop over exactly this range.
        /// </summary>
        private readonly Codes _prozeduren = new Codes(Codes.Max);
        /// <summary>
        /// Abteilung slots 1 to 10000, matching the checks in Abteilung and SetAbteilung and the
        /// loop in Abteilungen.
        /// </summary>
        private readonly Codes _abteilungen = new Codes(10000);
        
        public string OriginalString { get; set; }
        public string Name { get; set; }
        public string Standort { get; set; }

        /// <summary>
        /// Stores the date as a 12-digit yyyyMMddHHmm string; for example, a time of 14:07 ends the
        /// value with "1407". An unset date gives twelve spaces.
        /// </summary>
        public void SetAdmissiondate(DateTime d) { Admissiondate = PrintableDate(d); }
        public string Admissiondate { get; set; }
        public string Admissionweight { get; set; }

        public void SetLeavedate(DateTime d) { Leavedate = PrintableDate(d); }
        public string Leavedate { get; set; }
        public string Hmv { get; set; }
        public string Agey { get; set; }
        /// <summary>
        /// Parses Agey on each read. Null, empty or non-numeric text yields 0, so an age of 0
        /// cannot be told apart from an unparsable value.
        /// </summary>
        public int Agey_int { get { int i; return int.TryParse(Agey, out i) ? i : 0; } }
        public string Aged { get; set; }
        /// <summary>
        /// Same parsing as Agey_int, applied to Aged.
        /// </summary>
        public int Aged_int { get { int i; return int.TryParse(Aged, out i) ? i : 0; } }
        public string Separation { get; set; }
        public string Separation3 { get; set; }
        public string Sex { get; set; }
        public string Los { get; set; }
        public string Lvd { get; set; }
        public string Nalos { get; set; }
        public string Mhls { get; set; }
        public string Sdf { get; set; }
        public string Entry { get; set; }
        public string AdmissionMode { get; set; }
        
        public int TypHfa { get; set; }
        public int Aufnahmeart { get; set; }

        /// <summary>
        /// Pads a non-negative number to at least two digits, e.g. 7 gives "07" and 12 gives "12";
        /// negative values throw.
        /// </summary>
        private static string LeadingZero(int value)
        {
            if (value < 0) throw new ArgumentOutOfRangeException("value", "wert muss >=0 sein");
            return (value < 10 ? "0" : String.Empty) + value;
        }

        /// <summary>
        /// Treats the default DateTime and any date in year 1 as unset and returns twelve spaces,
        /// the same width as a real yyyyMMddHHmm value.
        /// </summary>
        private static string PrintableDate(DateTime myDate)
        {
            if (myDate == default(DateTime) || myDate.Year == 1) return "            ";
            return myDate.ToString("yyyyMMddHHmm");
        }
        /// <summary>
        /// Date-only variant that returns eight spaces for an unset date, otherwise yyyyMMdd.
        /// </summary>
        private static string PrintableDateJJJJMMTT(DateTime myDate)
        {
            if (myDate == default(DateTime) || myDate.Year == 1) return "        ";
            return myDate.ToString("yyyyMMdd");
        }

        public void SetBirthdate(DateTime d) { Birthdate = PrintableDate(d); }
        public string Birthdate { get; set; }

        /// <summary>
        /// Returns the code in a 1-based slot; a slot that was never set or holds null reads as an
        /// empty string, not null.
        /// </summary>
        public string Diagnose(int diagnoseNummer)
        {
            if (diagnoseNummer < 1 || diagnoseNummer > 100) throw new ArgumentOutOfRangeException("diagnoseNummer", diagnoseNummer, String.Format("Diagnosenummer muss >=1 und <={0} sein", 100));
            return _diagnosen[diagnoseNummer];
        }

        /// <summary>
        /// Returns the line number stored with the slot, or 0 if none was set.
        /// </summary>
        public int DiagnoseZeile(int diagnoseNummer)
        {
          if (diagnoseNummer < 1 || diagnoseNummer > 100) throw new ArgumentOutOfRangeException("diagnoseNummer", diagnoseNummer, String.Format("Diagnosenummer muss >=1 und <={0} sein", 100));
          return _diagnosen.Zeilennummer(diagnoseNummer);
        }
      
        /// <summary>
        /// The slot number is checked by ProzedurCode.ValidateNr and again by Codes against its 999
        /// slots.
        /// </summary>
        public int ProzedurZeile(int prozedurNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            return _prozeduren.Zeilennummer(prozedurNummer);
        }        

        /// <summary>
        /// Writes only the code and the line number. This class never writes a Lokalisation into
        /// _diagnosen, so Diagnosen always passes an empty one.
        /// </summary>
        public void SetDiagnose(int diagnoseNummer, string diagnose, int zeilenNummer)
        {
            if (diagnoseNummer < 1 || diagnoseNummer > 100) throw new ArgumentOutOfRangeException("diagnoseNummer", diagnoseNummer, String.Format("Diagnosenummer muss >=1 und <={0} sein", 100));
			_diagnosen[diagnoseNummer] = diagnose;
			_diagnosen.SetZeilennummer(diagnoseNummer, zeilenNummer);
        }
        /// <summary>
        /// Copies only Code and LineNumber from the DiagnoseCode.
        /// </summary>
        public void SetDiagnose(int diagnoseNummer, DiagnoseCode diagnose)
        {
            SetDiagnose(diagnoseNummer, diagnose.Code, diagnose.LineNumber);
        }
        public DiagnoseCodes Diagnosen
        {
            get
            {
                // Finds the highest slot with a non-empty code. Because last starts at 1, a case
                // with no diagnoses still yields one entry for slot 1 with an empty code.
                var last = 1;
                for (var i = 1; i <= 100; ++i) { if (Diagnose(i).Length > 0) last = i; }
                var result = new DiagnoseCodeCollection();
                // Unlike Prozeduren, empty slots below the last filled one are included; e.g.
                // codes in slots 1 and 3 give three entries, the middle one empty.
                for (var nummer = 1; nummer <= last; nummer++)
                {
                    DiagnoseCode k = new DiagnoseCode(nummer, Diagnose(nummer), _diagnosen.Lokalisation(nummer)) { LineNumber = _diagnosen.Zeilennummer(nummer) };
                    result.Add(k);
                }                
                return result.AsReadOnly();
            }
        }

        public string Prozedur(int prozedurNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            return _prozeduren[prozedurNummer];
        }
        public ProzedurCode ProzedurCode(int prozedurNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            // Builds a ProzedurCode from the slot's code, its trimmed Lokalisation and its date.
            return new ProzedurCode(prozedurNummer, Prozedur(prozedurNummer), ProzedurLokalisation(prozedurNummer), ProzedurDatum(prozedurNummer));
        }

        /// <summary>
        /// The value is trimmed, so a Lokalisation made only of spaces reads as empty and
        /// ProzedurHatLokalisation returns false.
        /// </summary>
        public string ProzedurLokalisation(int prozedurNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            return _prozeduren.Lokalisation(prozedurNummer).Trim();
        }
        public DateTime? ProzedurDatum(int prozedurNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            return _prozeduren.NullableDatum(prozedurNummer);
        }
        /// <summary>
        /// There are three outcomes: an empty string when no date is stored, eight spaces for a
        /// stored default or year-1 date, and yyyyMMdd otherwise.
        /// </summary>
        public string ProzedurDatumJJJJMMTT(int prozedurNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            var date = ProzedurDatum(prozedurNummer);
            return date.HasValue ? PrintableDateJJJJMMTT(date.Value) : String.Empty;
        }

        /// <summary>
        /// Overwrites all four parallel values of the slot together; a null datum clears any date
        /// stored earlier.
        /// </summary>
        public void SetProzedur(int prozedurNummer, string prozedur, string lokalisation, DateTime? datum, int zeilenNummer)
        {
            Zalvero.Common.Kataloge.ProzedurCode.ValidateNr(prozedurNummer, "prozedurNummer");
            _prozeduren[prozedurNummer] = prozedur;
            _prozeduren.SetLokalisation(prozedurNummer, lokalisation);
            _prozeduren.SetDatum(prozedurNummer, datum);
            _prozeduren.SetZeilennummer(prozedurNummer, zeilenNummer);
        }
        public void SetProzedur(int prozedurNummer, ProzedurCode prozedur)
        {
            SetProzedur(prozedurNummer, prozedur.Code, prozedur.Lokalisation, prozedur.NullableDatum, prozedur.LineNumber);
        }

        public ProzedurCodes Prozeduren
        {
            get
            {
                var result = new ProzedurCodeCollection();
                // Returns only slots with a non-empty code. The Lokalisation is passed untrimmed
                // here, unlike in ProzedurLokalisation and ProzedurCode(int).
                for (var nummer = 1; nummer <= Codes.Max; nummer++)
                {
                    if (Prozedur(nummer).Length > 0)
                    {
                        ProzedurCode k = new ProzedurCode(nummer, Prozedur(nummer), _prozeduren.Lokalisation(nummer), _prozeduren.NullableDatum(nummer)) { LineNumber = _prozeduren.Zeilennummer(nummer) };
                        result.Add(k);
                    }
                }
                return result.AsReadOnly();
            }
        }

        /// <summary>
        /// A code made only of dots and whitespace counts as absent, e.g. "." or " . " is invalid
        /// while "A00.1" is valid. Input must be non-null, which Diagnose ensures.
        /// </summary>
        private static bool IsValidDx(string diagnose)
        {
            return (diagnose.Replace(".", String.Empty).Trim().Length > 0);
        }

        /// <summary>
        /// Scans from slot 100 downward and returns the first slot with a valid code, or 0 when
        /// there is none. Because dots-only codes are skipped, the result can be lower than the
        /// last entry Diagnosen returns.
        /// </summary>
        public int LastDx()
        {
            for (var i = 100; i >= 1; i--) if (IsValidDx(Diagnose(i))) return i;
            return 0;
        }

        /// <summary>
        /// Like IsValidDx but also removes dashes, so "-" or "--.-" counts as absent.
        /// </summary>
        private static bool IsValidPx(string prozedur)
        {
            return (prozedur.Replace("-", String.Empty).Replace(".", String.Empty).Trim().Length > 0);
        }
        public bool ProzedurHatLokalisation(int nummer)
        {
            return ProzedurLokalisation(nummer).Length > 0;
        }
        public bool ProzedurHatDatum(int nummer)
        {
            return ProzedurDatum(nummer).HasValue;
        }

        /// <summary>
        /// Same downward scan over the 999 Prozedur slots, returning 0 when no code is valid.
        /// </summary>
        public int LastPx()
        {
            for (var i = Codes.Max; i >= 1; i--) if (IsValidPx(Prozedur(i))) return i;
            return 0;
        }

        public string Abteilung(int abteilungNummer)
        {
            if (abteilungNummer < 1 || abteilungNummer > 10000) throw new ArgumentOutOfRangeException("abteilungNummer", abteilungNummer, String.Format("abteilungNummer muss >=1 und <={0} sein", 10000));
            return _abteilungen[abteilungNummer];
        }

        /// <summary>
        /// Has no range check of its own, though Codes still rejects slots outside 1 to 10000.
        /// Reading .Value throws InvalidOperationException when the slot holds no date, e.g. a slot
        /// never passed to SetAbteilung.
        /// </summary>
        public DateTime AbteilungAufnahmedatum(int nummer) 
        { 
            return _abteilungen.NullableDatum(nummer).Value; 
        }

        public DateTime AbteilungEntlassdatum(int nummer)
        {
            return _abteilungen.NullableDatum2(nummer).Value; 
        }

        /// <summary>
        /// This is the only writer of _abteilungen, and it always stores both dates, so every slot
        /// with a code also has both dates.
        /// </summary>
        public void SetAbteilung(int abteilungNummer, string code, DateTime aufdat, DateTime entdat, int zeilenNummer)
        {
            if (abteilungNummer < 1 || abteilungNummer > 10000) throw new ArgumentOutOfRangeException("abteilungNummer", abteilungNummer, String.Format("abteilungNummer muss >=1 und <={0} sein", 10000));
            _abteilungen[abteilungNummer] = code;
            _abteilungen.SetDatum(abteilungNummer, aufdat);
            _abteilungen.SetDatum2(abteilungNummer, entdat);
            _abteilungen.SetZeilennummer(abteilungNummer, zeilenNummer);
        }
        public void SetAbteilung(int abteilungNummer, AbteilungCode abteilung)
        {
            SetAbteilung(abteilungNummer, abteilung.Code, abteilung.Aufnahmedatum, abteilung.Entlassdatum, abteilung.Zeilennummer);
        }
        public AbteilungCodes Abteilungen
        {
            get
            {
                var result = new AbteilungCodeCollection();
                for (var nummer = 1; nummer <= 10000; nummer++)
                {
                    // Dates are read only for slots that have a code, and SetAbteilung gave each
                    // of those slots both dates before.
                    if (Abteilung(nummer).Length > 0)
                    {
                        AbteilungCode k =new AbteilungCode(nummer, Abteilung(nummer), AbteilungAufnahmedatum(nummer), AbteilungEntlassdatum(nummer)) { Zeilennummer = _abteilungen.Zeilennummer(nummer) };
                        result.Add(k);
                    }
                }
                return result.AsReadOnly();
            }
        }
        /// <summary>
        /// Encapsulates arrays indexed by the code number, containing
        /// the code, the nonnull lokalisation, two dates and the line number
        /// Makes validations
        /// Does the index adjustment so the user can use the code number as the array index
        /// </summary>
        private sealed class Codes
        {
            /// <summary>
            /// Maximum number of codes; the highest code number
            /// </summary>
            public const int Max = 999;
            /// <summary>
            /// Parallel arrays: index i of each array holds the data for code number i + 1.
            /// </summary>
            private readonly string[] codes;
            private readonly string[] lokalisationen;
            private readonly DateTime?[] datum;
            private readonly DateTime?[] datum2;
            private readonly int[] zeilennummern;

            /// <summary>
            /// maxCodes sets the highest valid code number; a value below 1 throws.
            /// </summary>
            public Codes(int maxCodes) 
            {
                if (maxCodes < 1) throw new ArgumentOutOfRangeException("maxCodes", maxCodes, "Codes muss mindestens einen Code enthalten");
                codes = new string[maxCodes];
                lokalisationen = new string[maxCodes];
                datum = new DateTime?[maxCodes];
                datum2 = new DateTime?[maxCodes];
                zeilennummern = new int[maxCodes];
            }

            /// <summary>
            /// Takes the zero-based index. Callers pass nummer - 1, so a nummer of 0 or above
            /// maxCodes throws ArgumentOutOfRangeException.
            /// </summary>
            private void CheckBoundaries(int index)
            {
                if (index < codes.GetLowerBound(0) || index > codes.GetUpperBound(0))
                    throw new ArgumentOutOfRangeException("index", index, "Index liegt außerhalb der Array-Grenzen");
            }

            private static string NotNullString(string s)
            {
                return s ?? String.Empty;
            }

            /// <summary>
            /// Maps a code number to an array slot; e.g. in a 100-slot table, nummer 1 maps to
            /// index 0 and nummer 100 to index 99. Reading an unset slot gives an empty string,
            /// while writing may store null.
            /// </summary>
            public string this[int nummer]
            {
                get { CheckBoundaries(nummer - 1); return NotNullString(codes[nummer - 1]); }
                set { CheckBoundaries(nummer - 1); codes[nummer - 1] = value; }
            }
            public string Lokalisation(int nummer)
            {
                CheckBoundaries(nummer - 1); return NotNullString(lokalisationen[nummer - 1]);
            }
            public void SetLokalisation(int nummer, string lokalisation)
            {
                CheckBoundaries(nummer - 1); lokalisationen[nummer - 1] = lokalisation;
            }
            /// <summary>
            /// Returns 0 for a slot that was never set, since int arrays start zeroed.
            /// </summary>
            public int Zeilennummer(int nummer)
            {
                CheckBoundaries(nummer - 1); return zeilennummern[nummer - 1];
            }
            public void SetZeilennummer(int nummer, int value)
            {
                CheckBoundaries(nummer - 1); zeilennummern[nummer - 1] = value;
            }
            public void SetDatum(int nummer, DateTime? value)
            {
                CheckBoundaries(nummer - 1); datum[nummer - 1] = value;
            }
            public DateTime? NullableDatum(int nummer)
            {
                CheckBoundaries(nummer - 1); return datum[nummer - 1];
            }
            /// <summary>
            /// Second date slot; in this class only SetAbteilung writes it, with the Entlassdatum.
            /// </summary>
            public void SetDatum2(int nummer, DateTime? value)
            {
                CheckBoundaries(nummer - 1); datum2[nummer - 1] = value;
            }
            public DateTime? NullableDatum2(int nummer)
            {
                CheckBoundaries(nummer - 1); return datum2[nummer - 1];
            }
        }
    }
}
