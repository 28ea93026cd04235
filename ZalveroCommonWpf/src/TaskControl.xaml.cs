using System;
using System.Windows.Controls;
using Zalvero.Common.TaskFramework;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// Eine Zeile des <see cref="TaskListWindow"/> für einen Task.
	/// </summary>
	public partial class TaskControl : UserControl, IDisposable
	{
		private const int HeaderHeight = 24;
		private const int DetailsHeight = 40;

		private readonly TaskControlViewModel viewModel;

		public TaskControl(Task task, TaskListExpandMode expandMode)
		{
			InitializeComponent();
			viewModel = new TaskControlViewModel(task, expandMode);
			DataContext = viewModel;
		}

		public TaskState State
		{
			get => viewModel.State;
			set => viewModel.State = value;
		}

		/// <summary>
		/// Höhe aller Zeilen: aufgeklappt ist nur der laufende Task, bei ExpandAll jeder.
		/// </summary>
		public static int CalcHeight(ITaskList taskList, TaskListExpandMode expandMode)
		{
			var count = taskList.Tasks.Count;
			if (expandMode == TaskListExpandMode.ExpandAll)
				return count * (HeaderHeight + DetailsHeight);
			return count * HeaderHeight + DetailsHeight;
		}

		public void Dispose()
		{
			viewModel.Dispose();
		}
	}
}
