namespace Zalvero.Common.TaskFramework
{
    /// <summary>
    /// Eine ausgeführte Aufgabe und der Fehler, mit dem sie abbrach (null bei Erfolg).
    /// </summary>
    public class TaskExecutedEventArgs : TaskEventArgs
    {
        public TaskExecutedEventArgs(Task task, int index, Exception error)
            : base(task, index)
        {
            Error = error;
        }

        public Exception Error { get; }
    }
}
