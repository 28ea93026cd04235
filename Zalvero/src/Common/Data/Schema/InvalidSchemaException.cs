/*
 * Exception for a database schema that is not valid; it can be serialized and derived from.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvero.Common.Data.Schema
{
	[Serializable]
	public class InvalidSchemaException : Exception
	{
		/// <summary>
		/// With no message given, the German default text is used.
		/// </summary>
		public InvalidSchemaException()
			: this("Ungültiges Datenbank-Schema")
		{
		}

		public InvalidSchemaException(string message)
			: base(message)
		{
		}

		public InvalidSchemaException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Protected so that derived exceptions can chain their deserialization to it.
		/// </summary>
		protected InvalidSchemaException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
