using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Revocation list body. Version and nextUpdate are optional, so positions after them move;
	/// indexOffset tracks the shift.
	/// </summary>
	[ComVisible(false)]
	internal class TbsCertList : IAsn1Node
	{
		internal TbsCertList()
		{
		}

		internal TbsCertList(Rebex.Security.Certificates.Certificate issuerCertificate, AlgorithmIdentifier algorithm, DateTime thisUpdate, DateTime nextUpdate)
		{
			// A non-null version is always written by EncodeTo.
			this.version = new INTEGER(1);
			this.signatureAlgorithm = algorithm;
			this.issuer = new TrDistinguishedName(issuerCertificate.GetSubject());
			this.thisUpdate = new Asn1Time(thisUpdate);
			this.nextUpdate = new Asn1Time(nextUpdate);
		}

		public AlgorithmIdentifier SignatureAlgorithm
		{
			get
			{
				return this.signatureAlgorithm;
			}
		}

		public DistinguishedName Issuer
		{
			get
			{
				return this.issuer.DistinguishedName;
			}
		}

		public DateTime ThisUpdate
		{
			get
			{
				return this.thisUpdate.ToDateTime();
			}
		}

		/// <summary>
		/// With no nextUpdate this falls back to one day after thisUpdate, so a thisUpdate at noon
		/// gives noon of the following day.
		/// </summary>
		public DateTime NextUpdate
		{
			get
			{
				if (this.nextUpdate == null)
				{
					return this.thisUpdate.ToDateTime().AddDays(1.0);
				}
				return this.nextUpdate.ToDateTime();
			}
		}

		public RevokedCertificateCollection RevokedCertificates
		{
			get
			{
				return this.revokedCertificates;
			}
		}

		public CertificateExtensionCollection Extensions
		{
			get
			{
				return this.extensions;
			}
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
			// Reset so a reused instance starts without a shift.
			this.indexOffset = 0;
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			// Index 65536 is the [0] tagged extensions element.
			if (index >= 65536)
			{
				int num = index;
				if (num == 65536)
				{
					return new ExplicitTaggedNode(this.extensions, 0);
				}
			}
			switch (index - this.indexOffset)
			{
			case 0:
				// A leading INTEGER is the version. It shifts later positions by one, so the
				// algorithm then arrives at index 1 with offset 1.
				if (this.indexOffset == 0 && type == Asn1Type.Integer)
				{
					this.version = new INTEGER();
					this.indexOffset = 1;
					return this.version;
				}
				this.signatureAlgorithm = new AlgorithmIdentifier();
				return this.signatureAlgorithm;
			case 1:
				this.issuer = new TrDistinguishedName();
				return this.issuer;
			case 2:
				this.thisUpdate = new Asn1Time();
				return this.thisUpdate;
			case 3:
				// A time at position 3 is nextUpdate. The extra shift lets the revoked list also
				// land on position 3: with version and nextUpdate, index 5 minus offset 2 gives 3.
				if (type == Asn1Type.UtcTime || type == Asn1Type.GeneralizedTime)
				{
					if (this.nextUpdate == null)
					{
						this.nextUpdate = new Asn1Time();
						this.indexOffset++;
						return this.nextUpdate;
					}
				}
				// Anything else at position 3 is read only as the revoked sequence; other types
				// are skipped.
				if (type == Asn1Type.Sequence)
				{
					this.revokedCertificates = new RevokedCertificateCollection();
					return this.revokedCertificates;
				}
				return null;
			default:
				return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// Version, nextUpdate, revoked entries and extensions may be absent; the other three
		/// fields are required.
		/// </summary>
		void IAsn1Node.EndLoading()
		{
			if (this.signatureAlgorithm == null)
			{
				throw new CryptographicException("Signature not found in certificate.");
			}
			if (this.issuer == null)
			{
				throw new CryptographicException("Issuer algorithm not found in certificate.");
			}
			if (this.thisUpdate == null)
			{
				throw new CryptographicException("Update time not found in certificate.");
			}
		}

		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			ArrayList arrayList = new ArrayList();
			if (this.version != null)
			{
				arrayList.Add(this.version);
			}
			arrayList.Add(this.signatureAlgorithm);
			arrayList.Add(this.issuer);
			arrayList.Add(this.thisUpdate);
			if (this.nextUpdate != null)
			{
				arrayList.Add(this.nextUpdate);
			}
			// Empty revoked entries and extensions are left out rather than written as empty
			// structures.
			if (this.revokedCertificates.Count > 0)
			{
				arrayList.Add(this.revokedCertificates);
			}
			if (this.extensions.Count > 0)
			{
				arrayList.Add(new ExplicitTaggedNode(this.extensions, 0));
			}
			writer.WriteConstructed(Asn1Type.Sequence, arrayList);
		}

		private INTEGER version;

		private AlgorithmIdentifier signatureAlgorithm;

		private TrDistinguishedName issuer;

		private Asn1Time thisUpdate;

		private Asn1Time nextUpdate;

		private int indexOffset;

		private RevokedCertificateCollection revokedCertificates = new RevokedCertificateCollection();

		private CertificateExtensionCollection extensions = new CertificateExtensionCollection();
	}
}
