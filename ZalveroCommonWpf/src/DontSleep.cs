/*
 * DontSleep keeps Windows out of standby between its construction and its disposal, and
 * TaskControlViewModel presents one task-framework task to WPF bindings. The view model hooks the
 * task's progress and property events in its constructor and republishes them as its own
 * notifications. It derives headline and expansion flags from a State that its owner sets, and
 * unhooks the events in Dispose.
 */
using System.ComponentModel;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// Diese Klasse hindert Windows daran, in den Standby zu fallen.
	/// <para/> Es muss mit einem using-Block um den gewünschten Abschnitt verwendet werden.
	/// <para/> Beispiel: using ( new DontSleep() ) { Berechne_Etwas(); }
	/// </summary>
	public class DontSleep : Component
	{
		private bool disposed = false;

		/// <summary>
		/// ES_CONTINUOUS keeps the system-required flag in force for this thread until Dispose
		/// clears it.
		/// </summary>
		public DontSleep()
		{
			// Set the state of the system so that it stays awake until reset. 
			NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS | NativeMethods.EXECUTION_STATE.ES_SYSTEM_REQUIRED);
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// The reset happens only on explicit disposal, and the disposed flag keeps
				// repeated calls from resetting twice.
				if (disposing)
				{
					// Reset the state of the system to the default. 
					NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS);
				}

				disposed = true;
			}

			base.Dispose(disposing);
		}
	}

	//---------------------------------------------------------------

	internal class TaskControlViewModel : ViewModelBase
	{
		private readonly Common.TaskFramework.Task task;
		readonly TaskListExpandMode expandMode;
		private string progressMessage = "Bitte warten...";
		private int progressPercentage;
		private TaskFramework.TaskState state;

		public TaskControlViewModel(Common.TaskFramework.Task task, TaskListExpandMode expandMode)
		{
			this.expandMode = expandMode;
			this.task = task;
			this.task.ProgressChanged += Task_ProgressChanged;
			this.task.PropertyChanged += Task_PropertyChanged;
			// The state starts as Pending, and the owner pushes each later state through the State
			// setter.
			this.state = Common.TaskFramework.TaskState.Pending;
		}

		private void Task_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Common.TaskFramework.Task.Name))
				OnPropertyChanged(nameof(Name));

			if (e.PropertyName == nameof(Common.TaskFramework.Task.Description))
				OnPropertyChanged(nameof(Description));
		}

		private void Task_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// A report without UserState sets an empty message, which replaces the initial waiting
			// text.
			ProgressMessage = e.UserState == null ? "" : e.UserState.ToString();
			ProgressPercentage = e.ProgressPercentage;
		}

		public string Name => task.Name;

		public string Description => task.Description;

		public string ProgressMessage
		{
			get => this.progressMessage;
			private set
			{
				if (this.progressMessage == value)
					return;
				this.progressMessage = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(ProgressMessage)));
			}
		}

		public int ProgressPercentage
		{
			get => this.progressPercentage;
			private set
			{
				if (this.progressPercentage == value)
					return;
				this.progressPercentage = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(ProgressPercentage)));
			}
		}

		public TaskFramework.TaskState State
		{
			get => this.state;
			set
			{
				if (this.state == value)
					return;
				this.state = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(State)));
				// Both derived flags depend on State. Running makes both true, and any other state
				// keeps IsExpanded true only under ExpandAll.
				OnPropertyChanged(nameof(HeadlineBold));
				OnPropertyChanged(nameof(IsExpanded));
			}
		}

		public bool HeadlineBold => State == TaskFramework.TaskState.Running;

		public bool IsExpanded => State == TaskFramework.TaskState.Running || expandMode == TaskListExpandMode.ExpandAll;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaching the handlers stops the task from keeping this view model reachable and
				// from raising notifications on it after disposal.
				task.ProgressChanged -= Task_ProgressChanged;
				task.PropertyChanged -= Task_PropertyChanged;
			}

			base.Dispose(disposing);
		}
	}
}
