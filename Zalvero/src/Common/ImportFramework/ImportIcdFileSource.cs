/*
 * Converts the lines of an ICD diagnosis file into ICD rows, keeping only lines whose Fallnummer
 * is in the given case set. Each row carries the primary and secondary codes with their
 * localisation and certainty. It also holds formatted forms of both codes and the house and
 * delivery numbers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvero.Formate.Paragraph21;
using static Zalvero.DataStorage.Leistungsdaten;

namespace Zalvero.Common.ImportFramework
{
    public class ImportIcdFileSource : ImportIcdSource
    {
        private readonly IcdFile _icd;

        public ImportIcdFileSource(IcdFile icd, int hausNr, int dlNr) : base(hausNr, dlNr)
        {
            Guard.ThrowIfNull(icd, "icd");

            _icd = icd;
        }

        private ICDRow TranslateIcd(IIcdLine icdLine)
        {
            ICDRow row = ImportResultDataset.ICD.NewICDRow();

            row.IK = icdLine.IK_int;
            row.Standort = icdLine.Standort;
            row.KHinternesKennzeichen = icdLine.Fallnummer;
            // Unlike FAB and OPS rows, the line number comes from the source line itself, so gaps
            // left by filtered cases stay visible.
            row.Zeilennummer = icdLine.LineNumber;
            row.Diagnoseart = icdLine.Diagnoseart;
            row.ICDVersion = icdLine.IcdVersion;
            row.ICDKode = icdLine.Code;
            row.Lokalisation1 = icdLine.Lokalisation;
            row.Sicherheit1 = icdLine.Diagnosensicherheit;
            row.SekICDKode = icdLine.Sekundärcode;
            row.Lokalisation2 = icdLine.Sekundärlokalisation;
            row.Sicherheit2 = icdLine.Sekundärdiagnosensicherheit;
            row.GroupingRelevant = Paragraph21Helper.MaxLenString(icdLine.ZurGruppierungVerwenden, 255);
            row.Diagnosetyp = Paragraph21Helper.MaxLenString(icdLine.Diagnosetyp, 255);
            row.Fach301 = Paragraph21Helper.MaxLenString(icdLine.Fab, 255);
            row.FachIntern = Paragraph21Helper.MaxLenString(icdLine.FabIntern, 255);
            row.Station = Paragraph21Helper.MaxLenString(icdLine.Station, 255);
            // ToDiagnoseCode and SecundaryToDiagnoseCode are called on the row after its code
            // fields are set. The formatted codes are limited to 9 characters.
            row.CleanCode1 = Paragraph21Helper.MaxLenString(row.ToDiagnoseCode().CodeFormatiert, 9);
            row.CleanCode2 = Paragraph21Helper.MaxLenString(row.SecundaryToDiagnoseCode().CodeFormatiert, 9);
            row.HausNr = this.Hausnummer;
            row.DlNr = this.DlNr;
            row.Entgeltbereich = Paragraph21Helper.MaxLenString(icdLine.Entgeltbereich, 3);

            return row;
        }

        protected override void SaveRowsCore(HashSet<String> fallnummernInFall)
        {
            int numberOfLines = _icd.NumberOfLines;
            int zeile = 0;

            foreach (IIcdLine icdLine in _icd.ReadLines())
            {
                if (fallnummernInFall.Contains(icdLine.Fallnummer))
                {
                    AddRow(TranslateIcd(icdLine));

                    // zeile counts kept lines only and serves just the progress report. That
                    // report fires every 128 rows and is measured against the file's full line
                    // count.
                    if (++zeile % 128 == 0)
                    {
                        OnProgressChanged(zeile, numberOfLines);
                    }
                }
            }
        }
    }
}
