namespace Zalvero.Common.Wpf
{
	public enum TaskListExpandMode
	{
		/// <summary>
		/// Nur der laufende Task ist aufgeklappt.
		/// </summary>
		Default,
		/// <summary>
		/// Alle Tasks sind aufgeklappt.
		/// </summary>
		ExpandAll
	}

	public class TaskListDialogOptions
	{
		public TaskListExpandMode ExpandMode { get; set; }
	}
}
