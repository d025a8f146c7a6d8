using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// The stores of the current user that the certificate finder searches (the .NET X509Store names).
	/// </summary>
	public enum CertificateStoreName
	{
		My,
		TrustedPeople,
		AddressBook,
	}

	public enum CertificateFindOptions
	{
		None = 0,
	}

	public enum CertificateFindType
	{
		SubjectKeyIdentifier,
	}

	/// <summary>
	/// A set of certificates: given, or read from a store of the current user (with their private keys
	/// where the store holds them).
	/// </summary>
	public class CertificateStore : IEnumerable<Certificate>, IDisposable
	{
		private readonly List<Certificate> _certificates;

		public CertificateStore(IEnumerable<Certificate> certificates)
		{
			_certificates = new List<Certificate>(certificates);
		}

		public CertificateStore(CertificateStoreName name)
		{
			_certificates = new List<Certificate>();
			using (X509Store store = new X509Store(ToStoreName(name), StoreLocation.CurrentUser))
			{
				store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
				foreach (X509Certificate2 certificate in store.Certificates)
					_certificates.Add(new Certificate(certificate));
			}
		}

		public static bool Exists(CertificateStoreName name)
		{
			try
			{
				using (X509Store store = new X509Store(ToStoreName(name), StoreLocation.CurrentUser))
					store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
				return true;
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		private static StoreName ToStoreName(CertificateStoreName name)
		{
			switch (name)
			{
				case CertificateStoreName.TrustedPeople: return StoreName.TrustedPeople;
				case CertificateStoreName.AddressBook: return StoreName.AddressBook;
				default: return StoreName.My;
			}
		}

		public Certificate[] FindCertificates(CertificateFindOptions options)
		{
			return _certificates.ToArray();
		}

		public Certificate[] FindCertificates(DistinguishedName issuer, byte[] serialNumber, CertificateFindOptions options)
		{
			return _certificates.FindAll(certificate =>
				certificate.GetIssuer().ToString() == issuer.ToString() && INTEGER.Compare(serialNumber, certificate.GetSerialNumber())).ToArray();
		}

		public Certificate[] FindCertificates(CertificateFindType type, byte[] value, CertificateFindOptions options)
		{
			return _certificates.FindAll(certificate => INTEGER.Compare(value, certificate.GetSubjectKeyIdentifier())).ToArray();
		}

		/// <summary>The certificates a CMS signer or recipient identifier names.</summary>
		internal Certificate[] FindCertificates(SubjectIdentifier id)
		{
			return id.Type == SubjectIdentifierType.IssuerAndSerialNumber
				? FindCertificates(id.Issuer, id.SerialNumber, CertificateFindOptions.None)
				: FindCertificates(CertificateFindType.SubjectKeyIdentifier, id.SubjectKeyIdentifier, CertificateFindOptions.None);
		}

		public IEnumerator<Certificate> GetEnumerator()
		{
			return _certificates.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Dispose()
		{
		}
	}
}
