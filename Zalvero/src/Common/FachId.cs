/*
 * Identifies a department in one of four forms: the whole hospital, a § 301 key, its 3xx group, or
 * an in-house name. The constructors set at most one part and leave the others null or 0. Equality
 * and hashing compare all three parts, the name ignoring case.
 */
namespace Zalvero.Common
{
    /// <summary>
    /// Kennung einer Fachabteilung: ganzes Krankenhaus, Fachabteilungsschlüssel nach § 301 (z.B. 100),
    /// dessen Gruppe 3xx (§ 301-Schlüssel / 100) oder hausinterne Bezeichnung.
    /// </summary>
    public sealed class FachId
    {
        public static readonly FachId Krankenhaus = new FachId(null, 0, 0);

        private FachId(string fach, int fach301, int fach3xx)
        {
            Fach = fach;
            Fach301 = fach301;
            Fach3xx = fach3xx;
        }

        public FachId(int fach301)
            : this(null, fach301, 0)
        {
        }

        public FachId(string fach)
            : this(fach, 0, 0)
        {
            Guard.ThrowIfNullOrEmpty(fach, nameof(fach));
        }

        public static FachId CreateFach3xxFrom301(int fach301)
        {
            // Integer division drops the last two digits, so 3700 gives 37. Keys below 100 give 0,
            // which yields an instance equal to Krankenhaus.
            return new FachId(null, 0, fach301 / 100);
        }

        public string Fach { get; }

        public int Fach301 { get; }

        public int Fach3xx { get; }

        public bool IstFach301 => Fach301 != 0;

        public bool IstFach3xx => Fach3xx != 0;

        public bool IstKrankenhaus => Fach == null && !IstFach301 && !IstFach3xx;

        public override bool Equals(object obj)
        {
            return obj is FachId other
                && Fach301 == other.Fach301
                && Fach3xx == other.Fach3xx
                && string.Equals(Fach, other.Fach, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // The hash uses the same case-insensitive comparer as Equals, so names that differ
            // only in case hash alike, as equal objects must.
            return Fach301 ^ (Fach3xx << 16) ^ (Fach == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Fach));
        }
    }
}
