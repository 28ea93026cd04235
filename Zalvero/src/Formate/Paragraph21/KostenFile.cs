using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Paragraph21-Kostenmodul IM03b-Datei
    /// </summary>
    public sealed class KostenFile : FalldatenParagraph21File<KostenLine>
    {
        /// <summary>
        /// Name: Kosten
        /// </summary>
        public const string NameID = "Kosten";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="satz">Engelt21-Datensatz</param>
        /// <param name="fileName">Dateiname der Paragraph21-Kostendatei</param>
        /// <param name="version">Paragraph21-Format der Datei</param>
        /// <param name="allowMultipleIknr">Wenn true, dann wird die 2. IK-Nummer in der Datei gefunden.</param>
        public KostenFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, CreateP21Line, allowMultipleIknr)
        {
        }

        /// <summary>
        /// Lines whose Kostenwert converts to 0 are returned as null instead of as a KostenLine.
        /// Negative values are kept, because only exact zero is dropped.
        /// </summary>
        private static KostenLine CreateP21Line(string s, Paragraph21Version version)
        {
            // The whole line is parsed before the cost check, so a malformed line throws here even
            // if its cost would be 0.
            var kostenLine = new KostenLine(s, version);
            if (kostenLine.HatKostenwert)
                return kostenLine;
            return null;
        }

        /// <summary>
        /// Index der Fallnummer
        /// </summary>
        public override int IndexFallnummer 
        { 
            // The column index is taken from an empty dummy line of the file's version. A version
            // rejected by the KostenLine constructor therefore throws here as well.
            get { return new KostenLine("", this.Version).IndexFallnummer; } 
        }

        /// <summary>
        /// Index von Entgeltbereich
        /// </summary>
        public override int IndexEntgeltbereich 
        { 
            // This works the same way as IndexFallnummer: the index comes from a dummy line of the
            // file's version.
            get { return new KostenLine("", this.Version).IndexEntgeltbereich; } 
        }

        /// <summary>
        /// Name der Datei
        /// </summary>
        public override string Name { get { return NameID; } }


        /// <summary>
        /// Kosten-Datei-Zeilen aufsummiert auf Fallnummern-Key
        /// </summary>
        public Dictionary<string, double> ReadKostenProFall()
        {
            // The lines are grouped only by Fallnummer, and each group's Kostenwert_double is
            // summed. Example: lines of 10.5 and 4.5 for case "A" give A = 15.0. Lines repeated
            // for the same case are added again, and cases with the same number under different IK
            // are merged.
            return this.ReadLines().
                GroupBy(line => line.Fallnummer).
                Select(key => new { Key=key.Key, Sum=key.Sum(x => x.Kostenwert_double) }).
                ToDictionary(x => x.Key, x => x.Sum);
        }

        /// <summary>
        /// Bestimmt aus Inhalt der Datei das P21-Format
        /// </summary>
        /// <param name="fileName">Voller Pfad zu Datei</param>
        /// <param name="log">Logging</param>
        /// <returns>P21-Format (bei unbestimmten Format wird Paragraph21Plus1_0 zurück gegeben)</returns>
        public static Paragraph21Version Formaterkennung(string fileName, Zalvero.Common.ErrorLog log = null)
        {
            // Paragraph21Plus1_0 is the fallback result when the format cannot be determined. That
            // version is read with the 2005 layout.
            return Formaterkennung(fileName, KostenLine.Formaterkennung, Paragraph21Version.Paragraph21Plus1_0, log);
        }

        /// <summary>
        /// Ergebnisdaten ohne Duplikate
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IKostenLine> ReadLinesWithoutDuplicates()
        {
            // The file is read once for the duplicate check and again for the result. If any
            // UniqueKey repeats, it throws instead of returning some of the lines.
            if (this.HasDuplicates())
                throw new NotSupportedException("In der Kosten-Datei sind Duplikate vorhanden");
            return this.ReadLines();
        }

        private bool HasDuplicates()
        {
            // The check returns true at the first repeated key, without reading the rest of the
            // file.
            var done = new System.Collections.Generic.HashSet<string>();
            foreach (var line in this.ReadLines())
            {
                if (done.Contains(line.UniqueKey))
                    return true;
                done.Add(line.UniqueKey);
            }
            return false;
        }
    }
}
