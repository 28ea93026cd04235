/*
 * Reads string resources from comdlg32.dll by numeric id through one Win32Resources instance
 * shared by the whole type. Strings can be read as they are or filled with arguments.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;

namespace Ookii.Dialogs.Wpf.Interop
{
    #region ComDlgResources

    internal static class ComDlgResources
    {
        private static readonly Win32Resources _resources = new Win32Resources("comdlg32.dll");

        /// <summary>
        /// Each value is a string resource id inside comdlg32.dll and is cast to uint for the
        /// lookup.
        /// </summary>
        public enum ComDlgResourceId
        {
            OpenButton = 370,
            Open = 384,
            FileNotFound = 391,
            CreatePrompt = 402,
            ReadOnly = 427,
            ConfirmSaveAs = 435,
        }

        public static string LoadString(ComDlgResourceId id)
        {
            return _resources.LoadString((uint)id);
        }

        /// <summary>
        /// The args are inserted into the loaded resource string by Win32Resources.FormatString.
        /// </summary>
        public static string FormatString(ComDlgResourceId id, params string[] args)
        {
            return _resources.FormatString((uint)id, args);
        }
    }

    #endregion
}
