using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security
{
	/// <summary>
	/// A certificate revocation list (RFC 5280 5.1):
	/// SEQUENCE { tbsCertList TBSCertList, signatureAlgorithm AlgorithmIdentifier, signatureValue BIT STRING }.
	/// The list body is TbsCertList.
	/// </summary>
	[ComVisible(false)]
	public class CertificateRevocationList : IAsn1Node
	{
		private TbsCertList tbsCertList;

		private AlgorithmIdentifier signatureAlgorithm;

		private BIT_STRING signature;

		internal CertificateRevocationList()
		{
		}

		/// <summary>
		/// Called once the enclosing set is read: locks the signed entries and extensions read-only.
		/// </summary>
		internal void LockProperties()
		{
			this.tbsCertList.RevokedCertificates.LockProperties();
			this.tbsCertList.Extensions.LockProperties();
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
			this.tbsCertList = null;
			this.signatureAlgorithm = null;
			this.signature = null;
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					this.tbsCertList = new TbsCertList();
					return this.tbsCertList;
				case 1:
					this.signatureAlgorithm = new AlgorithmIdentifier();
					return this.signatureAlgorithm;
				case 2:
					this.signature = new BIT_STRING();
					return this.signature;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (this.tbsCertList == null)
			{
				throw new CryptographicException("List body not found in certificate revocation list.");
			}
			if (this.signatureAlgorithm == null)
			{
				throw new CryptographicException("Signature algorithm not found in certificate revocation list.");
			}
			if (this.signature == null)
			{
				throw new CryptographicException("Signature not found in certificate revocation list.");
			}
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { this.tbsCertList, this.signatureAlgorithm, this.signature });
		}
	}
}
