/*
 * Exception for input that stops before an expression is complete, with the three usual
 * constructors and deserialization support.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvero.Common.Data.Expressions
{
	[Serializable]
	public sealed class UnexpectedEndOfLineException : Exception
	{
		public UnexpectedEndOfLineException()
		{
		}

		public UnexpectedEndOfLineException(string message)
			: base(message)
		{
		}

		public UnexpectedEndOfLineException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Private because the sealed class has no subclasses that could call it.
		/// </summary>
		private UnexpectedEndOfLineException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
