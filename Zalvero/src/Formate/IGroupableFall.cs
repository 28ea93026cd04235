#pragma warning disable 1591

using System;
using Zalvero.Common.Kataloge;
using Zalvero.Grouper;


namespace Zalvero.Formate
{
    /// <summary>
    /// Schnittstelle eines Groupable Falls
    /// </summary>
    public interface IGroupableFall : IFall, IGroupable, IEquatable<IGroupableFall>
    {
        /// <summary>
        /// Der Grouper-Output als String
        /// </summary>
        string GrouperOutputString { get; set; }

        /// <summary>
        /// Das <see cref="Zalvero.Grouper.GrouperOutput"/>-Objekt
        /// </summary>
        GrouperOutput GrouperOutput { get; set; }

        /// <summary>
        /// Gibt an, ob der Fall gegroupt wurde
        /// </summary>
        bool IsGrouped { get; }

        /// <summary>
        /// DRG
        /// </summary>
        string DRG { get; }

        /// <summary>
        /// GST
        /// </summary>
        string GST { get; }

        /// <summary>
        /// MDC
        /// </summary>
        string MDC { get; }

        /// <summary>
        /// PCCL
        /// </summary>
        string PCCL { get; }

        /// <summary>
        /// GADMW
        /// </summary>
        string GADMW { get; }

        /// <summary>
        /// GAGE
        /// </summary>
        [Obsolete("Use GAGEY and GAGED")]
        string GAGE { get; }

        /// <summary>
        /// GAGEY
        /// </summary>
        string GAGEY { get; }

        /// <summary>
        /// GAGED
        /// </summary>
        string GAGED { get; }

        /// <summary>
        /// GDX
        /// </summary>
        string GDX { get; }

        /// <summary>
        /// GHMV
        /// </summary>
        string GHMV { get; }

        /// <summary>
        /// GLOS
        /// </summary>
        string GLOS { get; }

        /// <summary>
        /// GMOS
        /// </summary>
        [Obsolete("GMOS was renamed to GSEP")]
        string GMOS { get; }

        /// <summary>
        /// GPDX
        /// </summary>
        string GPDX { get; }

        /// <summary>
        /// GSDF
        /// </summary>
        string GSDF { get; }

        /// <summary>
        /// GSEX
        /// </summary>
        string GSEX { get; }

        /// <summary>
        /// GSRG
        /// </summary>
        string GSRG { get; }

        /// <summary>
        /// GDEPT
        /// </summary>
        string GDEPT { get; }

        /// <summary>
        /// GENTRY
        /// </summary>
        string GENTRY { get; }

        /// <summary>
        /// GADMMODE
        /// </summary>
        string GADMMODE { get; }

        /// <summary>
        /// GLEAVE
        /// </summary>
        string GLEAVE { get; }

        /// <summary>
        /// GSEP
        /// </summary>
        string GSEP { get; }

        /// <summary>
        /// GSEP3
        /// </summary>
        string GSEP3 { get; }

        /// <summary>
        /// Gibt GDX zurück
        /// </summary>
        /// <param name="diagnoseNummer"></param>
        /// <returns></returns>
        IGdxInfo GetGDX(int diagnoseNummer);

        /// <summary>
        /// Gibt GSRG zurück
        /// </summary>
        /// <param name="prozedurNummer"></param>
        /// <returns></returns>
        IGsrgInfo GetGSRG(int prozedurNummer);

        /// <summary>
        /// Gibt GDEPT zurück
        /// </summary>
        /// <param name="abteilungNummer"></param>
        /// <returns></returns>
        IGdeptInfo GetGDEPT(int abteilungNummer);

        /// <summary>
        /// Der ursprüngliche Originalstring
        /// </summary>
        string OriginalString { get; set; }
        
        /// <summary>
        /// Aufnahmezeit
        /// </summary>
        [Obsolete("Use AufnahmedatumMitZeit")] DateTime Aufnahmezeit { get; set; }

        /// <summary>
        /// Entlasszeit
        /// </summary>
        [Obsolete("Use EntlassdatumMitZeit")] DateTime Entlasszeit { get; set; }

        /// <summary>
        /// Der Abteilungstyp
        /// </summary>
        int Abteilungstyp { get; set; }

        /// <summary>
        /// Baserate
        /// </summary>
        double Baserate { get; set; }

        /// <summary>
        /// BaseratePflege
        /// </summary>
        double BaseratePflege { get; set; }

        /// <summary>
        /// Gibt an, ob Aufnahme und Entlassung am selben Tag erfolgten
        /// </summary>
        bool SameDay { get; }

        /// <summary>
        /// Klont das Objekt
        /// </summary>
        /// <returns>Einen Klon des Objekts</returns>
        IGroupableFall Clone();

        /// <summary>
        /// Berechnet das Alter aus Aufnahme und Entlassdatum
        /// </summary>
        /// <returns>true, wenn das gelang</returns>
        bool BerechneAlterAusDatum();

        /// <summary>
        /// Berechnet ein fiktives Geburtsdatum aus dem bestehenden Alter (unter Zuhilfenahme des Entlassdatums)
        /// </summary>
        void BerechneGeburtsdatumAusAlter();

        /// <summary>
        /// IKNR
        /// </summary>
        string IKNR { get; set; }

        /// <summary>
        /// Patientennummer
        /// </summary>
        string Patientennummer { get; set; }

        /// <summary>
        /// Groupereinstellungen
        /// </summary>
        new IGrouperSpezifikation Spec { get; set; }
    }
}
