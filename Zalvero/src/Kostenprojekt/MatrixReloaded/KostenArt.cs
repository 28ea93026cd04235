/*
 * Represents a cost type (matrix column) whose identity is only its Nummer. Equals, both operators
 * and GetHashCode compare Nummer alone, so separately created instances with the same number are
 * equal, as the matrix catalogues require. DisplayText prefixes the number, except for the "*" sum
 * marker, where only the short name is shown.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using System;

public class Kostenart: IEquatable<Kostenart>
{
   public string Nummer { get; set; }
   public string BezeichnungKurz { get; set; }
   public string BezeichnungLang { get; set; }

   public string DisplayText
   {
      get
      {
         if (this.Nummer == "*")
         {
            return this.BezeichnungKurz;
         }
         else
         {
            return this.Nummer + " " + this.BezeichnungKurz;
         }
      }
   }

   /// <summary>
   /// Each access builds a new instance. "*" is the number the matrix uses for column-sum cells
   /// such as "*.4a".
   /// </summary>
   public static Kostenart Summe => new Kostenart { Nummer = "*", BezeichnungKurz = "Summe", BezeichnungLang = "Summe" };

   #region IEquatable<Kostenart>
   public static bool operator ==(Kostenart item1, Kostenart item2)
   {
      if (ReferenceEquals(item1, null) && ReferenceEquals(item2, null))
      {
         return true;
      }

      if (ReferenceEquals(item1, null) || ReferenceEquals(item2, null))
      {
         return false;
      }

      return (item1.Nummer == item2.Nummer);
   }

   public static bool operator !=(Kostenart item1, Kostenart item2)
   {
      if (ReferenceEquals(item1, null) && ReferenceEquals(item2, null))
      {
         return false;
      }

      if (ReferenceEquals(item1, null) || ReferenceEquals(item2, null))
      {
         return true;
      }

      return (item1.Nummer != item2.Nummer);
   }

   public override bool Equals(object obj)
   {
      var item = obj as Kostenart;

      return item != null && this.Nummer == item.Nummer;
   }

   public bool Equals(Kostenart other)
   {
      // This comparison goes through the overloaded operator, which checks null with
      // ReferenceEquals, so it does not recurse into Equals.
      if (other == (Kostenart)null)
      {
         return false;
      }

      return (Nummer == other.Nummer);
   }

   public override int GetHashCode()
   {
      // A null Nummer makes this throw, so instances used as dictionary or Distinct keys need a
      // number.
      return Nummer.GetHashCode();
   }
   #endregion
}
