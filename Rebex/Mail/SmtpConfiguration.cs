// The settings SystemSmtpClientSender sends with: the server and login for
// delivery over the network, or the pickup directory the message file is written to.
using Rebex.Net;
using Rebex.Security.Certificates;

namespace Rebex.Mail
{
	internal enum SmtpDeliveryMethod
	{
		Network,
		PickupDirectory
	}

	internal class SmtpConfiguration
	{
		public ILogWriter LogWriter;
		public string From;
		public SmtpDeliveryMethod DeliveryMethod;
		public string ServerName;
		public int ServerPort = 25;
		public SslMode SslMode;
		public SmtpAuthentication AuthenticationMethod;
		public bool UseDefaultCredentials;
		public string UserName;
		public string Password;
		public CertificateChain ClientCertificate;
		public string PickupDirectoryPath;
	}

	/// <summary>Header names a message may carry on to System.Net.Mail.</summary>
	internal static class MailHeaderNames
	{
		/// <summary>
		/// True for a header field name of RFC 5322 2.2: printable US-ASCII but the colon (non-ASCII letters
		/// pass too when allowed), the names System.Net.Mail takes without a FormatException.
		/// </summary>
		public static bool IsValidName(string name, bool allowNonAscii)
		{
			if (name == null)
				return false;
			foreach (char c in name)
			{
				if (c == ':' || c <= ' ' || c == 127 || (c > 127 && !allowNonAscii))
					return false;
			}
			return true;
		}
	}
}
