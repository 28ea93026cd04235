/*
 * Checks that a TaskList runs its tasks in OrderFlag order whatever order they were added in,
 * raises start, progress and end events for each subtask, and stops at the first task that throws.
 * It also checks that IOHelper finds, counts and deletes files in a temporary folder, and that
 * MathHelper and StringHelper give zero or leave the input alone in edge cases. Liste is the
 * shared fixture: each of its tasks writes its name into Ablauf when it runs, and its constructor
 * flag makes the second task fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Xunit;
using Zalvero.Common;
using Zalvero.Common.TaskFramework;

// Under Mono, test classes loading assemblies on parallel threads now and then crash the test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalvero.Tests
{
    public class CommonTests
    {
        /// <summary>Built like PseudomizeTaskList: tasks in a container, added out of order.</summary>
        private sealed class Liste : TaskList
        {
            /// <summary>
            /// Names of the tasks in the order their Executing handlers ran; both TaskList tests
            /// compare it with the expected sequence.
            /// </summary>
            public readonly List<string> Ablauf = new List<string>();

            /// <summary>
            /// With mitFehler, task "Zwei" throws an IOException after it reports progress, so the
            /// list should stop before "Drei".
            /// </summary>
            public Liste(bool mitFehler)
            {
                var components = new Container();
                var zweiter = new Task(components) { Name = "Zwei", OrderFlag = 2, ReportsProgress = true };
                var erster = new Task(components) { Name = "Eins", OrderFlag = 1, ReportsProgress = true };
                var dritter = new Task(components) { Name = "Drei", OrderFlag = 3 };
                // Reports 1 of 4, which the expected events show as percentage 25 with user state
                // "1/4".
                zweiter.Executing += (s, e) => { Ablauf.Add("Zwei"); zweiter.ReportProgress(1, 4); if (mitFehler) throw new IOException("kaputt"); };
                erster.Executing += (s, e) => Ablauf.Add("Eins");
                dritter.Executing += (s, e) => Ablauf.Add("Drei");
                // The tasks are added as Zwei, Drei, Eins, so the expected order Eins, Zwei, Drei
                // can only come from OrderFlag.
                AddTask(zweiter);
                AddTask(dritter);
                AddTask(erster);
            }
        }

        [Fact]
        public void TaskListFührtAufgabenNachOrderFlagAus()
        {
            var liste = new Liste(false);
            var ereignisse = new List<string>();
            // The index is the position after sorting: Eins is expected at 0 although it was added
            // last.
            liste.SubTaskExecuting += (s, e) => ereignisse.Add("start " + e.Index + " " + e.Task.Name);
            liste.SubTaskProgressChanged += (s, e) => ereignisse.Add("fortschritt " + e.ProgressPercentage + " " + e.UserState);
            liste.SubTaskExecuted += (s, e) => ereignisse.Add("ende " + e.Index + " " + e.Task.Name);

            liste.ExecuteSync();

            Assert.Equal(new[] { "Eins", "Zwei", "Drei" }, liste.Ablauf);
            // Progress appears once, between the start and end of Zwei, because only that handler
            // calls ReportProgress, even though Eins also has ReportsProgress set.
            Assert.Equal(new[] { "start 0 Eins", "ende 0 Eins", "start 1 Zwei", "fortschritt 25 1/4", "ende 1 Zwei", "start 2 Drei", "ende 2 Drei" }, ereignisse);
            Assert.True(liste.Executed);
        }

        [Fact]
        public void TaskListBrichtBeiFehlerAb()
        {
            var liste = new Liste(true);
            Exception gemeldet = null;
            // Keeps the error passed with the end event; Assert.Same later requires it to be the
            // same instance that ExecuteSync throws.
            liste.SubTaskExecuted += (s, e) => gemeldet = e.Error;
            var fehler = Assert.Throws<IOException>(() => liste.ExecuteSync());
            Assert.Equal("kaputt", fehler.Message);
            Assert.Same(fehler, gemeldet);
            // Drei never runs after Zwei fails, and Executed stays false.
            Assert.Equal(new[] { "Eins", "Zwei" }, liste.Ablauf);
            Assert.False(liste.Executed);
            // A TaskList without tasks is expected to throw instead of finishing empty.
            Assert.Throws<InvalidOperationException>(() => new TaskList().ExecuteSync());
        }

        [Fact]
        public void IOHelperFindetZähltUndLöschtDateien()
        {
            // A fresh folder for each run under the temp path, deleted with its contents in
            // finally even when an assertion fails.
            var ordner = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                File.WriteAllText(Path.Combine(ordner, "Fallstatus.csv"), "x");
                File.WriteAllText(Path.Combine(ordner, "ICD.txt"), "a\nb\nc");
                var fab = Path.Combine(ordner, "KH_FAB_2020.csv");
                File.WriteAllText(fab, "1\n2\n");

                // The match ignores case: "fab" finds KH_FAB_2020.csv.
                Assert.Equal(fab, IOHelper.FindCsvFileFromNameFragment(ordner, new[] { "fab" }));
                // The search is not limited to .csv files, since ICD.txt is found.
                Assert.Equal(Path.Combine(ordner, "ICD.txt"), IOHelper.FindCsvFileFromNameFragment(ordner, new[] { "ICD" }));
                // No match gives an empty string, not null.
                Assert.Equal("", IOHelper.FindCsvFileFromNameFragment(ordner, new[] { "OPS" }));
                // The second fragment list rules files out: Fallstatus.csv contains "Fall" but
                // also "status", so nothing is found.
                Assert.Equal("", IOHelper.FindFileFromNameFragment(ordner, "*.csv", new[] { "Fall" }, new[] { "status" }));
                // "1\n2\n" counts 2, so the trailing newline adds no empty line; "a\nb\nc" without
                // one counts 3.
                Assert.Equal(2, IOHelper.CountFileLines(fab));
                Assert.Equal(3, IOHelper.CountFileLines(Path.Combine(ordner, "ICD.txt")));

                IOHelper.RemoveFile(fab);
                // The second call finds no file and must not throw.
                IOHelper.RemoveFile(fab);
                Assert.False(File.Exists(fab));
            }
            finally
            {
                Directory.Delete(ordner, true);
            }
        }

        [Fact]
        public void DivisionDurchNullUndUnquote()
        {
            // Division by zero gives 0 instead of an exception.
            Assert.Equal(0, MathHelper.Quotient(5, 0));
            Assert.Equal(0m, MathHelper.QuotientExt(5m, 0m));
            Assert.Equal(0, MathHelper.Percent(3, 0));
            // 140 of 300 is 46.67 percent, which gives 46, so the result is cut, not rounded to
            // 47.
            Assert.Equal(46, MathHelper.Percent(140, 300));

            Assert.Equal("DRG", StringHelper.Unquote("\"DRG\"", "\""));
            Assert.Equal("\"DRG", StringHelper.Unquote("\"DRG", "\""));
            Assert.Equal("", StringHelper.Unquote("\"\"", "\""));
            // A lone quote character counts as opening only, so it stays; two quotes give the
            // empty string.
            Assert.Equal("\"", StringHelper.Unquote("\"", "\""));
            Assert.Null(StringHelper.Unquote(null, "\""));
        }
    }
}
