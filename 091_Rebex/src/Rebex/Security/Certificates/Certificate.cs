using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// An X.509 certificate (DER encoded), parsed by the .NET X509 classes.
	/// </summary>
	public class Certificate
	{
		private readonly X509Certificate2 _certificate;

		public Certificate(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			_certificate = X509CertificateLoader.LoadCertificate(data);
		}

		public DistinguishedName GetSubject()
		{
			return new DistinguishedName(_certificate.SubjectName.RawData);
		}

		public byte[] GetRawCertData()
		{
			return _certificate.RawData;
		}

		/// <summary>
		/// The certificate's RSA public key, or null when it holds another kind of key.
		/// </summary>
		public RSA GetRSAPublicKey()
		{
			return _certificate.GetRSAPublicKey();
		}
	}
}
