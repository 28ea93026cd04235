// Stand-in for DevExpress.Mvvm.UI's ServiceBase and the services shown through WPF's own dialogs
// (MessageBoxService, OpenFileDialogService, SaveFileDialogService, CurrentWindowService).
using System.IO;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using Microsoft.Win32;

namespace DevExpress.Mvvm.UI
{
	/// <summary>
	/// A service attached to an element through Interaction.Behaviors. It registers itself in
	/// the service container of the element's DataContext (when that is ISupportServices), and
	/// moves along when the DataContext changes.
	/// </summary>
	public abstract class ServiceBase : Behavior
	{
		protected override void OnAttached()
		{
			AssociatedObject.DataContextChanged += (sender, e) =>
			{
				(e.OldValue as ISupportServices)?.ServiceContainer.UnregisterService(this);
				(e.NewValue as ISupportServices)?.ServiceContainer.RegisterService(this);
			};
			(AssociatedObject.DataContext as ISupportServices)?.ServiceContainer.RegisterService(this);
		}

		/// <summary>The window that holds the element (null while not attached).</summary>
		internal Window OwnerWindow => AssociatedObject == null ? null : Window.GetWindow(AssociatedObject);
	}

	/// <summary>Shows WPF's MessageBox, owned by the element's window.</summary>
	public class MessageBoxService : ServiceBase, IMessageBoxService
	{
		public MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon)
		{
			var owner = OwnerWindow;
			var result = owner != null
				? MessageBox.Show(owner, messageBoxText, caption, (MessageBoxButton)button, (MessageBoxImage)icon)
				: MessageBox.Show(messageBoxText, caption, (MessageBoxButton)button, (MessageBoxImage)icon);
			return (MessageResult)result;
		}
	}

	public abstract class FileDialogServiceBase : ServiceBase, IFileDialogServiceBase
	{
		protected FileDialog Dialog { get; private set; }

		public string Filter { get; set; }
		public string Title { get; set; }

		protected abstract FileDialog CreateDialog();

		public bool ShowDialog()
		{
			Dialog = CreateDialog();
			Dialog.Filter = Filter;
			Dialog.Title = Title;
			var owner = OwnerWindow;
			return (owner != null ? Dialog.ShowDialog(owner) : Dialog.ShowDialog()) == true;
		}

		public string GetFullFileName() => Dialog?.FileName;
	}

	/// <summary>Shows Microsoft.Win32.OpenFileDialog.</summary>
	public class OpenFileDialogService : FileDialogServiceBase, IOpenFileDialogService
	{
		protected override FileDialog CreateDialog() => new OpenFileDialog();
	}

	/// <summary>Shows Microsoft.Win32.SaveFileDialog.</summary>
	public class SaveFileDialogService : FileDialogServiceBase, ISaveFileDialogService
	{
		protected override FileDialog CreateDialog() => new SaveFileDialog();

		public Stream OpenFile() => ((SaveFileDialog)Dialog).OpenFile();
	}

	/// <summary>Closes the window that holds the element.</summary>
	public class CurrentWindowService : ServiceBase, ICurrentWindowService
	{
		public void Close()
		{
			OwnerWindow?.Close();
		}
	}
}
