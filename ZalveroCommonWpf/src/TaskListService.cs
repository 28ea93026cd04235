/*
 * Passes a task list and its dialog options to ExecuteWpfDialog, together with the window that
 * contains the element the service is attached to. Default options are used when none are given.
 */
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using Zalvero.Common.TaskFramework;

namespace Zalvero.Common.Wpf
{
	public interface ITaskListService
	{
		void Execute(ITaskList taskList);
		void Execute(ITaskList taskList, TaskListDialogOptions dialogOptions);
	}

	[TargetType(typeof(Window))]
	public class TaskListService : ServiceBase, ITaskListService
	{
		public void Execute(ITaskList taskList)
		{
			Execute(taskList, new TaskListDialogOptions());
		}

		public void Execute(ITaskList taskList, TaskListDialogOptions dialogOptions)
		{
			var window = GetWindow();
			// If no window is found, the list is not executed at all.
			if (window == null)
				return;

			taskList.ExecuteWpfDialog(window, dialogOptions);
		}

		private Window GetWindow()
		{
			var target = AssociatedObject;
			return (target as Window) ?? (target != null ? Window.GetWindow(target) : null);
		}
	}
}
