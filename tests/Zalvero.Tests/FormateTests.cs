/*
 * Tests for the Paragraph21 file set. Each test writes semicolon-separated files into its own
 * temporary folder from the static line arrays, then reads them back through Paragraph21FileNames,
 * Paragraph21Satz and the file and line types. The tests cover the version detected for each file,
 * file scanning, pseudonymising, checking and merging cases into readable records. xUnit creates a
 * new instance for each test, so the constructor makes a fresh folder every time and Dispose
 * deletes it along with everything written into it. Satzdateien writes all six standard files;
 * tests can vary only Fall and ICD.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zalvero.Common;
using Zalvero.Formate;
using Zalvero.Formate.Paragraph21;
using Zalvero.Formate.Paragraph21.Models;
using Zalvero.Formate.Reader;

namespace Zalvero.Tests
{
    public class FormateTests : IDisposable
    {
        /// <summary>
        /// Every data line starts with this value, and FallFile.Iknr returns it.
        /// </summary>
        private const string Ik = "260100001";

        /// <summary>Fall 2019 (34 columns): a DRG case of four days and a PSY case of two days.</summary>
        private static readonly string[] FallZeilen =
        {
            "IK;Standort;Entgeltbereich;Fallnr;VersID;Vk64b;IK-KK;GebJ;GebM;Geschl;PLZ;Wohnort;AufnDat;Anlass;Grund;FZ;FZ-Grund;Gewicht;EntlDat;EntlGrund;AlterT;AlterJ;PatNr;Dialysen;Beatm;VorBeg;VorTage;NachEnde;NachTage;IK-Verleg;TageAndEB;BeurlPSY;BesFallMV;VWD-Int",
            Ik + ";771234000;DRG;F0001;A123456789;;101234567;1950;05;m;12345;Berlin;202001010800;E;0101;N;;;202001051200;019;;69;P0001;0;0;;;;;;;;;0",
            Ik + ";771234000;PSY;F0002;B987654321;;101234567;1980;07;w;12345;Berlin;202001100800;E;0101;N;;;202001121200;019;;39;P0002;0;0;;;;;;;;;0",
        };

        /// <summary>FAB 2020 (9 columns); F0003 is not in Fall.</summary>
        private static readonly string[] FabZeilen =
        {
            "IK;Standort;Entgeltbereich;Fallnr;StandortBeh;Fachabteilung;Auf;Entl;Intensivbett",
            Ik + ";771234000;DRG;F0001;771234000;HA0100;202001010800;202001051200;N",
            Ik + ";771234000;PSY;F0002;771234000;HA2900;202001100800;202001121200;N",
            Ik + ";771234000;DRG;F0003;771234000;HA0100;202001200800;202001221200;N",
        };

        /// <summary>ICD 2011 (12 columns); F0001 codes S72.01 twice with two secondary codes; F0002 has no main diagnosis.</summary>
        private static readonly string[] IcdZeilen =
        {
            "IK;Standort;Entgeltbereich;Fallnr;Art;Version;Code;Lok;Sicherheit;SekCode;SekLok;SekSicherheit",
            Ik + ";771234000;DRG;F0001;HD;2020;S72.01;R;;W19.9!;;",
            Ik + ";771234000;DRG;F0001;ND;2020;S72.01;R;;X59.9!;;",
            Ik + ";771234000;DRG;F0001;ND;2020;I10.00;;;;;",
            Ik + ";771234000;PSY;F0002;ND;2020;F32.1;;;;;",
        };

        /// <summary>OPS 2010 (11 columns).</summary>
        private static readonly string[] OpsZeilen =
        {
            "IK;Standort;Entgeltbereich;Fallnr;Version;Code;Lok;Datum;BelegOp;BelegAnae;BelegHeb",
            Ik + ";771234000;DRG;F0001;2020;8-837.00;;202001021000;N;N;N",
        };

        /// <summary>Entgelte 2012 (12 columns).</summary>
        private static readonly string[] EntgelteZeilen =
        {
            "IK;Standort;Entgeltbereich;Fallnr;IK-KK;Entgeltart;Betrag;Von;Bis;Anzahl;TageOhneBer;TagDerBeh",
            Ik + ";771234000;DRG;F0001;101234567;00000000;0;20200101;20200105;1;0;",
            Ik + ";771234000;DRG;F0001;101234567;7011F52B;3500.00;20200101;20200105;1;0;",
            Ik + ";771234000;PSY;F0002;101234567;00000000;0;20200110;20200112;1;0;",
        };

        /// <summary>Fallstatus Plus2016 (6 columns).</summary>
        private static readonly string[] FallstatusZeilen =
        {
            "IK;Standort;Entgeltbereich;Fallnr;Fallstatus;Datum",
            Ik + ";771234000;DRG;F0001;1;20200105",
        };

        /// <summary>
        /// The GUID in the name keeps the folders of separate test instances apart.
        /// </summary>
        private readonly string _ordner = Path.Combine(Path.GetTempPath(), "FormateTests_" + Guid.NewGuid().ToString("N"));

        public FormateTests()
        {
            Directory.CreateDirectory(_ordner);
        }

        public void Dispose()
        {
            Directory.Delete(_ordner, true);
        }

        /// <summary>
        /// Writes the lines in ASCII, each ending with a line break, and overwrites any file
        /// already there. It returns the full path, so tests can compare it with what the scan or
        /// the set reports.
        /// </summary>
        private string Datei(string name, params string[] zeilen)
        {
            string pfad = Path.Combine(_ordner, name);
            File.WriteAllLines(pfad, zeilen, Encoding.ASCII);
            return pfad;
        }

        /// <summary>
        /// A null argument falls back to the standard array. FAB, OPS, Entgelte and Fallstatus
        /// always use theirs.
        /// </summary>
        private Paragraph21FileNames Satzdateien(string[] fall = null, string[] icd = null)
        {
            return new Paragraph21FileNames
            {
                Fall = Datei("Fall.csv", fall ?? FallZeilen),
                Fab = Datei("FAB.csv", FabZeilen),
                Icd = Datei("ICD.csv", icd ?? IcdZeilen),
                Ops = Datei("OPS.csv", OpsZeilen),
                Entgelte = Datei("Entgelte.csv", EntgelteZeilen),
                FallStatus = Datei("Fallstatus.csv", FallstatusZeilen),
            };
        }

        [Fact]
        public void ScanDirectoryFindetJedeDateiUndTrenntFallVonFallstatus()
        {
            var erwartet = Satzdateien();
            // Ausbildungskosten.csv begins with Ausbildung just as Fallstatus.csv begins with
            // Fall, and the asserts show that each file lands in its own property.
            string ausbildung = Datei("Ausbildung.csv", "x");
            string ausbildungskosten = Datei("Ausbildungskosten.csv", "x");

            var gefunden = new Paragraph21FileNames();
            gefunden.ScanDirectory(_ordner);

            Assert.Equal(erwartet.Fall, gefunden.Fall);
            Assert.Equal(erwartet.FallStatus, gefunden.FallStatus);
            Assert.Equal(erwartet.Fab, gefunden.Fab);
            Assert.Equal(erwartet.Icd, gefunden.Icd);
            Assert.Equal(erwartet.Ops, gefunden.Ops);
            Assert.Equal(erwartet.Entgelte, gefunden.Entgelte);
            Assert.Equal(ausbildung, gefunden.Ausbildung);
            Assert.Equal(ausbildungskosten, gefunden.Ausbildungskosten);
            // A kind of file that was not delivered comes back as an empty string, not null.
            Assert.Equal(string.Empty, gefunden.Kosten);

            // Without Fall.csv and Ausbildung.csv their longer namesakes are not taken for them.
            File.Delete(erwartet.Fall);
            File.Delete(ausbildung);
            // The second scan uses the DirectoryInfo overload on the same object. Properties whose
            // files are gone become empty again, so earlier paths are not kept.
            gefunden.ScanDirectory(new DirectoryInfo(_ordner));
            Assert.Equal(string.Empty, gefunden.Fall);
            Assert.Equal(string.Empty, gefunden.Ausbildung);
            Assert.Equal(erwartet.FallStatus, gefunden.FallStatus);

            // A .txt delivery is found too, still apart from Fallstatus.csv and Ausbildungskosten.csv.
            string fallTxt = Datei("Fall.txt", "x");
            string ausbildungTxt = Datei("Ausbildung.txt", "x");
            gefunden.ScanDirectory(_ordner);
            Assert.Equal(fallTxt, gefunden.Fall);
            Assert.Equal(ausbildungTxt, gefunden.Ausbildung);
        }

        [Fact]
        public void SatzErkenntDieVersionJederDateiUndVerlangtFall()
        {
            // Each file's header layout gives its own version: 2019, 2020, 2011, 2010, 2012 and
            // Plus2016. NumberOfLines counts data lines without the header: 2 for Fall and 3 for
            // FAB. A Kosten file that was not delivered leaves Kosten null.
            var satz = new Paragraph21Satz(Satzdateien());

            Assert.Equal(Paragraph21Version.Version2019, satz.Fall.Version);
            Assert.Equal(Paragraph21Version.Version2020, satz.Fab.Version);
            Assert.Equal(Paragraph21Version.Version2011, satz.Icd.Version);
            Assert.Equal(Paragraph21Version.Version2010, satz.Ops.Version);
            Assert.Equal(Paragraph21Version.Version2012, satz.Entgelt.Version);
            Assert.Equal(Paragraph21Version.Paragraph21Plus2016, satz.FallStatus.Version);
            Assert.Equal(2, satz.Fall.NumberOfLines);
            Assert.Equal(3, satz.Fab.NumberOfLines);
            Assert.Null(satz.Kosten);

            var ohneFall = Satzdateien();
            // The constructor refuses an empty Fall path with an ArgumentException.
            ohneFall.Fall = string.Empty;
            var fehler = Assert.Throws<ArgumentException>(() => new Paragraph21Satz(ohneFall));
            Assert.StartsWith("Fall-Datei nicht optional", fehler.Message);
        }

        [Fact]
        public void ZeilenMeldenDieVersionIhresFormats()
        {
            // These lines differ only in their number of fields: 41 gives Plus2021 for Fall, 13
            // gives 2024Hybrid for ICD, and 15 gives Plus1_0 for OPS. FabLine receives its version
            // as an argument and reports it back.
            Assert.Equal(Paragraph21Version.Paragraph21Plus2021, new FallLine(Ik + new string(';', 40)).Paragraph21Version);
            Assert.Equal(Paragraph21Version.Version2024Hybrid, new IcdLine(Ik + new string(';', 12)).Paragraph21Version);
            Assert.Equal(Paragraph21Version.Paragraph21Plus1_0, new OpsLine(Ik + new string(';', 14)).Paragraph21Version);
            Assert.Equal(Paragraph21Version.Version2010Erweitert, new FabLine(Ik + new string(';', 8), Paragraph21Version.Version2010Erweitert).Paragraph21Version);

            // An empty Modellvorhaben file takes the one layout its lines know.
            var modellvorhaben = new ModellvorhabenFile(null, Datei("Modellvorhaben.csv"));
            Assert.Equal(Paragraph21Version.Version2014, modellvorhaben.Version);
            // As in the headers above, Entgeltbereich is the third field, index 2.
            Assert.Equal(2, modellvorhaben.IndexEntgeltbereich);
        }

        [Fact]
        public void FallFileLiefertEntlassdatumEntgeltbereichUndIknr()
        {
            // The file page reads Fall without a set.
            var fall = new FallFile(null, Datei("Fall.csv", FallZeilen), false);

            var zeilen = fall.ReadLines().ToList();
            // EntlDat is read in the yyyyMMddHHmm layout, so each discharge comes out at noon on
            // its day.
            Assert.Equal(new[] { new DateTime(2020, 1, 5, 12, 0, 0), new DateTime(2020, 1, 12, 12, 0, 0) }, zeilen.Select(x => x.Entlassdate));
            Assert.Equal(new[] { "DRG", "PSY" }, zeilen.Select(x => x.Entgeltbereich));
            Assert.Equal(Ik, fall.Iknr);
            // The case number is the fourth field, index 3.
            Assert.Equal(3, fall.IndexFallnummer);
            Assert.Equal(2, fall.IndexEntgeltbereich);

            // A date a SQL column cannot store is refused on every read, not only the first.
            var alt = new FallLine(FallZeilen[1].Replace(";202001051200;", ";170001051200;"));
            Assert.Throws<Paragraph21FileException>(() => alt.Entlassdate);
            Assert.Throws<Paragraph21FileException>(() => alt.Entlassdate);
        }

        [Fact]
        public void PseudomizerUebertraegtDasMappingAufAlleDateienUndFiltertPsy()
        {
            var namen = Satzdateien();
            // LEI adds a DRG line for F0001 and a PIA line for F0009, so the loop below also drops
            // a non-DRG line whose case is not in Fall.
            namen.Lei = Datei("LEI.csv", "IK;Standort;Entgeltbereich;Fallnr;Leistung;Tag", Ik + ";771234000;DRG;F0001;L1;20200102", Ik + ";771234000;PIA;F0009;L2;20200103");
            var satz = new Paragraph21Satz(namen);
            // Encode turns a value into 64 upper-case hex digits. A different passphrase gives a
            // different result, and an empty value stays empty.
            PseudomizerBase pseudomizer = new Pseudomizer("Geheim1!");

            // Fall as the program does it: case and patient number hashed, insurance ID blanked.
            var felder = FieldPseudomizer.Create(new[] { satz.Fall.IndexFallnummer, satz.Fall.IndexPatientenNummer }, new[] { satz.Fall.IndexVersichertenID }, pseudomizer);
            var fallAusgabe = new MemoryStream();
            // Pseudomize returns the mapping from plain to pseudonymous case numbers that the
            // other files need. It holds only F0001, because the PSY case is filtered out.
            var mapping = new Paragraph21FilePseudomizer(satz.FileNames.Fall, satz.Fall.NumberOfLines, felder, satz.Fall.IndexEntgeltbereich, fallAusgabe, true, false, true, null, null).Pseudomize();

            string pseudonym = mapping.Mapping["F0001"];
            Assert.Single(mapping.Mapping);
            Assert.Matches("^[0-9A-F]{64}$", pseudonym);
            Assert.NotEqual(pseudonym, new Pseudomizer("Anderes2!").Encode("F0001"));
            Assert.Equal(string.Empty, pseudomizer.Encode(string.Empty));
            // The output is read back with the default encoding and split on either kind of line
            // break.
            string[] fall = Encoding.Default.GetString(fallAusgabe.ToArray()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, fall.Length); // headline and the DRG case; the PSY case is filtered out
            string[] felderFall = fall[1].Split(';');
            // Field 3 is the case number, field 22 the patient number and field 4 the insurance
            // ID, matching the index properties passed in above.
            Assert.Equal(pseudonym, felderFall[3]);
            Assert.Equal(pseudomizer.Encode("P0001"), felderFall[22]);
            Assert.Equal(string.Empty, felderFall[4]);

            foreach (IFalldatenParagraph21FileBase datei in new IFalldatenParagraph21FileBase[] { satz.Fab, satz.Icd, satz.Ops, satz.Entgelt, satz.Lei })
            {
                var ausgabe = new MemoryStream();
                // Each remaining file is written with Fall's mapping, so every kept line carries
                // the same pseudonym Fall gave its case.
                var ergebnis = new Paragraph21FilePseudomizer(datei, pseudomizer, ausgabe, true, false, false, mapping.Mapping).Pseudomize();
                var daten = Encoding.Default.GetString(ausgabe.ToArray()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();

                Assert.NotEmpty(daten);
                Assert.All(daten, zeile => Assert.Equal(pseudonym, zeile.Split(';')[3]));
                // FAB holds F0003, which Fall lacks: dropped and counted. PSY and PIA lines are dropped uncounted.
                Assert.Equal(datei == satz.Fab ? 1 : 0, ergebnis.NoMappingFound);
            }
        }

        [Fact]
        public void CheckerMeldetDoppelteFallnummerUndFehlendeHauptdiagnose()
        {
            var fall = FallZeilen.Concat(new[] { FallZeilen[1] }).ToArray();
            var satz = new Paragraph21Satz(Satzdateien(fall));

            var checker = new Paragraph21CheckerTaskList(satz);
            // ExecuteSync runs the task list to its end, and only then is Result read.
            checker.ExecuteSync();

            // The duplicate case number is the only error; a missing main diagnosis counts as a
            // warning only.
            var fehler = Assert.Single(checker.Result.ValidationErrors);
            Assert.Equal("Doppelte Fallnummer", fehler.Fehlertext);
            Assert.Equal("F0001", fehler.Fallnummer);
            Assert.Equal(4, fehler.Zeilennummer);
            // F0002 (PSY) has neither a main diagnosis nor procedures; F0001 has both.
            Assert.Equal(new[] { "F0002: Fall hat keine Hauptdiagnose", "F0002: PSY-Fall hat keine Prozeduren" },
                checker.Result.ValidationWarnings.Select(x => x.Fallnummer + ": " + x.Fehlertext));
        }

        [Fact]
        public void ReaderLiefertFaelleAusDateienUndAusXml()
        {
            var satz = new Paragraph21Satz(Satzdateien());
            var fälle = new List<IGroupableFall>();
            // OpenReader joins the files by case number into one record per case. ReadNext moves
            // to the next case and Current holds it.
            using (var reader = satz.OpenReader(AlgorithmusVwdBerechnung.VerweildauerMinusUrlaub))
            {
                while (reader.ReadNext())
                    fälle.Add(reader.Current);
            }

            // The same F0001 case in XML, in the urn:test namespace. The secondary codes are
            // separate D elements without the "!".
            string xml = Datei("Faelle.xml",
                "<Faelle xmlns=\"urn:test\">",
                "  <Fall>",
                "    <Fallnummer>F0001</Fallnummer>",
                "    <Aufnahmedatum>2020-01-01T08:00:00Z</Aufnahmedatum>",
                "    <Entlassdatum>2020-01-05T12:00:00Z</Entlassdatum>",
                "    <Geburtsdatum>1950-05-01T00:00:00Z</Geburtsdatum>",
                "    <VWD>3</VWD><Urlaub>0</Urlaub><AlterJ>69</AlterJ><AlterT>0</AlterT><Geschlecht>1</Geschlecht>",
                "    <Aufnahmegewicht>0</Aufnahmegewicht><Entlassgrund>1</Entlassgrund><Aufnahmeart>1</Aufnahmeart>",
                "    <Aufnahmegrund>101</Aufnahmegrund><Aufnahmeanlass>E</Aufnahmeanlass><TypHFA>1</TypHFA>",
                "    <Beatmungsdauer>0</Beatmungsdauer><Baserate>0</Baserate><BaseratePflege>0</BaseratePflege>",
                "    <Diagnosen><D Nummer=\"1\" Lokalisation=\"R\">S72.01</D><D Nummer=\"2\">W19.9</D><D Nummer=\"3\">X59.9</D><D Nummer=\"4\">I10.00</D></Diagnosen>",
                "    <Prozeduren><P Nummer=\"1\" Datum=\"20200102\">8-837.00</P></Prozeduren>",
                "    <Abteilungen><A Nummer=\"1\" Aufnahmedatum=\"2020-01-01T08:00:00\" Entlassdatum=\"2020-01-05T12:00:00\">HA0100</A></Abteilungen>",
                "  </Fall>",
                "</Faelle>");
            var ausXml = new List<IGroupableFall>();
            // The first argument maps every name to null here, and the reader is also given the
            // file and the namespace.
            using (var reader = new DatensatzReaderXml(name => null, xml, "urn:test"))
            {
                while (reader.ReadNext())
                    ausXml.Add(reader.Current);
            }

            // F0003 appears only in FAB and produces no case.
            Assert.Equal(new[] { "F0001", "F0002" }, fälle.Select(x => x.Fallnummer));
            // Each summary row gives one day without charge in its count column.
            Assert.Equal(new[] { 3, 1 }, fälle.Select(x => x.Verweildauer));
            // The repeated S72.01 counts once, its secondary codes both.
            Assert.Equal(new[] { "S72.01", "W19.9", "X59.9", "I10.00" }, fälle[0].Diagnosen.Select(x => x.Code));
            Assert.Equal("F32.1", fälle[1].Diagnosen.Single().Code);
            // The OPS date field keeps its hour and minute, here 10:00.
            Assert.Equal(new DateTime(2020, 1, 2, 10, 0, 0), fälle[0].Prozeduren.Single().Datum);
            Assert.Equal("HA0100", fälle[0].Abteilungen.Single().Code);
            Assert.Equal(69, fälle[0].AlterJ);
            Assert.Equal(1, fälle[0].Abteilungstyp);

            // The XML reader must give F0001 the same length of stay and the same codes as the
            // file reader.
            var einer = Assert.Single(ausXml);
            Assert.Equal("F0001", einer.Fallnummer);
            Assert.Equal(fälle[0].Verweildauer, einer.Verweildauer);
            Assert.Equal(fälle[0].Diagnosen.Select(x => x.Code), einer.Diagnosen.Select(x => x.Code));
            Assert.Equal(fälle[0].Prozeduren.Single().Code, einer.Prozeduren.Single().Code);
            Assert.Equal(fälle[0].Abteilungen.Single().Code, einer.Abteilungen.Single().Code);
        }

        [Fact]
        public void FallzusammenfuehrungsregelnUnterscheidenDieGruende()
        {
            // 2019 case lines, merged within 30 days (OG) and for a complication (KO).
            var og = new FallLine(FallZeilen[1].Replace(";0101;N;;;", ";0101;J;OG;;"));
            var ko = new FallLine(FallZeilen[2].Replace(";0101;N;;;", ";0101;J;KO;;"));

            Assert.True(FallzusammenführungLineHelper.Fallzusammenführung_bool(og));
            Assert.Equal("1", og.ZusammenlegungenInnerhalb30Tage);
            Assert.Equal("0", og.ZusammenlegungenKomplikation);
            Assert.Equal("0", ko.ZusammenlegungenInnerhalb30Tage);
            Assert.Equal("1", ko.ZusammenlegungenKomplikation);
            Assert.Equal("0", ko.ZusammenlegungenRückverlegung);

            // Entgelte 2007 of one case: a reason counts only on a line flagged as merged.
            var entgelte = new[]
            {
                new EntgeltLine(Ik + ";771234000;F0001;101234567;7011F52B;3500.00;1;N;KO"),
                new EntgeltLine(Ik + ";771234000;F0001;101234567;7011F52B;3500.00;1;J;WR"),
            };
            Assert.Equal(Paragraph21Version.Version2007, entgelte[0].Paragraph21Version);
            Assert.True(FallzusammenführungLineHelper.ZusammenlegungenRückverlegung(entgelte));
            Assert.False(FallzusammenführungLineHelper.ZusammenlegungenKomplikation(entgelte));
            Assert.False(FallzusammenführungLineHelper.ZusammenlegungenInnerhalb30Tage(entgelte));

            var zweiFälle = entgelte.Concat(new[] { new EntgeltLine(Ik + ";771234000;F0002;101234567;7011F52B;3500.00;1;J;OG") });
            // Lines from more than one case number are refused, because the helpers judge a single
            // case.
            Assert.Throws<MultipleCaseIdException>(() => FallzusammenführungLineHelper.ZusammenlegungenInnerhalb30Tage(zweiFälle));
        }
    }
}
