using System.Collections.Generic;

namespace Zalvero.Common.Kataloge
{

    /// <summary>
    /// The member names and their summaries do not match in pairs; the names are what the code
    /// uses.
    /// </summary>
    public enum DiagnoseValidateResult
    {
        /// <summary>
        /// Fehlender Stern
        /// </summary>
        /// <example>
        /// Z713
        /// </example>

        HDIAICD10Ausrufz,
        
        /// <summary>
        /// Fehlendes Ausrufezeichen
        /// </summary>
        /// <example>
        /// M685
        /// </example>
        HDIAICD10Stern,

        /// <summary>
        /// Ergänzung notwendig
        /// </summary>
        /// <example>
        /// Y425
        /// </example>
        HDIA4fehlt,
        
        /// <summary>
        /// Ergänzung notwendig
        /// </summary>
        /// <example>
        /// Y425G
        /// </example>
        HDIA5fehlt,

        /// <summary>
        /// Drei-Steller existiert nicht
        /// </summary>
        /// <example>
        /// Z716
        /// </example>
        HDIA3Fehler,

        /// <summary>
        /// ICD existiert mit dieser Nachkommastelle nicht
        /// </summary>
        /// <example>
        /// Y426E
        /// </example>
        HDIA5Fehler,

        /// <summary>
        /// ICD existiert mit dieser Nachkommastelle nicht
        /// </summary>
        /// <example>
        /// Y410E
        /// </example>
        HDIA4Fehler,
        /// <summary>
        /// weiß nicht (PTSD)
        /// </summary>
        HDIAFehlerhaft,

        /// <summary>
        /// Korrekt
        /// </summary>
        HDIAok
    }

    /// <summary>
    /// Chooses whether the localisation is taken into account when codes are compared.
    /// </summary>
    public enum CodeComparison
    {
        OhneLokalisation,
        MitLokalisation
    }

    public interface IKatalog
    {

        /// <summary>
        /// Der Name für diesen Katalog der im Grouperlog ausgegeben wird 
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gibt an wie viele Ziffern ein gültiger Sucheinstiegstext enthalten muss
        /// (wenn nicht Leerstring auch erlaubt ist)
        /// wenn MinSuchlength kleiner null ist gibt es für diese Kode(art) auch keinen Versuch im Katalog zu suchen 
        /// </summary>
        int MinSearchLength { get; }
    }

    public interface IDiagnosenKatalog : IKatalog
    {
        IEnumerable<GruppeMitBezeichnung> Kapitelnamen();
        IEnumerable<GruppeMitBezeichnung> Unterkapitel(int kapitel);

        IEnumerable<CodeMitBezeichnung> CodesInUnterkapitel(int unterkapitel);

        IEnumerable<CodeMitBezeichnung> AlleCodes();

        int UnterkapitelID(string diagnose);

        IEnumerable<int> UnterkapitelIDs { get; }

        string UnterkapitelName(int unterkapitelID);

        int GetUnterkapitelIdByName(string unterkapitel);
        
        string IcdOhneZusatz(string icd);
        DiagnoseValidateResult ValidateICD(DiagnoseCode diagnoseCode);

        int ICDKapitel(DiagnoseCode diagnoseCode);

        HashSet<string> Icd3InUnterkapitel(int unterkapitel);
        
        /// <summary>
        /// Ruft die Klartextbezeichnung eines Diagnosecodes ab.
        /// </summary>
        /// <param name="code">Diagnosecode.</param>
        /// <returns>Klartextbezeichnung oder EmptyString, wenn Code nicht gefunden wurde.</returns>
        string Klartext(DiagnoseCode code);

        string DreistellerKlartext(string hd3);

        string VierstellerKlartext(string hd4);
    }

    public interface IProzedurenKatalog : IKatalog
    {
        /// <summary>
        /// Ruft die Klartextbezeichnung eines Prozedurcodes ab.
        /// </summary>
        /// <param name="code">Prozedurcode.</param>
        /// <returns>Klartextbezeichnung oder EmptyString, wenn Code nicht gefunden wurde.</returns>
        string Klartext(ProzedurCode code);
    }
}
