using System;

namespace Rebex.Security
{
	/// <summary>
	/// Exception thrown when a distinguished name is not in a correct format.
	/// </summary>
	internal class InvalidDistinguishedNameException : Exception
	{
		/// <summary>
		/// Thrown by DistinguishedNameFormatter when a relative distinguished name has no attributes.
		/// </summary>
		public InvalidDistinguishedNameException(string message) : base(message)
		{
		}

		public InvalidDistinguishedNameException(string message, Exception exception) : base(message, exception)
		{
		}
	}
}
