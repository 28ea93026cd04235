using System.Runtime.ExceptionServices;
using System.Windows;
using Zalvero.Common.TaskFramework;

namespace Zalvero.Common.Wpf
{
	public static class TaskListExtensions
	{
		/// <summary>
		/// Führt die TaskList in einem modalen <see cref="TaskListWindow"/> aus. Der Fehler eines Tasks
		/// wird mit seinem ursprünglichen Stack an den Aufrufer weitergeworfen.
		/// </summary>
		public static void ExecuteWpfDialog(this ITaskList taskList, Window owner, TaskListDialogOptions options)
		{
			using (var window = new TaskListWindow(taskList, options) { Owner = owner })
			{
				window.ShowDialog();
				if (window.LastError != null)
					ExceptionDispatchInfo.Capture(window.LastError).Throw();
			}
		}
	}
}
