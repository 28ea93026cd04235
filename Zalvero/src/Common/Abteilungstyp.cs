namespace Zalvero.Common
{
    /// <summary>
    /// Typ einer Fachabteilung (1 Hauptabteilung ... 8 Vertragsarztabteilung); 0 steht für keinen Typ.
    /// </summary>
    public readonly struct Abteilungstyp
    {
        public Abteilungstyp(int nummer)
        {
            Nummer = nummer;
        }

        public int Nummer { get; }

        public static bool IsValid(int nummer)
        {
            return nummer >= 1 && nummer <= 8;
        }
    }
}
