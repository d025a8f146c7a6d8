using System;

namespace Rebex.Net
{
	/// <summary>
	/// Credentials for GSSAPI (Kerberos/NTLM) authentication; a null user name means the
	/// current logon. TargetName is the server's principal host name.
	/// </summary>
	[Serializable]
	public class SshGssApiCredentials
	{
		public SshGssApiCredentials() { }

		public SshGssApiCredentials(string userName, string password, string domain)
		{
			UserName = userName;
			Password = password;
			Domain = domain;
		}

		public string UserName { get; set; }

		public string Password { get; set; }

		public string Domain { get; set; }

		public string TargetName { get; set; }

		public SshGssApiCredentials Clone()
		{
			return (SshGssApiCredentials)MemberwiseClone();
		}
	}

	/// <summary>
	/// Extended data type codes (RFC 4254 section 5.2).
	/// </summary>
	internal static class SshExtendedDataTypeCode
	{
		public const int Stderr = 1;
	}
}
