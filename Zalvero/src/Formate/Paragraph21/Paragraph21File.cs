/*
 * Gives typed access to the lines of a Paragraph21 file, either read lazily from disk through a
 * caller-supplied parse function or served from an in-memory list. Both constructors settle the
 * single IK number and the line count up front, and the file constructor does this by reading the
 * whole file twice. ReadLines picks the source by whether the list exists, and both paths call
 * BeforeYieldLine on each line before handing it out. The static Formaterkennung helpers choose a
 * format version from the first line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public abstract class Paragraph21File<T> : IParagraph21File where T : IParagraph21Line
    {
        /// <summary>
        /// Set only by the file constructor; it turns one raw text line into a line object, or
        /// returns null to have that line skipped.
        /// </summary>
        private readonly Func<string, Paragraph21Version, T> _lineFunc;
        /// <summary>
        /// Null for file-backed instances, which is how ReadLines tells the two sources apart.
        /// </summary>
        private readonly List<T> _lines;
        private readonly string _iknr;

        public abstract string Name { get; }

        protected Paragraph21File(IParagraph21Satz satz, string fileName, Paragraph21Version version, Func<string, Paragraph21Version, T> lineFunc, bool allowMultipleIknr = false)
        {
            Satz = satz;
            FileName = fileName;
            Version = version;
            // Must be assigned before the reads below, since ReadLinesFromFile calls it for every
            // line.
            _lineFunc = lineFunc;

            // Lines with differing IK values, such as "1" and "2", raise Paragraph21FileException
            // unless allowMultipleIknr is set, and an empty file leaves _iknr null.
            var lIk = ReadLinesFromFile(distinct: false).Select(line => line.IK).Distinct().ToList();
            if (!allowMultipleIknr && lIk.Count > 1)
                throw new Paragraph21FileException("Datei enthält mehr als eine IKNR: " + fileName);
            this._iknr = lIk.FirstOrDefault();

            // Counts parsed lines only: blank lines, the headline and lines the parse function
            // rejects are not included.
            NumberOfLines = ReadLinesFromFile(distinct: false).Count();
        }

        protected Paragraph21File(IParagraph21Satz satz, IEnumerable<T> lines, Paragraph21Version version, bool allowMultipleIknr = false)
        {
            Satz = satz;
            FileName = string.Empty;
            Version = version;
            _lines = new List<T>(lines);

            if (!allowMultipleIknr)
            {
                if (_lines.Select(line => line.IK).Distinct().Count() > 1)
                    throw new Paragraph21FileException(Name + "-Datei enthält mehr als eine IKNR");
            }

            // With allowMultipleIknr set, the first IK in list order is the one kept.
            this._iknr = _lines.Select(line => line.IK).Distinct().FirstOrDefault();
            NumberOfLines = _lines.Count;
        }

        public IParagraph21Satz Satz { get; }

        public virtual IEnumerable<T> ReadLines()
        {
            return ReadLines(distinct: false);
        }

        public virtual IEnumerable<T> ReadLines(bool distinct)
        {
            if (_lines == null)
                return ReadLinesFromFile(distinct);

            return ReadLinesFromCollection();
        }

        /// <summary>
        /// Hook for subclasses, called once per line on every enumeration, before the line is
        /// returned.
        /// </summary>
        protected virtual void BeforeYieldLine(T line)
        {

        }

        private IEnumerable<T> ReadLinesFromCollection()
        {
            foreach (var entry in _lines)
            {
                BeforeYieldLine(entry);
                yield return entry;
            }
        }

        private static bool IsLineEmpty(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return true;

            // A line made only of separators and whitespace, such as " ; ;", counts as empty.
            return s.Split(';').All(x => string.IsNullOrWhiteSpace(x));
        }

        private IEnumerable<T> ReadLinesFromFile(bool distinct)
        {
            // The iterator body runs only when it is enumerated, so the file is opened then, and
            // opened again on each new enumeration.
            var headlineExists = Paragraph21Helper.FileHasHeadline(this.FileName);
            int lineNumber = 0;
            var _uniqueLines = new HashSet<string>();
            var encoding = IOHelper.GetEncoding(this.FileName);

            using (var stream = new FileStream(this.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new StreamReader(stream, encoding))
            {
                while (reader.Peek() > -1)
                {
                    var line = reader.ReadLine();
                    // lineNumber counts every physical line, including skipped blank ones, so
                    // LineNumber matches the line's position in the file.
                    lineNumber++;

                    if (IsLineEmpty(line))
                        continue;

                    if (lineNumber == 1 && headlineExists)
                        continue;

                    // With distinct set, repeats are found by exact raw text, before parsing.
                    if (distinct && _uniqueLines.Contains(line))
                        continue;

                    if (distinct)
                        _uniqueLines.Add(line);

                    var lp21Line = _lineFunc(line, this.Version);
                    if (lp21Line == null)
                        continue;

                    BeforeYieldLine(lp21Line);

                    lp21Line.LineNumber = lineNumber;
                    yield return lp21Line;
                }

                reader.Close();
            }
        }

        public int NumberOfLines { get; }

        public string FileName { get; }

        public string Iknr
        {
            get
            {
                // _iknr is null when no line was available; the message names the file, or gives
                // Name when there is no file.
                if (this._iknr == null)
                {
                    if (string.IsNullOrEmpty(this.FileName))
                        throw new InvalidOperationException("Keine IKNR ausgelesen: Datei " + this.Name);
                    else
                        throw new InvalidOperationException("Keine IKNR ausgelesen: " + this.FileName);
                }
                else
                {
                    return this._iknr;
                }
            }
        }

        public Paragraph21Version Version { get; }

        public virtual bool SupportsUniqueKeys => true;

        public IEnumerable<string> UniqueKeyViolations()
        {
            if (!SupportsUniqueKeys)
                throw new NotSupportedException();

            var uniqueKeys = new HashSet<string>();

            foreach (var line in ReadLines())
            {
                // Every repeat of a key is yielded, so a key that appears three times is reported
                // twice.
                if (uniqueKeys.Contains(line.UniqueKey))
                    yield return line.UniqueKey;
                else
                    uniqueKeys.Add(line.UniqueKey);
            }
        }

        /// <summary>
        /// Only the very first line, headline included, is passed to erkennFunc, and an empty file
        /// yields defaultValue.
        /// </summary>
        protected static Paragraph21Version Formaterkennung(string fileName, Func<string, Paragraph21Version> erkennFunc, Paragraph21Version defaultValue, ErrorLog log)
        {
            var encoding = IOHelper.GetEncoding(fileName);

            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))

            using (var reader = new StreamReader(stream, encoding))
            {
                if (reader.Peek() > -1)
                {
                    string firstline = reader.ReadLine();

                    return erkennFunc(firstline);
                }

                reader.Close();
            }

            return defaultValue;
        }

        /// <summary>
        /// Skips a detected headline and decides from the next line even if it is blank; no lines
        /// at all gives defaultValue.
        /// </summary>
        protected static Paragraph21Version Formaterkennung(IEnumerable<string> lines, Func<string, Paragraph21Version> erkennFunc, Paragraph21Version defaultValue)
        {
            if (lines == null)
            {
                return defaultValue;
            }

            var fileHasHeadline = Paragraph21Helper.FileHasHeadline(lines);
            int lineNumber = 0;

            foreach (var line in lines)
            {
                lineNumber++;

                if (lineNumber == 1 && fileHasHeadline)
                    continue;
                return erkennFunc(line);
            }

            return defaultValue;
        }
    }
}
