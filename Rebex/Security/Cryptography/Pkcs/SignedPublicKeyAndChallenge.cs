using System;
using System.Security.Cryptography;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Contains SignedPublicKeyAndChallenge structure.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SignedPublicKeyAndChallenge : IAsn1Node
	{
		/// <summary>
		/// The signature covers these exact bytes, so they are kept as read rather than rebuilt
		/// from the parsed form.
		/// </summary>
		private EncodedValue publicKeyAndChallenge;
		private AlgorithmIdentifier signatureAlgorithm;
		private BIT_STRING signature;

		// parsed from publicKeyAndChallenge
		private PublicKeyAndChallenge parsedPublicKeyAndChallenge;

		/// <summary>
		/// Creates a new instance that will represent the specified data.
		/// </summary>
		/// <param name="request">Raw public key and challenge.</param>
		public SignedPublicKeyAndChallenge(byte[] request)
		{
			// Every field that Validate and PublicKey rely on is filled while reading request
			// here.
			BerDecoder.Decode(this, request);
		}

		/// <summary>
		/// Validates the signature of this structure.
		/// </summary>
		/// <param name="challenge">Challenge password.</param>
		/// <returns><b>True</b> if the structure is legit, <b>false</b> otherwise.</returns>
		public bool Validate(string challenge)
		{
			// Only the hash part of the signature algorithm is used; the hasher comes from a fresh
			// identifier for that hash.
			SignatureHashAlgorithm hashAlgorithm = signatureAlgorithm.GetHashAlgorithmType();
			AlgorithmIdentifier algorithm = AlgorithmIdentifier.GetAlgorithmIdentifier(hashAlgorithm);
			HashingAlgorithm hasher = algorithm.GetHashingAlgorithm();
			if (hasher == null)
			{
				throw new CryptographicException("Unsupported hash algorithm.");
			}
			// The hash is taken over the raw bytes of the signed content, the same bytes parsed
			// into parsedPublicKeyAndChallenge.
			byte[] bytes = hasher.ComputeHash(publicKeyAndChallenge.Encoded);

			// The key comes from the request itself. This proves the request was signed by the
			// holder of the key it carries, not who that holder is.
			using (AsymmetricKeyAlgorithm key = new AsymmetricKeyAlgorithm()) {
				key.ImportKey(parsedPublicKeyAndChallenge.PublicKeyInfo);
				// The signature is checked first; the challenge is compared only when the
				// signature is valid.
				if (!key.VerifyHash(bytes, hashAlgorithm, signature.Contents)) {
					return false;
				}
			}
			// Exact, case-sensitive string comparison of the challenge text.
			if (parsedPublicKeyAndChallenge.Challenge != challenge)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the public key.
		/// </summary>
		/// <remarks>
		/// The key is parsed from the <c>publicKeyInfo</c> field of this structure.
		/// </remarks>
		public PublicKeyInfo PublicKey
		{
			get { return parsedPublicKeyAndChallenge.PublicKeyInfo; }
		}

		/// <summary>
		/// Gets the public key and its algorithm.
		/// </summary>
		/// <remarks>
		/// The key is parsed from the <c>publicKeyInfo</c> field of this structure.
		/// </remarks>
		[Obsolete("This property is deprecated. Use PublicKey property instead.")]
		public SubjectPublicKeyInfo PublicKeyInfo
		{
			get { return parsedPublicKeyAndChallenge.PublicKeyInfo.Export(); }
		}

		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		/// <summary>
		/// Position 0 is the signed content, 1 the signature algorithm and 2 the signature; any
		/// other child gets null.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index)
		{
			IAsn1Node wW;
			switch (index)
			{
				case 0x00:
					publicKeyAndChallenge = new EncodedValue();
					wW = publicKeyAndChallenge;
					break;
				case 0x01:
					signatureAlgorithm = new AlgorithmIdentifier();
					wW = signatureAlgorithm;
					break;
				case 0x02:
					signature = new BIT_STRING();
					wW = signature;
					break;
				default:
					wW = null;
					break;
			}
			return wW;
		}

		void IAsn1Node.LoadContents(byte[] data, int length, int level)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (publicKeyAndChallenge == null)
			{
				throw new CryptographicException("Public key and challenge not found in SPKAC.");
			}
			if (signatureAlgorithm == null)
			{
				throw new CryptographicException("Signature algorithm not found in SPKAC.");
			}
			if (signature == null)
			{
				throw new CryptographicException("Signature not found in SPKAC.");
			}
			// The inner structure is parsed only after all three parts are confirmed, and from the
			// same bytes that Validate hashes.
			parsedPublicKeyAndChallenge = new PublicKeyAndChallenge();
			BerDecoder.Decode(parsedPublicKeyAndChallenge, this.publicKeyAndChallenge.Encoded);
		}

		/// <summary>
		/// Written in the order GetChild reads them.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder output)
		{
			DerEncoder writer = output;
			IAsn1Node[] array = new IAsn1Node[3];
			int constructed = 0;
			IAsn1Node wW = this.publicKeyAndChallenge;
			array[constructed] = wW;
			IAsn1Node wW2 = this.signatureAlgorithm;
			array[1] = wW2;
			IAsn1Node wW3 = this.signature;
			array[2] = wW3;
			writer.WriteSequence(array);
		}
	}
}
