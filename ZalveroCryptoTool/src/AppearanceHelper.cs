/*
 * Declares a WPF attached bool property that any DependencyObject can carry, read and written
 * through the two static accessors.
 */
using System.Windows;

namespace Zalvero.CryptoTool
{
	public static class AppearanceHelper
	{
		/// <summary>
		/// Registered as attached, so XAML can set it on elements of any type.
		/// </summary>
		public static readonly DependencyProperty UseCustomAppearanceProperty =
			DependencyProperty.RegisterAttached("UseCustomAppearance", typeof(bool), typeof(AppearanceHelper), new PropertyMetadata());

		public static bool GetUseCustomAppearance(DependencyObject obj)
		{
			return (bool)obj.GetValue(UseCustomAppearanceProperty);
		}

		public static void SetUseCustomAppearance(DependencyObject obj, bool value)
		{
			obj.SetValue(UseCustomAppearanceProperty, value);
		}
	}
}
