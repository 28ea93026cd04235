namespace Zalvero.Common
{
	using System.Runtime.Serialization;

	[System.Serializable]
	public sealed class AbstractMethodException : System.Exception
	{
		public AbstractMethodException()
			: this(ExceptionMessages.MethodShouldBeAbstract)
		{ }

		public AbstractMethodException(string message) : base(message)
		{ }

		/// <summary>
		/// Unlike the §21 exceptions, the message is not joined with the inner message, which stays
		/// reachable only through InnerException.
		/// </summary>
		public AbstractMethodException(string message, System.Exception innerException)
			: base(message, innerException)
		{ }

		// To be Serializable, we also need a constructor that takes a SerializationInfo and StreamingContext.
		private AbstractMethodException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}
}
