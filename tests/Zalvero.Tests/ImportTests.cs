using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using Zalvero.Common.ImportFramework;
using Zalvero.DataStorage;

namespace Zalvero.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportAusDataTableÜbernimmtZeilenMitHausUndDatenlieferung()
        {
            var quelle = new Leistungsdaten.FallDataTable();
            foreach (var nummer in new[] { "F1", "F2", "F1" })
            {
                var fall = quelle.NewFallRow();
                fall.KHinternesKennzeichen = nummer;
                fall.Aufnahmedatum = new DateTime(2020, 1, 1, 8, 0, 0);
                fall.SetTypHFANull();
                quelle.Rows.Add(fall);
            }
            var daten = new Leistungsdaten();
            IImportRowSource import = new ImportFallDataTableSource(quelle, 7, 3) { ImportResultDataset = daten };

            import.ImportRowsIntoDataSet(((ImportFallSource)import).Fallnummern());

            Assert.Equal("Fall", import.Name);
            var zeilen = daten.Fall.Rows.Cast<Leistungsdaten.FallRow>().ToList();
            Assert.Equal(new[] { "F1", "F2", "F1" }, zeilen.Select(z => z.KHinternesKennzeichen));
            Assert.All(zeilen, z =>
            {
                Assert.Equal((7, 3), (z.HausNr, z.DlNr));
                Assert.Equal(new DateTime(2020, 1, 1, 8, 0, 0), z.Aufnahmedatum);
                Assert.True(z.IsNull("TypHFA"));
                Assert.Equal(DataRowState.Added, z.RowState);
            });
            Assert.Equal(new HashSet<string> { "F1", "F2" }, ((ImportFallSource)import).Fallnummern());
        }
    }
}
