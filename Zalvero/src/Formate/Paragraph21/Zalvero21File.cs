using System.Collections.Generic;
using Zalvero.Common.Kataloge;


namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Paragraph21-Datei-Inhalt im ZALVERO-Format mit der Version <see cref="Paragraph21Version.Version2004"/>. Parst alle Zeilen.
    /// </summary>
    public sealed class Zalvero21File : FalldatenParagraph21File<Zalvero21Line>
    {
        /// <summary>
        /// All three constructors pass this version to the base class, whatever the content of the
        /// lines.
        /// </summary>
        private const Paragraph21Version DefaultVersion = Paragraph21Version.Version2004;


        /// <summary>
        /// Paragraph21-Datei-Inhalt
        /// </summary>
        /// <exception cref="Paragraph21FileException">Der Parameter <paramref name="fileName"/> enthält nicht unterstützte oder ungültige Werte</exception>
        public Zalvero21File(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false)
            : base(satz, fileName, DefaultVersion, (s, v) => new Zalvero21Line(s), allowMultipleIknr)
        {
        }


        /// <summary>
        /// Paragraph21-Datei-Inhalt
        /// </summary>
        /// <exception cref="Paragraph21FileException">Der Parameter <paramref name="lines"/> enthält nicht unterstützte oder ungültige Werte</exception>
        public Zalvero21File(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false)
            : base(satz, Zalvero21Line.ParseCollection(lines), DefaultVersion, allowMultipleIknr)
        {
        }


        /// <summary>
        /// Paragraph21-Datei-Inhalt
        /// </summary>
        /// <exception cref="Paragraph21FileException">Der Parameter <paramref name="lines"/> enthält nicht unterstützte oder ungültige Werte</exception>
        public Zalvero21File(IParagraph21Satz satz, IEnumerable<Zalvero21Line> lines, bool allowMultipleIknr = false)
            : base(satz, lines, DefaultVersion, allowMultipleIknr)
        {
        }


        /// <inheritdoc />
        public override string Name
        {
            get { return "ZALVERO"; }
        }


        /// <inheritdoc />
        public override int IndexFallnummer
        {
            // Builds a throwaway line from an empty string just to read its column index, so
            // Zalvero21Line must accept an empty string without throwing.
            get { return new Zalvero21Line(string.Empty).IndexFallnummer; }
        }


        /// <inheritdoc />
        public override int IndexEntgeltbereich
        {
            // Same as IndexFallnummer: the index comes from an empty line rather than from a
            // constant in this class.
            get { return new Zalvero21Line(string.Empty).IndexEntgeltbereich; }
        }
    }
}
