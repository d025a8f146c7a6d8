using System;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>Represents a result of <see cref="M:Rebex.Security.Cryptography.Pkcs.SignerInfo.CheckCertificateRevocation" />.</summary>
	[ComVisible(false)]
	public class RevocationCheckResult
	{
		/// <summary>
		/// Used for every status other than Revoked; no revoked entry is attached.
		/// </summary>
		internal RevocationCheckResult(RevocationCheckStatus status)
		{
			this.Status = status;
		}

		/// <summary>
		/// Only this constructor attaches an entry, so date and reason exist only for Revoked.
		/// </summary>
		internal RevocationCheckResult(RevokedCertificate certificate)
		{
			this.Status = RevocationCheckStatus.Revoked;
			this.revokedCertificate = certificate;
		}

		/// <summary>Gets certificate revocation status.</summary>
		/// <returns>Certificate revocation status.</returns>
		public RevocationCheckStatus Status
		{
			get
			{
				return this.status;
			}
			private set
			{
				this.status = value;
			}
		}

		/// <summary>Gets revocation date of the revoked certificate.</summary>
		/// <returns>Revocation date of the revoked certificate.</returns>
		public DateTime? RevocationDate
		{
			get
			{
				if (this.revokedCertificate != null)
				{
					return new DateTime?(this.revokedCertificate.RevocationDate);
				}
				return null;
			}
		}

		/// <summary>Gets reason for a certificate revocation.</summary>
		/// <returns>Reason for a certificate revocation, or null if the Status is not Revoked.</returns>
		public RevocationReason? RevocationReason
		{
			get
			{
				if (this.revokedCertificate != null)
				{
					// Falls back to Unspecified when the entry has no readable reason.
					return new RevocationReason?(this.revokedCertificate.GetRevocationReason());
				}
				return null;
			}
		}

		private RevokedCertificate revokedCertificate;

		private RevocationCheckStatus status;
	}
}
