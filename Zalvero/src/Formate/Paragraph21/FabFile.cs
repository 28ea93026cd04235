using System;
using System.Collections.Generic;
using System.Linq;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    ///     Fallabschlussdatei
    /// </summary>
    public sealed class FabFile : FalldatenParagraph21File<IFabLine>
    {
        /// <summary>
        /// Used only when lines are given with no way to detect their version, meaning an empty
        /// input.
        /// </summary>
        private const Paragraph21Version DefaultVersion = Paragraph21Version.Paragraph21Plus1_0;

        /// <summary>
        ///     Name dieses Dateiformats: "FAB"
        /// </summary>
        public const string NameID = "FAB";

        /// <summary>
        ///     Liest eine FAB-Datei
        /// </summary>
        /// <param name="satz">Satzdefinition</param>
        /// <param name="fileName">Dateiname</param>
        /// <param name="allowMultipleIknr">
        ///     Legt fest, ob mehrere Datensätze mit verschiedenen IKNr
        ///     zulässig sind
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="satz" /> oder <paramref name="fileName" /> ist <b>null</b></para>
        /// </exception>
        /// <exception cref="Paragraph21FileException">
        ///     <para>Fehler beim Paragraph21-Einlesen</para>
        /// </exception>
        public FabFile(IParagraph21Satz satz, string fileName, bool allowMultipleIknr = false)
            : this(satz, fileName, Formaterkennung(fileName), allowMultipleIknr)
        { }

        /// <summary>
        ///     Liest eine FAB-Datei
        /// </summary>
        /// <param name="satz">Satzdefinition</param>
        /// <param name="fileName">Dateiname</param>
        /// <param name="version">Zu verwendende Versionsnummer.</param>
        /// <param name="allowMultipleIknr">
        ///     Legt fest, ob mehrere Datensätze mit verschiedenen IKNr
        ///     zulässig sind
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="satz" /> oder <paramref name="fileName" /> ist <b>null</b></para>
        /// </exception>
        /// <exception cref="Paragraph21FileException">
        ///     <para>Fehler beim Paragraph21-Einlesen</para>
        /// </exception>
        public FabFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
            : base(satz, fileName, version, (string s, Paragraph21Version v) => new FabLine(s, v), allowMultipleIknr)
        { }

        /// <summary>
        ///     Liest eine FAB-Datei
        /// </summary>
        /// <param name="satz">Satzdefinition</param>
        /// <param name="lines">Zeilen</param>
        /// <param name="allowMultipleIknr">
        ///     Legt fest, ob mehrere Datensätze mit verschiedenen IKNr
        ///     zulässig sind
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="satz" /> ist <b>null</b></para>
        /// </exception>
        /// <exception cref="Paragraph21FileException">
        ///     <para>Fehler beim Paragraph21-Einlesen</para>
        /// </exception>
        public FabFile(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false)
            : base(
                satz, FabLine.ParseCollection(lines),
                !lines.Any() ? DefaultVersion : FabLine.Formaterkennung(lines.First()), allowMultipleIknr)
        { }

        /// <summary>
        ///     Liest eine FAB-Datei
        /// </summary>
        /// <param name="satz">Satzdefinition</param>
        /// <param name="lines">Zeilen</param>
        /// <param name="allowMultipleIknr">
        ///     Legt fest, ob mehrere Datensätze mit verschiedenen IKNr
        ///     zulässig sind
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="satz" /> ist <b>null</b></para>
        /// </exception>
        /// <exception cref="Paragraph21FileException">
        ///     <para>Fehler beim Paragraph21-Einlesen</para>
        /// </exception>
        public FabFile(IParagraph21Satz satz, IEnumerable<FabLine> lines, bool allowMultipleIknr = false)
            : base(satz, lines,
                lines.Any() ? lines.First().Paragraph21Version : Paragraph21Version.Paragraph21Plus1_0,
                allowMultipleIknr)
        { }

        /// <summary>
        ///      Index des Feldes <see cref="IFallLine.Fallnummer" />
        /// </summary>
        public override int IndexFallnummer => new FabLine(string.Empty, Version).IndexFallnummer;

        /// <summary>
        ///     Index des Feldes <see cref="IFallLine.Entgeltbereich" />
        /// </summary>
        public override int IndexEntgeltbereich => new FabLine(string.Empty, Version).IndexEntgeltbereich;
        /// <summary>
        ///     Name des Dateiformats: "FAB"
        /// </summary>
        public override string Name => NameID;

        /// <summary>
        ///     Unterstützt eindeutigen Bezeichner (normalerweise <b>false</b>).
        /// </summary>
        public override bool SupportsUniqueKeys => false;

        /// <summary>
        /// Erkennt das Paragraph21-Format einer Datei.
        /// </summary>
        /// <param name="fileName">Dateiname.</param>
        /// <param name="log">Log für detaillierte Information (kann <b>null</b> sein)</param>
        /// <remarks>
        /// Jede Datei im Format 4.0 kann auch im Format 3.0, und jede Datei im Format 3.0 im Format 2010 eingelesen werden.
        /// </remarks>
        /// <returns>Erkannte Formatversion</returns>
        public static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
        {
            // Version 2010 is passed as the fallback when detection gives no result. The remarks
            // say newer files can also be read in older formats, so the lower version is the safe
            // default.
            return Formaterkennung(fileName, FabLine.Formaterkennung, Paragraph21Version.Version2010, log);
        }
    }
}
