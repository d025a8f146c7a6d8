using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// Settings of the SMTP client.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpSettings
	{
		/// <summary>Accept any server certificate (no validation). Off by default.</summary>
		public bool SslAcceptAllCertificates { get; set; }

		public SmtpSettings Clone() => (SmtpSettings)MemberwiseClone();
	}
}
