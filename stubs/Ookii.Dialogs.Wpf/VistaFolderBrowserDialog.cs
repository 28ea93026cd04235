// Stand-in for Ookii.Dialogs.Wpf.VistaFolderBrowserDialog: shows WinForms' FolderBrowserDialog.
using System;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
	public class VistaFolderBrowserDialog
	{
		/// <summary>The folder shown first; after OK the folder chosen.</summary>
		public string SelectedPath { get; set; }

		public bool? ShowDialog(Window owner)
		{
			// This stub always shows WinForms' FolderBrowserDialog, while Ookii shows the
			// Vista-style picker where the system has one.
			using (var dialog = new Forms.FolderBrowserDialog { SelectedPath = SelectedPath ?? string.Empty })
			{
				var result = owner != null
					? dialog.ShowDialog(new OwnerWindow(new WindowInteropHelper(owner).Handle))
					: dialog.ShowDialog();
				if (result != Forms.DialogResult.OK)
					return false;
				SelectedPath = dialog.SelectedPath;
				return true;
			}
		}

		private sealed class OwnerWindow : Forms.IWin32Window
		{
			public OwnerWindow(IntPtr handle)
			{
				Handle = handle;
			}

			public IntPtr Handle { get; }
		}
	}
}
