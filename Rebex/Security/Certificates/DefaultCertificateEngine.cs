/*
 * Serves as the built-in certificate engine: one shared instance that hands chain building to
 * CertificateChain.BuildFrom and validation to CertificateChain.Validate, both with the log writer
 * from CertificateChain.GetLogWriter.
 */
using System;
using System.Collections.Generic;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Built-in implementation of Rebex.Security.Certificates.CertificateEngine.
	/// </summary>
	internal class DefaultCertificateEngine : CertificateEngine
	{
		/// <summary>
		/// Private, so the static field below holds the only instance.
		/// </summary>
		private DefaultCertificateEngine()
		{
		}

		static readonly CertificateEngine _engine = new DefaultCertificateEngine();

		/// <summary>
		/// Gets default engine instance.
		/// </summary>
		public static CertificateEngine Engine => _engine;

		/// <inheritdoc />
		public override CertificateChain BuildChain(Certificate certificate, IEnumerable<Certificate> extraStore)
		{
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));

			// A null extra store stays null rather than becoming an empty CertificateStore.
			var extraStoreStore = extraStore == null ? null : new CertificateStore(extraStore);
			return CertificateChain.BuildFrom(certificate, extraStoreStore, CertificateChain.GetLogWriter());
		}

		/// <inheritdoc />
		public override ValidationResult Validate(CertificateChain chain, CertificateValidationParameters parameters)
		{
			if (chain == null)
				throw new ArgumentNullException(nameof(chain));

			// Null parameters fall back to an options value of 0, and only Options is read from
			// the parameters.
			ValidationOptions options = parameters != null ? parameters.Options : 0;
			return chain.Validate(null, options, CertificateChain.GetLogWriter());
		}
	}
}
