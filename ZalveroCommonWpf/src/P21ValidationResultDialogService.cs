/*
 * Interface and service that show the validation-errors window as a modal dialog, owned by the
 * window the service is attached to.
 */
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using Zalvero.Formate.Paragraph21;

namespace Zalvero.Common.Wpf
{
	public interface IP21ValidationResultDialogService
	{
		bool ShowDialog(P21ValidationException validationResult, bool showFileNames);
	}

	[TargetType(typeof(Window))]
	public class P21ValidationResultDialogService : ServiceBase, IP21ValidationResultDialogService
	{
		public bool ShowDialog(P21ValidationException validationResult, bool showFileNames)
		{
			var window = AssociatedObject as Window;
			// When attached to something other than a Window, the service shows nothing and
			// returns false.
			if (window != null)
			{
				var dlg = new P21ValidationErrorsWindow(validationResult, showFileNames);
				dlg.Owner = window;
				return dlg.ShowDialog().Value;
			}
			return false;
		}
	}
}
