using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Zalvero.Common.Wpf;

// ReSharper disable once CheckNamespace
namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// Utility class for task creation.
	/// </summary>
	/// <remarks>
	/// https://msdn.microsoft.com/en-us/magazine/dn605875.aspx
	/// </remarks>
	public static class NotifyTaskCompletion
	{
		/// <summary>
		/// Creates an instance of NotifyTaskCompletion.
		/// </summary>
		/// <param name="task">Task to be executed.</param>
		public static INotifyTaskCompletion Create(Task task)
		{
			return new NotifyTaskCompletionImplementation(task);
		}

		/// <summary>
		/// Creates an instance of NotifyTaskCompletion.
		/// </summary>
		/// <typeparam name="TResult">Expected task result type.</typeparam>
		/// <param name="task">Task to be awaited.</param>
		public static INotifyTaskCompletion<TResult> Create<TResult>(Task<TResult> task)
		{
			return new NotifyTaskCompletionImplementation<TResult>(task);
		}

		/// <summary>
		/// Creates an instance of NotifyTaskCompletion.
		/// </summary>
		/// <param name="asyncAction">Action to be invoked.</param>
		public static INotifyTaskCompletion Create(Func<Task> asyncAction)
		{
			// The delegate is invoked at once. An exception it throws before returning a task
			// propagates out of Create instead of ending up in the wrapped task.
			return Create(asyncAction());
		}

		/// <summary>
		/// Creates an instance of NotifyTaskCompletion.
		/// </summary>
		/// <typeparam name="TResult">Expected task result type.</typeparam>
		/// <param name="asyncAction">Action to be invoked.</param>
		public static INotifyTaskCompletion<TResult> Create<TResult>(Func<Task<TResult>> asyncAction)
		{
			return Create(asyncAction());
		}

		/// <summary>
		/// Helper class for common task constants.
		/// </summary>
		public static class TaskConstants
		{
			/// <summary>
			/// These are created once and shared: every caller receives the same completed task
			/// object.
			/// </summary>
			private static readonly Task<bool> booleanTrue = TaskShim.FromResult(true);
			private static readonly Task<int> intNegativeOne = TaskShim.FromResult(-1);

			/// <summary>
			/// Gets a task for a true bool value.
			/// </summary>
			public static Task<bool> BooleanTrue => booleanTrue;

			/// <summary>
			/// Gets a task for a false bool value.
			/// </summary>
			public static Task<bool> BooleanFalse => NotifyTaskCompletion.TaskConstants<bool>.Default;

			/// <summary>
			/// Gets a task for a 0 int value.
			/// </summary>
			public static Task<int> Int32Zero => NotifyTaskCompletion.TaskConstants<int>.Default;

			/// <summary>
			/// Gets a task for a -1 int value.
			/// </summary>
			public static Task<int> Int32NegativeOne => intNegativeOne;

			/// <summary>
			/// Gets a task that's already been completed successfully.
			/// </summary>
			public static Task Completed => booleanTrue;

			/// <summary>
			/// Gets a task that may never complete.
			/// </summary>
			public static Task Never => NotifyTaskCompletion.TaskConstants<bool>.Never;

			/// <summary>
			/// Gets a task that's already been canceled.
			/// </summary>
			public static Task Canceled => NotifyTaskCompletion.TaskConstants<bool>.Canceled;
		}

		/// <summary>
		/// Helper class for common task constants.
		/// </summary>
		/// <typeparam name="T">Type to use for the task constants.</typeparam>
		public static class TaskConstants<T>
		{
			/// <summary>
			/// Gets a task that's already been completed successfully.
			/// </summary>
			public static Task<T> Default { get; } = TaskShim.FromResult<T>(default(T));

			/// <summary>
			/// Gets a task that may never complete.
			/// </summary>
			public static Task<T> Never { get; } = new TaskCompletionSource<T>().Task;

			/// <summary>
			/// Gets a task that's already been canceled.
			/// </summary>
			public static Task<T> Canceled { get; } = CanceledTask();

			/// <summary>
			/// Built once per T. The task is already canceled, so awaiting it throws
			/// TaskCanceledException. The Never task, by contrast, comes from a source that is
			/// never completed and so never finishes.
			/// </summary>
			private static Task<T> CanceledTask()
			{
				var tcs = new TaskCompletionSource<T>();
				tcs.SetCanceled();
				return tcs.Task;
			}
		}

		/// <summary>
		/// Task completion class.
		/// </summary>
		private sealed class NotifyTaskCompletionImplementation : INotifyTaskCompletion
		{
			public NotifyTaskCompletionImplementation(Task task)
			{
				Task = task;
				// An already completed task gets no continuation, so PropertyChanged is never
				// raised. Bindings read the final state directly, and TaskCompleted is the shared
				// completed task.
				if (task.IsCompleted)
					TaskCompleted = TaskConstants.Completed;
				else
				{
					// When created on the UI thread, the continuation runs through its
					// synchronization context, so PropertyChanged reaches WPF bindings on the
					// dispatcher thread. Without a context the current scheduler is used.
					var scheduler = SynchronizationContext.Current == null
						? TaskScheduler.Current
						: TaskScheduler.FromCurrentSynchronizationContext();
					// TaskCompleted finishes once the notifications have been raised, whether the
					// task succeeded, faulted or was canceled. Awaiting it does not rethrow the
					// task's exception. ExecuteSynchronously avoids a further hop once the
					// scheduler has been reached.
					TaskCompleted = task.ContinueWith(t =>
					{
						// The general state properties come first, then only the ones that match
						// the outcome.
						OnPropertyChanged("Status");
						OnPropertyChanged("IsCompleted");
						OnPropertyChanged("IsNotCompleted");
						if (t.IsCanceled)
						{
							OnPropertyChanged("IsCanceled");
						}
						else if (t.IsFaulted)
						{
							OnPropertyChanged("IsFaulted");
							OnPropertyChanged("Exception");
							OnPropertyChanged("InnerException");
							OnPropertyChanged("ErrorMessage");
						}
						else
						{
							OnPropertyChanged("IsSuccessfullyCompleted");
						}
					}, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, scheduler);
				}
			}

			public Task Task { get; }

			public Task TaskCompleted { get; }

			public TaskStatus Status => Task.Status;

			public bool IsCompleted => Task.IsCompleted;

			public bool IsNotCompleted => !Task.IsCompleted;

			public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;

			public bool IsCanceled => Task.IsCanceled;

			public bool IsFaulted => Task.IsFaulted;

			public AggregateException Exception => Task.Exception;

			/// <summary>
			/// Only the first inner exception is exposed. A task faulted by two failures, as from
			/// Task.WhenAll, shows just one message. ErrorMessage is null unless the task faulted.
			/// </summary>
			public Exception InnerException => Exception?.InnerException;

			public string ErrorMessage => InnerException?.Message;

			public event PropertyChangedEventHandler PropertyChanged;

			private void OnPropertyChanged(PropertyChangedEventArgs e)
			{
				PropertyChanged?.Invoke(this, e);
			}

			private void OnPropertyChanged(string propertyName)
			{
				OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Task completion class.
		/// </summary>
		/// <typeparam name="TResult">The type of the th result.</typeparam>
		private sealed class NotifyTaskCompletionImplementation<TResult> : INotifyTaskCompletion<TResult>
		{
			public NotifyTaskCompletionImplementation(Task<TResult> task)
			{
				Task = task;
				// Same handling as the non-generic variant, and additionally Result is raised on
				// success.
				if (task.IsCompleted)
					TaskCompleted = TaskConstants.Completed;
				else
				{
					var scheduler = SynchronizationContext.Current == null
						? TaskScheduler.Current
						: TaskScheduler.FromCurrentSynchronizationContext();
					TaskCompleted = task.ContinueWith(t =>
					{
						OnPropertyChanged("Status");
						OnPropertyChanged("IsCompleted");
						OnPropertyChanged("IsNotCompleted");
						if (t.IsCanceled)
						{
							OnPropertyChanged("IsCanceled");
						}
						else if (t.IsFaulted)
						{
							OnPropertyChanged("IsFaulted");
							OnPropertyChanged("Exception");
							OnPropertyChanged("InnerException");
							OnPropertyChanged("ErrorMessage");
						}
						else
						{
							OnPropertyChanged("IsSuccessfullyCompleted");
							OnPropertyChanged("Result");
						}
					}, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, scheduler);
				}
			}

			/// <summary>
			/// Hides the non-generic Task with the typed one. The interface member below returns
			/// the same instance.
			/// </summary>
			public new Task<TResult> Task { get; }

			Task INotifyTaskCompletion.Task => Task;

			public Task TaskCompleted { get; }

			public TResult Result
			{
				get
				{
					// Returns default instead of calling Task.Result. While running, that call
					// would block; after a fault or cancel, it would throw AggregateException.
					if (Task.Status != TaskStatus.RanToCompletion)
						return default(TResult);
					return Task.Result;
				}
			}

			public TaskStatus Status => Task.Status;

			public bool IsCompleted => Task.IsCompleted;

			public bool IsNotCompleted => !Task.IsCompleted;

			public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;

			public bool IsCanceled => Task.IsCanceled;

			public bool IsFaulted => Task.IsFaulted;

			public AggregateException Exception => Task.Exception;

			public Exception InnerException => Exception?.InnerException;

			public string ErrorMessage => InnerException?.Message;

			public event PropertyChangedEventHandler PropertyChanged;

			private void OnPropertyChanged(PropertyChangedEventArgs e)
			{
				PropertyChanged?.Invoke(this, e);
			}

			private void OnPropertyChanged(string propertyName)
			{
				OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
