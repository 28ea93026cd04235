/*
 * Checks a §21 data set from the command line: scans the given folder for its files, lists each
 * file with its version and line count, runs the check on the calling thread and prints every
 * error and warning with the totals. The exit code is 0 without errors, 1 with errors, and 2 for a
 * wrong argument count or any exception.
 */
using System;
using System.Linq;
using Zalvero.Formate.Paragraph21;

namespace P21Pruefung
{
    /// <summary>
    /// Prüft einen §21-Datensatz: sucht die Dateien im angegebenen Ordner, zeigt jede Datei mit
    /// Version und Zeilenzahl und gibt die Fehler und Warnungen der Prüfung aus.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Aufruf: P21Pruefung <Ordner mit §21-Dateien>");
                return 2;
            }

            try
            {
                var dateien = new Paragraph21FileNames();
                dateien.ScanDirectory(args[0]);
                var satz = new Paragraph21Satz(dateien);

                // The widths -26 and -10 pad the name and the version, left-aligned, into columns.
                foreach (var datei in satz.Dateien())
                    Console.WriteLine($"{datei.Name,-26} {Paragraph21Satz.VersionBezeichnung(datei.Version),-10} {datei.NumberOfLines,8} Zeilen  {datei.FileName}");

                var prüfung = new Paragraph21CheckerTaskList(satz);
                // Runs the check on this thread; Result is read only after this call returns.
                prüfung.ExecuteSync();

                foreach (var meldung in prüfung.Result.ErrorsAndWarnings)
                    Console.WriteLine($"{meldung.Typ}: {meldung.Datei} Zeile {meldung.Zeilennummer} Fall {meldung.Fallnummer} {meldung.Feld}: {meldung.Fehlertext}");
                Console.WriteLine($"{prüfung.Result.ValidationErrors.Count()} Fehler, {prüfung.Result.ValidationWarnings.Count()} Warnungen");
                // Warnings alone still give 0; only HasErrors makes the exit code 1.
                return prüfung.Result.HasErrors ? 1 : 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
        }
    }
}
