/*
 * Represents the OPS file, which can be read from a path, from raw text rows or from already
 * parsed lines, with the line layout picked by version. Lines can be grouped by case number, and
 * each group can be reduced to one Abteilungstyp stored in a caller-supplied dictionary.
 * SupportsUniqueKeys is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zalvero.Common;
using Zalvero.Common.Kataloge;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Ops.txt
    /// </summary>
    public sealed class OpsFile : FalldatenParagraph21File<IOpsLine>
    {
        private const Paragraph21Version DefaultVersion = Paragraph21Version.Paragraph21Plus1_0;

        /// <summary>
        /// Detects the version from the file before the base constructor runs, then forwards to the
        /// versioned constructor.
        /// </summary>
        public OpsFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false) 
            : this(satz, fileName, Formaterkennung(fileName), allowMultipleIknr)
        {
        }

        public OpsFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (s, v) => new OpsLine(s, v), allowMultipleIknr)
        {
        }

        /// <summary>
        /// Each raw row is parsed with its own detected version, while the file version is detected
        /// from the rows as a whole; both walk the same sequence.
        /// </summary>
        public OpsFile(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false)
            : base(satz, OpsLine.ParseCollection(lines), Formaterkennung(lines), allowMultipleIknr)
        {
        }

        /// <summary>
        /// An empty sequence gets Paragraph21Plus1_0; otherwise the first line's version is used
        /// for the whole file.
        /// </summary>
        public OpsFile(IParagraph21Satz satz, IEnumerable<OpsLine> lines, bool allowMultipleIknr = false) 
            : base(satz, lines, lines.Any() ? lines.First().Paragraph21Version : DefaultVersion, allowMultipleIknr)
        {
        }

        public override string Name { get { return NameID; } }
        /// <summary>
        /// Asks a line built from an empty string with the file's version, so the index follows
        /// that version's layout.
        /// </summary>
        public override int IndexFallnummer { get { return new OpsLine("", Version).IndexFallnummer; } }
        public override int IndexEntgeltbereich { get { return new OpsLine("", Version).IndexEntgeltbereich; } }

        public override bool SupportsUniqueKeys
        {
            get { return false; }
        }

        public const string NameID = "OPS";

        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            return Formaterkennung(fileName, OpsLine.Formaterkennung, DefaultVersion, log);
        }

        public static Paragraph21Version Formaterkennung(IEnumerable<string> lines)
        {
            return Formaterkennung(lines, OpsLine.Formaterkennung, DefaultVersion);
        }

        public ILookup<string, IOpsLine> ReadLinesJeFall()
        {
            // Reads all lines at once; looking up a case number with no OPS rows yields an empty
            // group.
            return ReadLines().ToLookup(x => x.Fallnummer);
        }

        /// <summary>
        ///     Lese die OPS-Datei Zeile für Zeile und fülle das Dictionary mit den Abteilungstypen.
        ///     Key = Fallnummer
        ///     Value = Abteilungstyp
        ///     Das Dictionary wird beim Lesen der Datei aufgefüllt. Es muss also übergeben werden!
        ///     Existiert bereits ein Fall, dann wird dort nichts gemacht
        /// </summary>
        /// <param name="abteilungstypen"></param>
        public void AbteilungstypenAuffüllen(Dictionary<string, int> abteilungstypen)
        {
            Guard.ThrowIfNull(abteilungstypen, "abteilungstypen");

            // Existing entries win: a case already in the dictionary keeps its value, and its OPS
            // rows are not evaluated.
            foreach (var kvp in ReadLinesJeFall())
            {
                if (!abteilungstypen.ContainsKey(kvp.Key))
                {
                    int abteilungstyp = OpsLine.KumulierterAbteilungstyp(kvp);
                    abteilungstypen.Add(kvp.Key, abteilungstyp);
                }
            }
        }
    }
}
