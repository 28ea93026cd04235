namespace Zalvero.Common;

public interface IContext
{
    /// <summary>
    /// Gibt an ob Invoke und BeginInvoke Aufrufe warten müssen bzw. direkt synchron ausgeführt werden.
    /// </summary>
    bool IsSynchronized { get; }

    /// <summary>
    /// Runs the action and waits for it to finish, unless IsSynchronized says to run it directly.
    /// </summary>
    void Invoke(Action action);

    /// <summary>
    /// Queues the action without waiting for it.
    /// </summary>
    void BeginInvoke(Action action);
}
