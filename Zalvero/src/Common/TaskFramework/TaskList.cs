/*
 * Runs a sorted list of Task objects one after another, either on the calling thread (ExecuteSync)
 * or as a chain of BackgroundWorkers (ExecuteAsync). Each step is reported through
 * SubTaskExecuting, SubTaskProgressChanged and SubTaskExecuted. Both paths reset
 * _currentTaskProgress before a task and advance _currentTask after it, and TotalProgress combines
 * these two volatile fields. In the async path each completion handler starts the next task, and
 * an error ends the chain.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Zalvero.Common.TaskFramework
{
    public class TaskList : Component, ITaskList, INotifyPropertyChanged
    {
        /// <summary>
        /// Started by both Execute methods and stopped when a run ends or an async task fails. It
        /// is never reset, so a second run adds to the first one's elapsed time.
        /// </summary>
        readonly System.Diagnostics.Stopwatch stopwatch;
        readonly List<Task> _tasks = new List<Task>();
        IContainer components;

        public TaskList()
        {
            InitializeComponent();
            stopwatch = new System.Diagnostics.Stopwatch();
        }

        void InitializeComponent()
        {
            components = new Container();
        }

        #region Appearance

        [Category("Appearance")]
        [Description("Text, der in die Titelleiste des Fensters angezeigt wird")]
        public string WindowCaption { get; set; }

        [Category("Appearance")]
        [Description("Text, der in der Kopfzeile des Fensters angezeigt wird")]
        public virtual string HeaderText { get; set; }

        [Category("Appearance")]
        [Description("Zusätzlicher Text, der unter der Kopfzeile des Fensters angezeigt wird")]
        public virtual string SubHeaderText { get; set; }

        [Category("Appearance")]
        [Description("Icon, das neben der Kopfzeile des Fensters angezeigt wird. Maximal 48x48 Pixel.")]
        public virtual Image HeaderImage { get; set; }

        #endregion

        #region Tasks

        /// <summary>
        /// Only subclasses add tasks. The order of adding does not matter, because the list is
        /// sorted before it is read or run.
        /// </summary>
        protected void AddTask(Task task)
        {
            _tasks.Add(task);
        }

        [Browsable(false)]
        public System.Collections.ObjectModel.ReadOnlyCollection<Task> Tasks
        {
            get
            {
                // Sorts the backing list in place by Task's default ordering, so merely reading
                // this property reorders _tasks.
                _tasks.Sort();
                return _tasks.AsReadOnly();
            }
        }

        public bool Executed { get; private set; }

        #endregion

        #region Async

        public void ExecuteAsync()
        {
            if (Tasks.Count == 0)
            {
                throw new InvalidOperationException(ExceptionMessages.TaskListIsEmpty);
            }
            stopwatch.Start();
            _tasks.Sort();
            // Only the first task starts here, and the method returns at once. Later tasks are
            // started from currentAsyncWorker_RunWorkerCompleted.
            _currentTask = 0;
            ExecuteSubTaskAsync(_currentTask);
        }

        #endregion

        #region Sync

        public void ExecuteSync()
        {
            if (Tasks.Count == 0)
            {
                throw new InvalidOperationException(ExceptionMessages.TaskListIsEmpty);
            }
            stopwatch.Start();
            _tasks.Sort();
            _currentTask = 0;
            while (_currentTask < _tasks.Count)
            {
                Task subTask = _tasks[_currentTask];
                // Reset before each task so TotalProgress does not add the previous task's last
                // percentage to the new one.
                _currentTaskProgress = 0;
                OnSubTaskExecuting(new TaskEventArgs(subTask, _currentTask));
                // Subscribed only while Execute runs, so this task's progress is forwarded. The
                // finally block unsubscribes even when Execute throws.
                subTask.ProgressChanged += subTask_ProgressChanged;
                // If Execute throws, SubTaskExecuted still fires with that error, the exception
                // leaves the loop, and Executed stays false.
                Exception error = null;
                try
                {
                    subTask.Execute();
                }
                catch (Exception ex)
                {
                    error = ex;
                    throw;
                }
                finally
                {
                    subTask.ProgressChanged -= subTask_ProgressChanged;
                    OnSubTaskExecuted(new TaskExecutedEventArgs(subTask, _currentTask, error));
                }
                // Advanced after SubTaskExecuted, so the event carries the index of the task that
                // just finished, and TotalProgress afterwards counts it as complete.
                _currentTask++;
            }
            stopwatch.Stop();
            Executed = true;
        }

        void subTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _currentTaskProgress = e.ProgressPercentage;
            OnSubTaskProgressChanged(e);
        }

        #endregion

        #region Progress

        public bool SupportsTotalProgress
        {
            get { return _tasks.Any(x => x.ReportsProgress); }
        }

        /// <summary>
        /// Written by the progress handlers and the execution loops, and read by TotalProgress,
        /// possibly on another thread, hence volatile.
        /// </summary>
        volatile int _currentTaskProgress;

        volatile int _currentTask;

        public int TotalProgress
        {
            get
            {
                if (!SupportsTotalProgress)
                {
                    return 0;
                }
                // Each finished task counts 100, whether or not it reports progress, and the
                // running task adds its percentage. The maximum counts only reporting tasks. With
                // three reporting tasks and the second at 40%, MathHelper.Percent receives 140 of
                // 300.
                int readyProgress = _currentTask * 100 + _currentTaskProgress;
                int maxProgress = _tasks.Count(x => x.ReportsProgress) * 100;
                return MathHelper.Percent(readyProgress, maxProgress);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Wird vor dem Ausführen eines Arbeitspakets (Task) aufgerufen.
        /// </summary>
        public event EventHandler<TaskEventArgs> SubTaskExecuting;

        /// <summary>
        /// Löst das <see cref="SubTaskExecuting" />-Ereignis aus. Außenstehende sollten <see cref="ExecuteAsync" /> oder <see cref="ExecuteSync" /> verwenden.
        /// </summary>
        /// <param name="e">Einstellungen und vom Benutzer bereitgestellten Informationen für dieses Ereignis.</param>
        protected virtual void OnSubTaskExecuting(TaskEventArgs e)
        {
            SubTaskExecuting?.Invoke(this, e);
        }

        public event ProgressChangedEventHandler SubTaskProgressChanged;

        protected virtual void OnSubTaskProgressChanged(ProgressChangedEventArgs e)
        {
            SubTaskProgressChanged?.Invoke(this, e);
        }

        public event EventHandler<TaskExecutedEventArgs> SubTaskExecuted;

        protected virtual void OnSubTaskExecuted(TaskExecutedEventArgs e)
        {
            SubTaskExecuted?.Invoke(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }

        void ExecuteSubTaskAsync(int i)
        {
            if (i >= _tasks.Count)
            {
                return;
            }
            Task subTask = _tasks[i];
            _currentTaskProgress = 0;
            OnSubTaskExecuting(new TaskEventArgs(subTask, i));
            // Each task gets a new worker. WorkerReportsProgress must be true, or ReportProgress
            // throws. BackgroundWorker raises ProgressChanged and RunWorkerCompleted on the
            // synchronization context of the thread that called RunWorkerAsync.
            _currentAsyncWorker = new BackgroundWorker();
            _currentAsyncWorker.WorkerReportsProgress = true;
            _currentAsyncWorker.DoWork += currentAsyncWorker_DoWork;
            _currentAsyncWorker.ProgressChanged += currentAsyncWorker_ProgressChanged;
            _currentAsyncWorker.RunWorkerCompleted += currentAsyncWorker_RunWorkerCompleted;
            _currentAsyncWorker.RunWorkerAsync(subTask);
        }

        void currentAsyncWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _currentTaskProgress = e.ProgressPercentage;
            OnSubTaskProgressChanged(e);
        }

        BackgroundWorker _currentAsyncWorker;

        void currentAsyncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Task subTask = (Task)e.Argument;
            // Runs on the worker thread. Task progress goes through ReportProgress, so
            // SubTaskProgressChanged is raised on the starting context rather than here. An
            // exception from Execute leaves DoWork and arrives in RunWorkerCompleted as e.Error.
            subTask.ProgressChanged += asyncTask_ProgressChanged;
            subTask.Execute();
            subTask.ProgressChanged -= asyncTask_ProgressChanged;
        }

        void asyncTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (_currentAsyncWorker.IsBusy)
                {
                    _currentAsyncWorker.ReportProgress(e.ProgressPercentage, e.UserState);
                }
            }
            catch (Exception)
            {
                // Das wird nicht ernst genommen.
            }
        }

        void currentAsyncWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // _currentTask still points at the task that just ran; it is advanced only further
            // down.
            Task lastSubTask = _tasks[_currentTask];
            // ?? reads Result only when Error is null. This matters because
            // RunWorkerCompletedEventArgs.Result throws when Error is set.
            Exception error = e.Error ?? e.Result as Exception;
            OnSubTaskExecuted(new TaskExecutedEventArgs(lastSubTask, _currentTask, error));
            // Detaching the handlers lets the finished worker go; the next task gets a fresh
            // worker.
            _currentAsyncWorker.DoWork -= currentAsyncWorker_DoWork;
            _currentAsyncWorker.ProgressChanged -= currentAsyncWorker_ProgressChanged;
            _currentAsyncWorker.RunWorkerCompleted -= currentAsyncWorker_RunWorkerCompleted;

            // A failed task ends the chain: later tasks do not run, yet Executed becomes true
            // here.
            if (error != null)
            {
                stopwatch.Stop();
                Executed = true;
                return;
            }

            _currentTask++;
            if (_currentTask < _tasks.Count)
            {
                ExecuteSubTaskAsync(_currentTask);
            }
            else
            {
                stopwatch.Stop();
                Executed = true;
            }
        }

        #endregion

        #region Consumed Time

        public TimeSpan ElapsedTime => stopwatch.Elapsed;

        public virtual bool ShowElapsedTime => false;

        public void OnElapsedTimeChanged()
        {
            // The stopwatch raises no notifications, so a caller must invoke this for bindings on
            // ElapsedTime to refresh.
            OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(ElapsedTime)));
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is created in InitializeComponent and disposed only on explicit
                // disposal. base.Dispose runs even if that throws.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
