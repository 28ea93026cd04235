namespace Zalvero.Common.TaskFramework
{
    /// <summary>
    /// Die Aufgabe und ihre Position in der Ausführungsreihenfolge.
    /// </summary>
    public class TaskEventArgs : EventArgs
    {
        public TaskEventArgs(Task task, int index)
        {
            Task = task;
            Index = index;
        }

        public Task Task { get; }

        public int Index { get; }
    }
}
