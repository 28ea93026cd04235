/*
 * Represents a cost centre (matrix row) whose identity is only its Nummer. Equality, the operators
 * and the hash code ignore both descriptions and IsAlternatingRow, so catalogue entries recreated
 * on each call still match. DisplayText shows "number shortname", or just the short name for the
 * "*" sum marker.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using System;

public class Kostenstelle: IEquatable<Kostenstelle>
{
   public string Nummer { get; set; }
   public string BezeichnungKurz { get; set; }
   public string BezeichnungLang { get; set; }

   /// <summary>
   /// This is not part of equality: two centres with the same Nummer are equal even if this flag
   /// differs.
   /// </summary>
   public bool IsAlternatingRow { get; set; }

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
   /// This returns a new "*" instance per access, used for row-sum cells like "4.*" and for the
   /// "*.*" total.
   /// </summary>
   public static Kostenstelle Summe => new Kostenstelle { Nummer = "*", BezeichnungKurz = "Summe", BezeichnungLang = "Summe" };

   #region IEquatable<Kostenstelle>
   public static bool operator ==(Kostenstelle item1, Kostenstelle item2)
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

   public static bool operator !=(Kostenstelle item1, Kostenstelle item2)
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
      var item = obj as Kostenstelle;

      return item != null && this.Nummer == item.Nummer;
   }

   public bool Equals(Kostenstelle other)
   {
      // This calls the overloaded operator, which handles null through ReferenceEquals, so there
      // is no recursion back into Equals.
      if (other == (Kostenstelle)null)
      {
         return false;
      }

      return (Nummer == other.Nummer);
   }

   public override int GetHashCode()
   {
      // This throws if Nummer is null.
      return Nummer.GetHashCode();
   }
   #endregion
}
