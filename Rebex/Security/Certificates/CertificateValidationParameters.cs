namespace Rebex.Security.Certificates
{

#if !DOTNETCORE
	/// <summary>
	/// Parameters for certificate validation process.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CertificateValidationParameters
	{
		ValidationOptions _options;
		RevocationCheckMode _revocationMode;

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateValidationParameters"/> class.
		/// </summary>
		/// <param name="options">Validation options.</param>
		/// <param name="revocationMode">Revocation mode for revocation check options.</param>
		internal CertificateValidationParameters(ValidationOptions options, RevocationCheckMode revocationMode)
		{
			Options = options;
			RevocationMode = revocationMode;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateValidationParameters"/> class.
		/// </summary>
		public CertificateValidationParameters()
			: this(ValidationOptions.None, RevocationCheckMode.O)
		{
		}

		/// <summary>
		/// Gets or sets certificate vailidation checks to be performed.
		/// </summary>
		public ValidationOptions Options
		{
			get
			{ return _options; }
			set
			{ _options = value; }
		}

		/// <summary>
		/// Gets or sets revocation check mode.
		/// </summary>
		/// <value>The revocation mode.</value>
		internal RevocationCheckMode RevocationMode
		{
			get { return _revocationMode; }
			set { _revocationMode = value; }
		}
	}
#endif
}
