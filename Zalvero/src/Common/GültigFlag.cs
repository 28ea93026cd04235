using System;
using System.Collections.Generic;
using Zalvero.Grouper;

namespace Zalvero.Common
{
    /// <summary>
    /// Flag auf Fällen, ob und warum ein Fall für den Fall-Report, Lessen-Plots u.a. gültig ist
    /// </summary>
    public sealed class GültigFlag : IEquatable<byte>
    {
        /// <summary>
        /// Nummer
        /// </summary>
        public byte FlagValue { get; }

        /// <summary>
        /// Beschreibung
        /// </summary>
        private readonly string _klartext;

        #region Konstruktoren

        /// <summary>
        /// Instances are created only through the static properties below, so the set of flag
        /// values stays fixed at 0 to 10.
        /// </summary>
        private GültigFlag(byte nummer, string klartext)
        {
            FlagValue = nummer;
            _klartext = klartext;
        }

        /// <summary>
        /// Klartext für diese GültigFlag.
        /// Nur {0} in den Klartext einfügen, wenn der Klartext unbedingt von dem Namen der Spezifikation abhängig ist.
        /// </summary>
        public string Klartext(IDrgSpezifikation spec)
        {
            // The spec must also implement IGrouperSpezifikation, because its Name fills the {0}
            // placeholder; a spec that does not throws InvalidCastException.
            Guard.ThrowIfNull(spec, "spec");
            // Texts without {0}, e.g. "Überlieger", are returned unchanged by string.Format.
            return string.Format(_klartext, ((IGrouperSpezifikation)spec).Name);
        }

        #endregion

        #region IEquatable<byte> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        public bool Equals(byte other)
        {
            // Equality is by FlagValue alone, so KeinePsychiatrie equals 1 just like Psychiatrie
            // even though its text differs.
            return this.FlagValue.Equals(other);
        }

        #endregion

        #region Static

        /// <summary>
        /// Prüft, ob ein FlagValue gültig ist
        /// </summary>
        public static bool IsValidFlag(byte flag)
        {
            // This bound has to match the highest case in FromFlag; adding a flag means raising
            // both.
            return flag <= 10;
        }

        /// <summary>
        /// Liefert eine Instanz der Klasse <see cref="GültigFlag"/> die dem FlagValue entspricht.
        /// Wenn es kein bekanntes FlagValue entspricht, wird eine <see cref="ArgumentOutOfRangeException"/> geworfen.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Flag valur ist unbekannt</exception>
        public static GültigFlag FromFlag(byte flag)
        {
            // FromFlag and Flags never return KeinePsychiatrie; value 1 always maps to Psychiatrie
            // here.
            switch (flag)
            {
                case 0: return Gültig;
                case 1: return Psychiatrie;
                case 2: return AmGeburtstagExternVerlegtesNeugeborenes;
                case 3: return MitMutterAbgerechnetesNeugeborenes;
                case 4: return Psychosomatik;
                case 5: return Teilstationär;
                case 6: return WiederkehrerFallzusammenlegung;
                case 7: return Überlieger;
                case 8: return NichtImZeitraum;
                case 9: return Vorstationär;
                case 10: return Begleitperson;
                default: throw new ArgumentOutOfRangeException(nameof(flag), flag, "Ungültiges Gültig-Flag");
            }
        }

        /// <summary>
        /// Liefert alle Instanzen der Klasse <see cref="GültigFlag"/>.
        /// </summary>
        public static IEnumerable<GültigFlag> Flags
        {
            // A new array is built on each read, so callers can change the result without
            // affecting other callers.
            get
            {
                // The order follows FlagValue from 0 to 10.
                return new[]
                {
                    Gültig,
                    Psychiatrie,
                    AmGeburtstagExternVerlegtesNeugeborenes,
                    MitMutterAbgerechnetesNeugeborenes,
                    Psychosomatik,
                    Teilstationär,
                    WiederkehrerFallzusammenlegung,
                    Überlieger,
                    NichtImZeitraum,
                    Vorstationär,
                    Begleitperson
                };
            }
        }

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass der Fall gültig ist
        /// </summary>
        public static GültigFlag Gültig => new GültigFlag(0, "Gültige Fälle");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um einen Psychiatrischen Fall handelt
        /// </summary>
        public static GültigFlag Psychiatrie => new GültigFlag(1, "Psychiatrische Fälle (mit HFA-Schlüssel 29/30, Anhang 1 LKA)");

        /// <summary>
        /// Gibt einen Flag mit dem Klartext für den DRG-Entgeltbereich zurück
        /// </summary>
        public static GültigFlag KeinePsychiatrie => new GültigFlag(1, "DRG-Entgeltbereich");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Am Geburtstag extern verlegte Neugeborene handelt
        /// </summary>
        public static GültigFlag AmGeburtstagExternVerlegtesNeugeborenes => new GültigFlag(2, "Am Geburtstag extern verlegte Neugeborene");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Mit Mutter abgerechnete Neugeborene handelt
        /// </summary>
        public static GültigFlag MitMutterAbgerechnetesNeugeborenes => new GültigFlag(3, "Mit Mutter abgerechnete Neugeborene");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Psychosomatische Fälle (mit HFA-Schlüssel 31) handelt
        /// </summary>
        public static GültigFlag Psychosomatik => new GültigFlag(4, "Psychosomatische Fälle (mit HFA-Schlüssel 31)");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Teilstationäre Fälle, nicht nach {0} abrechenbar, handelt
        /// </summary>
        public static GültigFlag Teilstationär => new GültigFlag(5, "Teilstationäre Fälle, nicht nach {0} abrechenbar");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Bei Fallzusammenführung weggefallene Fälle handelt
        /// </summary>
        public static GültigFlag WiederkehrerFallzusammenlegung => new GültigFlag(6, "Bei Fallzusammenführung weggefallene Fälle");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Überlieger handelt
        /// </summary>
        public static GültigFlag Überlieger => new GültigFlag(7, "Überlieger");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass der Fall nicht im Auswertungszeitraum liegt
        /// </summary>
        public static GültigFlag NichtImZeitraum => new GültigFlag(8, "Nicht im Auswertungszeitraum");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Vorstationär handelt
        /// </summary>
        public static GültigFlag Vorstationär => new GültigFlag(9, "Vorstationär");

        /// <summary>
        /// Gibt einen Flag zurück, der kennzeichnet, dass es sich um Begleitperson handelt
        /// </summary>
        public static GültigFlag Begleitperson => new GültigFlag(10, "Begleitperson");

        #endregion
    }
}
