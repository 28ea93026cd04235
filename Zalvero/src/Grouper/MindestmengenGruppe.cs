/*
 * Value type pairing a name with two integer minimums, whose identity is the name alone. Equality
 * and hashing ignore both counts, so two instances with the same name but different minimums
 * compare equal. None holds an empty name with zero counts, and IsNone recognises it by that empty
 * name.
 */
namespace Zalvero.Grouper
{
    public struct MindestmengenGruppe : System.IEquatable<MindestmengenGruppe>
    {
        public static readonly MindestmengenGruppe None = new MindestmengenGruppe(string.Empty, 0, 0);

        public MindestmengenGruppe(string name, int mindestmengeKh, int mindestmengeArzt)
        {
            this.Name = name;
            this.MindestmengeKh = mindestmengeKh;
            this.MindestmengeArzt = mindestmengeArzt;
        }

        public string Name { get; }

        public int MindestmengeKh { get; }

        public int MindestmengeArzt { get; }

        public bool IsNone => this.Name.Length == 0;

        /// <summary>
        /// Hashes only Name so that values equal under Equals always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is MindestmengenGruppe)
            {
                MindestmengenGruppe other = (MindestmengenGruppe)obj;
                return this.Equals(other);
            }

            return false;
        }

        public bool Equals(MindestmengenGruppe other)
        {
            return this.Name == other.Name;
        }
    }
}
