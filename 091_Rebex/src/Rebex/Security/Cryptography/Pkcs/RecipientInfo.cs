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
		/// Null until JU has been given a non-null message.
		/// </summary>
		internal EnvelopedData YZ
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
		internal virtual void JU(EnvelopedData message)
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

		internal abstract void WU(CertificateStore store, ICertificateFinder finder);

		internal abstract byte[] YU(bool flag);

		internal abstract bool OU(bool flag);

		internal abstract bool AU { get; }

		internal abstract int TU { get; }

		internal abstract RecipientInfo RU();
	}
}
