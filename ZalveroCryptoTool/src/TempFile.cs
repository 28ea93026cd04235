using System.IO;

namespace Zalvero.CryptoTool
{
    /// <summary>
    /// One file for the zip, held in memory; FileName is its entry name.
    /// </summary>
    public class TempFile
    {
        public TempFile(byte[] contents, string fileName)
        {
            Contents = contents;
            FileName = fileName;
        }

        /// <summary>
        /// An unchanged input: its contents are read now.
        /// </summary>
        public TempFile(string sourcePath, string fileName)
            : this(File.ReadAllBytes(sourcePath), fileName)
        {
        }

        public byte[] Contents { get; }

        public string FileName { get; }
    }
}
