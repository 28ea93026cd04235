using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Zalvero.Grouper;

namespace Zalvero.Common
{
    /// <summary>
    ///   Stellt statische Hilfsmethoden für Datei IO bereit
    /// </summary>
    public static class IOHelper
    {
        #region Public Methods

        /// <summary>
        /// UTF-8 bytes for umlauts read as Windows-1252 start with this character, e.g. ä appears
        /// as "Ã¤", so finding it in Default-decoded text points to UTF-8.
        /// </summary>
        private const string UTF8Marker = "Ã";

        /// <summary>
        ///   Zählt die Anzahl der Zeilen in der zugrundeliegenden Datei
        /// </summary>
        /// <returns>Anzahl der Zeilen in der zugrundeliegenden Datei </returns>
        public static int CountFileLines(string fileName)
        {
            // The whole file is loaded into memory just to count its lines.
            return File.ReadAllLines(fileName).Length;
        }

        /// <summary>
        ///   Zählt die Anzahl der Zeilen im zugrundeliegenden Stream
        /// </summary>
        /// <returns>Anzahl der Zeilen im zugrundeliegenden Stream </returns>
        public static int CountFileLines(Stream stream)
        {
            // Disposing the reader also closes the passed stream, so callers cannot use the stream
            // afterwards.
            using (var reader = new StreamReader(stream))
            {
                var zeilen = 0;

                // Reading runs until Peek reports the end; a last line without a line break still
                // counts, and an empty stream gives 0.
                while (reader.Peek() > -1)
                {
                    reader.ReadLine();
                    ++zeilen;
                }

                return zeilen;
            }
        }

        /// <summary>
        ///   Löscht die übergebene Datei
        /// </summary>
        /// <param name="fileName">Dateipfad der zu löschenden Datei </param>
        public static void RemoveFile(string fileName)
        {
            IOHelperGrouperCore.RemoveFile(fileName);
        }

        public static void CreateDirectoryOf(string fileName)
        {
            try
            {
                // A file name with no directory part gives a null directory; this and any other
                // failure is swallowed, so callers must not rely on the directory existing.
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            }
            catch (Exception)
            {
                // Fehler beim Anlegen des Verzeichnisses werden ignoriert.
            }
        }

        /// <summary>
        ///   Löscht die übergebenen Dateien
        /// </summary>
        public static void RemoveFiles(IEnumerable<string> files)
        {
            foreach (var fileName in files)
                RemoveFile(fileName);
        }

        /// <summary>
        /// Löscht alle Dateien aus der Directory
        /// </summary>
        public static void RemoveFiles(DirectoryInfo directory)
        {
            Guard.ThrowIfNull(directory, nameof(directory));
            // Only files directly in the directory are removed; subdirectories and their files
            // remain.
            RemoveFiles(directory.GetFiles().Select(@file => @file.FullName));
        }

        /// <summary>
        /// Liefert einen Dateinamen, der in Windows-verträglich ist
        /// </summary>
        /// <param name="replaceWith">Mit welchem Zeichen sollen ungültige Zeichen ersetzt werden?</param>
        public static string FriendlyFileName(string fileName, char replaceWith)
        {
            // Path.GetInvalidFileNameChars is requested again for every character checked.
            bool IsInvalidFileNameChar(char e) => Path.GetInvalidFileNameChars().Contains(e);

            Guard.ThrowIfNull(fileName, nameof(fileName));

            // An invalid replacement character would leave the name just as invalid, so it is
            // rejected before any work is done.
            if (IsInvalidFileNameChar(replaceWith))
                throw new ArgumentException("Das Zeichen, das eingefügt werden soll, muss ein zulässiges Zeichen sein.", nameof(replaceWith));

            var builder = new StringBuilder(fileName.Length);
            foreach (var character in fileName)
                builder.Append(IsInvalidFileNameChar(character) ? replaceWith : character);

            return builder.ToString();
        }

        /// <summary>
        /// Liefert einen Dateinamen, der in Windows-verträglich ist
        /// </summary>
        public static string FriendlyFileName(string fileName)
        {
            return FriendlyFileName(fileName, '_');
        }

        #region Files

        /// <summary>
        /// Liefert einen temporären Datei-Namen zurück
        /// Die Datei wird ggf. vorher gelöscht
        /// </summary>
        public static string GetTempFileName(string fileName)
        {
            var fullFileName = Path.Combine(Path.GetTempPath(), fileName);
            // Any older file with the same name in the temp folder is removed so the caller starts
            // without a stale file.
            RemoveFile(fullFileName);
            return fullFileName;
        }

        /// <summary>
        /// Prüft, ob eine Datei lesbar ist
        /// </summary>
        public static void CanReadFile(string fileName)
        {
            // A null or empty name counts as nothing to check and returns without an error.
            if (string.IsNullOrEmpty(fileName))
                return;

            // Reading the whole file forces read errors such as locks or faulty media to surface
            // here as exceptions; the data itself is thrown away.
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var buffer = new byte[4096];
                int bytesRead;
                do
                {
                    bytesRead = fileStream.Read(buffer, 0, buffer.Length);
                }
                while (bytesRead > 0);
            }
        }

        /// <summary>
        /// Prüft, ob eine Datei lesbar und nicht leer ist
        /// </summary>
        public static void CanReadNotEmptyFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return;

            // Readability is checked first so a locked or unreadable file fails with its IO error
            // rather than the empty-file message.
            CanReadFile(fileName);

            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (fileStream.Length == 0)
                {
                    throw new ConstraintException(string.Format("Datei ist leer: {0}", fileName));
                }
            }
        }

        /// <summary>
        /// Liefert den Laufwerkstyp für eine Datei
        /// Auch für Dateien in nicht existierenden UNC-Verzeichnisstrukturen werden NetworkDrives korrekt erkannt
        /// </summary>
        public static DriveType GetDriveType(string fileName)
        {
            Guard.ThrowIfNullOrEmpty(fileName, nameof(fileName));
            // UNC paths count as network even when they do not exist, because no DriveInfo is
            // needed for them.
            if (fileName.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
                return DriveType.Network;

            // The first character of the full path is used as the drive letter, so relative paths
            // resolve against the current directory first.
            var info = new DriveInfo(new FileInfo(fileName).FullName.Substring(0, 1));
            return info.DriveType;
        }

        /// <summary>
        /// Prüft, ob die Datei in einem Verzeichnis liegt, das auf einem Netzwerkfreigabe ist.
        /// Dies wird auch für Dateien gemacht, die noch nicht existieren und für Pfade UNC-Pfade
        /// (wie \\server\freigabe) vorausgesetzt, das die freigabe auf einem gemapten driveletter liegt
        /// </summary>
        /// <param name="fileName">Name der Datei</param>
        public static bool FileIsOnNetworkShare(string fileName)
        {
            return GetDriveType(fileName) == DriveType.Network;
        }

        /// <summary>
        /// Prüft, ob die Datei in einem Verzeichnis liegt, das auf einem Netzwerkfreigabe ist.
        /// Falls nicht, wird eine <see cref="InvalidOperationException"/> geworfen.
        /// </summary>
        /// <param name="fileName">Name der Datei</param>
        public static void FileMustBeOnNetworkShare(string fileName)
        {
            // A null or empty name passes without a check.
            if (string.IsNullOrEmpty(fileName))
                return;
            if (FileIsOnNetworkShare(fileName))
                return;

            var fileInfo = new FileInfo(fileName);

            throw new InvalidOperationException(@"Datei liegt nicht im Netzwerk: " + fileInfo.FullName);
        }

        /// <summary>
        /// Verschiebt eine Datei und gibt die alte auf
        /// </summary>
        public static void SafeFileMove(string sourceFileName, string targetFileName)
        {
            // The existing target is moved aside first so it is not lost if the move of the source
            // fails.
            var oldFileExists = File.Exists(targetFileName);
            // A ".old" file already at that path makes the first File.Move throw before anything
            // has changed.
            var oldFileName = $"{targetFileName}.old";
            if (oldFileExists)
                File.Move(targetFileName, oldFileName);

            File.Move(sourceFileName, targetFileName);

            // The old copy is deleted only after the new file sits at the target.
            if (oldFileExists)
                File.Delete(oldFileName);
        }

        /// <summary>
        /// Sucht im Directory nach Dateien *.csv oder *.txt die den Namen in <c>nameFragment</c> beinhalten.
        /// </summary>
        /// <returns>Leerstring oder Dateipfad bzw. Dateiname, falls nur Datei im Pfad</returns>
        [Obsolete("Renamed to FindCsvFileFromNameFragment", true)]
        public static string FindFileFromNameFragment(string directory, string[] nameFragment, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            // CSV files take priority; TXT files are searched only if no CSV file matched.
            var csvResult = FindFileFromNameFragment(directory, "*.csv", nameFragment, searchOption);
            if (csvResult.Length > 0)
                return csvResult;

            return FindFileFromNameFragment(directory, "*.txt", nameFragment, searchOption);
        }

        /// <summary>
        /// Sucht im Directory nach Dateien *.csv oder *.txt die den Namen in <c>nameFragment</c> beinhalten.
        /// </summary>
        /// <returns>Leerstring oder Dateipfad bzw. Dateiname, falls nur Datei im Pfad</returns>
        public static string FindCsvFileFromNameFragment(string directory, string[] nameFragment, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            return FindCsvFileFromNameFragment(directory, nameFragment, new string[0], searchOption);
        }

        /// <summary>
        /// Sucht im Directory nach Dateien *.csv oder *.txt die den Namen in <c>nameFragment</c>, jedoch nicht den Namen in <c>excludeFragments</c> beinhalten.
        /// </summary>
        /// <returns>Leerstring oder Dateipfad bzw. Dateiname, falls nur Datei im Pfad</returns>
        public static string FindCsvFileFromNameFragment(string directory, string[] nameFragment, string[] excludeFragments, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            var csvResult = FindFileFromNameFragment(directory, "*.csv", nameFragment, excludeFragments, searchOption);
            if (csvResult.Length > 0)
                return csvResult;

            return FindFileFromNameFragment(directory, "*.txt", nameFragment, excludeFragments, searchOption);
        }

        /// <summary>
        /// Sucht im Directory nach Dateien, die den Namen in <c>searchPattern</c> beinhalten, und den Namen in <c>nameFragment</c> beinhalten.<br/>
        /// Es wird versucht über  <seealso cref="Directory.GetFiles(string, string, SearchOption)"/> die Dateien zu ermitteln. Wenn der Zugriff nicht möglich ist, wird ein Leerstring zurückgegeben.<br/>
        /// Die einzelnen Namenfragmente (<paramref name="nameFragment"/>) repräsentieren ein UND, d.h. jedes Fragment muss im Namen einer Datei enthalten sein, anderenfalls wird sie nicht berücksichtigt.<br/>
        /// Die Suche stoppt nach einem Erfolg.<br/>
        /// Die Priorität der Suche wird durch die Reihenfolge der <paramref name="nameFragment"/> bestimmt.
        /// </summary>
        /// <param name="directory">Verzeichnisangabe</param>
        /// <param name="searchPattern">Zeichenkette, die vom <see cref="Directory.GetFiles(string path, string searchPattern)"/> Operator unterstützt wird.</param>
        /// <param name="nameFragment">Array von Zeichenketten, welche im Namen der Datei sein müssen. Die Zeichenkette ist Case-I</param>
        /// <param name="searchOption">Legt fest, ob bei der Suche auch Unterverzeichnisse einbezogen werden sollen.</param>
        /// <returns>Leerstring oder Dateipfad bzw. Dateiname, falls nur Datei im Pfad</returns>
        public static string FindFileFromNameFragment(string directory, string searchPattern, string[] nameFragment, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            return FindFileFromNameFragment(directory, searchPattern, nameFragment, new string[0], searchOption);
        }

        /// <summary>
        /// Sucht im Directory nach Dateien, die den Namen in <c>searchPattern</c> beinhalten, die den Namen in <c>nameFragment</c> beinhalten, jedoch nicht den Namen in <c>excludeFragments</c> beinhalten.<br/>
        /// Es wird versucht über  <seealso cref="Directory.GetFiles(string, string, SearchOption)"/> die Dateien zu ermitteln. Wenn der Zugriff nicht möglich ist, wird ein Leerstring zurückgegeben.<br/>
        /// Die einzelnen Namenfragmente (<paramref name="nameFragment"/>) repräsentieren ein UND, d.h. jedes Fragment muss im Namen einer Datei enthalten sein, anderenfalls wird sie nicht berücksichtigt.<br/>
        /// Die Suche stoppt nach einem Erfolg.<br/>
        /// Die Priorität der Suche wird durch die Reihenfolge der <paramref name="nameFragment"/> bestimmt.
        /// </summary>
        /// <param name="directory">Verzeichnisangabe</param>
        /// <param name="searchPattern">Zeichenkette, die vom <see cref="Directory.GetFiles(string path, string searchPattern)"/> Operator unterstützt wird.</param>
        /// <param name="nameFragment">Array von Zeichenketten, welche im Namen der Datei sein müssen. Die Zeichenkette ist Case-I</param>
        /// <param name="excludeFragments">Array von Zeichenketten, welche im Namen der Datei nicht sein dürfen. Die Zeichenkette ist Case-I</param>
        /// <param name="searchOption">Legt fest, ob bei der Suche auch Unterverzeichnisse einbezogen werden sollen.</param>
        /// <returns>Leerstring oder Dateipfad bzw. Dateiname, falls nur Datei im Pfad</returns>
        public static string FindFileFromNameFragment(string directory, string searchPattern, string[] nameFragment, string[] excludeFragments, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            Guard.ThrowIfNullOrEmpty(directory, nameof(directory));
            Guard.ThrowIfNullOrEmpty(searchPattern, nameof(searchPattern));
            Guard.ThrowIfNull(nameFragment, nameof(nameFragment));
            Guard.ThrowIfNull(excludeFragments, nameof(excludeFragments));

            try
            {
                var files = Directory.GetFiles(directory, searchPattern, searchOption);
                // The outer loop runs over fragments, so all files are tested against the first
                // fragment before any file is tested against the next; an empty fragment array
                // always gives an empty string.
                for (var currentFragmentId = 0; currentFragmentId < nameFragment.Length; ++currentFragmentId)
                {
                    foreach (var filePath in files)
                    {
                        var fileName = Path.GetFileName(filePath);
                        // A file matches when it contains the current fragment and none of the
                        // excluded fragments, both ignoring case.
                        if (fileName.Contains(nameFragment[currentFragmentId], StringComparison.OrdinalIgnoreCase) && !excludeFragments.Any(s => fileName.Contains(s, StringComparison.OrdinalIgnoreCase)))
                            return filePath;
                    }
                }

                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                // Only missing access is caught; a directory that does not exist still throws
                // DirectoryNotFoundException.
                return string.Empty;
            }
        }


        /// <summary>
        ///   Ermittelt die Kodierung einer Datei anhand der Byte-Order-Marks.
        ///   Ohne Byte-Order-Mark wird die Kodierung aus dem Dateiinhalt abgeleitet.
        /// </summary>
        /// <param name="fileName">Dateiname</param>
        /// <remarks>
        ///   Siehe http://www.unicode.org/faq/utf_bom.html#BOM
        /// </remarks>
        public static Encoding GetEncoding(string fileName)
        {
            try
            {
                // Files shorter than four bytes leave the remaining bytes 0, which cannot form the
                // UTF-32 mark checked below.
                var encodingMark = new byte[4];
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Die ersten 4 Bytes sind die wichtigsten.
                    stream.Read(encodingMark, 0, 4);
                }

                if (encodingMark[0] == 0x2b && encodingMark[1] == 0x2f && encodingMark[2] == 0x76)
                    return Encoding.UTF7;

                // The checks run from longest to shortest-matching marks as listed; FF FE is
                // tested before the UTF-32 mark, so a UTF-32 little-endian file is reported as
                // Unicode.
                if (encodingMark[0] == 0xef && encodingMark[1] == 0xbb && encodingMark[2] == 0xbf)
                    return Encoding.UTF8;

                if (encodingMark[0] == 0xff && encodingMark[1] == 0xfe)
                    return Encoding.Unicode; //little endian ucs-2

                if (encodingMark[0] == 0xfe && encodingMark[1] == 0xff)
                    return Encoding.BigEndianUnicode; //big endian ucs-2

                if (encodingMark[0] == 0x00 && encodingMark[1] == 0x00 && encodingMark[2] == 0xfe && encodingMark[3] == 0xff)
                    return Encoding.UTF32;
            }
            catch (Exception)
            {
            }
            // Without a recognised byte order mark, and also after any read error, the content is
            // scanned instead.
            return DetectEncodingFromContent(fileName);
        }

        private static Encoding DetectEncodingFromContent(string fileName)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = new StreamReader(stream, Encoding.Default, false))
                {
                    // The file is read as Encoding.Default so that UTF-8 umlauts show up as the
                    // marker character.
                    while (reader.Peek() > -1)
                    {
                        var line = reader.ReadLine();
                        if (line.Contains(UTF8Marker))
                        {
                            return Encoding.UTF8;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // When no marker is found, or reading fails, the system default code page is assumed.
            return Encoding.Default;
        }
        #endregion

        #endregion
    }
}
