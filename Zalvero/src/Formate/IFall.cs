using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Zalvero.Common.Kataloge;


namespace Zalvero.Formate
{
    /// <summary>
    /// Schnittstelle eines Falls
    /// </summary>
    public interface IFall : IDisposable, INotifyPropertyChanged, IEquatable<IFall>
    {
        /// <summary>
        /// Standort
        /// </summary>
        string Standort { get; set; }

        /// <summary>
        /// Identifikation des Falls
        /// </summary>
        string Fallnummer { get; set; }

        /// <summary>
        /// Aufnahmedatum des Falls
        /// </summary>
        [Obsolete("Use AufnahmedatumMitZeit")] DateTime Aufnahmedatum { get; set; }

        /// <summary>
        /// Entlassdatum des Falls
        /// </summary>
        [Obsolete("Use EntlassdatumMitZeit")] DateTime Entlassdatum { get; set; }

        /// <summary>
        /// Aufnahmedatum mit Zeit des Falls
        /// </summary>
        DateTime AufnahmedatumMitZeit { get; set; }

        /// <summary>
        /// Entlassdatum mit Zeit des Falls
        /// </summary>
        DateTime EntlassdatumMitZeit { get; set; }

        /// <summary>
        /// Geburtsdatum des Patienten
        /// </summary>
        DateTime Geburtsdatum { get; set; }

        /// <summary>
        /// Alter in Jahren
        /// </summary>
        Int32 AlterJ { get; set; }

        /// <summary>
        /// Alter in Tagen
        /// </summary>
        Int32 AlterT { get; set; }

        /// <summary>
        /// Verweildauer
        /// </summary>
        Int32 Verweildauer { get; set; }

        /// <summary>
        /// Urlaubstage
        /// </summary>
        Int32 Urlaub { get; set; }

        /// <summary>
        /// Geschlecht des Patienten
        /// </summary>
        Int32 Geschlecht { get; set; }

        /// <summary>
        /// Aufnahmegewicht des Patienten
        /// </summary>
        Int32 Aufnahmegewicht { get; set; }

        /// <summary>
        /// Beatmungsdauer des Patienten in Minuten
        /// </summary>
        Int32 Beatmungsdauer { get; set; }

        /// <summary>
        /// Entlassgrund
        /// </summary>
        Int32 Entlassgrund { get; set; }

        /// <summary>
        /// 3-Stelliger Entlassgrund
        /// </summary>
        Int32 Entlassgrund3 { get; set; }

        /// <summary>
        /// Aufnahmeart
        /// </summary>
        Int32 Aufnahmeart { get; set; }

        /// <summary>
        /// Aufnahmegrund
        /// </summary>
        Int32 Aufnahmegrund { get; set; }

        /// <summary>
        /// Aufnahmeanlass
        /// </summary>
        string Aufnahmeanlass { get; set; }

        /// <summary>
        /// Gibt an ob teilstationäre Behandlung stattfand
        /// </summary>
        bool Teilstationär { get; }

        /// <summary>
        /// Gibt an, ob die Behandlung im verlegenden Haus weniger als 24h lag
        /// </summary>
        bool BehandlungImVerlegendenHausUnter24h { get; set; }

        /// <summary>
        /// Entgeltbereich
        /// </summary>
        string Entgeltbereich { get; set; }

        /// <summary>
        /// Fallzusammenführungsgrund
        /// </summary>
        string Fallzusammenführungsgrund { get; set; }

        /// <summary>
        /// Name des Patienten
        /// </summary>
        string PatientName { get; set; }


        /// <summary>
        /// Alle Diagnosen eines Falls.
        /// </summary>
        DiagnoseCodes Diagnosen { get; }

        /// <summary>
        /// Löscht alle Diagnosen.
        /// </summary>
        void DiagnosenLöschen();

        /// <summary>
        /// Löscht alle Nebendiagnosen.
        /// </summary>
        void NebendiagnosenLöschen();

        /// <summary>
        /// Löscht alle Nebendiagnosen, deren Codes nicht in der angegebenen Liste enthalten sind
        /// </summary>
        /// <param name="codesToKeep"></param>
        void NebendiagnosenLöschen(ReadOnlyCollection<string> codesToKeep);

        /// <summary>
        /// Fügt eine Diagnose hinzu.
        /// </summary>
        /// <param name="code">Der Diagnosecode</param>
        void DiagnoseHinzufügen(DiagnoseCode code);

        /// <summary>
        /// Ändert eine Diagnose
        /// </summary>
        /// <param name="diagnoseNummer">Die Nummer der zu ändernden Diagnose</param>
        /// <param name="neuerCode">Der neue Code</param>
        /// <param name="neueLokalisation">Die neue Lokalisation</param>
        void DiagnoseÄndern(int diagnoseNummer, string neuerCode, string neueLokalisation);

        /// <summary>
        /// Löscht eine Diagnose.
        /// </summary>
        /// <param name="diagnoseNummer"></param>
        void DiagnoseLöschen(int diagnoseNummer);

        /// <summary>
        /// Gibt den Code der angegebenen Diagnosenummer zurück.
        /// </summary>
        /// <param name="diagnoseNummer"></param>
        /// <returns>Der Code</returns>
        DiagnoseCode Diagnose(int diagnoseNummer);

        /// <summary>
        /// Alle Prozeduren eines Falls.
        /// </summary>
        ProzedurCodes Prozeduren { get; }

        /// <summary>
        /// Löscht alle Prozeduren.
        /// </summary>
        void ProzedurenLöschen();

        /// <summary>
        /// Löscht alle Prpzeduren, deren Codes nicht in der angegebenen Liste enthalten sind
        /// </summary>
        /// <param name="codesToKeep"></param>
        void ProzedurenLöschen(ReadOnlyCollection<string> codesToKeep);

        /// <summary>
        /// Fügt eine Prozedur hinzu.
        /// </summary>
        /// <param name="code">Der Prozedurcode</param>
        void ProzedurHinzufügen(ProzedurCode code);

        /// <summary>
        /// Modifiziert eine Prozedur
        /// </summary>
        /// <param name="prozedurNummer">Die Prozedurnummer</param>
        /// <param name="neuerCode">Der neue Prozedurcode</param>
        /// <param name="neueLokalisation">Die neue Prozedurlokalisation</param>
        /// <param name="neuerCodeIstAmtlich">Die Amtlichkeit des neuen Codes</param>
        /// <param name="neuesOpsDatum">Das neue OPS-Datum</param>
        void ProzedurÄndern(int prozedurNummer, string neuerCode, string neueLokalisation, int neuerCodeIstAmtlich,
            DateTime? neuesOpsDatum);

        /// <summary>
        /// Löscht eine Prozedur.
        /// </summary>
        /// <param name="prozedurNummer"></param>
        void ProzedurLöschen(int prozedurNummer);

        /// <summary>
        /// Gibt den Code der Prozedurnummer zurück.
        /// </summary>
        /// <param name="prozedurNummer"></param>
        /// <returns>Der Code</returns>
        ProzedurCode Prozedur(int prozedurNummer);

        /// <summary>
        /// Alle Abteilungen eines Falls
        /// </summary>
        AbteilungCodes Abteilungen { get; }

        /// <summary>
        /// Löscht alle Abteilungen eines Falls
        /// </summary>
        void AbteilungenLöschen();

        /// <summary>
        /// Fügt eine Abteilung zu einem Fall hinzu
        /// </summary>
        /// <param name="code"></param>
        void AbteilungHinzufügen(AbteilungCode code);

        /// <summary>
        /// Ändert Abteilungscode, Aufnahme- und Entlassdatum einer Abteilung
        /// </summary>
        /// <param name="abteilungNummer">Die Nummer der Abteilung im Fall</param>
        /// <param name="neuerCode">Der neue Abteilungscode</param>
        /// <param name="neuesAufnahmedatum">Das neue Aufnahmedatum</param>
        /// <param name="neuesEntlassdatum">Das neue Entlassdatum</param>
        void AbteilungÄndern(int abteilungNummer, string neuerCode, DateTime neuesAufnahmedatum,
            DateTime neuesEntlassdatum);

        /// <summary>
        /// Löscht die angegebene Abteilung aus dem Fall
        /// </summary>
        /// <param name="abteilungNummer">Die Nummer der Abteilung im Fall</param>
        void AbteilungLöschen(int abteilungNummer);

        /// <summary>
        /// Gibt den Code der Abteilung <paramref name="abteilung"/> zurück
        /// </summary>
        /// <param name="abteilung"></param>
        /// <returns></returns>
        AbteilungCode Abteilung(int abteilung);
    }
}
