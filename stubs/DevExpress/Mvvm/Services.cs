// Stand-in for DevExpress.Mvvm's service interfaces (message box, file and folder dialogs, current
// window, wizard) and the message box extensions.
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace DevExpress.Mvvm
{
	// The values are those of WPF's MessageBoxButton, MessageBoxImage and MessageBoxResult.
	public enum MessageButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }
	public enum MessageIcon { None = 0, Error = 16, Question = 32, Warning = 48, Information = 64 }
	public enum MessageResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

	public interface IMessageBoxService
	{
		MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon);
	}

	public static class MessageBoxServiceExtensions
	{
		public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon)
		{
			return service.Show(messageBoxText, caption, button, icon);
		}

		public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
		{
			return (MessageBoxResult)service.Show(messageBoxText, caption, (MessageButton)button, (MessageIcon)icon);
		}
	}

	public interface IFileDialogServiceBase
	{
		string Filter { get; set; }
		string Title { get; set; }
		bool ShowDialog();
		/// <summary>The full path of the file chosen in the last dialog.</summary>
		string GetFullFileName();
	}

	public interface IOpenFileDialogService : IFileDialogServiceBase
	{
	}

	public interface ISaveFileDialogService : IFileDialogServiceBase
	{
		/// <summary>Creates (or overwrites) the chosen file and opens it for writing.</summary>
		Stream OpenFile();
	}

	public interface IFolderBrowserDialogService
	{
		string StartPath { get; set; }
		string ResultPath { get; }
		bool ShowDialog();
	}

	public interface ICurrentWindowService
	{
		void Close();
	}

	public interface IWizardService
	{
		void GoForward(object param = null);
		void GoBack(object param = null);
	}

	/// <summary>
	/// A wizard page that checks its input before the wizard moves on: OnGoForward sets
	/// e.Cancel to stay on the page.
	/// </summary>
	public interface ISupportWizardNextCommand
	{
		bool CanGoForward { get; }
		void OnGoForward(CancelEventArgs e);
	}
}
