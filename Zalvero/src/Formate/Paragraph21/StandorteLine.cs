/*
 * Reads one site line by choosing the Version2021 or Version2024Hybrid implementation in the
 * constructor and forwarding every member, including UniqueKey and the written text, to it.
 * Formaterkennung maps 13 columns to Version2021 and 14 columns to Version2024Hybrid, and rejects
 * any other count.
 */
using System;
using System.ComponentModel;

using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    public class StandorteLine : Paragraph21Line, IStandorteLine
    {
        /// <summary>
        /// Assigned once in the constructor; all members read from it.
        /// </summary>
        private readonly IStandorteLine _state;

        /// <summary>
        /// Errors from splitting, reading a field or an unsupported version are all rethrown as
        /// Paragraph21FileException, with the cause kept as the inner exception.
        /// </summary>
        public StandorteLine(string line, Paragraph21Version version)
        {
            try
            {
                var fields = GetFields(line);

                switch (version)
                {
                    case Paragraph21Version.Version2021:
                        _state = new StandorteLine2021(fields);
                        break;
                    case Paragraph21Version.Version2024Hybrid:
                        _state = new StandorteLine2024Hybrid(fields);
                        break;
                    default:
                        // Versions such as Version2024 have no site layout here and land in this
                        // throw, which is then wrapped by the catch.
                        throw new InvalidEnumArgumentException(nameof(version), (int)version, typeof(Paragraph21Version));
                }
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(ExceptionMessages.ErrorReadingStandorteFile, ex);
            }
        }

        public override string IK => _state.IK;
        public override Paragraph21Version Paragraph21Version => _state.Paragraph21Version;
        public string Standortnummer => _state.Standortnummer;
        public string Standortname => _state.Standortname;
        public string AnzahlBettenDrg => _state.AnzahlBettenDrg;
        public string AnzahlIntensivbettenDrg => _state.AnzahlIntensivbettenDrg;
        public string AnzahlTeilstatBehandlungsplätzeDrg => _state.AnzahlTeilstatBehandlungsplätzeDrg;
        public string AnzahlBettenPsy => _state.AnzahlBettenPsy;
        public string AnzahlIntensivbettenPsy => _state.AnzahlIntensivbettenPsy;
        public string AnzahlTeilstatBehandlungsplätzePsy => _state.AnzahlTeilstatBehandlungsplätzePsy;
        public string MerkmalBesondereEinrichtung => _state.MerkmalBesondereEinrichtung;
        public string MerkmalKomplexbehandlungIntensivmedizin => _state.MerkmalKomplexbehandlungIntensivmedizin;
        public string MerkmalKomplexbehandlungKinderintensivmedizin => _state.MerkmalKomplexbehandlungKinderintensivmedizin;
        public string MerkmalKomplexbehandlungSchlaganfall => _state.MerkmalKomplexbehandlungSchlaganfall;
        public string Erfassungszeitraum => _state.Erfassungszeitraum;
        /// <summary>
        /// The key comes from the version-specific line, so which columns form it depends on the
        /// version that was read.
        /// </summary>
        public override string UniqueKey => _state.UniqueKey;

        protected override string ToStringCore() => _state.ToString();

        public static Paragraph21Version Formaterkennung(string s)
        {
            // Runs outside any try block, so a null line surfaces as the guard's own exception and
            // not as Paragraph21FileException.
            Guard.ThrowIfNull(s, nameof(s));

            switch (CountFields(s))
            {
                case 13: return Paragraph21Version.Version2021;
                case 14: return Paragraph21Version.Version2024Hybrid;
            }

            // CountFields is called a second time here only to put the count into the message.
            throw new ArgumentException($"Unbekanntes Format: Datei Standorte enthält {CountFields(s)} Spalten");
        }
    }

}
