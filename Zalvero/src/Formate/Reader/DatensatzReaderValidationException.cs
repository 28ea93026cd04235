using System;
using System.Runtime.Serialization;

namespace Zalvero.Formate.Reader {
	/// <summary>
	/// Benutzerdefinierte Exception 
	/// </summary>
	[Serializable]
	public sealed class DatensatzReaderValidationException : Exception {
		/// <summary>
		/// Ctor von DatensatzReaderValidationException
		/// </summary>
		public DatensatzReaderValidationException() : base("Eingabedaten für Batchgrouper sind ungültig") { }
		/// <summary>
		/// Ctor von DatensatzReaderValidationException
		/// </summary>
		/// <param name="message">Fehlermeldung</param>
		public DatensatzReaderValidationException( String message ) : base( message ) { }
		/// <summary>
		/// Ctor von DatensatzReaderValidationException
		/// </summary>
		/// <param name="message">Fehlermeldung</param>
		/// <param name="innerException">Benutzerdefinierte Exception</param>
		public DatensatzReaderValidationException( String message, Exception innerException ) : base( message, innerException ) { }
		/// <summary>
		/// Ctor von DatensatzReaderValidationException
		/// </summary>
		private DatensatzReaderValidationException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}
}
