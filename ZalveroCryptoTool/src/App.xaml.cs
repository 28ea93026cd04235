using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Zalvero.Common;

[assembly: InternalsVisibleTo("Zalvero.Tests")]

namespace Zalvero.CryptoTool
{
    /// <summary>
    /// Starts the wizard (MainWindow) and holds the program's log.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// %LOCALAPPDATA%\Zalvero\ZalveroCryptoTool.log: the program's folder may not be writable.
        /// </summary>
        public static ErrorLog ErrorLog { get; } = new ErrorLog(LogFileName());

        private static string LogFileName()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zalvero");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "ZalveroCryptoTool.log");
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
