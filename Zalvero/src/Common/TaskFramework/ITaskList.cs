using System;
using System.Collections.ObjectModel;
using System.Drawing;


namespace Zalvero.Common.TaskFramework
{
    /// <summary>
    /// Interface einer TaskList.
    /// </summary>
    public interface ITaskList : IDisposable
    {
        /// <summary>
        /// Bezeichnung für Fenster, falls die TaskList in einem Fenster angezeigt wird
        /// </summary>
        string WindowCaption { get; set; }

        /// <summary>
        /// Überschrift der Liste
        /// </summary>
        string HeaderText { get; set; }

        /// <summary>
        /// Sub-Überschrift der Liste
        /// </summary>
        string SubHeaderText { get; set; }

        /// <summary>
        /// Rechts neben HeaderText dargestelltes Bild
        /// </summary>
        Image HeaderImage { get; set; }

        /// <summary>
        /// Die einzelnen Tasks in der TaskList.
        /// </summary>
        ReadOnlyCollection<Task> Tasks { get; }

        /// <summary>
        /// Gibt an, ob ausgeführt wurde
        /// </summary>
        bool Executed { get; }

        /// <summary>
        /// Führt die Tasks asynchron aus.
        /// </summary>
        void ExecuteAsync();

        /// <summary>
        /// Führt die Tasks synchron aus.
        /// </summary>
        void ExecuteSync();

        /// <summary>
        /// Gibt an, ob TotalProgress unterstützt wird
        /// </summary>
        bool SupportsTotalProgress { get; }

        /// <summary>
        /// Gesamt-Fortschritt, wenn SupportsTotalProgress true ist
        /// </summary>
        int TotalProgress { get; }

        /// <summary>
        /// Tritt ein, wenn ein SubTask mit der Ausführung beginnt.
        /// </summary>
        event EventHandler<TaskEventArgs> SubTaskExecuting;

        /// <summary>
        /// Tritt ein, wenn der Fortschritt eines SubTask sich ändert.
        /// </summary>
        event System.ComponentModel.ProgressChangedEventHandler SubTaskProgressChanged;

        /// <summary>
        /// Tritt ein, wenn ein SubTask ausgeführt wird.
        /// </summary>
        event EventHandler<TaskExecutedEventArgs> SubTaskExecuted;

        /// <summary>
        /// Gibt die für die Ausführung der Aufgaben verstrichene Zeit zurück
        /// </summary>
        TimeSpan ElapsedTime { get; }

        /// <summary>
        /// Muss aufgerufen werden wenn die <see cref="ElapsedTime"/> aufgrund neuer Kalkulation anders ist
        /// </summary>
        void OnElapsedTimeChanged();

        /// <summary>
        /// Gibt an ob die verstrichene Zeit angezeigt werden soll
        /// </summary>
        bool ShowElapsedTime { get; }
    }
}
