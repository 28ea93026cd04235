/*
 * Shows a given window modally, owned by and themed like the window the service is attached to.
 * Without such a window it returns false.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;

namespace Zalvero.Common.Wpf
{
	public interface IShowDialogService
	{
		bool? ShowDialog(Window window);
	}

	[TargetType(typeof(Window))]
	public class ShowDialogService : ServiceBase, IShowDialogService
	{
		public bool? ShowDialog(Window window)
		{
			if (AssociatedObject is Window owner)
			{
				if (!CompatibilitySettings.UseLightweightThemes)
					ThemeManager.SetThemeName(window, ThemeManager.GetThemeName(owner));

				// Setting a window as its own owner throws, so that case is skipped.
				if (window != owner)
					window.Owner = owner;
				return window.ShowDialog();
			}

			return false;
		}
	}
}
