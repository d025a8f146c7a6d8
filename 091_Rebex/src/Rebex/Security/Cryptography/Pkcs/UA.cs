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
	internal class UA : WW
	{
		internal UA()
		{
		}

		internal UA(Rebex.Security.Certificates.Certificate issuerCertificate, AlgorithmIdentifier algorithm, DateTime thisUpdate, DateTime nextUpdate)
		{
			// A non-null version is always written by EK.
			this.version = new INTEGER(1);
			this.signatureAlgorithm = algorithm;
			this.issuer = new TrDistinguishedName(issuerCertificate.GetSubject());
			this.thisUpdate = new XO(thisUpdate);
			this.nextUpdate = new XO(nextUpdate);
		}

		public AlgorithmIdentifier ON
		{
			get
			{
				return this.signatureAlgorithm;
			}
		}

		public DistinguishedName AN
		{
			get
			{
				return this.issuer.DistinguishedName;
			}
		}

		public DateTime TN
		{
			get
			{
				return this.thisUpdate.YG();
			}
		}

		/// <summary>
		/// With no nextUpdate this falls back to one day after thisUpdate, so a thisUpdate at noon
		/// gives noon of the following day.
		/// </summary>
		public DateTime JN
		{
			get
			{
				if (this.nextUpdate == null)
				{
					return this.thisUpdate.YG().AddDays(1.0);
				}
				return this.nextUpdate.YG();
			}
		}

		public RevokedCertificateCollection RN
		{
			get
			{
				return this.revokedCertificates;
			}
		}

		public CertificateExtensionCollection QN
		{
			get
			{
				return this.extensions;
			}
		}

		void WW.UK(Asn1Type type, bool constructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, constructed);
			// Reset so a reused instance starts without a shift.
			this.indexOffset = 0;
		}

		WW WW.GK(Asn1Type type, bool constructed, int index)
		{
			// Index 65536 is the [0] tagged extensions element.
			if (index >= 65536)
			{
				int num = index;
				if (num == 65536)
				{
					return new LO(this.extensions, 0);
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
				this.thisUpdate = new XO();
				return this.thisUpdate;
			case 3:
				// A time at position 3 is nextUpdate. The extra shift lets the revoked list also
				// land on position 3: with version and nextUpdate, index 5 minus offset 2 gives 3.
				if (type == Asn1Type.UtcTime || type == Asn1Type.GeneralizedTime)
				{
					if (this.nextUpdate == null)
					{
						this.nextUpdate = new XO();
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

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// Version, nextUpdate, revoked entries and extensions may be absent; the other three
		/// fields are required.
		/// </summary>
		void WW.NK()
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

		void WW.EK(PO writer)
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
				arrayList.Add(new LO(this.extensions, 0));
			}
			writer.L(Asn1Type.Sequence, arrayList);
		}

		private INTEGER version;

		private AlgorithmIdentifier signatureAlgorithm;

		private TrDistinguishedName issuer;

		private XO thisUpdate;

		private XO nextUpdate;

		private int indexOffset;

		private RevokedCertificateCollection revokedCertificates = new RevokedCertificateCollection();

		private CertificateExtensionCollection extensions = new CertificateExtensionCollection();
	}
}
