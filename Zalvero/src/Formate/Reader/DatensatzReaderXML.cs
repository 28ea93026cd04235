/*
 * Reads cases from an XML document whose Faelle element must be in the expected namespace. The
 * constructor first counts the cases in one pass over a separately opened stream, then calls
 * ResetCore, which opens a new stream and moves just inside Faelle. ReadNextCore then has
 * Datensatz.ReadXml read one case at a time until it returns null. The stream factory is called
 * twice at construction and once per reset, so it must return a new stream positioned at the start
 * each time.
 */
using System;
using System.IO;
using System.Xml;
using Zalvero.Grouper;

namespace Zalvero.Formate.Reader
{
    public class DatensatzReaderXml : DatensatzReader
    {
        private readonly string _fileName;
        private readonly string _expectedNamespace;
        private readonly Func<Stream> _openStreamFunction;
        private readonly int _fälle;

        private readonly Func<string, IGrouperSpezifikation> GrouperManagerFunc;

        public DatensatzReaderXml(Func<string, IGrouperSpezifikation> specFunc, string fileName, string expectedNamespace)
            : this(specFunc, () => new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read), expectedNamespace)
        {
            // Assigned only after the chained constructor has finished. During that constructor's
            // ResetCore the field is still null, so Close returns before touching the XmlReader,
            // which does not exist yet.
            this._fileName = fileName;
        }

        public DatensatzReaderXml(Func<string, IGrouperSpezifikation> specFunc, Func<Stream> openFileFunction, string expectedNamespace)
        {
            if (specFunc == null)
            {
                throw new ArgumentNullException("specFunc");
            }

            this.GrouperManagerFunc = specFunc;
            this._openStreamFunction = openFileFunction;
            this._expectedNamespace = expectedNamespace;
            this._fälle = DatensatzReaderXml.CountFälle(openFileFunction);
            ResetCore();
        }


        public override int Count { get { return _fälle; } }

        private void OpenStreams(Func<Stream> func)
        {
            // Setting XmlResolver to null stops the reader from resolving external resources such
            // as DTDs.
            this.XmlReader = new XmlTextReader(func.Invoke()) { XmlResolver = null };
        }

        protected XmlReader XmlReader { get; private set; }

        protected override void ResetCore()
        {
            Close();
            OpenStreams(this._openStreamFunction);
            while (this.XmlReader.Read())
            {
                // The name and the namespace are compared ignoring case, and the first matching
                // element is used. If there is no Faelle element, the loop simply runs to the end
                // of the document without an error.
                if (this.XmlReader.NodeType == XmlNodeType.Element &&
                    this.XmlReader.Name.Equals("Faelle", StringComparison.OrdinalIgnoreCase))
                {
                    if (!this.XmlReader.NamespaceURI.Equals(this._expectedNamespace, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new DatensatzReaderValidationException("XML-Namespace entspricht nicht dem erwarteten Wert");
                    }
                    // Consuming the start tag leaves the reader at Faelle's first child, which is
                    // where ReadNextCore begins.
                    this.XmlReader.ReadStartElement("Faelle");
                    break;
                }
            }
        }

        public override void Close()
        {
            if (this._fileName == null)
            {
                return;
            }

            this.XmlReader.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        protected override bool ReadNextCore()
        {
            // A null result marks the end of the cases and makes the method return false.
            currentDatensatz = Datensatz.ReadXml(this.XmlReader, this.GrouperManagerFunc);
            return currentDatensatz != null;
        }

        public static int CountFälle(Func<Stream> openStream)
        {
            int z = 0;
            using (var stream = openStream.Invoke())
            {
                using (var reader = new XmlTextReader(stream) { XmlResolver = null })
                {
                    while (reader.Read())
                    {
                        // Counts closing Fall tags at any depth, ignoring the case of the name. An
                        // element written as <Fall/> produces no EndElement node in XmlTextReader,
                        // so it is not counted.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals("Fall", StringComparison.OrdinalIgnoreCase))
                        {
                            z += 1;
                        }
                    }
                    reader.Close();
                }
            }
            return z;
        }
    }
}
