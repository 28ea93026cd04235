/*
 * Lists the eight categories a weighting result can fall into; no values are assigned, so each
 * member's number is its position from 0.
 */
namespace Zalvero.Grouper
{
    /// <summary>
    /// Kategorie eines <see cref="GewichtungsErgebnis"/>
    /// </summary>
    public enum GewichtungsKategorie
    {
        Normlieger,
        Kurzlieger,
        Langlieger,
        VerlegterNormlieger,
        ExtVerl_Kurzlieger,
        ExtVerl_Langlieger,
        ExtAufn_Kurzlieger,
        ExtAufn_Langlieger
    }
}
