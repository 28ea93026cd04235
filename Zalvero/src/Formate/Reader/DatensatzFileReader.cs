/*
 * Reads cases from a text file one line at a time for the DatensatzReader base, leaving the
 * conversion of a line into a case to a subclass. OpenStreams opens the stream through a factory,
 * takes the encoding from the file path and skips a header row when the subclass reports one.
 * ResetCore closes and reopens the stream, so reading starts again at the first data row.
 * ReadNextCore skips empty lines and treats the end of the stream as the end of data; after
 * disposal, the members that check the flag throw ObjectDisposedException.
 */
using System;
using System.IO;
using Zalvero.Common;

namespace Zalvero.Formate.Reader
{
    public abstract class DatensatzFileReader : DatensatzReader
    {
        private Stream stream;
        private StreamReader reader;
        private readonly string mainFile;
        /// <summary>
        /// Returned by Count exactly as the caller passed it. It is not derived from the lines
        /// actually read.
        /// </summary>
        private readonly int _fälle;
        private readonly Func<Stream> _openFileFunction;
        private bool disposed;

        protected DatensatzFileReader(string mainfile, int anzahlFälle)
            : this(() => new FileStream(mainfile, FileMode.Open, FileAccess.Read, FileShare.Read), mainfile, anzahlFälle)
        { }


        /// <summary>
        /// OpenStreams runs here, so a subclass's HasHeadline is called before that subclass's
        /// constructor body has run.
        /// </summary>
        protected DatensatzFileReader(Func<Stream> openFileFunction, string mainfile, int anzahlFälle)
        {
            this._openFileFunction = openFileFunction;
            this.mainFile = mainfile;
            this._fälle = anzahlFälle;

            OpenStreams();
        }

        public override int Count { get { return _fälle; } }

        private string ReadNextLine(StreamReader reader)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader");
            }

            // Peek returns -1 at the end of the stream. The empty string returned here is the end
            // signal that ReadNextCore checks.
            if (reader.Peek() == -1)
            {
                return string.Empty;
            }

            string line = reader.ReadLine();
            // * Solange die gelesene Zeile einen Leerstring ist,
            // * müssen alle Leerzeilen überlesen werden.
            while (line.Length == 0)
            {
                // Only zero-length lines are skipped; a line holding spaces is returned as data.
                // For example, two blank lines followed by a record yield the record, while blank
                // lines at the end of the file yield the empty end signal.
                if (reader.Peek() == -1)
                {
                    return string.Empty;
                }
                line = reader.ReadLine();
            }
            return line;
        }

        protected sealed override bool ReadNextCore()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader");
            }

            string line = this.ReadNextLine(this.reader);
            // An empty result means no data line is left, so the current case is cleared and false
            // is returned.
            if (line.Length == 0)
            {
                currentDatensatz = null;
                return false;
            }
            currentDatensatz = PrepareCurrentDatensatz(line);
            return true;
        }

        protected abstract IGroupableFall PrepareCurrentDatensatz(string currentLine);


        protected override void ResetCore()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader");
            }

            Close();
            OpenStreams();
        }

        private void OpenStreams()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader");
            }

            // The headline check and the encoding both use the file path rather than the opened
            // stream, even when a custom stream factory was passed.
            bool has_headline = HasHeadline(this.mainFile);
            var encoding = IOHelper.GetEncoding(this.mainFile);
            this.stream = this._openFileFunction.Invoke();
            this.reader = new StreamReader(this.stream, encoding);
            if (has_headline)
            {
                // Exactly one line is discarded as the header before the first data row.
                this.reader.ReadLine(); // es gibt eine Headline
            }
        }

        protected abstract bool HasHeadline(string file);

        public sealed override void Close()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader");
            }

            // Close does not set disposed, which lets ResetCore open the streams again right after
            // calling it.
            reader.Close();
            stream.Close();

            CloseOtherFiles();
        }

        protected abstract void CloseOtherFiles();

        /// <summary>
        /// Errors raised while disposing the reader or the stream are ignored, so base.Dispose
        /// always runs. A repeated call skips the release but still reaches base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    if (this.reader != null)
                    {
                        try
                        {
                            this.reader.Dispose();
                        }
                        catch (Exception)
                        {
                            //egal
                        }
                    }
                    this.reader = null;

                    if (this.stream != null)
                    {
                        try
                        {
                            this.stream.Dispose();
                        }
                        catch (Exception)
                        {
                            //egal
                        }
                    }
                    this.stream = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
            // Set only after the base has finished disposing, so from here on every checking
            // member throws.
            this.disposed = true;
        }
    }
}
