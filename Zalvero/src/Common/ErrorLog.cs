/*
 * Appends timestamped lines to one text file. LogMessage and LogError both go through Write, which
 * serializes the appends behind a lock held by this instance.
 */
using System.IO;

namespace Zalvero.Common
{
    /// <summary>
    /// Hängt Meldungen und Fehler mit Zeitstempel an eine Protokolldatei an.
    /// </summary>
    public class ErrorLog
    {
        private readonly object _lock = new object();
        private readonly string _fileName;

        public ErrorLog(string fileName)
        {
            Guard.ThrowIfNullOrEmpty(fileName, nameof(fileName));
            _fileName = fileName;
        }

        public void LogMessage(string message)
        {
            Write(message);
        }

        public void LogError(Exception exception)
        {
            Write(exception.ToString());
        }

        private void Write(string text)
        {
            lock (_lock)
            {
                // Each call opens the file, appends and closes it, creating the file if it is
                // absent. The timestamp uses the local clock, and every entry ends with a line
                // break.
                File.AppendAllText(_fileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
        }
    }
}
