/*
 * Immutable pairing of a required ProzedurCode with a surcharge string, compared by value.
 * Equality checks the procedure number, the procedure itself and the string, while hashing reuses
 * the formatted text.
 */
namespace Zalvero.Grouper
{
    using System;

    using Common.Kataloge;

    public class ZusatzentgeltResultItem : IEquatable<ZusatzentgeltResultItem>
    {
        public ZusatzentgeltResultItem(ProzedurCode prozedur, string zusatzEntgelt)
        {
            Guard.ThrowIfNull(prozedur, nameof(prozedur));

            this.Prozedur = prozedur;
            this.ZusatzEntgelt = zusatzEntgelt;
        }

        public int ProzedurNummer => this.Prozedur.Nummer;

        public ProzedurCode Prozedur { get; }

        public string ZusatzEntgelt { get; }

        public bool Equals(ZusatzentgeltResultItem other)
        {
            if (other == null)
            {
                return false;
            }

            // The object cast binds the call to Equals(object), whatever overloads ProzedurCode
            // declares.
            return this.ProzedurNummer == other.ProzedurNummer
                && ((object)this.Prozedur).Equals(other.Prozedur)
                && this.ZusatzEntgelt == other.ZusatzEntgelt;
        }

        public override bool Equals(object obj)
        {
            // A non-matching type becomes null through the as cast, which the typed overload
            // rejects.
            return this.Equals(obj as ZusatzentgeltResultItem);
        }

        public override string ToString()
        {
            return string.Format("{0};{1};{2}", this.ProzedurNummer, this.Prozedur, this.ZusatzEntgelt);
        }

        public override int GetHashCode()
        {
            // Hashes the ToString text; number 12 with a null string formats as "12;<procedure
            // text>;".
            return this.ToString().GetHashCode();
        }
    }
}
