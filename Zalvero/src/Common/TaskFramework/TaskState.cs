namespace Zalvero.Common.TaskFramework
{
    /// <summary>
    /// Mögliche Zustände einer Aufgabe
    /// </summary>
    public enum TaskState
    {
        /// <summary>
        /// Pending is the default value (0), so a newly created task starts there until it runs.
        /// </summary>
        Pending,
        Running,
        OK,
        Failed
    }
}
