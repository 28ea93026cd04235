// Stand-in for DevExpress.Xpf.Core (ThemedWindow, ThemeManager, CompatibilitySettings) and the
// XAML namespaces of DevExpress. There are no DevExpress themes here: a theme name is only kept
// on the element (and inherited by its children).
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.UI")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.UI.Interactivity")]

namespace DevExpress.Xpf.Core
{
	public class ThemedWindow : Window
	{
	}

	public static class CompatibilitySettings
	{
		public static bool UseLightweightThemes { get; set; }
	}

	public static class ThemeManager
	{
		public static readonly DependencyProperty ThemeNameProperty = DependencyProperty.RegisterAttached(
			"ThemeName", typeof(string), typeof(ThemeManager),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		public static string GetThemeName(DependencyObject obj)
		{
			return (string)obj.GetValue(ThemeNameProperty);
		}

		public static void SetThemeName(DependencyObject obj, string value)
		{
			obj.SetValue(ThemeNameProperty, value);
		}
	}
}
