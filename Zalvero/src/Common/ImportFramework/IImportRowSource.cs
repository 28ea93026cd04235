#pragma warning disable 0618

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Zalvero.DataStorage;


namespace Zalvero.Common.ImportFramework
{
    /// <summary>
    /// Quelle für das Persistieren von Daten aus einer Quelle in eine andere Quelle
    /// </summary>
    [System.Obsolete("DataSet Leistungsdaten is obsolete")]
    public interface IImportRowSource
    {
        /// <summary>
        /// Ergebnisdatenset als <see cref="Zalvero.DataStorage.Leistungsdaten"/>
        /// </summary>
        Leistungsdaten ImportResultDataset { get; set; }

        /// <summary>
        /// Tabelle, die die Daten für das Importziel-Persistieren enthält
        /// </summary>
        DataTable ImportTable { get; }

        /// <summary>
        /// Name der Importquell-Tabelle
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Zeilen in das Importziel übertragen
        /// </summary>
        /// <param name="fallnummernInFall">Fallnummern, die in der Dataset-Tabelle vorkommen sollen
        /// Als HashSet, weil die Enumeration sonst die Performance wegen der Linqerei "ersäuft"</param>
        void ImportRowsIntoDataSet(HashSet<string> fallnummernInFall);

        /// <summary>
        /// Ereignis zum melden des Fortschritts des Imports
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;
    }
}
