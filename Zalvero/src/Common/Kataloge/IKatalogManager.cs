namespace Zalvero.Common.Kataloge
{
    /// <summary>
    /// Schnittstelle für den Zugriff auf Kataloge
    /// </summary>
    public interface IKatalogManager
    {
        /// <summary>
        /// Gibt den Zugriff auf den Diagnosenkatalog eines anzugebenden Jahrs zurück
        /// </summary>
        /// <param name="jahr"></param>
        /// <returns>Der <see cref="IDiagnosenKatalog"/></returns>
        IDiagnosenKatalog GetDiagnosenkatalog(int jahr);

        /// <summary>
        /// Gibt den Zugriff auf den Prozedurenkatalog eines anzugebenden Jahrs zurück
        /// </summary>
        /// <param name="jahr"></param>
        /// <returns>Der <see cref="IProzedurenKatalog"/></returns>
        IProzedurenKatalog GetProzedurenkatalog(int jahr);

        /// <summary>
        /// Gibt das ggf. verwendete <see cref="Zalvero.DataStorage.Lookup"/>-Objekt frei
        /// </summary>
        void ReleaseInstances();
    }
}
