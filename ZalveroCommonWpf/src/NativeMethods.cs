/*
 * Wraps the Win32 calls the WPF layer needs: keeping the system awake through the thread execution
 * state, releasing GDI objects, and removing a window's system menu by rewriting its style bits.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Zalvero.Common.Wpf
{
	internal static class NativeMethods
	{
		[Flags]
		public enum EXECUTION_STATE : uint
		{
			ES_SYSTEM_REQUIRED = 0x00000001,
			/// <summary>
			/// Combined with ES_SYSTEM_REQUIRED, this keeps the requested state in force until the
			/// next call that passes ES_CONTINUOUS.
			/// </summary>
			ES_CONTINUOUS = 0x80000000
		}

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		private const int GWL_STYLE = -16;
		private const int WS_SYSMENU = 0x80000;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		/// <summary>
		/// Entfernt das Systemmenü und damit die Schließen-Schaltfläche aus der Titelleiste. Das Fenster
		/// braucht schon ein Handle (ab Loaded).
		/// </summary>
		public static void HideCloseButton(this Window window)
		{
			var hwnd = new WindowInteropHelper(window).Handle;
			// Reads the current style first and clears only the WS_SYSMENU bit, so all other style
			// bits stay as they were.
			SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
		}
	}
}
