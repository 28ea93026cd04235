/*
 * Attached boolean property that switches a FrameworkElement's cursor between the wait cursor and
 * the arrow; all the work happens in the change callback, so setting the value from XAML, a
 * binding or code has the same effect.
 */
using System.Windows;
using System.Windows.Input;

namespace Zalvero.Common.Wpf
{
    public static class BoolCursorBinder
    {
        public static readonly DependencyProperty UseWaitCursorProperty =
            DependencyProperty.RegisterAttached("UseWaitCursor", typeof(bool), typeof(BoolCursorBinder),
                                                new PropertyMetadata(false, OnUseWaitCursorChanged));

        public static bool GetUseWaitCursor(DependencyObject obj)
        {
            return (bool) obj.GetValue(UseWaitCursorProperty);
        }

        public static void SetUseWaitCursor(DependencyObject obj, bool value)
        {
            obj.SetValue(UseWaitCursorProperty, value);
        }

        static void OnUseWaitCursorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var d = sender as FrameworkElement;
            // Elements that are not FrameworkElements have no Cursor property, so the value is
            // stored on them but does nothing.
            if (d != null)
            {
                // False sets Arrow explicitly rather than clearing the local Cursor value, and the
                // callback runs only on a real change, so the default false never touches the
                // cursor.
                d.Cursor = (bool) e.NewValue ? Cursors.Wait : Cursors.Arrow;
            }
        }
    }
}
