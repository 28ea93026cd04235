using System;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
   /// <summary>
   /// ein Zeile in der Paragraph21-Eingabe-Datei.
   /// </summary>
   public abstract class Paragraph21Line : IParagraph21Line
   {
      /// <summary>
      /// Trennzeichen für Felder innerhalb einer Datei.
      /// </summary>
      public const char FieldSeparator = ';';

      /// <summary>
      /// Kurzname des Trennzeichens für die ToStringCore-Implementierungen.
      /// </summary>
      protected const char def = FieldSeparator;

      /// <summary>
      /// Eindeutiger Schlüssel für diese Zeile. Abgeleitete Klassen müssen diese Eigenschaft
      /// implementieren.
      /// Muss innerhalb <see cref="Paragraph21File{TLine}.SupportsUniqueKeys"/>
      /// als Kombination aus IK, Einrichtungsnummer/Fachabteilung (Datenmodul) und
      /// Fallnummer (Datenmodul) bzw. Bezeichner der Einrichtung(Info) gefüllt sein.
      /// </summary>
      public abstract string UniqueKey { get; }

      /// <summary>
      /// HIS-IK
      /// </summary>
      public abstract string IK { get; }

      public abstract Paragraph21Version Paragraph21Version { get; }

      protected abstract string ToStringCore();

      protected Paragraph21Line()
      {
      }

      protected static string NotNullString(string s)
      {
         return s ?? string.Empty;
      }

      protected static string CleanIK(string ik)
      {
         return NotNullString(ik).Replace(" ", string.Empty);
      }

      /// <summary>
      /// An empty or non-numeric IK gives 0.
      /// </summary>
      public int IK_int
      {
         get { return Paragraph21Helper.ConvertToInt(this.IK); }
      }

      /// <summary>
      /// Counts raw fields without removing quotes. Format detection uses this count to pick the
      /// version.
      /// </summary>
      protected static int CountFields(string s)
      {
         Guard.ThrowIfNull(s, "s");
         return s.Split(FieldSeparator).Length;
      }

      /// <summary>
      /// Quotes are removed before splitting, so a quoted value does not keep a ';' from splitting.
      /// </summary>
      public static string[] GetFields(string s)
      {
         return Unquote(s).Split(FieldSeparator);
      }

      /// <summary>
      /// An index past the end yields an empty string, so short lines read as empty trailing
      /// fields. All quotes and all blanks are removed, inner blanks too.
      /// </summary>
      protected static string GetField(string[] fields, int index)
      {
         Guard.ThrowIfNull(fields, "fields");
         Guard.ThrowIfNegative(index, "index");
         if (fields.Length <= index)
            return string.Empty;
         return CleanString(fields[index]);
      }

      protected static string CleanString(string s)
      {
         if (s == null)
            return null;
         return s.Replace("\"", string.Empty).Replace(" ", string.Empty);
      }

      protected static string Unquote(string s)
      {
         if (s == null)
            return null;
         return s.Replace("\"", string.Empty);
      }

      /// <summary>
      /// Zeilennummer in der Quelldatei. (Erste Zeile = 1)
      /// </summary>
      public int LineNumber { get; set; }

      /// <summary>
      /// Sealed so every line type formats through ToStringCore.
      /// </summary>
      public sealed override string ToString()
      {
         return this.ToStringCore();
      }
   }
}
