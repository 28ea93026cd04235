/*
 * Abstract base for a groupable hospital case: the derived class stores every field through the
 * abstract members, and this class adds shared behaviour on top of them. It joins the separate
 * date and time properties into one admission and one discharge value, and exposes the grouper
 * result as read-only strings. It converts between birth date and age using those combined dates,
 * so admission and discharge must be set before either age method is called. Equality uses case
 * number, site and IKNR, and Dispose detaches the PropertyChanged subscribers.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Zalvero.Common.Kataloge;
using Zalvero.Formate.Paragraph21;
using Zalvero.Grouper;

namespace Zalvero.Formate
{
    /// <summary>
    ///     Basisklasse eines gruppierbaren Falls: die Felder hält die abgeleitete Klasse, hier stehen
    ///     die gemeinsamen Teile (Grouper-Ergebnis, Alter, Gleichheit, PropertyChanged, Dispose).
    /// </summary>
    public abstract class AbstractFall : IGroupableFall
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, or after Dispose(true) has cleared the event, this does
            // nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Felder der abgeleiteten Klasse

        /// <summary>
        /// GetGDX, GetGSRG and GetGDEPT cast this value to IDrgSpezifikation, so calling them with
        /// any other specification type throws InvalidCastException.
        /// </summary>
        public abstract IGrouperSpezifikation Spec { get; set; }
        public abstract GrouperInput GrouperInput { get; set; }
        public abstract GrouperOutput GrouperOutput { get; set; }
        public abstract string GrouperOutputString { get; set; }
        public abstract string OriginalString { get; set; }
        public abstract string Fallnummer { get; set; }
        public abstract string Standort { get; set; }
        public abstract string Fallzusammenführungsgrund { get; set; }
        public abstract string Entgeltbereich { get; set; }
        public abstract string Patientennummer { get; set; }
        public abstract string PatientName { get; set; }
        public abstract DateTime Geburtsdatum { get; set; }
        public abstract int AlterJ { get; set; }
        public abstract int AlterT { get; set; }
        public abstract int Verweildauer { get; set; }
        public abstract int Entlassgrund { get; set; }
        public abstract int Entlassgrund3 { get; set; }
        public abstract int Aufnahmeart { get; set; }
        public abstract int Abteilungstyp { get; set; }
        /// <summary>
        /// The combined getters below read only Aufnahmezeit and Entlasszeit, so the derived class
        /// must keep the complete date and time in those two time properties.
        /// </summary>
        [Obsolete("Use AufnahmedatumMitZeit")] public abstract DateTime Aufnahmedatum { get; set; }
        [Obsolete("Use EntlassdatumMitZeit")] public abstract DateTime Entlassdatum { get; set; }
        [Obsolete("Use AufnahmedatumMitZeit")] public abstract DateTime Aufnahmezeit { get; set; }
        [Obsolete("Use EntlassdatumMitZeit")] public abstract DateTime Entlasszeit { get; set; }
        public abstract int Beatmungsdauer { get; set; }
        public abstract int Aufnahmegewicht { get; set; }
        public abstract int Aufnahmegrund { get; set; }
        public abstract string Aufnahmeanlass { get; set; }
        public abstract int Urlaub { get; set; }
        public abstract double Baserate { get; set; }
        public abstract double BaseratePflege { get; set; }
        public abstract int Geschlecht { get; set; }
        public abstract bool BehandlungImVerlegendenHausUnter24h { get; set; }
        public abstract bool SameDay { get; }
        public abstract IGroupableFall Clone();

        public abstract DiagnoseCodes Diagnosen { get; }
        public abstract DiagnoseCode Diagnose(int diagnoseNummer);
        public abstract void DiagnosenLöschen();
        public abstract void NebendiagnosenLöschen();
        public abstract void NebendiagnosenLöschen(ReadOnlyCollection<string> codesToKeep);
        public abstract void DiagnoseHinzufügen(DiagnoseCode code);
        public abstract void DiagnoseÄndern(int diagnoseNummer, string neuerCode, string neueLokalisation);
        public abstract void DiagnoseLöschen(int diagnoseNummer);
        public abstract ProzedurCodes Prozeduren { get; }
        public abstract ProzedurCode Prozedur(int prozedurNummer);
        public abstract void ProzedurenLöschen();
        public abstract void ProzedurenLöschen(ReadOnlyCollection<string> codesToKeep);
        public abstract void ProzedurHinzufügen(ProzedurCode code);
        public abstract void ProzedurÄndern(int prozedurNummer, string neuerCode, string neueLokalisation, int neuerCodeIstAmtlich, DateTime? neuesOpsDatum);
        public abstract void ProzedurLöschen(int prozedurNummer);
        public abstract AbteilungCodes Abteilungen { get; }
        public abstract AbteilungCode Abteilung(int abteilung);
        public abstract void AbteilungenLöschen();
        public abstract void AbteilungHinzufügen(AbteilungCode code);
        public abstract void AbteilungÄndern(int abteilungNummer, string neuerCode, DateTime neuesAufnahmedatum, DateTime neuesEntlassdatum);
        public abstract void AbteilungLöschen(int abteilungNummer);

        #endregion

        /// <summary>
        /// Held here rather than in the derived class, and compared only by Equals(IGroupableFall).
        /// </summary>
        public string IKNR { get; set; }

#pragma warning disable 618 // Datum und Zeit stehen in den alten Eigenschaften der abgeleiteten Klasse
        /// <summary>
        ///     Setzt erst das Datum, dann die Uhrzeit.
        /// </summary>
        public DateTime AufnahmedatumMitZeit
        {
            // Aufnahmedatum is written by the setter but never read here; the value comes from
            // Aufnahmezeit alone.
            get { return Aufnahmezeit; }
            set { Aufnahmedatum = value; Aufnahmezeit = value; }
        }

        public DateTime EntlassdatumMitZeit
        {
            // The discharge value is read and written the same way as the admission value, with
            // Entlasszeit as the only source.
            get { return Entlasszeit; }
            set { Entlassdatum = value; Entlasszeit = value; }
        }
#pragma warning restore 618

        /// <summary>
        ///     Aufnahmegrund 3xx
        /// </summary>
        public bool Teilstationär => Paragraph21Helper.IstTeilstationär(Aufnahmegrund);

        #region Grouper-Ergebnis

        /// <summary>
        /// Until GrouperOutput is assigned, this is false and every result property below returns
        /// null instead of throwing.
        /// </summary>
        public bool IsGrouped => GrouperOutput != null;
        public string DRG => GrouperOutput?.Drg;
        public string GST => GrouperOutput?.Gst;
        public string MDC => GrouperOutput?.Mdc;
        public string PCCL => GrouperOutput?.Pccl;
        public string GADMW => GrouperOutput?.Gadmw;
        [Obsolete("Use GAGEY and GAGED")] public string GAGE => GrouperOutput?.Gage;
        public string GAGEY => GrouperOutput?.Gagey;
        public string GAGED => GrouperOutput?.Gaged;
        public string GDX => GrouperOutput?.Gdx;
        public string GHMV => GrouperOutput?.Ghmv;
        public string GLOS => GrouperOutput?.Glos;
        /// <summary>
        /// Reads the same Gsep field as GSEP, so the two properties always return the same value.
        /// </summary>
        [Obsolete("GMOS was renamed to GSEP")] public string GMOS => GrouperOutput?.Gsep;
        public string GPDX => GrouperOutput?.Gpdx;
        public string GSDF => GrouperOutput?.Gsdf;
        public string GSEX => GrouperOutput?.Gsex;
        public string GSRG => GrouperOutput?.Gsrg;
        public string GDEPT => GrouperOutput?.GDept;
        public string GENTRY => GrouperOutput?.GEntry;
        public string GADMMODE => GrouperOutput?.GAdmMode;
        public string GLEAVE => GrouperOutput?.GLeave;
        public string GSEP => GrouperOutput?.Gsep;
        public string GSEP3 => GrouperOutput?.Gsep3;

        /// <summary>
        ///     Die Einzelergebnisse liest die DRG-Spezifikation aus den Grouper-Feldern.
        /// </summary>
        public IGdxInfo GetGDX(int diagnoseNummer) => ((IDrgSpezifikation)Spec).GetGDX(GDX, diagnoseNummer);

        /// <summary>
        /// Works like GetGDX: the specification splits the raw GSRG string and returns the entry
        /// for one procedure number.
        /// </summary>
        public IGsrgInfo GetGSRG(int prozedurNummer) => ((IDrgSpezifikation)Spec).GetGSRG(GSRG, prozedurNummer);

        public IGdeptInfo GetGDEPT(int abteilungNummer) => ((IDrgSpezifikation)Spec).GetGDEPT(GDEPT, abteilungNummer);

        #endregion

        #region Alter

        /// <summary>
        ///     Alter am Aufnahmetag aus dem Geburtsdatum; Tage nur im ersten Lebensjahr. false ohne
        ///     Geburtsdatum oder bei Geburt nach der Aufnahme.
        /// </summary>
        public bool BerechneAlterAusDatum()
        {
            // Both dates are truncated to midnight, so the time of day never shifts the age by a
            // day.
            DateTime aufnahme = AufnahmedatumMitZeit.Date;
            DateTime geburt = Geburtsdatum.Date;
            // DateTime.MinValue counts as a missing birth date. A birth on the admission day
            // itself is accepted and gives 0 years and 0 days.
            if (geburt == DateTime.MinValue || geburt > aufnahme)
                return false;

            // A child born on the 15th of a month and admitted on the 14th of the same month ten
            // years later gives a year difference of 10. Birth plus 10 years lies one day after
            // admission, so the result drops to 9. For a birth on 29 February, AddYears yields 28
            // February in a non-leap year, which means the new year of age counts from that day.
            int jahre = aufnahme.Year - geburt.Year;
            if (geburt.AddYears(jahre) > aufnahme)
                jahre--;
            AlterJ = jahre;
            // A child admitted 40 days after birth gets AlterJ 0 and AlterT 40. From one year on,
            // AlterT is reset to 0.
            AlterT = jahre == 0 ? (aufnahme - geburt).Days : 0;
            return true;
        }

        /// <summary>
        ///     Im ersten Lebensjahr Aufnahmetag minus Alter in Tagen; sonst der Tag nach der Entlassung,
        ///     AlterJ + 1 Jahre zurück, so dass das Alter während des ganzen Aufenthalts AlterJ ist.
        /// </summary>
        public void BerechneGeburtsdatumAusAlter()
        {
            // For infants this is the exact inverse of BerechneAlterAusDatum. For AlterJ 30, the
            // birth date lies 31 years before the day after discharge, so the 31st birthday falls
            // just after discharge and the 30th birthday falls a year earlier. For stays shorter
            // than a year, that puts the 30th birthday before admission.
            if (AlterJ == 0)
                Geburtsdatum = AufnahmedatumMitZeit.Date.AddDays(-AlterT);
            else
                Geburtsdatum = EntlassdatumMitZeit.Date.AddDays(1).AddYears(-(AlterJ + 1));
        }

        #endregion

        #region Gleichheit

        /// <summary>
        ///     Fälle sind gleich, wenn Fallnummer und Standort gleich sind.
        /// </summary>
        public bool Equals(IFall other)
        {
            // String == compares ordinally and treats two nulls as equal, so two cases that both
            // lack a case number and a site compare as equal.
            return other != null && Fallnummer == other.Fallnummer && Standort == other.Standort;
        }

        /// <summary>
        ///     Gruppierbare Fälle vergleichen zusätzlich die IKNR.
        /// </summary>
        public bool Equals(IGroupableFall other)
        {
            // The IFall comparison rejects null first, and && short-circuits, so other.IKNR is
            // never read on a null argument.
            return Equals((IFall)other) && IKNR == other.IKNR;
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            // Derived classes release their own resources by overriding Dispose(bool).
            // SuppressFinalize stops a finalizer declared in a derived type from running after an
            // explicit Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Löst die Beobachter vom Fall.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Clearing the event drops the case's references to its observers, so they can be
            // collected even while the case itself lives on. Nothing is done on the finalizer path
            // (disposing false).
            if (disposing)
                PropertyChanged = null;
        }

        #endregion
    }
}
