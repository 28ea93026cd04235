using System;

namespace Zalvero.Common.Data.Expressions
{
	/// <summary>
	/// Thrown when a filter expression can't be read or folded into a tree.
	/// </summary>
	public sealed class InvalidExpressionException : Exception
	{
		public InvalidExpressionException()
		{
		}

		public InvalidExpressionException(string message)
			: base(message)
		{
		}
	}
}
