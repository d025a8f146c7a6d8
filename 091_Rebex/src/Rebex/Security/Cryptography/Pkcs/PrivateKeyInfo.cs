using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A private key. FJ.HV tells its encodings apart by shape.
	/// </summary>
	[ComVisible(false)]
	public class PrivateKeyInfo
	{
		private readonly byte[] _encoded;

		/// <param name="encoded">The key as PKCS#8 PrivateKeyInfo (IJ.O).</param>
		internal PrivateKeyInfo(byte[] encoded)
		{
			_encoded = encoded;
		}

		/// <summary>
		/// The key as PKCS#8 PrivateKeyInfo.
		/// </summary>
		public byte[] Encode()
		{
			return (byte[])_encoded.Clone();
		}

		/// <summary>
		/// Encoding of a key, as told by its outer SEQUENCE.
		/// </summary>
		internal enum IJ
		{
			/// <summary>EncryptedPrivateKeyInfo (PKCS#8): { AlgorithmIdentifier, OCTET STRING }.</summary>
			A,
			/// <summary>A bare key of INTEGERs: PKCS#1 RSAPrivateKey or the DSA { version, p, q, g, y, x }.</summary>
			C,
			/// <summary>No private key: { AlgorithmIdentifier, BIT STRING } is a SubjectPublicKeyInfo; also the unrecognized case.</summary>
			D,
			/// <summary>PrivateKeyInfo (PKCS#8): { version, AlgorithmIdentifier, OCTET STRING, ... }.</summary>
			O,
		}
	}
}
