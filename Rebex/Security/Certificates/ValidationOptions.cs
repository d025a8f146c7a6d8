using System;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Checks to leave out of certificate validation (CertificateValidationParameters.Options, read by
	/// DefaultCertificateEngine); only None is named.
	/// </summary>
	[Flags]
	public enum ValidationOptions
	{
		None = 0,
	}

	/// <summary>
	/// Revocation mode of CertificateValidationParameters; O is the default and the only one.
	/// </summary>
	internal enum RevocationCheckMode
	{
		O = 0,
	}
}
