/*
 * Moves rows into one table of a Leistungsdaten dataset. A caller sets ImportResultDataset, then
 * calls ImportRowsIntoDataSet, which checks the dataset, suspends load-time checks on ImportTable
 * and runs the subclass's SaveRowsCore. Subclasses either add freshly built rows through AddRow or
 * import existing rows and finish with SetAddedForRows. Hausnummer and DlNr are fixed at
 * construction for subclasses to stamp onto rows.
 */
using Zalvero.DataStorage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Zalvero.Common.ImportFramework
{
    /// <summary>
    /// Stellt Methoden zum Speichern/Verarbeiten von Zeilen bereit, die von DataReadern geliefert werden.
    /// </summary>
    public abstract class ImportRowSource<T> : IImportRowSource where T : DataRow
    {
        #region Properties
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// The target table for AddRow, SetAddedForRows, Name and the load-data bracket.
        /// </summary>
        public abstract DataTable ImportTable { get; }
        protected int Hausnummer { get; }
        protected int DlNr { get; }
        /// <summary>
        /// Must be set before ImportRowsIntoDataSet runs, which is the only place in this class
        /// that checks it.
        /// </summary>
        public Leistungsdaten ImportResultDataset { get; set; }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Invoked by ImportRowsIntoDataSet between BeginLoadData and EndLoadData on ImportTable.
        /// </summary>
        protected abstract void SaveRowsCore(HashSet<string> fallnummernInFall);

        protected ImportRowSource(int hausNr, int dlNr)
        {
            Hausnummer = hausNr;
            DlNr = dlNr;
        }
        #endregion

        #region Helperfunctions
        /// <summary>
        /// Each Get helper returns null for a database null and otherwise converts the boxed value
        /// with Convert, which throws when the value cannot be converted or does not fit, for
        /// example 300 in GetByte.
        /// </summary>
        protected int? GetInt32(IDataRecord reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            // Convert.ToInt32 rounds fractional values to the nearest even integer: 2.5 becomes 2
            // and 3.5 becomes 4.
            return Convert.ToInt32(reader.GetValue(index));
        }

        protected byte? GetByte(IDataRecord reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            return Convert.ToByte(reader.GetValue(index));
        }

        protected double? GetDouble(IDataRecord reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            return Convert.ToDouble(reader.GetValue(index));
        }

        protected System.DateTime? GetDateTime(IDataRecord reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            return Convert.ToDateTime(reader.GetValue(index));
        }

        protected string GetString(IDataRecord reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            return Convert.ToString(reader.GetValue(index));
        }

        protected string GetByteAsString(IDataRecord reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            // Unlike the other helpers, this one reads through the record's own GetByte without
            // Convert, so the record decides how a non-byte column is handled; a byte of 7 becomes
            // "7".
            return reader.GetByte(index).ToString();
        }
        #endregion

        protected void AddRow(T row)
        {
            // A null from a translator is ignored rather than added.
            if (row == null)
                return;

            try
            {
                // The row must be created from ImportTable's own factory; adding a row that
                // already belongs to a table raises ArgumentException, which is written to the
                // console and then rethrown unchanged.
                ImportTable.Rows.Add(row);
            }
            catch (ArgumentException ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        public string Name => ImportTable.TableName;

        public void ImportRowsIntoDataSet(HashSet<string> fallnummernInFall)
        {
            if (ImportResultDataset == null)
                throw new InvalidOperationException("ImportResultDataset nicht gesetzt");

            // BeginLoadData turns off notifications, index maintenance and constraints while rows
            // arrive. The finally block makes EndLoadData run even if SaveRowsCore throws, and
            // EndLoadData is where constraint violations surface.
            ImportTable.BeginLoadData();
            try
            {
                SaveRowsCore(fallnummernInFall);
            }
            finally
            {
                ImportTable.EndLoadData();
            }
        }

        /// <summary>
        /// SetAdded() doesn't work with BeginLoadData, so we have to do this here instead of in AddRow
        /// </summary>
        protected void SetAddedForRows()
        {
            // AcceptChanges first sets every row to Unchanged, the state SetAdded requires, and
            // then each row is flagged Added. This covers every row in the table, not only those
            // just imported.
            ImportTable.AcceptChanges();
            foreach (T r in ImportTable.Rows)
            {
                r.SetAdded();
            }
        }

        #region Events
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // Does nothing when no handler is attached.
            ProgressChanged?.Invoke(this, e);
        }

        protected void OnProgressChanged(int current, int total)
        {
            // Goes through the virtual overload, so an override there also sees these
            // current/total reports.
            OnProgressChanged(new CurrentTotalProgressChangedEventArgs(current, total));
        }
        #endregion
    }
}
