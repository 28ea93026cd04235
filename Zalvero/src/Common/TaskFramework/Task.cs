/*
 * Defines one unit of work for a task list. Execute raises Executing synchronously on the calling
 * thread. The handler does the work and may call ReportProgress to raise ProgressChanged. Name and
 * Description raise PropertyChanged only on real changes, and CompareTo orders tasks by OrderFlag.
 */
namespace Zalvero.Common.TaskFramework
{
    /// <summary>
    /// Ein Arbeitspaket einer <see cref="TaskList"/>. <see cref="Execute"/> löst <see cref="Executing"/> aus,
    /// in dem die eigentliche Arbeit geschieht; die Liste führt die Aufgaben nach <see cref="OrderFlag"/> aus.
    /// </summary>
    public class Task : Component, INotifyPropertyChanged, IComparable<Task>
    {
        private string _name;
        private string _description;

        public Task(IContainer container)
        {
            // A null container is accepted. Otherwise the container holds the task and disposes it
            // along with itself.
            container?.Add(this);
        }

        public string Name
        {
            get => _name;
            set
            {
                // The comparison is an ordinal string comparison, so assigning the same text again
                // raises no event.
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (_description == value)
                    return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Position in der Ausführungsreihenfolge (aufsteigend).
        /// </summary>
        public int OrderFlag { get; set; }

        public bool ReportsProgress { get; set; }

        public event EventHandler Executing;

        public event ProgressChangedEventHandler ProgressChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Execute()
        {
            // An exception from a handler propagates out of Execute to its caller. With no handler
            // attached, nothing happens.
            Executing?.Invoke(this, EventArgs.Empty);
        }

        public void ReportProgress(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        public void ReportProgress(int current, int total)
        {
            // For example, 3 of 8 gives 37 percent and the text "3/8". A total of 0 gives 0
            // percent.
            ReportProgress(new CurrentTotalProgressChangedEventArgs(current, total));
        }

        public int CompareTo(Task other)
        {
            // other must not be null. Tasks with equal OrderFlag compare as 0, so their order
            // after sorting is not fixed.
            return OrderFlag.CompareTo(other.OrderFlag);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
