/*
 * Signals a required column that the table does not have, and carries the table and column names
 * alongside the message. The default message quotes both names with SqlHelper.QuoteName. The names
 * survive serialization under the keys "TableName" and "ColumnName". GetObjectData writes them and
 * the private serialization constructor reads them back, so the two must use the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// Thrown when calling methods that require a column that's not offered by a table.
    /// </summary>
    [Serializable]
    public sealed class MissingColumnException : InvalidSchemaException, ISerializable
    {
        private readonly string _tableName;
        private readonly string _columnName;

        #region KonstruktorMethoden

        /// <summary>
        /// Every public constructor chains down to the four-argument one, which alone stores the
        /// names.
        /// </summary>
        public MissingColumnException(string tableName, string columnName) :
            this(tableName, columnName,
                 "Notwendiges Feld nicht vorhanden: " + SqlHelper.QuoteName(tableName) + "." + SqlHelper.QuoteName(columnName))
        {
        }

        public MissingColumnException(string tableName, string columnName, string message) :
            this(tableName, columnName, message, null)
        {
        }

        public MissingColumnException(string tableName, string columnName, string message, Exception innerException) : base(message, innerException)
        {
            _tableName = tableName;
            _columnName = columnName;
        }

        /// <summary>
        /// Used by the serializer only; it restores the two names written by GetObjectData.
        /// </summary>
        MissingColumnException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _tableName = info.GetString("TableName");
            _columnName = info.GetString("ColumnName");
        }

        #endregion

        #region PublicMethoden

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Guard.ThrowIfNull(info, "info");
            // The base data is written first, so the message and inner exception are kept next to
            // the two names.
            base.GetObjectData(info, context);
            info.AddValue("TableName", TableName);
            info.AddValue("ColumnName", ColumnName);
        }

        public string ColumnName => _columnName;
        public string TableName => _tableName;

        #endregion
    }
}
