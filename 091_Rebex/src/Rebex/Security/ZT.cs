using System;

namespace Rebex.Security
{
	/// <summary>
	/// Exception thrown when a distinguished name is not in a correct format.
	/// </summary>
	internal class ZT : Exception
	{
		/// <summary>
		/// Thrown by VT when a relative distinguished name has no attributes.
		/// </summary>
		public ZT(string message) : base(message)
		{
		}

		public ZT(string message, Exception exception) : base(message, exception)
		{
		}
	}
}
