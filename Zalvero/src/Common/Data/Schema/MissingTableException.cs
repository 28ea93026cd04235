/*
 * Signals a required table that does not exist, and carries the table name next to the message.
 * The default message puts the raw name after "Erforderliche Tabelle fehlt: " without quoting it.
 * The name is written under the key "TableName" in GetObjectData and read back under the same key
 * by the private serialization constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// Thrown when calling methods that require an existing table.
    /// </summary>
    [Serializable]
    public sealed class MissingTableException : InvalidSchemaException
    {
        private readonly string _tableName;

        #region KonstruktorMethoden

        /// <summary>
        /// Erstellt eine neue Instanz von <see cref="MissingTableException"/>.
        /// </summary>
        public MissingTableException(string tableName) :
            this(tableName, "Erforderliche Tabelle fehlt: " + tableName)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz von <see cref="MissingTableException"/>.
        /// </summary>
        public MissingTableException(string tableName, string message) :
            this(tableName, message, null)
        {
        }

        /// <summary>
        /// The other constructors chain here, and this is the only place outside deserialization
        /// that sets the name.
        /// </summary>
        public MissingTableException(string tableName, string message, Exception innerException) : base(message, innerException)
        {
            _tableName = tableName;
        }
        #endregion

        #region PublicMethoden

        public string TableName => _tableName;

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The key must stay the same as the one read in the serialization constructor below.
            info.AddValue("TableName", _tableName);
        }

        private MissingTableException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _tableName = info.GetString("TableName");
        }

        #endregion
    }
}
