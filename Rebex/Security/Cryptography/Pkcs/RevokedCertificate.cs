using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>Represents a structure of revoked certificate data contained by <see cref="T:Rebex.Security.CertificateRevocationList" />.</summary>
	[ComVisible(false)]
	public class RevokedCertificate : IAsn1Node
	{
		internal RevokedCertificate()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> class with the specified serial number, revocation date and Reason.</summary>
		/// <param name="serialNumber">The serial number of the revoked certificate as returned from the <see cref="P:Rebex.Security.Certificate.SerialNumber" /> property.</param>
		/// <param name="revocationDate">The revocation date for the Pkcs.RevokedCertificate.</param>
		/// <param name="reason"> Reason for a certificate revocation.</param>
		public RevokedCertificate(byte[] serialNumber, DateTime revocationDate, RevocationReason reason)
		{
			// The reason is stored as a non-critical extension under ReasonCodeOid, built by OCTET_STRING
			// from the single reason byte.
			this.serial = new INTEGER(serialNumber);
			this.revokedAt = new Asn1Time(revocationDate);
			CertificateExtensionCollection m = this.extensions;
			ObjectIdentifier objectIdentifier = new ObjectIdentifier("2.5.29.21");
			byte[] bytes = new OCTET_STRING(new byte[]
			{
				(byte)reason
			}).GetEncoded();
			m.Add(new CertificateExtension(objectIdentifier, false, bytes));
		}

		/// <summary>Initializes a new instance of the <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> class with the specified serial number, revocation date and Reason.</summary>
		/// <param name="serialNumber">The serial number of the revoked certificate.</param>
		/// <param name="revocationDate">The revocation date for the certificate.</param>
		/// <param name="reason"> Reason for a certificate revocation.</param>
		public RevokedCertificate(int serialNumber, DateTime revocationDate, RevocationReason reason) : this(new INTEGER(serialNumber).Contents, revocationDate, reason)
		{
		}

		/// <summary>Returns the serial number of the revoked certificate as returned from the <see cref="P:Rebex.Security.Certificate.SerialNumber" /> property.</summary>
		/// <returns>The serial number of the revoked certificate.</returns>
		public byte[] GetSerialNumber()
		{
			return this.serial.Contents;
		}

		/// <summary>Gets the revocation date.</summary>
		/// <returns>The revocation date.</returns>
		public DateTime RevocationDate
		{
			get
			{
				return this.revokedAt.ToDateTime();
			}
		}

		/// <summary>Gets additional values for the revoked certificate.</summary>
		/// <returns>Additional values for the revoked certificate.</returns>
		public CertificateExtensionCollection Extensions
		{
			get
			{
				// After parsing, a lone non-critical reason extension is kept only in
				// cachedReason. It is rebuilt here as reason r giving {10, 1, r}, then the cache
				// is cleared so the two never both hold it.
				if (this.extensions == null)
				{
					this.extensions = new CertificateExtensionCollection();
					if (this.cachedReason != null)
					{
						byte[] value = new byte[]
						{
							10,
							1,
							(byte)this.cachedReason.Value
						};
						CertificateExtension value2 = new CertificateExtension("2.5.29.21", false, value);
						this.extensions.Add(value2);
						this.cachedReason = null;
					}
				}
				return this.extensions;
			}
		}

		/// <summary>Gets revocation reason.</summary>
		/// <returns>Revocation reason.</returns>
		public RevocationReason GetRevocationReason()
		{
			// A cached reason came from EndLoading and wins over reading the extensions.
			if (this.cachedReason != null)
			{
				return this.cachedReason.Value;
			}
			bool flag;
			RevocationReason? revocationReason = this.ReadReasonExtension(out flag);
			if (revocationReason != null)
			{
				return revocationReason.GetValueOrDefault();
			}
			// A missing or unreadable reason extension reads as Unspecified.
			return RevocationReason.Unspecified;
		}

		private RevocationReason? ReadReasonExtension(out bool critical)
		{
			CertificateExtension certificateExtension = this.extensions == null ? null : this.extensions[ReasonCodeOid];
			if (certificateExtension == null)
			{
				critical = false;
				return null;
			}
			byte[] value = certificateExtension.Value;
			critical = certificateExtension.Critical;
			// Only a 3-byte DER ENUMERATED is accepted: tag 10, length 1, then the reason byte.
			// Any other value counts as no reason, with critical false.
			if (value != null && value.Length == 3 && value[0] == 10 && value[1] == 1)
			{
				return new RevocationReason?((RevocationReason)value[2]);
			}
			critical = false;
			return null;
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
			// Cleared so a reused instance keeps no values from an earlier parse. Extensions stay
			// null when the entry has none.
			this.serial = null;
			this.revokedAt = null;
			this.extensions = null;
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			int num = index;
			if (num == 0)
			{
				this.serial = new INTEGER();
				return this.serial;
			}
			if (num == 1)
			{
				this.revokedAt = new Asn1Time();
				return this.revokedAt;
			}
			if (num != 2)
			{
				return null;
			}
			this.extensions = new CertificateExtensionCollection();
			return this.extensions;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (this.serial == null)
			{
				throw new CryptographicException("Serial number not found in revoked certificate.");
			}
			if (this.revokedAt == null)
			{
				throw new CryptographicException("Revocation date not found in revoked certificate.");
			}
			// When the reason is the only extension and is not critical, the collection is dropped
			// and the reason is cached. A critical one stays, because the getter rebuilds it as
			// non-critical.
			if (this.extensions != null && this.extensions.Count == 1)
			{
				bool flag;
				this.cachedReason = this.ReadReasonExtension(out flag);
				if (this.cachedReason != null && !flag)
				{
					this.extensions = null;
				}
			}
		}

		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			// Goes through the property so a reason held only in cachedReason is rebuilt before
			// writing.
			CertificateExtensionCollection extensions = this.Extensions;
			// An empty extension collection is left out of the encoding.
			if (extensions.Count == 0)
			{
				writer.WriteSequence(new IAsn1Node[]
				{
					this.serial,
					this.revokedAt
				});
				return;
			}
			writer.WriteSequence(new IAsn1Node[]
			{
				this.serial,
				this.revokedAt,
				extensions
			});
		}

		private const string ReasonCodeOid = "2.5.29.21";

		private INTEGER serial;

		private Asn1Time revokedAt;

		private RevocationReason? cachedReason;

		private CertificateExtensionCollection extensions = new CertificateExtensionCollection();
	}
}
