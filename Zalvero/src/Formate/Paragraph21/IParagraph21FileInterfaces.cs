/*
 * Declares the line, file and record-set interfaces for Paragraph21 data, plus two enums. Every
 * interface ending in Line, apart from IParagraph21Line itself and IKostenmodulParagraph21Line,
 * derives from IParagraph21Line. Case lines go through IFalldatenParagraph21Line, which adds
 * Standort, Entgeltbereich and Fallnummer. IFalldatenParagraph21File<T> restricts T to case lines
 * and yields them from ReadLines. IParagraph21Satz exposes one typed file per kind, most paired
 * with a Hat flag, and Dateien returns them as IParagraph21File. Nearly every field value is a
 * string; the int members are indices or int forms of a few values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Derives directly from IParagraph21Line, not IFalldatenParagraph21Line, so a line has no
    /// Fallnummer, Standort or Entgeltbereich. Counts and amounts alike are strings, so arithmetic
    /// on the Vereinbart and Abgerechnet pairs needs parsing first.
    /// </summary>
    public interface IAbrechnungLine : IParagraph21Line
    {
        string DrgFälleVereinbart { get; }
        string DrgFälleAbgerechnet { get; }
        string BewertungsrelationenVereinbart { get; }
        string BewertungsrelationenAbgerechnet { get; }
        string ErlösausgleichParagraph3Absatz6 { get; }
        string ErlösausgleichParagraph4Absatz9 { get; }
        string PflegeerlösbudgetVereinbart { get; }
        string PflegeerlösbudgetAbgerechnet { get; }
        string AusgleichsbetragKhEntgG6aAbs2 { get; }
    }

    /// <summary>
    /// Shares several member names with IArztpersonalLine, such as Standortnummer,
    /// MerkmalBeschäftigungsverhältnis and Belegärzte. Neither interface inherits the other, so
    /// code serving both must read each type separately.
    /// </summary>
    public interface IArztQualifikationStandortLine : IParagraph21Line
    {
        string Erfassungszeitraum { get; }
        string Standortnummer { get; }
        string MerkmalBeschäftigungsverhältnis { get; }
        /// <summary>
        /// Declared independently, like the same-named members on IArztpersonalLine and
        /// IPflegepersonalLine. It is not IFalldatenParagraph21Line.Entgeltbereich, so these lines
        /// cannot be handled through that interface.
        /// </summary>
        string Entgeltbereich { get; }
        string MerkmalFacharztWeiterbildung { get; }
        string Fachexpertise { get; }
        /// <summary>
        /// Named Insgesamt here but Gesamt on IArztpersonalLine, so code mapping both kinds into
        /// one structure must handle the two names explicitly.
        /// </summary>
        string ÄrztlichesPersonalInsgesamt { get; }
        string ÄrztlichesPersonalUnmittelbarePatientenversorgung { get; }
        string Belegärzte { get; }
    }

    public interface IArztpersonalLine : IParagraph21Line
    {
        string Erfassungszeitraum { get; }
        string Standortnummer { get; }
        string MerkmalBeschäftigungsverhältnis { get; }
        string Entgeltbereich { get; }
        string Fachabteilung { get; }
        string MerkmalFacharztWeiterbildung { get; }
        string Facharztbezeichnung { get; }
        string ZusatzWeiterbildung { get; }
        string ÄrztlichesPersonalGesamt { get; }
        string ÄrztlichesPersonalUnmittelbarePatientenversorgung { get; }
        string Belegärzte { get; }
    }

    /// <summary>
    /// Not derived from IParagraph21Line, and no interface in this file inherits it. IFallLine and
    /// IFabLine declare their own Aufnahmedatum and Entlassdatum strings, so their lines are
    /// reachable through this type only if the implementing class lists it too.
    /// </summary>
    public interface IAufnahmeEntlassung
    {
        string Aufnahmedatum { get; }
        string Entlassdatum { get; }
    }

    /// <summary>
    /// Has no access modifier, so it is internal and visible only inside its assembly; the same
    /// holds for IAusbildungskostenLine.
    /// </summary>
    interface IAusbildungLine : IParagraph21Line
    {
        string Ausbildungsstätte { get; }
        string AusbildungsstättenTyp { get; }
        string AusbildungsplätzeGesamt { get; }
        string AusbildungsplätzeDesKh { get; }
        string AusbildungsplätzeFürAndereKh { get; }
        string Ausbildende { get; }
        string AuszubildendeImEigenenKh { get; }
        string AzubisJ1 { get; }
        string AzubisJ2 { get; }
        string AzubisJ3 { get; }
        string AuszubildendeAnAnderenKh { get; }
        string Gesamtkosten { get; }
        string Personalkosten { get; }
        string Ausbildungsvergütungen { get; }
        string PersonalkostenJeVK { get; }
        string KostenUnterricht { get; }
        string KostenPraktischeAusbildung { get; }
        string SachaufwandAusbildungsstätte { get; }
        string GemeinkostenAusbildungsstätte { get; }
        string VereinbarteGesamtkostenAusbildungsstätte { get; }
    }

    /// <summary>
    /// Repeats Ausbildungsstätte and AusbildungsstättenTyp from IAusbildungLine under the same
    /// names, so lines of both kinds can be matched on that pair. Each line holds one
    /// Finanzierungstatbestand with one Kostenwert.
    /// </summary>
    interface IAusbildungskostenLine : IParagraph21Line
    {
        string Ausbildungsstätte { get; }
        string AusbildungsstättenTyp { get; }
        string Finanzierungstatbestand { get; }
        string Kostenwert { get; }
    }

    /// <summary>
    /// Reaches IFalldatenParagraph21Line through IFallzusammenführungLine, so every line also
    /// carries Fallnummer, Standort, Entgeltbereich and both Fallzusammenführung members.
    /// IstDrgEntgelt is the only member it declares that is not a string.
    /// </summary>
    public interface IEntgeltLine : IFallzusammenführungLine
    {
        bool IstDrgEntgelt { get; }
        string IkDerKrankenkasse { get; }
        string EntgeltArt { get; }
        string EntgeltBetrag { get; }
        string EntgeltAnzahl { get; }
        string TageOhneBerechnung { get; }
        string AbrechnungVon { get; }
        string AbrechnungBis { get; }
        string TagDerBehandlung { get; }
    }

    /// <summary>
    /// A case line. Its Beatmungsstunden member is independent of the same-named string members on
    /// IFallLine and IOpsLine; the three share no base.
    /// </summary>
    public interface IFabLine : IFalldatenParagraph21Line
    {
        string StandortnummerBehandlungsort { get; }
        string Abteilungsname { get; }
        string Aufnahmedatum { get; }
        string Entlassdatum { get; }
        string KennungIntensivbett { get; }
        string InternerName_Echt { get; }
        string Station { get; }
        string FabTyp { get; }
        string Beatmungsstunden { get; }
    }

    /// <summary>
    /// Beyond the inherited IndexFallnummer and IndexEntgeltbereich, it adds six int Index members,
    /// each paired by name with a string value, for example IndexPLZ with PLZ.
    /// </summary>
    public interface IFallLine : IFallzusammenführungLine
    {
        /// <summary>
        /// Spelled with a capital N, while the value property is Patientennummer. C# names are
        /// case-sensitive, so a search for one spelling misses the other.
        /// </summary>
        int IndexPatientenNummer { get; }
        int IndexVersichertenID { get; }
        int IndexPLZ { get; }
        int IndexWohnort { get; }
        int IndexGeburtsjahr { get; }
        int IndexGeburtsmonat { get; }
        string Krankenkasse { get; }
        string Geburtsjahr { get; }
        string Geburtsmonat { get; }
        string Geschlecht { get; }
        string PLZ { get; }
        string Wohnort { get; }
        string Aufnahmedatum { get; }
        string Aufnahmeanlass { get; }
        string Aufnahmegrund { get; }
        string Aufnahmegewicht { get; }
        string Entlassdatum { get; }
        string Entlassgrund { get; }
        string AlterTage { get; }
        string AlterJahre { get; }
        string Urlaubstage { get; }
        string Patientennummer { get; }
        string InterkurrenteDialysen { get; }
        string Versorgungstage { get; }
        string Beatmungsstunden { get; }
        /// <summary>
        /// Int counterpart of the string Beatmungsstunden. It is the only such counterpart on this
        /// interface, so other numeric fields such as AlterTage must be parsed from their strings.
        /// </summary>
        int Beatmungsstunden_int { get; }
        string BehandlungsbeginnVorstationär { get; }
        string BehandlungstageVorstationär { get; }
        string BehandlungsendeNachstationär { get; }
        string BehandlungstageNachstationär { get; }
        string IkVerlegungsKh { get; }
        string BelegungstageAusserhalbKhEntgG { get; }
        string BeurlaubungstageImBpflvEntgeltbereich { get; }
        string AnzahlEpisoden { get; }
        string ZusammenlegungenInnerhalb30Tage { get; }
        string ZusammenlegungenKomplikation { get; }
        string ZusammenlegungenRückverlegung { get; }
        string HFA301 { get; }
        string HFA { get; }
        string TypHFA { get; }
        string AnzahlTeilstationäreLeistungen { get; }
        /// <summary>
        /// A single string field here, whereas IParagraph21Satz.FallStatus is a whole file.
        /// IFallStatusLine spells its member Fallstatus, with a small s.
        /// </summary>
        string FallStatus { get; }
        string VersichertenID { get; }
        string VertragskennzeichenP64Modell { get; }
        string BesondererFallModellvorhaben { get; }
        string VerweildauerIntensiv { get; }
        string DatumErsteSchlussrechnung { get; }
        string DatumLetzteRechnungskorrektur { get; }
    }

    /// <summary>
    /// Pairs one Fallstatus with one Datum, both strings. Nothing in the interface limits how many
    /// such lines share a Fallnummer.
    /// </summary>
    public interface IFallStatusLine : IFalldatenParagraph21Line
    {
        string Fallstatus { get; }
        string Datum { get; }
    }

    /// <summary>
    /// Non-generic base of IFalldatenParagraph21File&lt;T&gt;. Files with different line types can
    /// therefore sit in one collection and be queried for their Fallnummern.
    /// </summary>
    public interface IFalldatenParagraph21FileBase : IParagraph21File
    {
        bool HatCheckerGenerierteWiederkehrer { get; }
        /// <summary>
        /// A HashSet holds each value once, so the result cannot show how often a Fallnummer
        /// occurs. DoppelteFallnummern is a separate read-only collection of strings.
        /// </summary>
        HashSet<string> ReadFallnummern();
        ReadOnlyCollection<string> DoppelteFallnummern { get; }
        /// <summary>
        /// Der Index der Felder für Fallnummern wenn die Datei IFalldatenParagraph21Line implementiert
        /// </summary>
        int IndexFallnummer { get; }
        /// <summary>
        /// Der Index der Felder für Entgeltbereich wenn die Datei IFalldatenParagraph21Line implementiert
        /// </summary>
        int IndexEntgeltbereich { get; }
    }

    /// <summary>
    /// The constraint lets ReadLines return typed lines such as IIcdLine. Code that needs only
    /// Fallnummern or the Index members can work through the non-generic base.
    /// </summary>
    public interface IFalldatenParagraph21File<T> : IFalldatenParagraph21FileBase where T : IFalldatenParagraph21Line
    {
        /// <summary>
        /// Returns an IEnumerable&lt;T&gt;. Whether a second enumeration reads the source again
        /// depends on the implementation, so a caller needing two passes can copy the lines into a
        /// list first.
        /// </summary>
        IEnumerable<T> ReadLines();
    }

    /// <summary>
    /// Base of every case line. It repeats IndexFallnummer and IndexEntgeltbereich from
    /// IFalldatenParagraph21FileBase, so the indices can be read from a file or from a single line.
    /// </summary>
    public interface IFalldatenParagraph21Line : IParagraph21Line
    {
        /// <summary>
        /// Der Index des Fallnummernfelds
        /// </summary>
        int IndexFallnummer { get; }

        /// <summary>
        /// Der Index des Entgeltbereichfelds
        /// </summary>
        int IndexEntgeltbereich { get; }

        /// <summary>
        /// Inherited by every case line, such as IIcdLine, IOpsLine and IFallLine, so lines from
        /// different files can be grouped by Fallnummer.
        /// </summary>
        string Standort { get; }
        string Entgeltbereich { get; }
        string Fallnummer { get; }

        /// <summary>
        /// Gibt an, ob der Checker der Fall wiederholt vorhanden ist
        /// </summary>
        bool CheckerGenerierterWiederkehrer { get; }
    }

    /// <summary>
    /// Adds the two Fallzusammenführung fields. In this file, only IFallLine and IEntgeltLine
    /// derive from it.
    /// </summary>
    public interface IFallzusammenführungLine : IFalldatenParagraph21Line
    {
        string Fallzusammenführung { get; }
        string Fallzusammenführungsgrund { get; }
    }

    public interface IFusionenLine : IParagraph21Line
    {
        string Erfassungszeitraum { get; }
        string IkDesMitgeliefertenKrankenhauses { get; }
        string FalldatenVon { get; }
        string FalldatenBis { get; }
    }

    /// <summary>
    /// Fab, FabIntern, Station and StandortnummerBehandlungsort are also declared on IOpsLine with
    /// the same names and type. They are separate declarations, so no shared interface reads them
    /// from both.
    /// </summary>
    public interface IIcdLine : IFalldatenParagraph21Line
    {
        string Diagnoseart { get; }
        string IcdVersion { get; }
        /// <summary>
        /// Code and Lokalisation are also declared on IOpsLine. A caller holding an
        /// IFalldatenParagraph21Line must cast to the specific line interface to reach them.
        /// </summary>
        string Code { get; }
        string Lokalisation { get; }
        string Diagnosensicherheit { get; }
        /// <summary>
        /// The three Sekundär members mirror Code, Lokalisation and Diagnosensicherheit, giving a
        /// line a second code with its own Lokalisation and Diagnosensicherheit.
        /// </summary>
        string Sekundärcode { get; }
        string Sekundärlokalisation { get; }
        string Sekundärdiagnosensicherheit { get; }
        string ZurGruppierungVerwenden { get; }
        string Diagnosetyp { get; }
        string Fab { get; }
        string FabIntern { get; }
        string Station { get; }
        string StandortnummerBehandlungsort { get; }
    }
    public interface IInfoLine : IParagraph21Line
    {
        string Datenerhebung { get; }
        string DatumDerErstellung { get; }
        string EMailAdresse { get; }
        string DrgGrouper { get; }
        string Krankenhausinformationssystem { get; }
        string KostendatenVon { get; }
        string KostendatenBis { get; }
        string Softwarelösung { get; }
        string Versionskennung { get; }
        string EMailAdresse2 { get; }
    }

    /// <summary>
    /// Combines the case base with IKostenmodulParagraph21Line. Each line therefore has a
    /// Fallnummer and both group keys, plus Kostenwert and Pflegetag as strings.
    /// </summary>
    public interface IKostenLine : IFalldatenParagraph21Line, IKostenmodulParagraph21Line
    {
        string Kostenwert { get; }
        string Pflegetag { get; }
    }

    /// <summary>
    /// Gets the same Kostenstellengruppe and Kostenartengruppe as IKostenLine through
    /// IKostenmodulParagraph21Line. It has no Fallnummer because its other base is IParagraph21Line
    /// only.
    /// </summary>
    public interface IKostenmodulLine : IParagraph21Line, IKostenmodulParagraph21Line
    {
        string Kalkulationsverfahren { get; }
        string Leistungsart { get; }
    }

    /// <summary>
    /// Standalone and not derived from IParagraph21Line. Code can take this type to read the two
    /// group keys from both IKostenLine and IKostenmodulLine.
    /// </summary>
    public interface IKostenmodulParagraph21Line
    {
        string Kostenstellengruppe { get; }
        string Kostenartengruppe { get; }
    }

    /// <summary>
    /// Each count, such as BettenDrg, is a string. IStandorteLine declares its own Anzahl-prefixed
    /// counts per Standortnummer.
    /// </summary>
    public interface IKrankenhausLine : IParagraph21Line
    {
        string Name { get; }
        string Erfassungszeitraum { get; }
        string Art { get; }
        string Träger { get; }
        string BettenDrg { get; }
        string BettenPsy { get; }
        string BettenDrgIntensiv { get; }
        string BettenPsyIntensiv { get; }
        string MerkmalZuAbschläge { get; }
        string RegionaleVersorgungsverpflichtung { get; }
        string TeilstatBehandlungsplätzeDrg { get; }
        string TeilstatBehandlungsplätzePsy { get; }
        string MerkmalBesondereEinrichtung { get; }
    }

    public interface ILeiLine : IFalldatenParagraph21Line
    {
        string PiaLeistungsschlüssel { get; }
        string PiaLeistungstag { get; }
    }

    /// <summary>
    /// Declares its own IndexVersichertenID and VersichertenID, unrelated to the same-named members
    /// on IFallLine. A class implementing both interfaces can satisfy both pairs with one member
    /// each.
    /// </summary>
    public interface IModellvorhabenLine : IFalldatenParagraph21Line
    {
        int IndexVersichertenID { get; }
        string VersichertenID { get; }
        string Vertragskennzeichen64b { get; }
        string ModLeistungsschlüssel { get; }
        string ModLeistungsdatum { get; }
    }

    /// <summary>
    /// A case line whose Datum and OpsDatumBis are both strings, so comparing them as dates needs
    /// parsing first.
    /// </summary>
    public interface IOpsLine : IFalldatenParagraph21Line
    {
        string OpsVersion { get; }
        string Code { get; }
        string Lokalisation { get; }
        string Datum { get; }
        string Beatmungsstunden { get; }
        string Belegoperateur { get; }
        string Beleganästhesist { get; }
        string Beleghebamme { get; }
        string GroupingRelevant { get; }
        string OpsDatumBis { get; }
        string Fab { get; }
        string FabIntern { get; }
        string Station { get; }
        string StandortnummerBehandlungsort { get; }
    }

    /// <summary>
    /// Common surface of every file kind. Name, FileName, Iknr and Version describe the file, and
    /// Satz exposes an IParagraph21Satz through which the typed files of a set are reachable.
    /// </summary>
    public interface IParagraph21File
    {
        int NumberOfLines { get; }

        string Name { get; }
        string FileName { get; }
        string Iknr { get; }
        Paragraph21Version Version { get; }

        IParagraph21Satz Satz { get; }

        /// <summary>
        /// Declared alongside IParagraph21Line.UniqueKey. UniqueKeyViolations returns its results
        /// as plain strings.
        /// </summary>
        bool SupportsUniqueKeys { get; }
        IEnumerable<string> UniqueKeyViolations();
    }

    /// <summary>
    /// Root of the line hierarchy. Every line reports its own Paragraph21Version, so lines of
    /// several format versions can be told apart.
    /// </summary>
    public interface IParagraph21Line
    {        
        /// <summary>
        /// Das Institutionskennzeichen
        /// </summary>
        string IK { get; }
        /// <summary>
        /// Das Institutionskennzeicheninteger
        /// </summary>
        int IK_int { get; }
        /// <summary>
        /// Version (Ursprung der Datei)
        /// </summary>
        Paragraph21Version Paragraph21Version { get; }

        /// <summary>
        /// Eindeutiger Schlüssel der Zeile innerhalb der Datei
        /// </summary>
        string UniqueKey { get; }
        /// <summary>
        /// The only setter in any line interface of this file, so a line's number can be assigned
        /// after the line object already exists.
        /// </summary>
        int LineNumber { get; set; }
    }

    /// <summary>
    /// Groups the typed files of one set. Each kind is a property returning its concrete file
    /// class, and most are paired with a Hat flag.
    /// </summary>
    public interface IParagraph21Satz
    {
        /// <summary>
        /// Fab, Fall and Icd have no Hat flag, unlike every other file property here.
        /// </summary>
        FabFile Fab { get; }
        FallFile Fall { get; }
        IcdFile Icd { get; }
        OpsFile Ops { get; }
        bool HatOps { get; }

        Zalvero21File Zalvero { get; }
        bool HatZalvero { get; }

        AbrechnungFile Abrechnung { get; }
        bool HatAbrechnung { get; }
        AusbildungFile Ausbildung { get; }
        bool HatAusbildung { get; }
        EntgeltFile Entgelt { get; }
        bool HatEntgelt { get; }
        InfoFile Info { get; }
        bool HatInfo { get; }
        KostenFile Kosten { get; }
        bool HatKosten { get; }
        KostenmodulFile Kostenmodul { get; }
        bool HatKostenmodul { get; }
        KrankenhausFile Krankenhaus { get; }
        bool HatKrankenhaus { get; }
        FusionenFile Fusionen { get; }
        bool HatFusionen { get; }
        AusbildungskostenFile Ausbildungskosten { get; }
        bool HatAusbildungskosten { get; }
        LeiFile Lei { get; }
        bool HatLei { get; }
        ModellvorhabenFile Modellvorhaben { get; }
        bool HatModellvorhaben { get; }
        FallStatusFile FallStatus { get; }
        bool HatFallStatus { get; }
        PflegepersonalFile Pflegepersonal { get; }
        bool HatPflegepersonal { get; }
        StandorteFile Standorte { get; }
        bool HatStandorte { get; }
        StrukturFachabteilungenFile StrukturFachabteilungen { get; }
        bool HatStrukturFachabteilungen { get; }
        SelteneErkrankungenFile SelteneErkrankungen { get; }
        bool HatSelteneErkrankungen { get; }
        ArztpersonalFile Arztpersonal { get; }
        bool HatArztpersonal { get; }
        ArztQualifikationStandortFile ArztQualifikationStandort { get; }
        bool HatArztQualifikationStandort { get; }

        Paragraph21FileNames FileNames { get; }
        /// <summary>
        /// Yields the files through the common IParagraph21File interface, so code can loop over
        /// them without naming each property.
        /// </summary>
        IEnumerable<IParagraph21File> Dateien();
        bool KompletterSatz { get; }
    }

    /// <summary>
    /// Not a case line. Standort, Entgeltbereich and Fachabteilung are its own strings, not
    /// inherited. Many head counts come as a total plus a PflegeAmBett twin, such as
    /// Pflegefachpersonal and PflegefachpersonalPflegeAmBett.
    /// </summary>
    public interface IPflegepersonalLine : IParagraph21Line
    {
        string Standort { get; }
        string MerkmalBettenführend { get; }
        string Entgeltbereich { get; }
        string Fachabteilung { get; }
        string PflegesensitiverBereich { get; }
        string MerkmalTeilstatBehandlung { get; }
        string Pflegefachpersonal { get; }
        string Pflegehilfspersonal { get; }
        string WeitereFachkräfte { get; }
        string SonstigeFachkräfte { get; }
        string SonstigeBerufe { get; }
        string OhneBerufsabschluss { get; }
        string Auszubildende { get; }
        string PflegepersonalGesamt { get; }
        string PflegefachpersonalPflegeAmBett { get; }
        string PflegehilfspersonalPflegeAmBett { get; }
        string WeitereFachkräftePflegeAmBett { get; }
        string SonstigeFachkräftePflegeAmBett { get; }
        string SonstigeBerufePflegeAmBett { get; }
        string OhneBerufsabschlussPflegeAmBett { get; }
        string PflegepersonalGesamtPflegeAmBett { get; }
        string AnzahlBettenFachabteilung { get; }
        string AnzahlIntensivbettenFachabteilung { get; }
        string AnzahlTeilstatBehandlungsplätze { get; }
        string MerkmalBeschäftigungsverhältnis { get; }
        string GesundheitsKrankenpfleger { get; }
        string GesundheitsKinderkrankenpfleger { get; }
        string Krankenpflegehelfer { get; }
        string Altenpfleger { get; }
        string Altenpflegehelfer { get; }
        string AkademischerPflegeabschluss { get; }
        string MedZahnmedFachangestellte { get; }
        string ZahnmedFachangestellte { get; }
        string AnästhesietechnAssistenten { get; }
        string Notfallsanitäter { get; }
        string PflegeSozialAssistenten { get; }
        string SozialAssistenten { get; }
        string GesundheitsKrankenpflegerPflegeAmBett { get; }
        string GesundheitsKinderkrankenpflegerPflegeAmBett { get; }
        string KrankenpflegehelferPflegeAmBett { get; }
        string AltenpflegerPflegeAmBett { get; }
        string AltenpflegehelferPflegeAmBett { get; }
        string AkademischerPflegeabschlussPflegeAmBett { get; }
        string MedZahnmedFachangestelltePflegeAmBett { get; }
        string ZahnmedFachangestelltePflegeAmBett { get; }
        string AnästhesietechnAssistentenPflegeAmBett { get; }
        string NotfallsanitäterPflegeAmBett { get; }
        string PflegeSozialAssistentenPflegeAmBett { get; }
        string SozialAssistentenPflegeAmBett { get; }
        /// <summary>
        /// Among the Hebammen fields, only DavonHebammenInSonstigeBerufePflegeAmBett has a
        /// counterpart, DavonHebammenInSonstigeBerufeAlle.
        /// </summary>
        string HebammenKreißsaal { get; }
        string HebammenBettenführendeStation { get; }
        string DavonHebammenInSonstigeBerufePflegeAmBett { get; }
        string HebammenInsgesamt { get; }
        string DavonHebammenInSonstigeBerufeAlle { get; }
    }

    /// <summary>
    /// A case line. Its StandortnummerBehandlungsort is separate from the same-named members on
    /// IIcdLine, IOpsLine and IFabLine.
    /// </summary>
    public interface ISelteneErkrankungenLine : IFalldatenParagraph21Line
    {
        string AlphaIdSeVersion { get; }
        string OrphaKennnummer { get; }
        string StandortnummerBehandlungsort { get; }
    }

    /// <summary>
    /// Spells Standortnummer with a small n, whereas IStrukturFachabteilungenLine uses
    /// StandortNummer, so matching the two needs both spellings.
    /// </summary>
    public interface IStandorteLine : IParagraph21Line
    {
        string Erfassungszeitraum { get; }
        string Standortnummer { get; }
        string Standortname { get; }
        string AnzahlBettenDrg { get; }
        string AnzahlIntensivbettenDrg { get; }
        string AnzahlTeilstatBehandlungsplätzeDrg { get; }
        string AnzahlBettenPsy { get; }
        string AnzahlIntensivbettenPsy { get; }
        string AnzahlTeilstatBehandlungsplätzePsy { get; }
        string MerkmalBesondereEinrichtung { get; }
        string MerkmalKomplexbehandlungIntensivmedizin { get; }
        string MerkmalKomplexbehandlungKinderintensivmedizin { get; }
        string MerkmalKomplexbehandlungSchlaganfall { get; }
    }

    public interface IStrukturFachabteilungenLine : IParagraph21Line
    {
        string Erfassungszeitraum { get; }
        string StandortNummer { get; }
        string Fachabteilung { get; }
        string AnzahlBettenDrg { get; }
        string AnzahlIntensivbettenDrg { get; }
        /// <summary>
        /// Named TeilstatPlätze here but TeilstatBehandlungsplätze on IStandorteLine, so a shared
        /// mapping must list both names.
        /// </summary>
        string AnzahlTeilstatPlätzeDrg { get; }
        string AnzahlBettenPsy { get; }
        string AnzahlIntensivbettenPsy { get; }
        string AnzahlTeilstatPlätzePsy { get; }
    }

    #region Enums

    /// <summary>
    /// Values are implicit: Warning is 0 and Error is 1, so an unassigned field of this type reads
    /// as Warning.
    /// </summary>
    public enum P21ValidationErrorType
    {
        Warning,
        Error
    }

    /// <summary>
    /// Die möglichen Paragraph21-Datenformate
    /// </summary>
    public enum Paragraph21Version
    {
        /// <summary>
        /// Datensatzbeschreibung 2004
        /// </summary>
        Version2004,
        /// <summary>
        /// Datensatzbeschreibung 2005
        /// </summary>
        Version2005,
        /// <summary>
        /// Datensatzbeschreibung 2007
        /// </summary>
        Version2007,
        /// <summary>
        /// Paragraph21 Plus 1.0
        /// </summary>
        Paragraph21Plus1_0,
        /// <summary>
        /// Datensatzbeschreibung 2010
        /// </summary>
        Version2010,
        /// <summary>
        /// Paragraph21 Plus 2010
        /// </summary>
        Paragraph21Plus2010,
        /// <summary>
        /// Datensatzbeschreibung 2011
        /// </summary>
        Version2011,
        /// <summary>
        /// Paragraph21 Plus 2011
        /// </summary>
        Paragraph21Plus2011,
        /// <summary>
        /// Datensatzbeschreibung 2012
        /// </summary>
        Version2012,
        /// <summary>
        /// Datensatzbeschreibung 2010 Erweitert (aus Zalvero.Paragraph21.Write.Editor wegen entfallenem Zeilenende bei OPS)
        /// </summary>
        Version2010Erweitert,
        /// <summary>
        /// Datensatzbeschreibung 2013
        /// </summary>
        Version2013,
        /// <summary>
        /// Datensatzbeschreibung 2014
        /// </summary>
        Version2014,
        /// <summary>
        /// Datensatzbeschreibung 2016
        /// </summary>
        Version2016,
        /// <summary>
        /// Paragraph21 Plus 2016
        /// </summary>
        Paragraph21Plus2016,
        /// <summary>
        /// Datensatzbeschreibung/Krankenhaus-Testat 2018
        /// </summary>
        Version2018,
        /// <summary>
        /// Krankenhaus-Testat 2019
        /// </summary>
        Version2019,
        /// <summary>
        /// Paragraph21 Plus 2019
        /// </summary>
        Paragraph21Plus2019,
        /// <summary>
        /// Krankenhaus-Testat 2020
        /// </summary>
        Version2020,
        /// <summary>
        /// Paragraph21 Plus 2020
        /// </summary>
        Paragraph21Plus2020,
        /// <summary>
        /// Krankenhaus-Testat 2021
        /// </summary>
        Version2021,
        /// <summary>
        /// Paragraph21 Plus 2021
        /// </summary>
        Paragraph21Plus2021,
        /// <summary>
        /// Krankenhaus-Testat 2022
        /// </summary>
        Version2022,
        /// <summary>
        /// Krankenhaus-Testat 2023
        /// </summary>
        Version2023,
        /// <summary>
        /// Krankenhaus-Testat 2024
        /// </summary>
        Version2024,
        /// <summary>
        /// Krankenhaus-Testat 2024 für Hybridverfahren
        /// </summary>
        Version2024Hybrid,
        /// <summary>
        /// Krankenhaus-Testat 2024 für Datendrehscheiben
        /// </summary>
        Version2024Khtg
    }

    /// <summary>
    /// Gibt an, welcher Art eine Zeile <see cref="IcdLine"/> ist.
    /// </summary>
    public enum TypIcdZeile
    {
        /// <summary>
        /// Die ICD-Zeile repräsentiert die Hauptdiagnose
        /// </summary>
        IstHauptdiagnose,
        /// <summary>
        /// Die ICD-Zeile repräsentiert eine Nebendiagnose
        /// </summary>
        IstNebendiagnose,
        /// <summary>
        /// Andere
        /// </summary>
        Andere
    }
    #endregion
}
