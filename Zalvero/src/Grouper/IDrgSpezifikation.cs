/*
 * Declares what a DRG specification adds to the general grouper specification: its catalogues,
 * code-to-text lookups, DRG lookup and validity checks, weighting and transfer rules, the
 * conversions used for certification, and cost-related catalogues such as supplementary fees and
 * investment weights. Many lookups come in pairs, a GetXKlartext method for one code and an XListe
 * dictionary. Specifications are comparable with one another, so a list of them can be sorted.
 */
namespace Zalvero.Grouper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Common.Kataloge;
    using Formate;
    using Formate.Paragraph21;

    /// <summary>
    /// Schnittstelle einer DRG-Spezifikation; Basisklasse ist <see cref="AbstractDrgSpezifikation"/>.
    /// </summary>
    public interface IDrgSpezifikation : IGrouperSpezifikation, IComparable<IDrgSpezifikation>
    {
        FdaKatalog Fda { get; }
        bool IstOffiziell { get; }
        /// <summary>
        /// Takes the DRG as an AbrechnungsDRG object (see GetDRG), while most other lookups here
        /// take the code as a string.
        /// </summary>
        int GetGewTypHaupt(AbrechnungsDRG drg, int typHfa, string mdc);
        bool CmiRelevant(string drg);
        string BasisDrgBezeichnung(string drg3);
        SgsSupportMode UnterstütztSGS { get; }
        string GetMdcKlartext(string mdc);
        Dictionary<string, string> MdcListe { get; }
        string GetGstKlartext(string gst);
        Dictionary<string, string> GstListe { get; }
        Dictionary<string, AbrechnungsDRG> DrgListe { get; }
        bool IsValidDrg(string drg);
        AbrechnungsDRG GetDRG(string drg);
        Dictionary<string, string> GadmwListe { get; }
        string GetGadmwKlartext(string gadmw);
        string GetGhmvKlartext(string ghmv);
        Dictionary<string, string> GhmvListe { get; }
        /// <summary>
        /// Combines the DRG with the stay data (vwd, entlGrund, typHfa, aufArt and the transfer
        /// flags) into a GewichtungsErgebnis, whose category is one of GewichtungsKategorie.
        /// </summary>
        GewichtungsErgebnis GetEffektivGewicht(string drg, string mdc, int vwd, int entlGrund, int typHfa, int aufArt,
            bool behandlungImVerlegendenHausUnter24h, bool teilstationär, string fallzusammenführungsgrund, bool medianAbsenkung);
        bool BelegAbteilung(int abteilungstyp);
        bool IstOhnePflege { get; }
        /// <summary>
        /// The nullable decimal lets a DRG have no amount at all, which is distinct from an amount
        /// of 0.
        /// </summary>
        decimal? EuroErloes(string drg);
        string GetGageKlartext(string gage);
        IGdeptInfo GetGDEPT(string gdept, int codeNr);
        IGdxInfo GetGDX(string gdx, int codeNr);
        /// <summary>
        /// This and the following GDEPT, GDX and GSRG text lookups take a single char, unlike the
        /// string-based lookups.
        /// </summary>
        string GetGdept1Klartext(char c);
        string GetGdept2Klartext(char c);
        string GetGdx1Klartext(char Used);
        string GetGdx2Klartext(char Status);
        string ValidSeekerVersion { get; }
        string GetGsrg1Klartext(char c);
        string GetGsrg2Klartext(char Status);
        string GetGsrg3Klartext(char OrStatus);
        FpKatalogEnum FpKatalog { get; }
        IDiagnosenKatalog DiagnosenKatalog();
        IProzedurenKatalog ProzedurenKatalog();
        string CmFormatString { get; }
        Dictionary<string, string> GageListe { get; }
        IGsrgInfo GetGSRG(string gsrg, int codeNr);
        string GetGleaveKlartext(string glos);
        string GetGlosKlartext(string glos);
        string GetGsdfKlartext(string gsdf);
        string GetGsepKlartext(string gsep);
        string GetGsexKlartext(string gsex);
        string GetGpdxKlartext(string gpdx);
        Dictionary<string, string> GlosListe { get; }
        /// <summary>
        /// IstAufnahmeverlegung, IstEntlassverlegung and GetVerlegungskategorie take the same three
        /// inputs; only the category also takes fallzusammenführungsgrund.
        /// </summary>
        bool IstAufnahmeverlegung(int entlassgrund, int aufnahmeart, bool behandlungImVerlegendenHausUnter24h);
        bool IstEntlassverlegung(int entlassgrund, int aufnahmeart, bool behandlungImVerlegendenHausUnter24h);
        Verlegungskategorie GetVerlegungskategorie(int entlassgrund, int aufnahmeart,
            bool behandlungImVerlegendenHausUnter24h, string fallzusammenführungsgrund);
        Dictionary<string, string> GsdfListe { get; }
        Dictionary<string, string> GsepListe { get; }
        Dictionary<string, string> GsexListe { get; }
        /// <summary>
        /// The collection is read-only, so callers cannot add to or remove from the list they get.
        /// </summary>
        ReadOnlyCollection<MindestmengenManager> Mindestmengen(bool nativeOnly);
        DateTime Zertifizierungsdatum { get; }
        /// <summary>
        /// Turns a string into a GrouperInput, and ZertifizierungOutput turns an input with its
        /// output back into a string; together with Zertifizierungsdatum they form the
        /// certification members.
        /// </summary>
        GrouperInput ZertifizierungInput(string s);
        string ZertifizierungOutput(GrouperInput input, GrouperOutput output);
        bool IstOhneVarSachkosten { get; }
        bool MitMutterAbgerechnetesNeugeborenes(string drg, bool kurz24Std, string aufnahmeAnlass);
        Dictionary<string, string> GEntryListe { get; }
        Dictionary<string, string> GAdmModeListe { get; }
        string GetGentryKlartext(string gentry);
        string GetGadmmodeKlartext(string gadmmode);
        BehandlungTeilstationäreEnum BehandlungTeilstationäre { get; }
        bool IstÜbergangsgrouper { get; }
        InvestitionsBewertungsrelationenKatalog IBR { get; }
        /// <summary>
        /// The int it returns has the same name as the typHfa parameter of GetGewTypHaupt and
        /// GetEffektivGewicht.
        /// </summary>
        int TypHfa(IGroupableFall fall, ReadOnlyCollection<IFabLine> fabLines, ReadOnlyCollection<IOpsLine> opsLines);
        ZusatzentgeltManager Zusatzentgelte(bool inoffiziell);
        /// <summary>
        /// This is the only property in the interface with a setter, so the algorithm can be
        /// changed after the specification is created.
        /// </summary>
        TypHauptAlgorithmus TypHauptAlgorithmus { get; set; }
    }
}
