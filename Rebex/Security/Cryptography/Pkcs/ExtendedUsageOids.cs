namespace Rebex.Security.Cryptography.Pkcs
{
    using System.Runtime.InteropServices;

	/// <summary>
	/// Defines enhanced key usage values.
	/// </summary>
	[ComVisible(false)]
	public sealed class ExtendedUsageOids
	{
		/// <summary>
		/// The object identifier for the public key that is not limited to a specific purpose.
		/// This OID indicates that the subject public key certificate is valid for any
		/// enhanced key usage.
		/// </summary>
		public const string AnyPurpose = "2.5.29.37.0";

		/// <summary>
		/// The object identifier for server authentication.
		/// </summary>
		public const string ServerAuthentication = "1.3.6.1.5.5.7.3.1";

		/// <summary>
		/// The object identifier for client authentication.
		/// </summary>
		public const string ClientAuthentication = "1.3.6.1.5.5.7.3.2";

		/// <summary>
		/// The object identifier for code signing.
		/// </summary>
		public const string CodeSigning = "1.3.6.1.5.5.7.3.3";

		/// <summary>
		/// The object identifier for e-mail protection.
		/// </summary>
		public const string EmailProtection = "1.3.6.1.5.5.7.3.4";

		/// <summary>
		/// The object identifier for time stamping.
		/// </summary>
		public const string TimeStamping = "1.3.6.1.5.5.7.3.8";

		/// <summary>
		/// The object identifier for OCSP signing.
		/// </summary>
		public const string OcspSigning = "1.3.6.1.5.5.7.3.9";

		/// <summary>
		/// The private constructor and the sealed modifier make this class a holder of constants
		/// only. Code outside it can neither create nor derive from it, and callers use the OID
		/// strings directly.
		/// </summary>
		private ExtendedUsageOids()
		{
		}
	}
}
