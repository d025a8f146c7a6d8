using System;

namespace Rebex.Security
{
	/// <summary>
	/// Thrown by ST.Read when an opening quote has no closing quote.
	/// </summary>
	internal class ET : Exception
	{
		public ET(string message) : base(message)
		{
		}

		public ET(string message, Exception exception) : base(message, exception)
		{
		}
	}
}
