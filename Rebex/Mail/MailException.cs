using System;

namespace Rebex.Mail
{
	/// <summary>Error of the mail message model.</summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MailException : Exception
	{
		public MailException(string message) : base(message)
		{
		}

		public MailException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
