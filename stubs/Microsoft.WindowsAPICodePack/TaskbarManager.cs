// Stand-in for Microsoft.WindowsAPICodePack.Taskbar (TaskbarManager, TaskbarProgressBarState):
// the progress shows on the taskbar button of the application's main window through WPF's
// TaskbarItemInfo.
using System;
using System.Windows;
using System.Windows.Shell;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
	public enum TaskbarProgressBarState
	{
		NoProgress = (int)TaskbarItemProgressState.None,
		Error = (int)TaskbarItemProgressState.Error
	}

	public class TaskbarManager
	{
		private static readonly Lazy<TaskbarManager> _instance = new Lazy<TaskbarManager>(() => new TaskbarManager());

		private TaskbarManager()
		{
		}

		public static TaskbarManager Instance => _instance.Value;

		/// <summary>Taskbar progress exists from Windows 7 (NT 6.1) on.</summary>
		public static bool IsPlatformSupported =>
			Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);

		/// <summary>Shows current/maximum; a bar that showed no progress turns normal.</summary>
		public void SetProgressValue(int currentValue, int maximumValue)
		{
			OnMainWindow(info =>
			{
				if (info.ProgressState == TaskbarItemProgressState.None)
					info.ProgressState = TaskbarItemProgressState.Normal;
				info.ProgressValue = maximumValue > 0 ? (double)currentValue / maximumValue : 0;
			});
		}

		public void SetProgressState(TaskbarProgressBarState state)
		{
			OnMainWindow(info => info.ProgressState = (TaskbarItemProgressState)state);
		}

		/// <summary>
		/// Runs on the UI thread (the task events come from worker threads); does nothing without
		/// an application main window.
		/// </summary>
		private static void OnMainWindow(Action<TaskbarItemInfo> action)
		{
			var application = Application.Current;
			application?.Dispatcher.Invoke(() =>
			{
				var window = application.MainWindow;
				if (window == null)
					return;
				if (window.TaskbarItemInfo == null)
					window.TaskbarItemInfo = new TaskbarItemInfo();
				action(window.TaskbarItemInfo);
			});
		}
	}
}
