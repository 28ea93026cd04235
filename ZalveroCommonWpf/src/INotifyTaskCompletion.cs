using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// Zustand einer Task zum Binden; PropertyChanged meldet ihr Ende (siehe <see cref="NotifyTaskCompletion"/>).
	/// </summary>
	public interface INotifyTaskCompletion : INotifyPropertyChanged
	{
		Task Task { get; }

		/// <summary>
		/// Endet, nachdem die Änderungen gemeldet sind; wirft den Fehler der Task nicht.
		/// </summary>
		Task TaskCompleted { get; }

		TaskStatus Status { get; }

		bool IsCompleted { get; }

		bool IsNotCompleted { get; }

		bool IsSuccessfullyCompleted { get; }

		bool IsCanceled { get; }

		bool IsFaulted { get; }

		AggregateException Exception { get; }

		Exception InnerException { get; }

		string ErrorMessage { get; }
	}

	public interface INotifyTaskCompletion<TResult> : INotifyTaskCompletion
	{
		new Task<TResult> Task { get; }

		TResult Result { get; }
	}
}
