/*
 * Shows a window that runs an ITaskList and tracks each sub-task's state in one TaskControl per
 * task. The constructor builds the controls keyed by task index, sizes the window, subscribes to
 * the list's events and keeps the system awake. Loaded starts the elapsed-time timer and task
 * execution. Each executed event is marshalled to the UI thread, where the first error or the
 * success of the last index sets _finished and closes the window. Closing is cancelled until
 * _finished is set, then it restores the sleep state and clears taskbar progress, while LastError
 * keeps any failure for the caller.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Core;
using Zalvero.Common.TaskFramework;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Drawing;
using System.Windows.Threading;

namespace Zalvero.Common.Wpf;

public partial class TaskListWindow : IDisposable
{
    private readonly ITaskList taskList;
    private bool _finished;
    private readonly DispatcherTimer timer;
    private bool disposed;

    /// <summary>
    /// Runs only InitializeComponent; the public constructors chain here so named elements such as
    /// image1 and stackPanel1 exist before they are used.
    /// </summary>
    private TaskListWindow()
    {
        InitializeComponent();
    }

    public TaskListWindow(ITaskList taskList)
        : this(taskList, new TaskListDialogOptions())
    {
    }
    public TaskListWindow(ITaskList taskList, TaskListDialogOptions options)
        : this()
    {
        Guard.ThrowIfNull(taskList);
        Guard.ThrowIfNull(options);

        DataContext = taskList;
        this.taskList = taskList;

        Title = taskList.WindowCaption;
        if (taskList.HeaderImage != null)
        {
            image1.Source = LoadBitmap(taskList.HeaderImage);
        }

        // Each one-second tick calls OnElapsedTimeChanged on the list; the timer starts in Loaded
        // and stops in Closing.
        timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        timer.Tick += timer_Tick;

        var tasks = taskList.Tasks;
        // Keys are task indices 0 to Count-1, matching e.Index in the events; the completion check
        // relies on the last task having index Count-1.
        _workerControls = [];
        for (var i = 0; i < tasks.Count; i++)
        {
            var control = new TaskControl(tasks[i], options.ExpandMode);
            _workerControls.Add(i, control);
            stackPanel1.Children.Add(control);
        }
        var elapsedTime = taskList.ShowElapsedTime ? 40 : 0;
        // Base 100 plus the controls' height plus 40 for elapsed time, e.g. CalcHeight 200 with
        // elapsed time shown gives 340.
        Height = 100 + TaskControl.CalcHeight(taskList, options.ExpandMode) + elapsedTime;

        Cursor = Cursors.Wait;

        this.taskList.SubTaskExecuting += taskList_SubTaskExecuting;
        this.taskList.SubTaskProgressChanged += taskList_SubTaskProgressChanged;
        this.taskList.SubTaskExecuted += taskList_SubTaskExecuted;
        
        // ES_CONTINUOUS with ES_SYSTEM_REQUIRED asks Windows not to sleep while tasks run; Closing
        // clears it.
        NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS | NativeMethods.EXECUTION_STATE.ES_SYSTEM_REQUIRED);
    }
    /// <summary>
    /// Converts a System.Drawing image to a WPF BitmapSource through a GDI HBITMAP, which must be
    /// deleted explicitly.
    /// </summary>
    private static BitmapSource LoadBitmap(Image source)
    {
        using var bitmap = new Bitmap(source);
        var hBitmap = bitmap.GetHbitmap();
        try
        {
            return Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }
        finally
        {
            // The BitmapSource holds its own copy; the GDI handle is freed here.
            NativeMethods.DeleteObject(hBitmap);
        }
    }
    
    void taskList_SubTaskProgressChanged(object? sender, ProgressChangedEventArgs e)
    {
        if (!TaskbarManager.IsPlatformSupported)
            return;

        if (!taskList.SupportsTotalProgress)
            return;

        // TotalProgress is reported against a maximum of 100.
        TaskbarManager.Instance.SetProgressValue(taskList.TotalProgress, 100);
    }
    void taskList_SubTaskExecuting(object? sender, TaskEventArgs e)
    {
        _workerControls[e.Index].State = TaskState.Running;
    }
    void taskList_SubTaskExecuted(object? sender, TaskExecutedEventArgs e)
    {
        if (e.Error != null && TaskbarManager.IsPlatformSupported)
        {
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Error);
        }

        SubTaskExecuted(e);
    }
    public Exception? LastError { get; private set; }
    delegate void TaskExecutedInvokeDelegate(TaskExecutedEventArgs e);

    void SubTaskExecuted(TaskExecutedEventArgs e)
    {
        // When raised from a worker thread, re-invokes itself synchronously on the dispatcher so
        // control state, Cursor and Close are touched only on the UI thread.
        if (!Dispatcher.CheckAccess())
        {
            Dispatcher.Invoke(new TaskExecutedInvokeDelegate(SubTaskExecuted), e);
            return;
        }
        if (e.Error != null)
        {
            _workerControls[e.Index].State = TaskState.Failed;
            LastError = e.Error;
            Cursor = Cursors.Arrow;
            // Must be set before Close, otherwise taskListWindow_Closing cancels the close.
            _finished = true;
            Close();
        }
        else
        {
            _workerControls[e.Index].State = TaskState.OK;
            // With three tasks, the window closes only after index 2 succeeds, waiting 250 ms
            // first.
            if (e.Index + 1 == _workerControls.Count)
            {
                LastError = null;
                System.Threading.Thread.Sleep(250);
                _finished = true;
                Cursor = Cursors.Arrow;
                Close();
            }
        }
    }
    private readonly System.Collections.Generic.Dictionary<int, TaskControl> _workerControls;
    private void taskListWindow_Loaded(object sender, RoutedEventArgs e)
    {
        this.HideCloseButton();
        timer.Start();
        taskList.ExecuteAsync();
    }

    private void taskListWindow_Closing(object sender, CancelEventArgs e)
    {
        if (!_finished)
        {
            // Any close attempted while tasks are still running is cancelled.
            e.Cancel = true;
            return;
        }
        timer.Stop();

        // reset everything:
        NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS);
        if (!TaskbarManager.IsPlatformSupported)
            return;
        TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
    }

    private void timer_Tick(object? sender, EventArgs e)
    {
        taskList.OnElapsedTimeChanged();
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Work happens only when disposing is true, so the finalizer path does nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
	    if (disposed)
		    return;
	    if (disposing)
	    {
		    timer.Tick -= timer_Tick;
		    taskList.SubTaskExecuting -= taskList_SubTaskExecuting;
		    taskList.SubTaskProgressChanged -= taskList_SubTaskProgressChanged;
		    taskList.SubTaskExecuted -= taskList_SubTaskExecuted;

            foreach (var control in _workerControls.Values)
            {
                control.Dispose();                
            }
            
            disposed = true;
        }
    }
    ~TaskListWindow()
    {
        Dispose(false);
    }
}
