/*
 * Checks the WPF helpers of Zalvero.Common.Wpf: NotifyTaskCompletion, which watches a .NET task
 * and raises PropertyChanged when it ends, and TaskControlViewModel, which mirrors the state, name
 * and progress of a framework Task for one row. Each test subscribes through Meldungen before
 * acting and then compares the recorded property names, so both which notifications come and their
 * order are fixed. The NotifyTaskCompletion tests complete the watched task by hand through a
 * TaskCompletionSource and await TaskCompleted before asserting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Xunit;
using Zalvero.Common.Wpf;
using FrameworkTask = Zalvero.Common.TaskFramework.Task;
using TaskState = Zalvero.Common.TaskFramework.TaskState;

namespace Zalvero.Tests
{
    public class CommonWpfTests
    {
        /// <summary>
        /// The returned list fills as quelle raises PropertyChanged; notifications raised before
        /// this call are not recorded.
        /// </summary>
        private static List<string> Meldungen(INotifyPropertyChanged quelle)
        {
            var namen = new List<string>();
            quelle.PropertyChanged += (s, e) => namen.Add(e.PropertyName);
            return namen;
        }

        [Fact]
        public async System.Threading.Tasks.Task NotifyTaskCompletionMeldetErgebnis()
        {
            var quelle = new TaskCompletionSource<int>();
            var beobachter = NotifyTaskCompletion.Create(quelle.Task);
            var namen = Meldungen(beobachter);
            Assert.True(beobachter.IsNotCompleted);
            // Before completion Result is the type's default, 0 for int.
            Assert.Equal(0, beobachter.Result);

            quelle.SetResult(42);
            // The checks that follow rely on every notification having been raised once
            // TaskCompleted has finished.
            await beobachter.TaskCompleted;

            Assert.True(beobachter.IsSuccessfullyCompleted);
            Assert.Equal(42, beobachter.Result);
            Assert.Null(beobachter.ErrorMessage);
            // Success raises the three common status names, then IsSuccessfullyCompleted and
            // Result, and none of the error names.
            Assert.Equal(new[] { "Status", "IsCompleted", "IsNotCompleted", "IsSuccessfullyCompleted", "Result" }, namen);
        }

        [Fact]
        public async System.Threading.Tasks.Task NotifyTaskCompletionMeldetFehler()
        {
            var quelle = new TaskCompletionSource<bool>();
            // The cast selects the Create overload for a task without a result.
            var beobachter = NotifyTaskCompletion.Create((System.Threading.Tasks.Task)quelle.Task);
            var namen = Meldungen(beobachter);

            quelle.SetException(new InvalidOperationException("kaputt"));
            await beobachter.TaskCompleted;

            Assert.True(beobachter.IsFaulted);
            Assert.False(beobachter.IsSuccessfullyCompleted);
            // InnerException is the thrown exception itself, and ErrorMessage is its message.
            Assert.IsType<InvalidOperationException>(beobachter.InnerException);
            Assert.Equal("kaputt", beobachter.ErrorMessage);
            Assert.Equal(new[] { "Status", "IsCompleted", "IsNotCompleted", "IsFaulted", "Exception", "InnerException", "ErrorMessage" }, namen);
        }

        [Fact]
        public async System.Threading.Tasks.Task NotifyTaskCompletionMeldetAbbruch()
        {
            var quelle = new TaskCompletionSource<string>();
            // This overload takes a function that returns the task.
            var beobachter = NotifyTaskCompletion.Create(() => quelle.Task);
            var namen = Meldungen(beobachter);

            quelle.SetCanceled();
            await beobachter.TaskCompleted;

            Assert.True(beobachter.IsCanceled);
            Assert.Null(beobachter.Result);
            Assert.Null(beobachter.ErrorMessage);
            // Cancellation gives only IsCanceled after the common three; Result stays null, the
            // default for string, and there is no error message.
            Assert.Equal(new[] { "Status", "IsCompleted", "IsNotCompleted", "IsCanceled" }, namen);
        }

        [Fact]
        public void TaskControlViewModelFolgtZustandUndFortschritt()
        {
            var task = new FrameworkTask(null) { Name = "Fall" };
            var zeile = new TaskControlViewModel(task, TaskListExpandMode.Default);
            var namen = Meldungen(zeile);
            // Before any progress the row shows "Bitte warten...".
            Assert.Equal("Bitte warten...", zeile.ProgressMessage);
            Assert.False(zeile.IsExpanded);

            // Setting Running makes the headline bold and expands the row; the progress and the
            // renaming of the task are then passed through.
            zeile.State = TaskState.Running;
            task.ReportProgress(3, 4);
            task.Name = "Fall.csv";

            Assert.True(zeile.HeadlineBold);
            Assert.True(zeile.IsExpanded);
            // 3 of 4 gives 75 percent and the message "3/4".
            Assert.Equal(75, zeile.ProgressPercentage);
            Assert.Equal("3/4", zeile.ProgressMessage);
            Assert.Equal("Fall.csv", zeile.Name);
            Assert.Equal(new[] { "State", "HeadlineBold", "IsExpanded", "ProgressMessage", "ProgressPercentage", "Name" }, namen);

            // Leaving Running collapses the row again under the default mode, while ExpandAll
            // expands a new row at once.
            zeile.State = TaskState.OK;
            Assert.False(zeile.IsExpanded);
            Assert.True(new TaskControlViewModel(task, TaskListExpandMode.ExpandAll).IsExpanded);

            // After Dispose the row no longer follows the task, so reporting 100 still leaves 75.
            zeile.Dispose();
            task.ReportProgress(new ProgressChangedEventArgs(100, null));
            Assert.Equal(75, zeile.ProgressPercentage);
        }
    }
}
