using System;

namespace Rebex.Security
{
	/// <summary>
	/// Thrown by QuotedSection.Read when an opening quote has no closing quote.
	/// </summary>
	internal class UnclosedQuoteException : Exception
	{
		public UnclosedQuoteException(string message) : base(message)
		{
		}

		public UnclosedQuoteException(string message, Exception exception) : base(message, exception)
		{
		}
	}
}
