namespace Zalvero.Formate.Paragraph21
{
	using System.Runtime.Serialization;

	[System.Serializable]
	public sealed class Paragraph21FileException : System.Exception
	{
		public Paragraph21FileException()
			: base("Fehler bei Verarbeitung von §21-Datensatz")
		{
		}

		public Paragraph21FileException(string message) : base(message)
		{ }

		/// <summary>
		/// Appends the inner message so it shows in Message alone; a null innerException leaves the
		/// text ending in ": ".
		/// </summary>
		public Paragraph21FileException(string message, System.Exception innerException)
			: base(message + ": " + innerException?.Message, innerException)
		{ }

		// To be Serializable, we also need a constructor that takes a SerializationInfo and StreamingContext.
		private Paragraph21FileException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}

	[System.Serializable]
	public sealed class MultipleCaseIdException : System.Exception
	{
		public MultipleCaseIdException()
			: base("Die Liste enthält unterschiedliche Fallnummern")
		{
		}

		public MultipleCaseIdException(string message)
			: base(message)
		{ }

		/// <summary>
		/// Joined the same way as in Paragraph21FileException, so a null innerException also leaves
		/// a trailing ": ".
		/// </summary>
		public MultipleCaseIdException(string message, System.Exception innerException)
			: base(message + ": " + innerException?.Message, innerException)
		{ }

		// To be Serializable, we also need a constructor that takes a SerializationInfo and StreamingContext.
		private MultipleCaseIdException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}
}
