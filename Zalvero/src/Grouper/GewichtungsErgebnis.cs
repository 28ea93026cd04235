/*
 * An immutable result of a weighting-table lookup, holding effective weight, relative weight,
 * category, a day count and the main department type. Type 8 is the only type whose effective
 * weight the constructor changes: it is multiplied by 0.8 and rounded to three decimals. The
 * category members turn Kategorie and Tage into flags, 1/0 indicators and day counts. Tage is read
 * as discount days for short stays and transfers, and as surcharge days for long stays. Equality
 * and the hash code both use the same five stored values.
 */
using System;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Repräsentiert das Ergebnis eines Gewichtungs-Tabellenzugriffs.
    /// </summary>
    public class GewichtungsErgebnis : IEquatable<GewichtungsErgebnis>
    {
        /// <summary>
        /// Konstruiert ein neues Objekt des Typs <see cref="GewichtungsErgebnis"/>.
        /// </summary>
        /// <param name="effektivGewicht">Das Effektivgewicht.</param>
        /// <param name="typHaupt">Der Hauptabteilungstyp.</param>
        public GewichtungsErgebnis(double effektivGewicht, double relativGewicht,
            GewichtungsKategorie kategorie, int tage, int typHaupt)
        {
            // The weight passed in is treated as uncut, so a caller that passes an already cut
            // type-8 weight has it cut a second time. For example, 1.2345 becomes 0.9876, which is
            // stored as 0.988.
            if (typHaupt == 8)
            {
                this.Effektivgewicht = GewichtBelegarztHonorarvertrag(effektivGewicht);
            }
            else
            {
                this.Effektivgewicht = effektivGewicht;
            }
            this.Relativgewicht = relativGewicht;
            this.Kategorie = kategorie;
            this.Tage = tage;
            this.TypHaupt = typHaupt;
        }

        /// <summary>
        /// Gibt das auf den Belegarzt-/Honorararzt-/Vertragsarzt-Anteil (4 x 0,2 = 0,8) 
        /// reduzierte Bewertungsgewicht zurück.
        /// </summary>
        /// <param name="gewicht">Das Originalgewicht.</param>
        /// <returns>Das auf den Belegarzt-/Honorararzt-/Vertragsarzt-Anteil (4 x 0,2 = 0,8) 
        /// reduzierte Bewertungsgewicht.</returns>
        public static double GewichtBelegarztHonorarvertrag(double gewicht)
            => System.Math.Round(gewicht * FaktorBelegarztHonorarvertrag, 3, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Gibt das auf den Belegarzt-/Honorararzt-/Vertragsarzt-Anteil (4 x 0,2 = 0,8) 
        /// reduzierte Bewertungsgewicht zurück.
        /// </summary>
        /// <param name="gewicht">Das Originalgewicht.</param>
        /// <param name="abteilungstyp">Der Abteilungstyp.</param>
        /// <returns>Das auf den Belegarzt-/Honorararzt-/Vertragsarzt-Anteil (4 x 0,2 = 0,8) 
        /// reduzierte Bewertungsgewicht.</returns>
        public static double GewichtBelegarztHonorarvertrag(double gewicht, int abteilungstyp)
        {
            // Unlike the one-argument overload, this applies the cut only when the type is 8 and
            // returns the weight unchanged for every other type.
            if (abteilungstyp == 8)
            {
                return GewichtBelegarztHonorarvertrag(gewicht);
            }
            return gewicht;
        }

        /// <summary>
        /// Faktor der Gewichte für Belegarzt-/Honorararzt-/Vertragsarzt-Anteil (4 x 0,2 = 0,8).
        /// </summary>
        public const double FaktorBelegarztHonorarvertrag = 0.8;

        /// <summary>
        /// Das Effektivgewicht.
        /// </summary>
        public double Effektivgewicht { get; }

        public double Relativgewicht { get; }

        public GewichtungsKategorie Kategorie { get; }

        public int Tage { get; }

        public int TypHaupt { get; }

        #region Kategorien

        /// <summary>
        /// True only for a short stay transferred in. The plain Kurzlieger flag stays false for
        /// this category.
        /// </summary>
        public bool AufnahmeverlegungKurzlieger
        {
            get { return this.Kategorie == GewichtungsKategorie.ExtAufn_Kurzlieger; }
        }

        public bool EntlassverlegungKurzlieger
        {
            get { return this.Kategorie == GewichtungsKategorie.ExtVerl_Kurzlieger; }
        }

        public bool Kurzlieger
        {
            get { return this.Kategorie == GewichtungsKategorie.Kurzlieger; }
        }

        public bool Langlieger
        {
            // Groups all three long-stay categories, including those transferred in and out. The
            // integer indicators below match only a single category each.
            get { return this.Kategorie == GewichtungsKategorie.Langlieger || this.Kategorie == GewichtungsKategorie.ExtAufn_Langlieger || this.Kategorie == GewichtungsKategorie.ExtVerl_Langlieger; }
        }

        public bool Normlieger
        {
            // Counts a transferred normal stay as a normal stay as well.
            get { return this.Kategorie == GewichtungsKategorie.Normlieger || this.Kategorie == GewichtungsKategorie.VerlegterNormlieger; }
        }

        public int AbschlagstageKurzlieger
        {
            get
            {
                // Only the plain short-stay category yields discount days. Transferred short stays
                // are counted by AbschlagstageVerlegung instead, so a day count never appears in
                // both.
                if (!this.Kurzlieger)
                {
                    return 0;
                }
                return this.Tage;
            }
        }

        public int AbschlagstageVerlegung
        {
            get
            {
                // Covers short stays transferred in and out. For any other category the result is
                // 0 and Tage is ignored.
                if (!this.AufnahmeverlegungKurzlieger && !this.EntlassverlegungKurzlieger)
                {
                    return 0;
                }
                return this.Tage;
            }
        }

        public int ZuschlagstageLanglieger
        {
            get
            {
                // Returns Tage as surcharge days for any of the three long-stay categories.
                if (!this.Langlieger)
                {
                    return 0;
                }
                return this.Tage;
            }
        }

        public int KategorieKurzlieger
        {
            get
            {
                // These indicators are 1 for exactly one category and 0 otherwise. For example,
                // KategorieLanglieger is 0 for ExtAufn_Langlieger, even though the bool Langlieger
                // is true for it.
                return (this.Kategorie == GewichtungsKategorie.Kurzlieger) ? 1 : 0;
            }
        }

        public int KategorieNormlieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.Normlieger) ? 1 : 0;
            }
        }

        public int KategorieLanglieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.Langlieger) ? 1 : 0;
            }
        }

        public int KategorieVerlegterNormlieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.VerlegterNormlieger) ? 1 : 0;
            }
        }

        public int KategorieExtVerl_Kurzlieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.ExtVerl_Kurzlieger) ? 1 : 0;
            }
        }

        public int KategorieExtVerl_Langlieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.ExtVerl_Langlieger) ? 1 : 0;
            }
        }

        public int KategorieExtAufn_Kurzlieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.ExtAufn_Kurzlieger) ? 1 : 0;
            }
        }

        public int KategorieExtAufn_Langlieger
        {
            get
            {
                return (this.Kategorie == GewichtungsKategorie.ExtAufn_Langlieger) ? 1 : 0;
            }
        }

        /// <summary>
        /// Normtage bei Langliegern, ansonsten 0.
        /// </summary>
        public int LangliegerNormtage(int vwd)
        {
            // Returns 0 for every category outside the long-stay group, whatever vwd is.
            if (!this.Langlieger)
            {
                return 0;
            }
            // Subtracts the surcharge days from the length of stay. For example, vwd 20 and Tage 5
            // give 15. The checked context throws OverflowException instead of wrapping on extreme
            // values.
            return checked(vwd - this.Tage);
        }

        /// <summary>
        /// Ermittelt die Verweildauer bei Kurzliegern und verlegten Kurzliegern, ansonsten 0.
        /// </summary>
        public int KurzliegerIstVwd(int vwd)
        {
            // Applies to plain short stays and short stays transferred in or out. For these, vwd
            // is returned unchanged.
            if (!this.Kurzlieger && !this.AufnahmeverlegungKurzlieger && !this.EntlassverlegungKurzlieger)
            {
                return 0;
            }
            return vwd;
        }

        #endregion Kategorien

        /// <summary>
        /// Gibt eine textuelle Repräsentation dieses <see cref="GewichtungsErgebnis"/> zurück.
        /// </summary>
	    public override string ToString()
        {
            // The fields appear in a different order from the constructor parameters: TypHaupt
            // comes first and Effektivgewicht last.
            return string.Format("[TypHaupt={0}; Relativgewicht={1}; Kategorie={2}; Tage={3}; Effektivgewicht={4}]", new object[]
			{
				this.TypHaupt,
				this.Relativgewicht,
				this.Kategorie,
				this.Tage,
				this.Effektivgewicht
			});
        }

        /// <summary>
        /// Ermittelt, ob das übergebene Objekt gleich diesem <see cref="GewichtungsErgebnis"/> ist.
        /// </summary>
        /// <param name="obj">Der Vergleichswert oder null.</param>
        /// <returns>true, wenn das übergebene Objekt gleich diesem <see cref="GewichtungsErgebnis"/> ist, ansonsten false.</returns>
        public override bool Equals(object obj)
        {
            // The as cast yields null both for a null argument and for an object of another type,
            // so either case returns false. The != check is a reference comparison, because the
            // class defines no equality operator.
            GewichtungsErgebnis other = obj as GewichtungsErgebnis;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Gibt einen Hashwert für dieses <see cref="GewichtungsErgebnis"/> zurück.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add steps wrap around instead of throwing. The same
            // five values as in Equals are combined, so equal objects get equal hashes.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + Effektivgewicht.GetHashCode();
                hash = hash * 31 + Relativgewicht.GetHashCode();
                hash = hash * 31 + Kategorie.GetHashCode();
                hash = hash * 31 + Tage;
                hash = hash * 31 + TypHaupt;
                return hash;
            }
        }

        public bool Equals(GewichtungsErgebnis other)
        {
            if (other == null)
            {
                return false;
            }
            // The fields are compared in turn, and the first difference returns false. The weights
            // are compared with exact double equality, so values that differ only in the last bits
            // count as unequal.
            if (Effektivgewicht != other.Effektivgewicht)
            {
                return false;
            }
            if (Relativgewicht != other.Relativgewicht)
            {
                return false;
            }
            if (Kategorie != other.Kategorie)
            {
                return false;
            }
            if (Tage != other.Tage)
            {
                return false;
            }
            if (TypHaupt != other.TypHaupt)
            {
                return false;
            }
            return true;
        }
    }
}
