using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Base class for recipient info.
	/// </summary>
	[ComVisible(false)]
	public abstract class RecipientInfo
	{
		private EnvelopedData envelopedData;

		/// <summary>
		/// Gets the recipient identifier.
		/// </summary>
		public abstract SubjectIdentifier RecipientIdentifier { get; }

		/// <summary>
		/// Gets the algorithm identifier used to encrypt the key.
		/// </summary>
		public abstract AlgorithmIdentifier KeyEncryptionAlgorithm { get; }

		/// <summary>
		/// Gets the encrypted content-encryption key.
		/// </summary>
		public abstract byte[] EncryptedKey { get; }

		/// <summary>
		/// Gets the certificate.
		/// </summary>
		public abstract Certificate Certificate { get; }

		/// <summary>
		/// Gets the certificate's chain.
		/// </summary>
		public abstract CertificateChain CertificateChain { get; }

		protected RecipientInfo()
		{
		}

		/// <summary>
		/// Null until SetMessage has been given a non-null message.
		/// </summary>
		internal EnvelopedData Message
		{
			get
			{
				return this.envelopedData;
			}
		}

		/// <summary>
		/// A recipient belongs to at most one message. Null is ignored, and any second non-null
		/// message throws, even the same instance.
		/// </summary>
		internal virtual void SetMessage(EnvelopedData message)
		{
			if (message != null)
			{
				if (this.envelopedData != null)
				{
					throw new CryptographicException("The recipient was already associated with another message.");
				}

				this.envelopedData = message;
			}
		}

		internal abstract void FindCertificate(CertificateStore store, ICertificateFinder finder);

		internal abstract byte[] DecryptKey(bool flag);

		internal abstract bool HasPrivateKey(bool flag);

		internal abstract bool IsKeyEncrypted { get; }

		internal abstract int CmsVersion { get; }

		internal abstract RecipientInfo Copy();
	}
}
