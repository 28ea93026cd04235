/*
 * Tests three CryptoTool pieces: the password complexity rule, the IstHessen check on IK strings,
 * and Filezipper. Filezipper packs TempFile objects, which are built from bytes or from a file
 * path, into a zip. The zipper test writes into a fresh temp folder and reads each archive back
 * through Eintraege, so entry names and contents are compared as text.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;
using Zalvero.CryptoTool;

namespace Zalvero.Tests
{
    public class CryptoToolTests
    {
        /// <summary>
        /// Each rejected password breaks one rule that the accepted one keeps, so a failure points
        /// at the single rule that changed.
        /// </summary>
        [Theory]
        [InlineData("Abcdef1!", true)]
        [InlineData("Abcde1!", false)]   // 7 Zeichen
        [InlineData("Abcdefg!", false)]  // keine Ziffer
        [InlineData("ABCDEF1!", false)]  // kein Kleinbuchstabe
        [InlineData("abcdef1!", false)]  // kein Großbuchstabe
        [InlineData("Abcdef12", false)]  // kein Sonderzeichen
        public void PasswortKomplex(string kennwort, bool komplex)
        {
            Assert.Equal(komplex, PasswordViewModel.IsComplex(kennwort));
        }

        [Fact]
        public void IstHessenPrueftLandImIk()
        {
            // The accepted and the rejected IK differ only in their fourth character. A
            // three-character string and null must give false rather than throw.
            Assert.True(PseudomizeTaskList.IstHessen("260612345"));
            Assert.False(PseudomizeTaskList.IstHessen("260712345"));
            Assert.False(PseudomizeTaskList.IstHessen("260"));
            Assert.False(PseudomizeTaskList.IstHessen(null));
        }

        [Fact]
        public void FilezipperPacktDateienUndMd5Liste()
        {
            var ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ordner);
            try
            {
                var quelle = Path.Combine(ordner, "quelle.txt");
                File.WriteAllText(quelle, "KH;1");
                var dateien = new List<TempFile>
                {
                    new TempFile(Encoding.ASCII.GetBytes("abc"), "Fall.csv"),
                    new TempFile(quelle, "Krankenhaus.csv")
                };

                var pseudonymisiert = Path.Combine(ordner, "P21.zip");
                // With true the archive gains a checksum entry holding one "name=hex digest" line
                // per file, in list order, each ending with a newline.
                new Filezipper(dateien, pseudonymisiert).CreateZipFile(true);
                Assert.Equal(new Dictionary<string, string>
                {
                    ["Fall.csv"] = "abc",
                    ["Krankenhaus.csv"] = "KH;1",
                    ["__ZalveroCrypto.md5"] = "Fall.csv=900150983cd24fb0d6963f7d28e17f72\nKrankenhaus.csv=0e631b31bdfa4dc933eb0b82304eaf10\n"
                }, Eintraege(pseudonymisiert));

                var unveraendert = Path.Combine(ordner, "P21-2.zip");
                new Filezipper(dateien, unveraendert).CreateZipFile(false);
                Assert.Equal(new[] { "Fall.csv", "Krankenhaus.csv" }, Eintraege(unveraendert).Keys);
            }
            finally
            {
                // The recursive delete in finally removes the folder and both archives even when
                // an assertion fails.
                Directory.Delete(ordner, true);
            }
        }

        private static Dictionary<string, string> Eintraege(string zipDatei)
        {
            using (var archiv = new ZipArchive(File.OpenRead(zipDatei), ZipArchiveMode.Read))
            {
                // ToDictionary reads every entry eagerly, before the using block disposes the
                // archive and the file stream it owns. CRLF is folded to LF so the expected texts
                // don't depend on how line endings were written.
                return archiv.Entries.ToDictionary(e => e.FullName, e =>
                {
                    using (var leser = new StreamReader(e.Open()))
                        return leser.ReadToEnd().Replace("\r\n", "\n");
                });
            }
        }
    }
}
