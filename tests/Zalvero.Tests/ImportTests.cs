/*
 * Tests import into the Leistungsdaten dataset and the GültigeFälleFilter. The first test writes
 * six Paragraph21 CSV files into a temp folder and opens them as a Paragraph21Satz. It then runs
 * one importer per file into a shared Leistungsdaten with a wanted-case set and reads every table
 * back. The second test imports a FallDataTable directly through ImportFallDataTableSource. The
 * filter tests build detached GültigeFälle rows with Zeile and check each criterion as a row match
 * and as the condition string from ToString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using Zalvero.Common;
using Zalvero.Common.ImportFramework;
using Zalvero.DataStorage;
using Zalvero.Formate.Paragraph21;

namespace Zalvero.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// These leading columns start every header line; each file appends its own columns.
        /// </summary>
        private const string Kopf = "IK;Standort;Entgeltbereich;Fallnr;";

        [Fact]
        public void ImportDerParagraph21DateienNurFürGewünschteFälle()
        {
            var ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ordner);
            try
            {
                // Local helper that writes the lines to <name>.csv in the temp folder and returns
                // the path.
                string Datei(string name, params string[] zeilen)
                {
                    var pfad = Path.Combine(ordner, name + ".csv");
                    File.WriteAllLines(pfad, zeilen);
                    return pfad;
                }
                // Times in the files are yyyyMMddHHmm, and the Entgelte periods are yyyyMMdd. Only
                // Ausbildungskosten has no header line.
                var namen = new Paragraph21FileNames
                {
                    Fall = Datei("Fall",
                        Kopf + "VersID;Vk64b;IK-KK;GebJ;GebM;Geschl;PLZ;Wohnort;AufnDat;Anlass;Grund;FZ;FZ-Grund;Gewicht;EntlDat;EntlGrund;AlterT;AlterJ;PatNr;Dialysen;Beatm;VorBeg;VorTage;NachEnde;NachTage;IK-Verleg;TageAndEB;BeurlPSY;BesFallMV;VWD-Int",
                        "260100001;771234000;DRG;F0001;A123456789;;101234567;1950;05;m;12345;Berlin;202001010800;E;0101;N;;;202001051200;019;;69;P0001;0;0;;;;;;;;;0",
                        "260100001;771234000;DRG;F0002;A123456780;;101234567;1960;07;w;12345;Berlin;202002010800;E;0101;N;;;202002031200;019;;59;P0002;0;0;;;;;;;;;0"),
                    Fab = Datei("FAB",
                        Kopf + "StandortBeh;Fachabteilung;Auf;Entl;Intensivbett",
                        "260100001;771234000;DRG;F0001;771234000;HA0100;202001010800;202001051200;N",
                        "260100001;771234000;DRG;F0002;771234000;HA1500;202002010800;202002031200;N"),
                    Icd = Datei("ICD",
                        Kopf + "Art;Version;Code;Lok;Sicherheit;SekCode;SekLok;SekSicherheit",
                        "260100001;771234000;DRG;F0001;HD;2020;I21.0;;;;;",
                        "260100001;771234000;DRG;F0002;HD;2020;S72.0;R;;;;"),
                    Ops = Datei("OPS",
                        Kopf + "Version;Code;Lok;Datum;BelegOp;BelegAnae;BelegHeb",
                        "260100001;771234000;DRG;F0001;2020;8-837.00;;202001021000;N;N;N",
                        "260100001;771234000;DRG;F0002;2020;5-820.00;R;202002021000;N;N;N"),
                    Entgelte = Datei("Entgelte",
                        Kopf + "IK-KK;Entgeltart;Betrag;Von;Bis;Anzahl;TageOhneBer;TagDerBeh",
                        "260100001;771234000;DRG;F0001;101234567;00000000;0;20200101;20200105;1;0;",
                        "260100001;771234000;DRG;F0001;101234567;7011F52B;3500;20200101;20200105;1;0;",
                        "260100001;771234000;DRG;F0002;101234567;7021I47B;2500;20200201;20200203;1;0;"),
                    Ausbildungskosten = Datei("Ausbildungskosten", "260100001;771234000;1;2;1500"),
                };
                var satz = new Paragraph21Satz(namen);
                var daten = new Leistungsdaten();
                // F0002 appears in every file, so each table except Fall shows that the wanted set
                // removed it.
                var gewünscht = new HashSet<string> { "F0001" };

                foreach (IParagraph21File datei in new IParagraph21File[] { satz.Fall, satz.Fab, satz.Icd, satz.Ops, satz.Entgelt, satz.Ausbildungskosten })
                {
                    // 7 and 3 end up as HausNr and DlNr on every imported row, as the checks on
                    // each table show.
                    var import = Paragraph21Helper.CreateImporter(satz, datei, 7, 3, null);
                    import.ImportResultDataset = daten;
                    import.ImportRowsIntoDataSet(gewünscht);
                }

                // Fall liefert alle Fälle, die übrigen Dateien nur die gewünschten.
                Assert.Equal(new[] { "F0001", "F0002" }, daten.Fall.Rows.Cast<Leistungsdaten.FallRow>().Select(f => f.KHinternesKennzeichen));
                var fall = (Leistungsdaten.FallRow)daten.Fall.Rows[0];
                // Admission 202001010800 and discharge 202001051200 are read as full date and
                // time.
                Assert.Equal((260100001, new DateTime(2020, 1, 1, 8, 0, 0), new DateTime(2020, 1, 5, 12, 0, 0), 1, 100, 7, 3),
                    (fall.IK, fall.Aufnahmedatum, fall.Entlassungsdatum, fall.TypHFA, fall.HFA301, fall.HausNr, fall.DlNr));
                var fab = daten.FAB.Rows.Cast<Leistungsdaten.FABRow>().Single();
                Assert.Equal(("F0001", "HA0100", new DateTime(2020, 1, 5, 12, 0, 0), 1, 7, 3),
                    (fab.KHinternesKennzeichen, fab.Fachabteilung, fab.Entlassungsdatum, fab.Zeilennummer, fab.HausNr, fab.DlNr));
                var icd = daten.ICD.Rows.Cast<Leistungsdaten.ICDRow>().Single();
                Assert.Equal(("F0001", "I21.0", "HD", 7, 3), (icd.KHinternesKennzeichen, icd.ICDKode, icd.Diagnoseart, icd.HausNr, icd.DlNr));
                var ops = daten.OPS.Rows.Cast<Leistungsdaten.OPSRow>().Single();
                Assert.Equal(("F0001", "8-837.00", new DateTime(2020, 1, 2, 10, 0, 0), 7, 3),
                    (ops.KHinternesKennzeichen, ops.OPSKode, ops.OPSDatum, ops.HausNr, ops.DlNr));
                // Die Zeile mit Betrag 0 fällt weg; ein leerer Behandlungstag bleibt leer.
                var entgelt = daten.Entgelte.Rows.Cast<Leistungsdaten.EntgelteRow>().Single();
                // The amount arrives as a double, and AbrechnungVon is built from the eight-digit
                // Von field.
                Assert.Equal(("F0001", "7011F52B", 3500d, new DateTime(2020, 1, 1), 7, 3),
                    (entgelt.KHinternesKennzeichen, entgelt.Entgeltart, entgelt.Entgeltbetrag, entgelt.AbrechnungVon, entgelt.HausNr, entgelt.DlNr));
                // TagDerBehandlung stays DBNull rather than taking a default date.
                Assert.True(entgelt.IsNull("TagDerBehandlung"));
                var kosten = daten.Ausbildungskosten.Rows.Cast<Leistungsdaten.AusbildungskostenRow>().Single();
                // After IK and Standort the data line holds 1, 2 and 1500; the second value is
                // checked as Finanzierungstatbestand and the third as Kostenwert.
                Assert.Equal((2, 1500d, 7, 3), (kosten.Finanzierungstatbestand, kosten.Kostenwert, kosten.HausNr, kosten.DlNr));
            }
            finally
            {
                // The recursive delete in finally removes the folder even when an assertion fails.
                Directory.Delete(ordner, true);
            }
        }

        [Fact]
        public void ImportAusDataTableÜbernimmtZeilenMitHausUndDatenlieferung()
        {
            var quelle = new Leistungsdaten.FallDataTable();
            // F1 appears twice, so the import must keep both rows while Fallnummern reports each
            // number once.
            foreach (var nummer in new[] { "F1", "F2", "F1" })
            {
                var fall = quelle.NewFallRow();
                fall.KHinternesKennzeichen = nummer;
                fall.Aufnahmedatum = new DateTime(2020, 1, 1, 8, 0, 0);
                // A null TypHFA must still be null after the import.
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
                // Rows land in the target table as new rows, so their state is Added.
                Assert.Equal(DataRowState.Added, z.RowState);
            });
            Assert.Equal(new HashSet<string> { "F1", "F2" }, ((ImportFallSource)import).Fallnummern());
        }

        /// <summary>
        /// Builds a row without adding it to a table, and the filter matches such detached rows. It
        /// sets MDC 05, FachId301 100 with its 3xx form, and Abteilungstyp 1.
        /// </summary>
        private static Leistungsdaten.GültigeFälleRow Zeile(string drg)
        {
            var zeile = new Leistungsdaten().GültigeFälle.NewGültigeFälleRow();
            zeile.DRG = drg;
            zeile.MDC = "05";
            zeile.FachId301 = new FachId(100);
            zeile.FachId3xx = FachId.CreateFach3xxFrom301(100);
            zeile.FachId = new FachId("Kardio");
            zeile.Abteilungstyp = 1;
            return zeile;
        }

        [Fact]
        public void GültigeFälleFilterPrüftZeilenUndLiefertSqlBedingung()
        {
            var zeile = Zeile("F24A");
            var filter = new GültigeFälleFilter();
            Assert.True(filter.Matches(zeile));
            // An empty filter matches every row and yields an empty condition.
            Assert.Equal("", filter.ToString());

            filter.DRG = "F24A";
            filter.BasisDRG = "F24";
            filter.MDC = "05";
            filter.FachId = new FachId(100);
            filter.TypHaupt = 1;

            Assert.True(filter.Matches(zeile));
            // Each criterion that is set adds one bracketed clause, joined with AND in the order
            // DRG, BasisDRG, MDC, FachId, TypHaupt.
            Assert.Equal("(DRG='F24A') AND (DRG LIKE 'F24*') AND (MDC='05') AND (Fach301=100) AND (TypHaupt=1)", filter.ToString());
            var abweichungen = new Action<GültigeFälleFilter>[]
            {
                f => f.DRG = "F24B", f => f.BasisDRG = "F25", f => f.MDC = "06", f => f.FachId = new FachId(200), f => f.TypHaupt = 2,
            };
            foreach (var abweichung in abweichungen)
            {
                // The copy constructor gives a separate filter, so each change alters one
                // criterion and leaves the original intact for the next round.
                var kopie = new GültigeFälleFilter(filter);
                abweichung(kopie);
                Assert.False(kopie.Matches(zeile));
            }
            filter.DRG = "F24B";
            // UndefineDRG drops the DRG criterion, even after a mismatching value was set.
            filter.UndefineDRG();
            Assert.True(filter.Matches(zeile));
            Assert.False(filter.IsDefinedDRG);
        }

        [Fact]
        public void GültigeFälleFilterFehlerDrgPräMdcUndFachgruppe()
        {
            var filter = new GültigeFälleFilter { FehlerDrg = true };
            Assert.True(filter.Matches(Zeile("960Z")));
            Assert.False(filter.Matches(Zeile("F24A")));
            // FehlerDrg selects DRGs starting with '9'; the LIKE pattern uses '*' as its wildcard.
            Assert.Equal("(DRG LIKE '9*')", filter.ToString());

            // A FachId from CreateFach3xxFrom301 stands for a range of 301 codes rather than one
            // value.
            filter = new GültigeFälleFilter { PreMdcDrg = true, FachId = FachId.CreateFach3xxFrom301(100) };
            Assert.True(filter.Matches(Zeile("A01A")));
            Assert.False(filter.Matches(Zeile("960Z")));
            var gewicht = new Leistungsdaten().FallgewichteZalveroUeberlieger.NewFallgewichteZalveroUeberliegerRow();
            gewicht.DRG = "A01A";
            gewicht.Fach301 = 150;
            // The same filter also accepts FallgewichteZalveroUeberlieger rows, compared through
            // their Fach301 column.
            Assert.True(filter.Matches(gewicht));
            gewicht.Fach301 = 250;
            Assert.False(filter.Matches(gewicht));
            // From 100 the group digit is 1, so the range runs from 100 to 199: Fach301 150
            // matches and 250 does not.
            Assert.Equal("(Fach301>=1*100 AND Fach301<(1+1)*100) AND (DRG LIKE 'A*')", filter.ToString());
        }
    }
}
