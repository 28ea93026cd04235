using System;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Erweitert das Ergebnis einer Gewichts-Tabellen-Abfrage um einige InEK-Fall-Rohdaten.
    /// </summary>
    public class GewichtungsErgebnisExtended : GewichtungsErgebnis
    {
        /// <summary>
        /// Copies the fields of an existing result. Since the base constructor runs again with the
        /// same TypHaupt, a type-8 weight is handed on uncut, so it is cut only once. erg must not
        /// be null.
        /// </summary>
        public GewichtungsErgebnisExtended(
            GewichtungsErgebnis erg,
            DateTime aufdat,
            DateTime entdat,
            int typHfa,
            int vwd,
            int entlassgrund,
            int aufnahmeart,
            IDrgSpezifikation spec)
            : this(erg.TypHaupt == 8 ? erg.Effektivgewicht / FaktorBelegarztHonorarvertrag : erg.Effektivgewicht,
                erg.Relativgewicht,
                erg.Kategorie,
                erg.Tage,
                erg.TypHaupt,
                aufdat,
                entdat,
                typHfa,
                vwd,
                entlassgrund,
                aufnahmeart,
                spec
                )
        { }

        public GewichtungsErgebnisExtended(
            double effektivGewicht,
            double relativGewicht,
            GewichtungsKategorie kategorie,
            int tage,
            int typHaupt,
            DateTime aufdat,
            DateTime entdat,
            int typHfa,
            int vwd,
            int entlassgrund,
            int aufnahmeart,
            IDrgSpezifikation spec)
            : base(effektivGewicht, relativGewicht, kategorie, tage, typHaupt)
        {
            this.Aufnahmedatum = aufdat;
            this.Entlassdatum = entdat;
            // This is the department type given as input, which is kept apart from the TypHaupt
            // that decides the weight cut.
            this.TypHfaInput = typHfa;
            this.Verweildauer = vwd;
            this.Entlassgrund = entlassgrund;
            this.Aufnahmeart = aufnahmeart;
            this.Spec = spec;
        }

        /// <summary>
        /// Das Aufnahmedatum.
        /// </summary>
        public DateTime Aufnahmedatum { get; }

        public DateTime Entlassdatum { get; }

        /// <summary>
        /// Der Eingabe-Parameter <see cref="TypHauptAlgorithmus.TypHfa"/>.
        /// </summary>
        public int TypHfaInput { get; }

        /// <summary>
        /// Die Verweildauer.
        /// </summary>
        public int Verweildauer { get; }

        public int Entlassgrund { get; }

        public int Aufnahmeart { get; }

        public IDrgSpezifikation Spec { get; }
    }
}
