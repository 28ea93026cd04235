/*
 * Validates a set of §21 data files (Fall, FAB, ICD, OPS, Entgelt, and optionally Info, Kosten and
 * Kostenmodul) as tasks registered with the TaskList base. Each task reads one file line by line
 * and adds field-level errors and warnings to two shared lists. The Fall task comes first and
 * records a FallStats entry per IK and case number, plus the set of PIA case numbers. The ICD,
 * OPS, Entgelt and Kosten tasks then set or read flags on those entries. The last task,
 * Konsistenz, runs cross-file checks on the gathered flags and only then builds Result from both
 * lists, so Result stays null until that task has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Zalvero.Common.TaskFramework;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// The lists and case maps are filled across all tasks and never cleared, so every finding from
    /// every task ends up in the single Result.
    /// </summary>
    public class Paragraph21CheckerTaskList : TaskList
    {
        /// <summary>
        /// The data set being checked; its HatInfo, HatKosten and HatKostenmodul flags decide in
        /// the constructor which optional tasks are registered.
        /// </summary>
        private readonly IParagraph21Satz _satz;

        /// <summary>
        /// Collects every error from all tasks, including all date errors, because each task passes
        /// this list to ValidateDate; it goes into Result together with warnings.
        /// </summary>
        private readonly List<P21ValidationError> errors;

        /// <summary>
        /// Collects non-blocking findings such as a missing Entlassgrund, a negative Kostenwert,
        /// cases without costs, or a missing main diagnosis or procedure.
        /// </summary>
        private readonly List<P21ValidationError> warnings;

        #region Für Validierung gespeichert

        /// <summary>
        /// Outer key IK, inner key Fallnummer, value the per-case flags; filled only by
        /// fallTask_Executing, where the first occurrence of a duplicate wins, and other tasks only
        /// set flags on existing entries through GetFallStats, so lines for unknown cases are not
        /// linked.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, FallStats>> fallnummernFall;

        /// <summary>
        /// Case numbers whose Fall line has Entgeltbereich PIA in any letter case; stored without
        /// IK, so a PIA number under one IK also excludes the same number under any other IK in the
        /// ICD and dependency checks.
        /// </summary>
        private readonly HashSet<string> fallnummernPia;

        #endregion

        /// <summary>
        /// Container created in InitializeComponent and handed to every task constructor; disposed
        /// in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The task objects are created and wired to their Executing handlers in
        /// InitializeComponent; the constructor decides which of them are added.
        /// </summary>
        private Task fallTask;

        private Task fabTask;

        private Task icdTask;

        private Task opsTask;

        private Task entgelteTask;

        private Task kostenTask;

        private Task kostenmodulTask;

        private Task dependenciesTask;

        private Task infoTask;

        /// <summary>
        /// Registers the tasks in dependency order: Fall first because it fills fallnummernFall and
        /// fallnummernPia, and Konsistenz last because it reads flags set by ICD, OPS and Entgelte.
        /// Info, Kosten and Kostenmodul are added only when the data set has those files.
        /// </summary>
        public Paragraph21CheckerTaskList(IParagraph21Satz satz)
        {
            // Must run before the AddTask calls, because the task fields stay null until
            // InitializeComponent assigns them.
            InitializeComponent();
            _satz = satz;

            AddTask(fallTask);
            AddTask(fabTask);
            AddTask(icdTask);
            AddTask(opsTask);
            AddTask(entgelteTask);

            // Info is added between Entgelte and Kosten, which matches its OrderFlag of 5.
            if (satz.HatInfo)
                AddTask(infoTask);

            // The Kosten handler checks HatKosten again, so it does nothing even if it is invoked
            // for a data set without costs.
            if (satz.HatKosten)
                AddTask(kostenTask);

            if (satz.HatKostenmodul)
                AddTask(kostenmodulTask);

            AddTask(dependenciesTask);

            errors = new List<P21ValidationError>();
            warnings = new List<P21ValidationError>();
            fallnummernFall = new Dictionary<string, Dictionary<string, FallStats>>();
            fallnummernPia = new HashSet<string>();
            // Settings is read only inside the task handlers, so replacing it after construction
            // changes every check that consults it.
            Settings = Paragraph21CheckerNeuSettings.Alle;
        }

        /// <summary>
        /// Four flags are consulted: the ICD and OPS version checks, the 90 percent cost-coverage
        /// error and the missing Entgeltart 00000000 warning.
        /// </summary>
        public Paragraph21CheckerNeuSettings Settings { get; set; }

        /// <summary>
        /// Assigned only at the end of dependenciesTask_Executing; null before that task has run.
        /// </summary>
        public P21ValidationException Result { get; private set; }

        /// <summary>
        /// Checks the Info date fields. DatumDerErstellung is always checked, while KostendatenVon
        /// and KostendatenBis are checked only when non-empty; a null case number is passed because
        /// these lines carry none.
        /// </summary>
        private void infoTask_Executing(object sender, EventArgs e)
        {
            // Progress is reported every 256 lines, for example at 256, 512 and 768 of 1000, and
            // once more after the loop so the final 1000 of 1000 is shown; every task handler uses
            // this pattern.
            var i = 0;
            var count = _satz.Info.NumberOfLines;

            foreach (var line in _satz.Info.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    infoTask.ReportProgress(i, count);

                ValidateDate(_satz.FileNames.Info, "Info", line.LineNumber, null, line.DatumDerErstellung,
                    "DatumDerErstellung", errors);

                if (!String.IsNullOrEmpty(line.KostendatenVon))
                    ValidateDate(_satz.FileNames.Info, "Info", line.LineNumber, null, line.KostendatenVon,
                        "KostendatenVon", errors);

                if (!String.IsNullOrEmpty(line.KostendatenBis))
                    ValidateDate(_satz.FileNames.Info, "Info", line.LineNumber, null, line.KostendatenBis,
                        "KostendatenBis", errors);
            }

            infoTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Returns false when Paragraph21Helper classifies the Aufnahmeanlass as Begleitperson or
        /// the Aufnahmegrund as vorstationär; the result only decides whether a missing
        /// Entlassgrund produces a warning.
        /// </summary>
        private static bool BenötigtEntlassgrund(FallLine fall)
        {
            if (Paragraph21Helper.IstBegleitperson(fall.Aufnahmeanlass) ||
                Paragraph21Helper.IstVorstationär(fall.Aufnahmegrund_int))
                return false;

            return true;
        }

        /// <summary>
        /// Reads every Fall line and registers it in fallnummernFall and fallnummernPia for the
        /// later tasks. It then checks for duplicates, dates and their order, IK field lengths and
        /// the Entlassgrund.
        /// </summary>
        private void fallTask_Executing(object sender, EventArgs e)
        {
            var i = 0;
            var count = _satz.Fall.NumberOfLines;

            foreach (var fall in _satz.Fall.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    fallTask.ReportProgress(i, count);

                // Creates the inner map the first time an IK appears.
                if (!fallnummernFall.ContainsKey(fall.IK))
                    fallnummernFall.Add(fall.IK, new Dictionary<string, FallStats>());

                // PIA registration happens before the duplicate check, so a repeated PIA line
                // keeps its number in the set, where the HashSet ignores the repeat.
                if ("PIA".Equals(fall.Entgeltbereich, StringComparison.OrdinalIgnoreCase))
                    fallnummernPia.Add(fall.Fallnummer);

                // Duplicates are detected per IK, so the same Fallnummer under two IKs is allowed.
                // A repeated pair is reported but not stored, so its FallStats and BrauchtKosten
                // come from the first occurrence.
                if (fallnummernFall[fall.IK].ContainsKey(fall.Fallnummer))
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "KH-internes-Kennzeichen",
                        Feldinhalt = fall.Fallnummer,
                        Fehlertext = "Doppelte Fallnummer",
                        ErrorType = P21ValidationErrorType.Error
                    });
                else
                    fallnummernFall[fall.IK].Add(fall.Fallnummer, new FallStats { BrauchtKosten = FallBrauchtKosten(fall) });

                // ValidateDate reports unparseable or out-of-range values itself and returns null,
                // which switches off the order comparison below.
                var aufnahmedatum = ValidateDate(_satz.Fall, fall, fall.Aufnahmedatum, "Aufnahmedatum", errors);
                var entlassdatum = ValidateDate(_satz.Fall, fall, fall.Entlassdatum, "Entlassdatum", errors);

                // An empty value gets its own error, independent of whatever ValidateDate reported
                // for the same field.
                if (String.IsNullOrWhiteSpace(fall.Aufnahmedatum))
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "Aufnahmedatum",
                        Feldinhalt = fall.Aufnahmedatum,
                        Fehlertext = "Aufnahmedatum leer",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if (String.IsNullOrWhiteSpace(fall.Entlassdatum))
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "Entlassdatum",
                        Feldinhalt = fall.Entlassdatum,
                        Fehlertext = "Entlassdatum leer",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // Compared only when both dates parsed; equal admission and discharge dates are
                // accepted.
                if (aufnahmedatum != null && entlassdatum != null && aufnahmedatum > entlassdatum)
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "Aufnahme/Entlassdatum",
                        Feldinhalt = fall.Aufnahmedatum + "/" + fall.Entlassdatum,
                        Fehlertext = "Aufnahmedatum liegt nach Entlassdatum",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // Null is treated as empty, so a missing value passes; only values longer than 9
                // characters fail, and the same rule applies to the other IK fields below.
                if ((fall.IK ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "IK",
                        Feldinhalt = fall.IK,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if ((fall.Krankenkasse ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "IK-Krankenkasse",
                        Feldinhalt = fall.Krankenkasse,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if ((fall.IkVerlegungsKh ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "IK-Verlegungs-KH",
                        Feldinhalt = fall.IkVerlegungsKh,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // A missing Entlassgrund is only a warning, and only when BenötigtEntlassgrund
                // says one is required.
                if (BenötigtEntlassgrund(fall) && String.IsNullOrEmpty(fall.Entlassgrund_Raw))
                    warnings.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "Entlassgrund",
                        Feldinhalt = fall.Entlassgrund_Raw,
                        Fehlertext = "Entlassgrund fehlt",
                        ErrorType = P21ValidationErrorType.Warning
                    });
            }

            fallTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Decides whether a case counts toward the Kosten coverage check, excluding PIA,
        /// Begleitperson and Vorstationär cases. It is evaluated once, when the case is registered,
        /// and stored in FallStats.BrauchtKosten.
        /// </summary>
        private static bool FallBrauchtKosten(FallLine fall)
        {
            if ("PIA".Equals(fall.Entgeltbereich, StringComparison.OrdinalIgnoreCase))
                return false;

            if (fall.Begleitperson)
                return false;

            if (fall.Vorstationär)
                return false;

            return true;
        }

        /// <summary>
        /// Checks FAB lines for valid dates, admission not after discharge, and IK length; it does
        /// not consult the case map, so FAB lines for unknown cases are not reported.
        /// </summary>
        private void fabTask_Executing(object sender, EventArgs e)
        {
            var i = 0;
            var count = _satz.Fab.NumberOfLines;

            foreach (var line in _satz.Fab.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    fabTask.ReportProgress(i, count);

                // Checked like the Fall dates, except that an empty value gets no separate "leer"
                // error here.
                var aufnahmedatum = ValidateDate(_satz.Fab, line, line.Aufnahmedatum, "Aufnahmedatum", errors);
                var entlassdatum = ValidateDate(_satz.Fab, line, line.Entlassdatum, "Entlassdatum", errors);

                if (aufnahmedatum != null && entlassdatum != null && aufnahmedatum > entlassdatum)
                    errors.Add(new P21ValidationError(_satz.Fab, line)
                    {
                        Feld = "Aufnahme/Entlassdatum",
                        Feldinhalt = line.Aufnahmedatum + "/" + line.Entlassdatum,
                        Fehlertext = "Aufnahmedatum liegt nach Entlassdatum",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if ((line.IK ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Fab, line)
                    {
                        Feld = "IK",
                        Feldinhalt = line.IK,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });
            }

            fabTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Checks the ICD lines of non-PIA cases and marks the cases that have a main diagnosis,
        /// for use by the Konsistenz task.
        /// </summary>
        private void icdTask_Executing(object sender, EventArgs e)
        {
            var i = 0;
            var count = _satz.Icd.NumberOfLines;

            foreach (var line in _satz.Icd.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    icdTask.ReportProgress(i, count);

                // PIA cases are skipped entirely, so none of their ICD lines are checked and
                // HatHdia is never set for them.
                if (fallnummernPia.Contains(line.Fallnummer))
                    continue;

                if ((line.IK ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Icd, line)
                    {
                        Feld = "IK",
                        Feldinhalt = line.IK,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // Lokalisation and Sekundärlokalisation may hold at most one character; null or
                // empty passes.
                if ((line.Lokalisation ?? String.Empty).Length > 1)
                    errors.Add(new P21ValidationError(_satz.Icd, line)
                    {
                        Feld = "Lokalisation",
                        Feldinhalt = line.Lokalisation,
                        Fehlertext = "Maximale Feldlänge 1",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if ((line.Sekundärlokalisation ?? string.Empty).Length > 1)
                    errors.Add(new P21ValidationError(_satz.Icd, line)
                    {
                        Feld = "Sekundärlokalisation",
                        Feldinhalt = line.Sekundärlokalisation,
                        Fehlertext = "Maximale Feldlänge 1",
                        ErrorType = P21ValidationErrorType.Error
                    });

                int dummy;
                // When the setting is on, the version must parse as an Int32, so an empty or
                // non-numeric value fails; dummy only receives the discarded number.
                if (Settings.IcdVersionUngültig && !Int32.TryParse(line.IcdVersion, out dummy))
                    errors.Add(new P21ValidationError(_satz.Icd, line)
                    {
                        Feld = "Version",
                        Feldinhalt = line.IcdVersion,
                        Fehlertext = "Ungültiger Wert",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // A Diagnoseart of HD in any letter case marks the case; an ICD line whose IK and
                // Fallnummer were not in the Fall file finds no FallStats and is ignored here.
                if ("HD".Equals(line.Diagnoseart, StringComparison.OrdinalIgnoreCase))
                {
                    var fs = GetFallStats(line.IK, line.Fallnummer);
                    if (fs != null)
                        fs.HatHdia = true;
                }
            }

            icdTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Two-level lookup that returns null when either the IK or the case number was not
        /// registered by fallTask_Executing.
        /// </summary>
        private FallStats GetFallStats(string ik, string fallNr)
        {
            if (!fallnummernFall.ContainsKey(ik))
                return null;

            var fallDictionary = fallnummernFall[ik];
            if (!fallDictionary.ContainsKey(fallNr))
                return null;

            return fallDictionary[fallNr];
        }

        /// <summary>
        /// Marks every case that has at least one OPS line, then checks the date, IK length and
        /// version. Unlike the ICD task, it does not skip PIA cases.
        /// </summary>
        private void opsTask_Executing(object sender, EventArgs e)
        {
            var i = 0;
            var count = _satz.Ops.NumberOfLines;

            foreach (var line in _satz.Ops.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    opsTask.ReportProgress(i, count);

                // The flag is set before the field checks, so an OPS line with an invalid date
                // still counts as a procedure in the PSY check.
                var fs = GetFallStats(line.IK, line.Fallnummer);
                if (fs != null)
                    fs.HatOps = true;

                // Only the format and range are checked here; the returned date is not compared
                // with the case dates.
                ValidateDate(_satz.Ops, line, line.Datum, "Datum", errors);

                if ((line.IK ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Ops, line)
                    {
                        Feld = "IK",
                        Feldinhalt = line.IK,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                int dummy;
                if (Settings.OpsVersionUngültig && !Int32.TryParse(line.OpsVersion, out dummy))
                    errors.Add(new P21ValidationError(_satz.Ops, line)
                    {
                        Feld = "Version",
                        Feldinhalt = line.OpsVersion,
                        Fehlertext = "Ungültiger Wert",
                        ErrorType = P21ValidationErrorType.Error
                    });
            }

            opsTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Checks Entgelt field values and marks cases that have Entgeltart 00000000. After reading
        /// all lines, it reports cases whose Entgeltart 70 lines cannot give a single department
        /// type.
        /// </summary>
        private void entgelteTask_Executing(object sender, EventArgs e)
        {
            // Local grouping by IK, then Fallnummer, then lines; used only for the Entgeltart 70
            // check after the loop.
            var entgeltLinesByFall = new Dictionary<string, Dictionary<string, List<IEntgeltLine>>>();

            var i = 0;
            var count = _satz.Entgelt.NumberOfLines;

            foreach (var line in _satz.Entgelt.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    entgelteTask.ReportProgress(i, count);

                if (!entgeltLinesByFall.ContainsKey(line.IK))
                    entgeltLinesByFall.Add(line.IK, new Dictionary<string, List<IEntgeltLine>>());

                if (!entgeltLinesByFall[line.IK].ContainsKey(line.Fallnummer))
                    entgeltLinesByFall[line.IK].Add(line.Fallnummer, new List<IEntgeltLine>());

                // Every line is grouped before its fields are checked, so lines with invalid
                // fields still count in the Entgeltart 70 check.
                entgeltLinesByFall[line.IK][line.Fallnummer].Add(line);

                if ((line.IK ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Entgelt, line)
                    {
                        Feld = "IK",
                        Feldinhalt = line.IK,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if ((line.IkDerKrankenkasse ?? String.Empty).Length > 9)
                    errors.Add(new P21ValidationError(_satz.Entgelt, line)
                    {
                        Feld = "IK-Krankenkasse",
                        Feldinhalt = line.IkDerKrankenkasse,
                        Fehlertext = "Maximale Feldlänge 9",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // Only a negative result of TageOhneBerechnung_int() is reported; the error shows
                // the raw TageOhneBerechnung text.
                if (line.TageOhneBerechnung_int() < 0)
                    errors.Add(new P21ValidationError(_satz.Entgelt, line)
                    {
                        Feld = "Tage ohne Berechnung",
                        Feldinhalt = line.TageOhneBerechnung,
                        Fehlertext = "Wert darf nicht < 0 sein",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // Only an exact eight-zero Entgeltart marks the case, and null is compared as
                // empty so it never matches; the flag feeds the optional warning in
                // dependenciesTask_Executing.
                if ("00000000".Equals(line.EntgeltArt ?? String.Empty, StringComparison.OrdinalIgnoreCase))
                {
                    var fs = GetFallStats(line.IK, line.Fallnummer);
                    if (fs != null)
                        fs.HatEntgelt00000000 = true;
                }
            }

            // Prüfung, ob in jedem Fall die Anzahl der Entgeltart 70xxxxxx stimmt
            foreach (var ik in entgeltLinesByFall.Keys)
                foreach (var fallnr in entgeltLinesByFall[ik].Keys)
                    if (EntgeltLine.AnzahlEntgeltart70(entgeltLinesByFall[ik][fallnr]) > 1)
                    {
                        // One error per case, not per line; it is attached to the first line of
                        // the case, so the report shows that line's number and Entgeltart.
                        var entgeltLine = entgeltLinesByFall[ik][fallnr].First();
                        errors.Add(new P21ValidationError(_satz.Entgelt, entgeltLine)
                        {
                            Feld = "Entgeltart",
                            Feldinhalt = entgeltLine.EntgeltArt,
                            Fehlertext =
                                "Kann Abteilungstyp nicht bestimmen: Verschiedene Angaben in Entgeltart 70xxxxxx",
                            ErrorType = P21ValidationErrorType.Error
                        });
                    }

            entgelteTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Checks Kosten field values and dates, then compares the cases that have costs against
        /// the cases that require them. Finally it reports duplicate primary keys once for the
        /// whole file.
        /// </summary>
        private void kostenTask_Executing(object sender, EventArgs e)
        {
            if (!_satz.HatKosten)
                return;

            // Per IK, the set of case numbers that have at least one Kosten line; used after the
            // loop to find cases without costs.
            var kostenLinesByFall = new Dictionary<string, HashSet<string>>();
            var i = 0;
            var count = _satz.Kosten.NumberOfLines;

            foreach (var line in _satz.Kosten.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    kostenTask.ReportProgress(i, count);

                if (!kostenLinesByFall.ContainsKey(line.IK))
                    kostenLinesByFall.Add(line.IK, new HashSet<string>());

                if (!kostenLinesByFall[line.IK].Contains(line.Fallnummer))
                    kostenLinesByFall[line.IK].Add(line.Fallnummer);

                if (!KostenartengruppeIsValid(line.Kostenartengruppe))
                    errors.Add(new P21ValidationError(_satz.Kosten, line)
                    {
                        Feld = "Kostenartengruppe",
                        Feldinhalt = line.Kostenartengruppe,
                        Fehlertext = "Ungültiger Wert",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if (!KostenstellengruppeIsValid(line.Kostenstellengruppe))
                    errors.Add(new P21ValidationError(_satz.Kosten, line)
                    {
                        Feld = "Kostenstellengruppe",
                        Feldinhalt = line.Kostenstellengruppe,
                        Fehlertext = "Ungültiger Wert",
                        ErrorType = P21ValidationErrorType.Error
                    });

                // A negative value is only a warning; the numeric Kostenwert_double is compared,
                // while the report shows the raw Kostenwert text.
                if (line.Kostenwert_double < 0)
                    warnings.Add(new P21ValidationError(_satz.Kosten, line)
                    {
                        Feld = "Kostenwert",
                        Feldinhalt = line.Kostenwert,
                        Fehlertext = "Negativer Wert",
                        ErrorType = P21ValidationErrorType.Warning
                    });

                // Pflegetag is checked only for format and range; it is not compared with the
                // admission or discharge dates.
                ValidateDate(_satz.Kosten, line, line.Pflegetag, "Pflegetag", errors);
            }

            // Prüfung, ob es Fälle ohne Kosten gibt
            var alleFällePflicht = 0;
            // alleFällePflicht counts cases that require costs, while alleFälleKosten counts every
            // registered case with a Kosten line, including cases that do not require them; such
            // cases therefore also raise the coverage.
            var alleFälleKosten = 0;
            foreach (var ik in fallnummernFall.Keys)
                foreach (var fall in fallnummernFall[ik])
                {
                    var nr = fall.Key;
                    var braucht = fall.Value.BrauchtKosten;

                    if (braucht)
                        alleFällePflicht++;

                    // A case with costs is never warned about. A required case without costs gets
                    // a warning with Zeilennummer -1, because there is no Kosten line to point to.
                    if (kostenLinesByFall.ContainsKey(ik) && kostenLinesByFall[ik].Contains(nr))
                        alleFälleKosten++;
                    else if (braucht)
                        warnings.Add(new P21ValidationError
                        {
                            Dateiname = _satz.FileNames.Kosten,
                            Datei = _satz.Kosten.Name,
                            Zeilennummer = -1,
                            Fallnummer = nr,
                            Feld = string.Empty,
                            Feldinhalt = string.Empty,
                            Fehlertext = "Fall hat keine Kosten",
                            ErrorType = P21ValidationErrorType.Warning
                        });
                }

            // Example: 200 cases require costs, so the threshold is 200 × 0.90 = 180; 179 cases
            // with costs trigger the error and 180 do not. With no required cases the threshold is
            // 0, so the error cannot occur.
            if (Settings.ZuvieleFälleOhneKostenGibtFehler && alleFälleKosten < (alleFällePflicht*0.90))
                errors.Add(new P21ValidationError
                {
                    Dateiname = _satz.FileNames.Kosten,
                    Datei = _satz.Kosten.Name,
                    Zeilennummer = -1,
                    Feld = string.Empty,
                    Feldinhalt = string.Empty,
                    Fehlertext =
                        "Mehr als 10% aller Fälle (ausgenommen PIA, vorstationäre und Begleitpersonen) haben keine Kosten",
                    ErrorType = P21ValidationErrorType.Error
                });

            // Prüfung auf Duplikate der Primärschlüsselfelder
            if (_satz.Kosten.UniqueKeyViolations().Any())
                errors.Add(new P21ValidationError
                {
                    Dateiname = _satz.FileNames.Kosten,
                    Datei = _satz.Kosten.Name,
                    Zeilennummer = -1,
                    Feld = string.Empty,
                    Feldinhalt = string.Empty,
                    Fehlertext = "Duplikate der Primärschlüsselfelder",
                    ErrorType = P21ValidationErrorType.Error
                });

            kostenTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Applies the same group-value checks as the Kosten task to the Kostenmodul file, plus the
        /// duplicate key check; no case linking or coverage count is done here.
        /// </summary>
        private void kostenmodulTask_Executing(object sender, EventArgs e)
        {
            if (!_satz.HatKostenmodul)
                return;

            var i = 0;
            var count = _satz.Kostenmodul.NumberOfLines;

            foreach (var line in _satz.Kostenmodul.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    kostenmodulTask.ReportProgress(i, count);

                // These error records are built directly from the file names and line number,
                // without a Fallnummer.
                if (!KostenartengruppeIsValid(line.Kostenartengruppe))
                    errors.Add(new P21ValidationError
                    {
                        Dateiname = _satz.FileNames.Kostenmodul,
                        Datei = _satz.Kostenmodul.Name,
                        Zeilennummer = line.LineNumber,
                        Feld = "Kostenartengruppe",
                        Feldinhalt = line.Kostenartengruppe,
                        Fehlertext = "Ungültiger Wert",
                        ErrorType = P21ValidationErrorType.Error
                    });

                if (!KostenstellengruppeIsValid(line.Kostenstellengruppe))
                    errors.Add(new P21ValidationError
                    {
                        Dateiname = _satz.FileNames.Kostenmodul,
                        Datei = _satz.Kostenmodul.Name,
                        Zeilennummer = line.LineNumber,
                        Feld = "Kostenstellengruppe",
                        Feldinhalt = line.Kostenstellengruppe,
                        Fehlertext = "Ungültiger Wert",
                        ErrorType = P21ValidationErrorType.Error
                    });
            }

            // Prüfung auf Duplikate der Primärschlüsselfelder
            if (_satz.Kostenmodul.UniqueKeyViolations().Any())
                errors.Add(new P21ValidationError
                {
                    Dateiname = _satz.FileNames.Kostenmodul,
                    Datei = _satz.Kostenmodul.Name,
                    Zeilennummer = -1,
                    Feld = string.Empty,
                    Feldinhalt = string.Empty,
                    Fehlertext = "Duplikate der Primärschlüsselfelder",
                    ErrorType = P21ValidationErrorType.Error
                });

            kostenmodulTask.ReportProgress(i, count);
        }

        /// <summary>
        /// Runs last: it performs the cross-file checks that need the FallStats flags set by the
        /// ICD, OPS and Entgelte tasks, then builds Result from everything collected so far.
        /// </summary>
        private void dependenciesTask_Executing(object sender, EventArgs e)
        {
            // Iterates only registered cases, so GetFallStats always finds an entry here. PIA case
            // numbers are excluded, and the warning sets no Zeilennummer.
            if (Settings.Entgeltart00000000Fehlt)
                foreach (var ik in fallnummernFall.Keys)
                    foreach (var fallnr in fallnummernFall[ik].Keys)
                        if (!fallnummernPia.Contains(fallnr) && !GetFallStats(ik, fallnr).HatEntgelt00000000)
                            warnings.Add(new P21ValidationError
                            {
                                Dateiname = _satz.FileNames.Entgelte,
                                Datei = _satz.Entgelt.Name,
                                Feld = "Entgeltart",
                                Fallnummer = fallnr,
                                Fehlertext = "Es wurde keine Entgeltart 00000000 gefunden",
                                ErrorType = P21ValidationErrorType.Warning
                            });

            var i = 0;
            var count = _satz.Fall.NumberOfLines;

            // Re-reads the Fall file rather than the map, so each warning can carry the line's
            // report data; a duplicated case is checked once per line, using the flags of its
            // first occurrence.
            foreach (var fall in _satz.Fall.ReadLines())
            {
                i++;

                if (i % 256 == 0)
                    dependenciesTask.ReportProgress(i, count);

                // Each Fall line was registered in fallTask_Executing, either as a new entry or as
                // a duplicate of an existing one, so this lookup finds an entry when the file
                // yields the same lines again.
                var fs = GetFallStats(fall.IK, fall.Fallnummer);

                // HauptdiagnoseErwartet comes from the Fall line; PIA cases never have HatHdia set
                // because the ICD task skips them.
                if (fall.HauptdiagnoseErwartet && !fs.HatHdia)
                    warnings.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "(ICD)",
                        Feldinhalt = String.Empty,
                        Fehlertext = "Fall hat keine Hauptdiagnose",
                        ErrorType = P21ValidationErrorType.Warning
                    });

                // Only PSY cases, in any letter case, that expect procedures are checked; HatOps
                // is set by any OPS line for the same IK and case.
                if ("PSY".Equals(fall.Entgeltbereich, StringComparison.OrdinalIgnoreCase) && fall.ProzedurenErwartet && !fs.HatOps)
                    warnings.Add(new P21ValidationError(_satz.Fall, fall)
                    {
                        Feld = "(OPS)",
                        Feldinhalt = String.Empty,
                        Fehlertext = "PSY-Fall hat keine Prozeduren",
                        ErrorType = P21ValidationErrorType.Warning
                    });
            }

            dependenciesTask.ReportProgress(i, count);

            // Created last so that it contains the findings of every task that ran, including this
            // one.
            Result = new P21ValidationException(errors, warnings);
        }

        #region Hilfsmethoden

        /// <summary>
        /// Overload that takes the file name, file label, line number and case number from the file
        /// and line objects.
        /// </summary>
        public static DateTime? ValidateDate(IParagraph21File file, IFalldatenParagraph21Line line, string datum,
            string feldName, List<P21ValidationError> errors)
        {
            return ValidateDate(file.FileName, file.Name, line.LineNumber, line.Fallnummer, datum, feldName, errors);
        }

        /// <summary>
        /// Adds at most one error per call and returns null on failure or the parsed date on
        /// success; callers use the null to skip dependent comparisons.
        /// </summary>
        public static DateTime? ValidateDate(string dateiName, string datei, int zeile, string fallnummer, string datum,
            string feldName, List<P21ValidationError> errors)
        {
            // Null becomes an empty string only for the length test; the original value is passed
            // to ConvertToDate and stored in Feldinhalt.
            var datumString = datum ?? string.Empty;
            // Datum mit Uhrzeit (12 Zeichen), das auf 2400 endet: 24:00 Uhr kann nicht geparst werden
            if (datumString.Length == 12 && datumString.EndsWith("2400"))
            {
                errors.Add(new P21ValidationError
                {
                    Dateiname = dateiName,
                    Datei = datei,
                    Zeilennummer = zeile,
                    Fallnummer = fallnummer,
                    Feld = feldName,
                    Feldinhalt = datum,
                    Fehlertext = "Ungültige Zeitangabe 24:00",
                    ErrorType = P21ValidationErrorType.Error
                });
                return null;
            }

            // A conversion exception and a date rejected by IsValidSqlDateTime both produce the
            // same "Ungültige Datumsangabe" error and a null result.
            try
            {
                var date = Paragraph21Helper.ConvertToDate(datum);
                if (!date.IsValidSqlDateTime())
                {
                    errors.Add(new P21ValidationError
                    {
                        Dateiname = dateiName,
                        Datei = datei,
                        Zeilennummer = zeile,
                        Fallnummer = fallnummer,
                        Feld = feldName,
                        Feldinhalt = datum,
                        Fehlertext = "Ungültige Datumsangabe",
                        ErrorType = P21ValidationErrorType.Error
                    });
                    return null;
                }

                return date;
            }
            catch (Exception)
            {
                errors.Add(new P21ValidationError
                {
                    Dateiname = dateiName,
                    Datei = datei,
                    Zeilennummer = zeile,
                    Fallnummer = fallnummer,
                    Feld = feldName,
                    Feldinhalt = datum,
                    Fehlertext = "Ungültige Datumsangabe",
                    ErrorType = P21ValidationErrorType.Error
                });
                return null;
            }
        }

        /// <summary>
        /// Accepts trimmed values from a fixed list: 1 to 9, 10 to 13, 21 to 27 and 99. For
        /// example, " 21 " is trimmed and accepted, "14" and "0" are rejected, and null or empty
        /// returns false before the switch.
        /// </summary>
        public static bool KostenstellengruppeIsValid(string kst)
        {
            if (String.IsNullOrEmpty(kst))
                return false;
            switch (kst.Trim())
            {
                case "10":
                case "11":
                case "21":

                case "12":
                case "22":

                case "13":
                case "23":

                case "24":
                case "25":
                case "26":
                case "27":

                case "99":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Accepts the trimmed values 1, 2, 3, 5, 7, 8 and 10, and the lettered 3a to 3c, 4a, 4b
        /// and 6a to 6c. The switch compares exactly, so "3A" is rejected, and plain "4" and "6"
        /// are rejected because only their lettered forms are listed.
        /// </summary>
        public static bool KostenartengruppeIsValid(string ka)
        {
            if (String.IsNullOrEmpty(ka))
                return false;
            switch (ka.Trim())
            {
                case "3a":
                case "3b":
                case "3c":
                case "4a":
                case "4b":
                case "6a":
                case "6b":
                case "6c":
                case "10":
                case "1":
                case "2":
                case "3":
                case "5":
                case "7":
                case "8":
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the component container only on explicit disposal, then lets the base class
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each task with the component container and sets its display name and OrderFlag,
        /// then attaches its Executing handler. The OrderFlag values follow the constructor's add
        /// order: Fall 0 through Entgelte 4, Info 5, Kosten 6, Kostenmodul 7 and Konsistenz 8. The
        /// header image is loaded from this class's resources.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(Paragraph21CheckerTaskList));
            fallTask = new Task(components);
            fabTask = new Task(components);
            icdTask = new Task(components);
            opsTask = new Task(components);
            entgelteTask = new Task(components);
            kostenTask = new Task(components);
            kostenmodulTask = new Task(components);
            dependenciesTask = new Task(components);
            infoTask = new Task(components);

            // fallTask
            fallTask.Description = null;
            fallTask.Name = "Fall";
            fallTask.OrderFlag = 0;
            fallTask.ReportsProgress = true;
            fallTask.Executing += new EventHandler(fallTask_Executing);

            // fabTask
            fabTask.Description = null;
            fabTask.Name = "FAB";
            fabTask.OrderFlag = 1;
            fabTask.ReportsProgress = true;
            fabTask.Executing += new EventHandler(fabTask_Executing);

            // icdTask
            icdTask.Description = null;
            icdTask.Name = "ICD";
            icdTask.OrderFlag = 2;
            icdTask.ReportsProgress = true;
            icdTask.Executing += new EventHandler(icdTask_Executing);

            // opsTask
            opsTask.Description = null;
            opsTask.Name = "OPS";
            opsTask.OrderFlag = 3;
            opsTask.ReportsProgress = true;
            opsTask.Executing += new EventHandler(opsTask_Executing);

            // entgelteTask
            entgelteTask.Description = null;
            entgelteTask.Name = "Entgelte";
            entgelteTask.OrderFlag = 4;
            entgelteTask.ReportsProgress = true;
            entgelteTask.Executing += new EventHandler(entgelteTask_Executing);

            // kostenTask
            kostenTask.Description = null;
            kostenTask.Name = "Kosten";
            kostenTask.OrderFlag = 6;
            kostenTask.ReportsProgress = true;
            kostenTask.Executing += new EventHandler(kostenTask_Executing);

            // kostenmodulTask
            kostenmodulTask.Description = null;
            kostenmodulTask.Name = "Kostenmodul";
            kostenmodulTask.OrderFlag = 7;
            kostenmodulTask.ReportsProgress = true;
            kostenmodulTask.Executing += new EventHandler(kostenmodulTask_Executing);

            // dependenciesTask
            dependenciesTask.Description = null;
            dependenciesTask.Name = "Konsistenz";
            dependenciesTask.OrderFlag = 8;
            dependenciesTask.ReportsProgress = true;
            dependenciesTask.Executing += new EventHandler(dependenciesTask_Executing);

            // infoTask
            infoTask.Description = null;
            infoTask.Name = "Info";
            infoTask.OrderFlag = 5;
            infoTask.ReportsProgress = true;
            infoTask.Executing += new EventHandler(infoTask_Executing);

            // Paragraph21CheckerTaskList
            HeaderImage = (Image)resources.GetObject("$this.HeaderImage");
            HeaderText = "Prüfung §21...";
            WindowCaption = "Prüfung §21...";
        }

        #endregion
    }
}
