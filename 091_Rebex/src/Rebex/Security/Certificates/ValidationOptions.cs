using System;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Checks to leave out of certificate validation (CertificateValidationParameters.Options); the files name only
	/// None. Written from CertificateValidationParameters and DefaultCertificateEngine.
	/// </summary>
	[Flags]
	public enum ValidationOptions
	{
		None = 0,
	}

	/// <summary>
	/// Revocation mode of CertificateValidationParameters; O, the default, is the only one the files name.
	/// </summary>
	internal enum ER
	{
		O = 0,
	}
}
