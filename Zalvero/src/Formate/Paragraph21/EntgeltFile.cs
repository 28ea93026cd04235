/*
 * Reads the remuneration case-data file as IEntgeltLine records. It can be built from a file name,
 * from raw text lines, or from parsed lines, each path settling a version for the base class.
 * Column positions for case number and billing area come from an EntgeltLine built for that
 * version. The Read methods group lines by case number and derive one value per case through
 * EntgeltLine's static helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
   public sealed class EntgeltFile : FalldatenParagraph21File<IEntgeltLine>
   {
      private const Paragraph21Version DefaultVersion = Paragraph21Version.Paragraph21Plus1_0;

      public const string NameID = "Entgelt";

      public EntgeltFile(IParagraph21Satz satz, string fileName, Paragraph21Version version, bool allowMultipleIknr = false)
         : base(
            satz, fileName, version, (s, v) => new EntgeltLine(s, v), allowMultipleIknr)
      {
      }

      /// <summary>
      /// The sequence is enumerated twice, once to parse and once to detect the version, so it must
      /// be repeatable.
      /// </summary>
      public EntgeltFile(IParagraph21Satz satz, IEnumerable<string> lines, bool allowMultipleIknr = false)
         : base(
            satz,
            EntgeltLine.ParseCollection(lines),
            EntgeltFile.Formaterkennung(lines),
            allowMultipleIknr)
      {
      }

      /// <summary>
      /// The first line's version stands for the whole set; an empty set falls back to
      /// Paragraph21Plus1_0.
      /// </summary>
      public EntgeltFile(IParagraph21Satz satz, IEnumerable<EntgeltLine> lines, bool allowMultipleIknr = false)
         : base(
            satz,
            lines, lines.Any() ? lines.First().Paragraph21Version : EntgeltFile.DefaultVersion,
            allowMultipleIknr)
      {
      }

      /// <summary>
      /// A throwaway line parsed from an empty string with this file's version exposes the column
      /// index for that layout.
      /// </summary>
      public override int IndexFallnummer
      {
         get
         {
            return new EntgeltLine("", this.Version).IndexFallnummer;
         }
      }

      public override int IndexEntgeltbereich
      {
         get { return new EntgeltLine("", this.Version).IndexEntgeltbereich; }
      }

      public override string Name
      {
         get { return NameID; }
      }

      public override bool SupportsUniqueKeys
      {
         get { return false; }
      }

      public new static Paragraph21Version Formaterkennung(string fileName, ErrorLog log = null)
      {
         return Paragraph21File<IEntgeltLine>.Formaterkennung(fileName,
            EntgeltLine.Formaterkennung, EntgeltFile.DefaultVersion, log);
      }

      public static Paragraph21Version Formaterkennung(IEnumerable<string> lines)
      {
         return Paragraph21File<IEntgeltLine>.Formaterkennung(lines,
            EntgeltLine.Formaterkennung, EntgeltFile.DefaultVersion);
      }

      /// <summary>
      /// One case number can map to several lines; the lookup keeps them all under one key.
      /// </summary>
      public ILookup<string, IEntgeltLine> ReadLinesJeFall()
      {
         return this.ReadLines().ToLookup(x => x.Fallnummer);
      }

      /// <summary>
      /// Cases whose GetTypHfa throws ArgumentException or returns 0 are left out of the result;
      /// keys from the lookup are distinct, so Add does not meet duplicates.
      /// </summary>
      public Dictionary<string, int> ReadAbteilungstypenJeFall()
      {
         Dictionary<string, int> dict = new Dictionary<string, int>();
         foreach (var line in this.ReadLinesJeFall())
         {
            int typFfa = 0;
            try
            {
               typFfa = EntgeltLine.GetTypHfa(line);
            }
            catch (ArgumentException)
            {
               // ignorieren
            }
            if (typFfa != 0)
            {
               dict.Add(line.Key, typFfa);
            }
         }
         return dict;
      }

      /// <summary>
      /// Unlike ReadAbteilungstypenJeFall, any exception from the per-case calculation propagates
      /// and aborts the whole call.
      /// </summary>
      public Dictionary<string, int> ReadTageOhneBerechnungJeFall()
      {
         return this.ReadLinesJeFall().ToDictionary(x => x.Key, x => EntgeltLine.GetTageOhneBerechnung_NoCheck(x));
      }
   }
}
