/*
 * Covers smaller grouper parts: the type-8 cut of the effective weight, and FDA and IBR catalogue
 * lookups. It also covers MindestmengenManager.NotSupported, the date parsing helpers and
 * Date.getDays, and ZipStreamReader unpacking an archive built in memory. Inputs are built inline
 * and the results are compared with exact values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;
using Zalvero.Common.Kataloge;
using Zalvero.Grouper;
using Zalvero.Grouper.Core;

namespace Zalvero.Tests
{
    public partial class GrouperTests
    {
        [Fact]
        public void GewichtTyp8WirdEinmalGekürzt()
        {
            var erg = new GewichtungsErgebnis(1.2345, 1.2345, GewichtungsKategorie.Normlieger, 0, 8);
            // For type 8 the effective weight is 0.8 of the relative weight, rounded to three
            // decimals: 1.2345 × 0.8 = 0.9876, which becomes 0.988, while the relative weight
            // stays as given.
            Assert.Equal(0.988, erg.Effektivgewicht);
            Assert.Equal(1.2345, erg.Relativgewicht);

            var ext = new GewichtungsErgebnisExtended(new GewichtungsErgebnis(1.0, 1.0, GewichtungsKategorie.Normlieger, 0, 8),
                new DateTime(2024, 1, 1), new DateTime(2024, 1, 5), 8, 4, 1, 1, null);
            // Wrapping an already reduced result keeps 0.8 rather than 0.64, so the cut is applied
            // once.
            Assert.Equal(0.8, ext.Effektivgewicht);
            // Type 1 leaves the weight untouched.
            Assert.Equal(1.2345, new GewichtungsErgebnis(1.2345, 1.2345, GewichtungsKategorie.Normlieger, 0, 1).Effektivgewicht);
        }

        private sealed class TestIbr : InvestitionsBewertungsrelationenKatalog
        {
            /// <summary>
            /// The first dictionary maps base DRG codes to the value IbrJeFall returns; a code
            /// missing from it yields 0.0.
            /// </summary>
            public TestIbr() : base(new Dictionary<string, double> { { "F62", 0.08 } }, new Dictionary<string, double>(), new Dictionary<string, double>()) { }
        }

        [Fact]
        public void FdaIbrUndMindestmengen()
        {
            var fda = new FdaKatalog(new Dictionary<string, DrgFda>
            {
                { "F62A", new DrgFda(DrgFdaFaktor.GetFaktor(FdaKategorie.NichtMengenanfälligeLeistung), 0.3m, DrgFdaFaktor.Keine, null) }
            });
            // This category's factor is 0.5, and with true the reported category is Keine.
            Assert.Equal(0.5m, fda.Kategorien("F62A", false).Single().FdaFaktor);
            Assert.Equal(FdaKategorie.Keine, fda.Kategorien("F62A", true).Single().Kategorie);
            // Without a catalogue, any DRG gets a single entry with factor 1.0.
            Assert.Equal(1.0m, new FdaKatalog(null).Kategorien("X01A", false).Single().FdaFaktor);

            Assert.Equal(0.08, new TestIbr().IbrJeFall("F62"));
            Assert.Equal(0.0, new TestIbr().IbrJeFall("X01"));

            var ops = new ProzedurCode(1, "5-820.00", "", null);
            Assert.True(MindestmengenManager.NotSupported.Single().Mindestmengengruppe(ops).IsNone);
        }

        [Fact]
        public void DatumsprüfungenUndTageszählung()
        {
            Assert.True(GrouperEngineBase.TryParseDateJJJJMMTT("20240229", out DateTime d));
            Assert.Equal(new DateTime(2024, 2, 29), d);
            // 2023 is no leap year, so 29 February fails; year 0000 and a leading minus are
            // refused as well.
            Assert.False(GrouperEngineBase.TryParseDateJJJJMMTT("20230229", out d));
            Assert.False(GrouperEngineBase.TryParseDateJJJJMMTT("00000101", out d));
            Assert.False(GrouperEngineBase.TryParseDateJJJJMMTT("-0010101", out d, out long l));
            Assert.True(GrouperEngineBase.TryParseDateJJJJMMTTHHMM("202402291230", out d, out l));
            // The long holds the input's digits read as a number.
            Assert.Equal(202402291230L, l);
            Assert.False(GrouperEngineBase.TryParseDateJJJJMMTTHHMM("000001011230", out d));
            // With true an eight-digit date is accepted and the time becomes 23:59.
            Assert.True(GrouperEngineBase.TryParseDateJJJJMMTTHHMM("20240229", out d, true));
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 0), d);
            Assert.False(GrouperEngineBase.IsValidDate("00000101"));

            // Both dates are in month 0, and days 1 and 31 give 30, so the count is the difference
            // rather than inclusive.
            Assert.Equal(30, Date.getDays(new Date(2020, 0, 1, 0, 0, 0), new Date(2020, 0, 31, 0, 0, 0)));
        }

        [Fact]
        public void ZipEintragWirdEntpackt()
        {
            var zip = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable after the archive is disposed. The writer is
            // disposed first, so the text reaches the entry before the archive writes its
            // directory.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var w = new StreamWriter(archive.CreateEntry("a.txt").Open(), Encoding.ASCII))
            {
                w.Write("hello");
            }

            // UnzipData returns a stream over the content of the archive's single entry.
            using (var r = new StreamReader(ZipStreamReader.UnzipData(zip.ToArray())))
            {
                Assert.Equal("hello", r.ReadToEnd());
            }
        }
    }
}
