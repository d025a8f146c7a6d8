using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Options for key material derivation.
	/// </summary>
	/// <seealso cref="KeyMaterialDeriver.DeriveKeyMaterial"/>
	[ComVisible(false)]
	public partial class KeyDerivationOptions
	{
		/// <summary>
		/// These fields are set inside the library, not through public setters. Label is passed to
		/// the CNG deriver on every call.
		/// </summary>
		internal byte[] Label;
		internal byte[] Seed;
		internal int KeySizeBits;

		/// <summary>
		/// Matched exactly against HASH, HMAC and TLS_PRF. Null or any other text leaves the
		/// deriver's current function unchanged.
		/// </summary>
		private string keyDerivationFunction;
		/// <summary>
		/// Converted to a CNG algorithm name with ToString, so the member name must be a hash name
		/// CNG recognises.
		/// </summary>
		private HashingAlgorithmId hashAlgorithm;
		/// <summary>
		/// Passed on unchanged and only relevant for the HMAC and TLS_PRF functions.
		/// </summary>
		private byte[] hmacKey;
		/// <summary>
		/// Append and prepend are copied to the deriver on every call, so null clears a value left
		/// by an earlier derivation.
		/// </summary>
		private byte[] secretAppend;
		private byte[] secretPrepend;

		/// <summary>
		/// Creates a new instance of <see cref="KeyDerivationOptions"/>.
		/// </summary>
		public KeyDerivationOptions()
		{
		}

		/// <summary>
		/// Gets the name of Key Derivation Function to use for key negotiation.
		/// The parameter is case sensitive and should be one of HASH, HMAC or TLS_PRF.
		/// </summary>
		public string KeyDerivationFunction
		{
			get { return keyDerivationFunction; }
			set { this.keyDerivationFunction = value; }
		}

		/// <summary>
		/// Gets the hash algorithm used to derive key material.
		/// </summary>
		/// <seealso cref="System.Security.Cryptography.ECDiffieHellmanCng.HashAlgorithm"/>
		public HashingAlgorithmId HashAlgorithm
		{
			get { return hashAlgorithm; }
			set { this.hashAlgorithm = value; }
		}

		/// <summary>
		/// Gets the Hmac key to be used for operation using HMAC hashing (TLS_PRF, HMAC).
		/// </summary>
		/// <seealso cref="System.Security.Cryptography.ECDiffieHellmanCng.HmacKey"/>
		public byte[] HmacKey
		{
			get { return hmacKey; }
			set { this.hmacKey = value; }
		}

		/// <summary>
		/// Gets optionally bytes to append to a secret after the key negotiation and
		/// before final key is derived.
		/// </summary>
		/// <seealso cref="System.Security.Cryptography.ECDiffieHellmanCng.SecretAppend"/>
		public byte[] SecretAppend
		{
			get { return secretAppend; }
			set { this.secretAppend = value; }
		}

		/// <summary>
		/// Gets optionally bytes to prepend to a secret after the key negotiation and before final
		/// key is derived.
		/// </summary>
		/// <seealso cref="System.Security.Cryptography.ECDiffieHellmanCng.SecretPrepend"/>
		public byte[] SecretPrepend
		{
			get { return secretPrepend; }
			set { this.secretPrepend = value; }
		}
	}
}
