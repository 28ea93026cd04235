/*
 * Builds groupable cases from a §21 case file together with its linked FAB, ICD, OPS and Entgelt
 * files. After the base class has opened the case file, the constructors read each linked file
 * fully into a lookup keyed by case number. Each case row read later is parsed with the case
 * file's version, joined with its linked rows by that number, given a length of stay under the DRG
 * or PSY rule, and returned as a Datensatz. Spezifikation and PsyEntlasstagZähltImmer are read
 * while each row is prepared, so they take effect only for rows read after they are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvero.Common;
using Zalvero.Common.Kataloge;
using Zalvero.Formate.Paragraph21;
using Zalvero.Grouper;
using static Zalvero.Formate.Paragraph21.Paragraph21Helper;

namespace Zalvero.Formate.Reader
{
    public sealed class DatensatzFileReader21 : DatensatzFileReader
    {
        /// <summary>
        /// Each lookup is keyed by Fallnummer. A number with no linked rows gives an empty
        /// sequence, not an exception.
        /// </summary>
        private readonly ILookup<string, IFabLine> fabCache;
        private readonly ILookup<string, IIcdLine> icdCache;
        private readonly ILookup<string, IOpsLine> opsCache;
        private readonly ILookup<string, IEntgeltLine> entgeltCache;

        private readonly AlgorithmusVwdBerechnung _algorithmus;
        private readonly Paragraph21Version _version;
        private bool disposed;

        /// <summary>
        /// Reader für die Fälle nach §21
        /// </summary>
        /// <param name="algorithmus">Algorithmus zur Berechnung der Verweildauern</param>
        /// <param name="satz">Satz mit Fall-, FAB-, ICD-, OPS- und Entgelt-Datei</param>
        public DatensatzFileReader21(AlgorithmusVwdBerechnung algorithmus, IParagraph21Satz satz)
            : base(satz.Fall.FileName, satz.Fall.NumberOfLines)
        {
            // The linked files are read completely here and stay in memory for the reader's
            // lifetime; only the case file is streamed.
            this.fabCache = WarmCache(satz.Fab);
            this.icdCache = WarmCache(satz.Icd);
            this.opsCache = WarmCache(satz.Ops);
            this.entgeltCache = WarmCache(satz.Entgelt);
            this._algorithmus = algorithmus;
            // Every case row is parsed with this version, taken from the case file in the set.
            this._version = satz.Fall.Version;
        }

        public DatensatzFileReader21(Func<System.IO.Stream> openFallFunction, AlgorithmusVwdBerechnung algorithmus, IParagraph21Satz satz)
            : base(openFallFunction, satz.Fall.FileName, satz.Fall.NumberOfLines)
        {
            this.fabCache = WarmCache(satz.Fab);
            this.icdCache = WarmCache(satz.Icd);
            this.opsCache = WarmCache(satz.Ops);
            this.entgeltCache = WarmCache(satz.Entgelt);
            this._algorithmus = algorithmus;
            this._version = satz.Fall.Version;
        }

        /// <summary>
        /// Bestimmt ob Fälle mit nur einem Aufnahmetag aber mehr als 23 Behandlungsstunden
        /// als vollstationär behandelt werden sollen. False-Wert steht für normale Berechnung
        /// </summary>
        public bool PsyEntlasstagZähltImmer { get; set; }

        /// <summary>
        /// Cache mit Cache-Key als Fallnummer und Datensatzzeile als Wert, erstellen
        /// </summary>
        /// <param name="file"></param>
        /// <returns>Cache als Lookup-Objekt</returns>
        private static ILookup<string, T> WarmCache<T>(IFalldatenParagraph21File<T> file)
            where T : IFalldatenParagraph21Line
        {
            // A missing file, for example no OPS file in the set, yields an empty lookup. Rows
            // that share a case number are grouped together and keep their file order.
            return (file == null ? Enumerable.Empty<T>() : file.ReadLines()).
                ToLookup(x => x.Fallnummer);
        }


        /// <summary>
        /// Gibt eine enumberierbare Collection aus FAB Datensätzen
        /// zur angegebenen Fallnummer aus
        /// </summary>
        /// <param name="fallnummer">gesuchte Fallnummer</param>
        /// <returns></returns>
        public IEnumerable<IFabLine> FabLineCollection(string fallnummer)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader21");
            }

            return fabCache[fallnummer];
        }

        /// <summary>
        /// Gibt eine enumberierbare Collection aus OPS Datensätzen
        /// zur angegebenen Fallnummer aus
        /// </summary>
        /// <param name="fallnummer">gesuchte Fallnummer</param>
        /// <returns></returns>
        public IEnumerable<IOpsLine> OpsLineCollection(string fallnummer)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader21");
            }

            return opsCache[fallnummer];
        }

        /// <summary>
        /// Gibt eine enumberierbare Collection aus Entgelt Datensätzen
        /// zur angegebenen Fallnummer aus
        /// </summary>
        /// <param name="fallnummer">gesuchte Fallnummer</param>
        /// <returns></returns>
        public IEnumerable<IEntgeltLine> EntgeltLineCollection(string fallnummer)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader21");
            }

            return entgeltCache[fallnummer];
        }
        public IDrgSpezifikation Spezifikation { get; set; }

        /// <summary>
        /// Numbers FAB rows from 1 in the order given. A row that throws while its code is built is
        /// dropped without using up a number; for example, three rows where the second throws give
        /// codes numbered 1 and 2.
        /// </summary>
        private static AbteilungCodes ToAbteilungCodes(IEnumerable<IFabLine> fabLineCollection)
        {
            AbteilungCodes codes = new AbteilungCodes();
            int laufende_verlegung = 1;
            foreach (var fab in fabLineCollection)
            {
                try
                {
                    codes.Add(new AbteilungCode(laufende_verlegung, fab.Abteilungsname, fab.Aufnahmedate(), fab.Entlassdate()));
                    laufende_verlegung += 1;
                }
                catch (Exception)
                {
                    //nicht aufnehmen
                }
            }
            return codes;
        }

        protected override IGroupableFall PrepareCurrentDatensatz(string currentLine)
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader21");
            }

            FallLine fall = new Paragraph21.FallLine(currentLine, this._version);
            // These rows feed both the length-of-stay calculation and the main-department type
            // below.
            IEnumerable<IFabLine> fab = this.fabCache[fall.Fallnummer];
            IEnumerable<IEntgeltLine> entg = this.entgeltCache[fall.Fallnummer];

            // Daten für die Verweildauererechnung bereitstellen
            DateTime aufnahme = fall.Aufnahmedate;
            int gewicht = Paragraph21Helper.ConvertToInt(fall.Aufnahmegewicht);
            DateTime entlassung = fall.Entlassdate;
            int entlassungsgrund = Paragraph21Helper.ConvertToInt(fall.Entlassgrund_Zweisteller);
            int alter_jahre = Paragraph21Helper.ConvertToInt(fall.AlterJahre);
            int alter_tage = Paragraph21Helper.ConvertToInt(fall.AlterTage);
            int geschlecht = Paragraph21Helper.ConvertToInt(fall.Geschlecht);
            int verweildauer;
            // Days without billing come from the case's Entgelt rows and are passed to both
            // length-of-stay formulas and to the Datensatz.
            int tage_ohne_berechnung = EntgeltLine.GetTageOhneBerechnung(entg);
            bool teilstationär = Paragraph21Helper.IstTeilstationär(fall.Aufnahmegrund_int);
            // Abweichend von VWD-Formel Psychiatrie zählt der 1. Verlegungstag ohne
            // weitere vollstationäre Tage nur wenn er länger als 23 h dauert
            if ("DRG".Equals(fall.Entgeltbereich, StringComparison.OrdinalIgnoreCase))
            {
                // This branch runs when Entgeltbereich equals "DRG" in any letter case; any other
                // value, including empty, takes the PSY branch. The merge flag is true only for
                // "J" or "j".
                bool vwd_berechnung = "J".Equals(fall.Fallzusammenführung, StringComparison.OrdinalIgnoreCase);
                // This numbered FAB list is built only for the calculation; the Datensatz later
                // receives its own list from FabLine.Abteilungen.
                AbteilungCodes abteilungen = ToAbteilungCodes(fab);
                verweildauer = Paragraph21Helper.ErrechneVerweildauerDRG(
                    aufnahme,
                    entlassung,
                    tage_ohne_berechnung,
                    vwd_berechnung,
                    abteilungen,
                    teilstationär,
                    fall.Fallnummer,
                    "Fall");
            }
            else
            {
                // The partial-inpatient flag and PsyEntlasstagZähltImmer are combined into one
                // argument, so setting the property has the same effect here as a
                // partial-inpatient admission.
                verweildauer = Paragraph21Helper.ErrechneVerweildauerPSY(
                    aufnahme,
                    entlassung,
                    tage_ohne_berechnung,
                    teilstationär || this.PsyEntlasstagZähltImmer,
                    fall.Fallnummer,
                    "Fall");
            }
            int typ_hfa;
            int typ;

            typ_hfa = FallLine.GetTypHFA(fall, entg, fab);
            // When Abteilungstyp.IsValid rejects the value from GetTypHFA, the type falls back to
            // 1.
            typ = Abteilungstyp.IsValid(typ_hfa) ? typ_hfa : 1;

            DiagnoseCodes diagnosen;
            ProzedurCodes prozeduren;
            AbteilungCodes abteilungen1;
            int beatmungsstunden;

            // Each of these calls indexes the lookup again by the same number and gets the same
            // grouped rows each time.
            diagnosen = IcdLine.Diagnosen(fall.Fallnummer, this.icdCache[fall.Fallnummer]);
            prozeduren = OpsLine.Prozeduren(fall.Fallnummer, this.opsCache[fall.Fallnummer]);
            abteilungen1 = FabLine.Abteilungen(fall.Fallnummer, this.fabCache[fall.Fallnummer]);
            beatmungsstunden = OpsLine.GetBeatmungsstunden(fall, this.opsCache[fall.Fallnummer]);

            // Spezifikation is passed as it stands when this row is read, so set it before the
            // first read.
            IGroupableFall b = new Datensatz(this.Spezifikation, fall.Fallnummer, aufnahme, gewicht, entlassung, beatmungsstunden, entlassungsgrund,
                alter_jahre, alter_tage, geschlecht, verweildauer, tage_ohne_berechnung, fall.Aufnahmeart, fall.Aufnahmegrund_int,
                fall.Aufnahmeanlass, typ, diagnosen, prozeduren, abteilungen1, fall.Fallzusammenführungsgrund, 0.0D);
            b.BehandlungImVerlegendenHausUnter24h = fall.BehandlungImVerlegendenHausUnter24h;
            // Called after the constructor, once the age values are already held by the Datensatz.
            b.BerechneGeburtsdatumAusAlter();
            b.Entgeltbereich = fall.Entgeltbereich;
            b.Patientennummer = fall.Patientennummer;
            return b;
        }

        /// <summary>
        /// Called from the base constructor before this class's constructor body runs. At that
        /// point disposed is still false, so the check passes.
        /// </summary>
        protected override bool HasHeadline(string file)
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader21");
            }

            return Paragraph21Helper.FileHasHeadline(file);
        }

        /// <summary>
        /// There is nothing to close, because the linked files were read completely into the
        /// lookups at construction.
        /// </summary>
        protected override void CloseOtherFiles()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("DatensatzFileReader21");
            }

            //do nothing
            //durch using pattern wird Objekt ohne aufruf von Methoden geschlossen
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Set before base.Dispose releases the case file, so the lookup methods throw
                // ObjectDisposedException from now on.
                this.disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
