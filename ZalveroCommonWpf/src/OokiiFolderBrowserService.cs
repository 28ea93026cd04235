/*
 * Shows the Vista-style folder browser from Ookii.Dialogs, owned by the window of the element the
 * service is attached to, and stores the chosen folder in ResultPath.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using Ookii.Dialogs.Wpf;
using DevExpress.Xpf.Core;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// IFolderBrowserDialogService that shows Ookii.Dialogs.Wpf.VistaFolderBrowserDialog.
	/// </summary>
	[TargetType(typeof(Window))]
	public class OokiiFolderBrowserService : ServiceBase, IFolderBrowserDialogService
	{
		public string StartPath { get; set; }
		public string ResultPath { get; private set; }

		Window GetOwner()
		{
			FrameworkElement owner = AssociatedObject;
			return (owner as Window) ?? (owner != null ? Window.GetWindow(owner) : null);
		}

		public bool ShowDialog()
		{
			Window owner = GetOwner();
			// Without an owning window no dialog opens, and ResultPath keeps its previous value.
			if (owner == null)
				return false;
			var dlg = new VistaFolderBrowserDialog { SelectedPath = StartPath };
			if (dlg.ShowDialog(owner) == true)
			{
				ResultPath = dlg.SelectedPath;
				return true;
			}
			return false;
		}
	}
}
