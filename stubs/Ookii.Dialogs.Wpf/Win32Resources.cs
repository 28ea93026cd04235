// Stand-in for Ookii.Dialogs.Wpf.Interop.Win32Resources: string resources of a Windows module
// (loaded as data file), as ComDlgResources in ZalveroCommonWpf reads them. Public here, as that
// class lives in another assembly.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace Ookii.Dialogs.Wpf.Interop
{
	public class Win32Resources
	{
		private const uint LOAD_LIBRARY_AS_DATAFILE = 0x00000002;
		private const uint FORMAT_MESSAGE_FROM_STRING = 0x00000400;
		private const uint FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x00002000;
		private const int BufferSize = 2048;

		/// <summary>
		/// The module stays loaded: this stub has no Dispose and never frees it, unlike Ookii's
		/// class, which is disposable.
		/// </summary>
		private readonly IntPtr _module;

		public Win32Resources(string module)
		{
			_module = LoadLibraryEx(module, IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE);
			if (_module == IntPtr.Zero)
				throw new Win32Exception(Marshal.GetLastWin32Error());
		}

		public string LoadString(uint id)
		{
			var buffer = new StringBuilder(BufferSize);
			if (LoadString(_module, id, buffer, buffer.Capacity + 1) == 0)
				throw new Win32Exception(Marshal.GetLastWin32Error());
			return buffer.ToString();
		}

		/// <summary>The resource string with %1, %2, ... replaced by args.</summary>
		public string FormatString(uint id, params string[] args)
		{
			var buffer = new StringBuilder(BufferSize);
			if (FormatMessage(FORMAT_MESSAGE_FROM_STRING | FORMAT_MESSAGE_ARGUMENT_ARRAY, LoadString(id), 0, 0, buffer, (uint)buffer.Capacity, args) == 0)
				throw new Win32Exception(Marshal.GetLastWin32Error());
			return buffer.ToString();
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int LoadString(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern uint FormatMessage(uint dwFlags, string lpSource, uint dwMessageId, uint dwLanguageId,
			StringBuilder lpBuffer, uint nSize, string[] arguments);
	}
}
