/*
 * Extension methods that open the validation-errors window for a P21ValidationException and return
 * its dialog result. Both are marked obsolete in favour of the dialog service interface.
 */
using System;
using System.Windows;
using Zalvero.Formate.Paragraph21;

namespace Zalvero.Common.Wpf
{
	public static class P21ValidationExceptionExtensions
	{
		[Obsolete("Use " + nameof(IP21ValidationResultDialogService))]
		public static bool ShowDialog(this P21ValidationException ex, Window owner, bool showFileNames)
		{
			var dlg = new P21ValidationErrorsWindow(ex, showFileNames);
			dlg.Owner = owner;
			return dlg.ShowDialog().Value;
		}

		[Obsolete("Use " + nameof(IP21ValidationResultDialogService))]
		public static bool ShowDialog(this P21ValidationException ex, IShowDialogService owner, bool showFileNames)
		{
			var dlg = new P21ValidationErrorsWindow(ex, showFileNames);
			// Here the passed service, not the caller, sets the window's owner.
			return owner.ShowDialog(dlg).Value;
		}
	}
}
