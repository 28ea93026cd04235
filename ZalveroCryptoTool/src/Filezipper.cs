/*
 * Packs in-memory file contents into one zip archive on disk and raises a progress event after
 * each entry is written. The constructor only stores the list and the output path. CreateZipFile
 * does the work: it writes one entry per TempFile under its bare file name, then can add a
 * manifest entry listing each file name with the lowercase hex MD5 of its contents.
 * ZipArchiveExtensions supplies the helper that turns a byte array into an entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;

namespace Zalvero.CryptoTool
{
    class Filezipper
    {
        private readonly List<TempFile> _TempFiles;
        private readonly string _OutputFileName;
        public Filezipper(List<TempFile> tempFiles, string outputFileName)
        {
            Guard.ThrowIfNull(tempFiles, "tempFiles");
            Guard.ThrowIfNullOrWhiteSpace(outputFileName, "outputFileName");

            _TempFiles = tempFiles;
            _OutputFileName = outputFileName;
        }
        public void CreateZipFile(bool filesArePseudomized)
        {
            // FileMode.Create overwrites an existing file. The archive is disposed before the
            // stream, so its central directory is written before the file closes.
            using (FileStream fs = new FileStream(_OutputFileName, FileMode.Create))
            {
                using (ZipArchive zipArch = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    for (int i = 0; i < _TempFiles.Count; i++)
                    {
                        // Only the last path segment becomes the entry name, so any folder part of
                        // FileName is dropped.
                        zipArch.CreateEntryFromBuffer(_TempFiles[i].Contents, Path.GetFileName(_TempFiles[i].FileName));
                        // Progress is computed before the current entry is counted. With 4 files
                        // it reports 0, 25, 50 and 75, never 100, and the label runs from 0/4 to
                        // 3/4.
                        int progressPercentage = (int)Math.Floor((double)i / _TempFiles.Count * 100);
                        OnProgressChanged(new ProgressChangedEventArgs(progressPercentage, string.Format("{0:0}/{1:0}", i, _TempFiles.Count)));
                    }
                    if (filesArePseudomized)
                    {
                        zipArch.CreateEntryFromBuffer(Md5(_TempFiles), "__ZalveroCrypto.md5");
                    }
                }
            }
        }
        public event ProgressChangedEventHandler ProgressChanged;
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }
        /// <summary>
        /// The writer is disposed inside this block, which flushes its buffered text into the
        /// stream before ToArray reads it. ToArray still works on the closed MemoryStream.
        /// </summary>
        private static byte[] Md5(IEnumerable<TempFile> tempFiles)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    foreach (var file in tempFiles)
                    {
                        writer.WriteLine(string.Format("{0}={1}", Path.GetFileName(file.FileName), FileMd5(file.Contents)));
                    }
                }
                return stream.ToArray();
            }
        }
        private static string FileMd5(byte[] stream)
        {
            using (var md5 = MD5.Create())
            {
                // ComputeHash returns 16 bytes. BitConverter renders them as "AB-CD-…", which this
                // turns into 32 lowercase hex characters.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
    public static class ZipArchiveExtensions
    {
        public static void CreateEntryFromBuffer(this ZipArchive archive, byte[] buffer, string entryName)
        {
            var entry = archive.CreateEntry(entryName);
            // The entry stream is disposed before returning, because Create mode needs it closed
            // before another entry can be opened.
            using (var source = new MemoryStream(buffer))
            using (var stream = entry.Open())
            {
                source.CopyTo(stream);
            }
        }
    }
}
