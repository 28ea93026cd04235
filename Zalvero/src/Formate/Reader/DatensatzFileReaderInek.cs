/*
 * Reads one case per line from a single text file with no header, using the file's line count as
 * Count. Each line is turned into a Datensatz through the specification's ZertifizierungInput, and
 * the raw line is kept as OriginalString. The Obsolete attribute with error set to true makes any
 * use of the class a compile error.
 */
using System;
using Zalvero.Common;
using Zalvero.Grouper;

namespace Zalvero.Formate.Reader
{
    [Obsolete("Deprecated", true)]
    public sealed class DatensatzFileReaderInek : DatensatzFileReader
    {

        public DatensatzFileReaderInek(IDrgSpezifikation spec, string fileName)
            : base(fileName, IOHelper.CountFileLines(fileName))
        {
            this.Spezifikation = spec;
        }

        public IDrgSpezifikation Spezifikation { get; private set; }

        protected override IGroupableFall PrepareCurrentDatensatz(string currentLine)
        {
            return DatensatzFileReaderInek.GetFall(Spezifikation, currentLine);
        }

        /// <summary>
        /// spec is dereferenced here, so a null spec throws before any Datensatz is built.
        /// </summary>
        public static IGroupableFall GetFall(IDrgSpezifikation spec, string zertInputLine)
        {
            return new Datensatz()
            {
                Spec = spec,
                GrouperInput = spec.ZertifizierungInput(zertInputLine),
                OriginalString = zertInputLine
            };
        }

        protected override bool HasHeadline(string file)
        {
            return false;
        }

        protected override void CloseOtherFiles()
        {
            //nichts tun - nur eine Datei
        }
    }
}
