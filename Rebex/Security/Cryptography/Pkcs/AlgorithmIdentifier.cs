using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An algorithm and its parameters (RFC 5280 4.1.1.2):
	/// SEQUENCE { algorithm OBJECT IDENTIFIER, parameters ANY DEFINED BY algorithm OPTIONAL }.
	/// </summary>
	[ComVisible(false)]
	public class AlgorithmIdentifier : IAsn1Node
	{
		private OBJECT_IDENTIFIER _algorithm;
		private EncodedValue _parameters;

		internal AlgorithmIdentifier()
		{
		}

		/// <summary>
		/// parameters holds the encoded parameters, or null when they are absent.
		/// </summary>
		public AlgorithmIdentifier(ObjectIdentifier oid, byte[] parameters)
		{
			_algorithm = new OBJECT_IDENTIFIER(oid);
			if (parameters != null)
				_parameters = new EncodedValue(parameters);
		}

		public ObjectIdentifier Oid
		{
			get { return _algorithm.Oid; }
		}

		/// <summary>
		/// The encoded parameters, or null when they are absent.
		/// </summary>
		internal byte[] GetParameters()
		{
			return _parameters == null ? null : _parameters.Encoded;
		}

		/// <summary>
		/// The content-encryption cipher this identifier names (RFC 3370 2.1, RFC 3565): the CBC
		/// modes of DES, TripleDES and AES, with the IV from the OCTET STRING parameters.
		/// </summary>
		internal SymmetricKeyAlgorithm GetEncryptionAlgorithm()
		{
			SymmetricKeyAlgorithmId id;
			switch (Oid.Value)
			{
				case "1.3.14.3.2.7":
					id = SymmetricKeyAlgorithmId.DES;
					break;
				case "1.2.840.113549.3.7":
					id = SymmetricKeyAlgorithmId.TripleDES;
					break;
				case "2.16.840.1.101.3.4.1.2":
				case "2.16.840.1.101.3.4.1.22":
				case "2.16.840.1.101.3.4.1.42":
					id = SymmetricKeyAlgorithmId.AES;
					break;
				default:
					throw new CryptographicException("Unsupported encryption algorithm.");
			}
			if (_parameters == null)
				throw new CryptographicException("Encryption algorithm identifier does not contain an IV.");
			return new SymmetricKeyAlgorithm(id, OCTET_STRING.Decode(_parameters.Encoded).Contents);
		}

		/// <summary>
		/// The signature algorithm identifier of a hash and key algorithm pair (PKCS#1 RSA, RFC 3279 DSA).
		/// </summary>
		internal static AlgorithmIdentifier CreateSignatureAlgorithmIdentifier(SignatureHashAlgorithm hashAlgorithm, KeyAlgorithm keyAlgorithm)
		{
			string oid = null;
			if (keyAlgorithm == KeyAlgorithm.RSA)
			{
				switch (hashAlgorithm)
				{
					case SignatureHashAlgorithm.MD5: oid = OBJECT_IDENTIFIER.Md5WithRsaEncryption; break;
					case SignatureHashAlgorithm.SHA1: oid = OBJECT_IDENTIFIER.Sha1WithRsaEncryption; break;
					case SignatureHashAlgorithm.SHA256: oid = OBJECT_IDENTIFIER.Sha256WithRsaEncryption; break;
					case SignatureHashAlgorithm.SHA384: oid = OBJECT_IDENTIFIER.Sha384WithRsaEncryption; break;
					case SignatureHashAlgorithm.SHA512: oid = OBJECT_IDENTIFIER.Sha512WithRsaEncryption; break;
				}
				if (oid != null)
					return new AlgorithmIdentifier(new ObjectIdentifier(oid), DerEncoder.Encode(new NULL()));
			}
			else if (keyAlgorithm == KeyAlgorithm.DSA && hashAlgorithm == SignatureHashAlgorithm.SHA1)
			{
				return new AlgorithmIdentifier(new ObjectIdentifier(OBJECT_IDENTIFIER.DsaWithSha1), null);
			}
			throw new CryptographicException("Unsupported signature algorithm.");
		}

		/// <summary>
		/// The digest algorithm identifier of a hash algorithm, or null for one without an identifier.
		/// </summary>
		internal static AlgorithmIdentifier GetAlgorithmIdentifier(SignatureHashAlgorithm hashAlgorithm)
		{
			string oid;
			switch (hashAlgorithm)
			{
				case SignatureHashAlgorithm.MD5: oid = OBJECT_IDENTIFIER.Md5; break;
				case SignatureHashAlgorithm.SHA1: oid = OBJECT_IDENTIFIER.Sha1; break;
				case SignatureHashAlgorithm.SHA256: oid = OBJECT_IDENTIFIER.Sha256; break;
				case SignatureHashAlgorithm.SHA384: oid = OBJECT_IDENTIFIER.Sha384; break;
				case SignatureHashAlgorithm.SHA512: oid = OBJECT_IDENTIFIER.Sha512; break;
				default: return null;
			}
			return new AlgorithmIdentifier(new ObjectIdentifier(oid), DerEncoder.Encode(new NULL()));
		}

		/// <summary>
		/// The hash algorithm this identifier names, itself or as part of a signature algorithm.
		/// </summary>
		internal SignatureHashAlgorithm GetHashAlgorithmType()
		{
			switch (Oid.Value)
			{
				case OBJECT_IDENTIFIER.Md5: case OBJECT_IDENTIFIER.Md5WithRsaEncryption: return SignatureHashAlgorithm.MD5;
				case OBJECT_IDENTIFIER.Sha1: case OBJECT_IDENTIFIER.Sha1WithRsaEncryption: case OBJECT_IDENTIFIER.DsaWithSha1: return SignatureHashAlgorithm.SHA1;
				case OBJECT_IDENTIFIER.Sha256: case OBJECT_IDENTIFIER.Sha256WithRsaEncryption: return SignatureHashAlgorithm.SHA256;
				case OBJECT_IDENTIFIER.Sha384: case OBJECT_IDENTIFIER.Sha384WithRsaEncryption: return SignatureHashAlgorithm.SHA384;
				case OBJECT_IDENTIFIER.Sha512: case OBJECT_IDENTIFIER.Sha512WithRsaEncryption: return SignatureHashAlgorithm.SHA512;
				default: return SignatureHashAlgorithm.Unsupported;
			}
		}

		internal HashingAlgorithmId GetHashingAlgorithmId()
		{
			switch (GetHashAlgorithmType())
			{
				case SignatureHashAlgorithm.MD5: return HashingAlgorithmId.MD5;
				case SignatureHashAlgorithm.SHA1: return HashingAlgorithmId.SHA1;
				case SignatureHashAlgorithm.SHA256: return HashingAlgorithmId.SHA256;
				case SignatureHashAlgorithm.SHA384: return HashingAlgorithmId.SHA384;
				case SignatureHashAlgorithm.SHA512: return HashingAlgorithmId.SHA512;
				default: throw new CryptographicException("Unsupported hash algorithm.");
			}
		}

		/// <summary>
		/// The hashing algorithm this identifier names, or null when it names none supported.
		/// </summary>
		internal HashingAlgorithm GetHashingAlgorithm()
		{
			return GetHashAlgorithmType() == SignatureHashAlgorithm.Unsupported ? null : new HashingAlgorithm(GetHashingAlgorithmId());
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					_algorithm = new OBJECT_IDENTIFIER();
					return _algorithm;
				case 1:
					_parameters = new EncodedValue();
					return _parameters;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_algorithm == null)
				throw new CryptographicException("Algorithm identifier does not contain an identifier.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { _algorithm, _parameters });
		}
	}
}
