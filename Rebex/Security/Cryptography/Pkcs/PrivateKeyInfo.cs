using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A private key. KeyEncodingDetector.Detect tells its encodings apart by shape.
	/// </summary>
	[ComVisible(false)]
	public class PrivateKeyInfo
	{
		private byte[] _encoded;

		/// <param name="encoded">The key as PKCS#8 PrivateKeyInfo (KeyEncoding.Pkcs8).</param>
		internal PrivateKeyInfo(byte[] encoded)
		{
			_encoded = encoded;
		}

		/// <summary>
		/// An empty key, to be read by Load.
		/// </summary>
		internal PrivateKeyInfo()
		{
		}

		/// <summary>
		/// A PKCS#8 key of the given algorithm, its parameters an OBJECT IDENTIFIER (an EC curve), around the
		/// algorithm's own encoding of the key.
		/// </summary>
		internal PrivateKeyInfo(ObjectIdentifier algorithm, ObjectIdentifier parameters, byte[] privateKey)
		{
			PrivateKeyInfoNode key = new PrivateKeyInfoNode();
			key.Algorithm = new AlgorithmIdentifier(algorithm, DerEncoder.Encode(new OBJECT_IDENTIFIER(parameters)));
			key.PrivateKey = new OCTET_STRING(privateKey);
			_encoded = DerEncoder.Encode(key);
		}

		/// <summary>
		/// Reads a PKCS#8 key (DER); with a password, an EncryptedPrivateKeyInfo of an RSA, DSA or EC key.
		/// </summary>
		internal void Load(System.IO.Stream input, string password)
		{
			System.IO.MemoryStream data = new System.IO.MemoryStream();
			input.CopyTo(data);
			byte[] encoded = data.ToArray();
			if (password == null)
			{
				Decode(encoded);
				_encoded = encoded;
				return;
			}
			foreach (System.Func<AsymmetricAlgorithm> create in new System.Func<AsymmetricAlgorithm>[] { RSA.Create, DSA.Create, ECDsa.Create })
			{
				using (AsymmetricAlgorithm key = create())
				{
					try
					{
						key.ImportEncryptedPkcs8PrivateKey(password, encoded, out _);
					}
					catch (CryptographicException)
					{
						continue;
					}
					_encoded = key.ExportPkcs8PrivateKey();
					return;
				}
			}
			throw new CryptographicException("Unsupported or undecryptable private key.");
		}

		/// <summary>
		/// Writes the key as PKCS#8, DER (RawPkcs8) or PEM (Base64Pkcs8); a password encrypts it (PBES2, AES-256,
		/// SHA-256).
		/// </summary>
		internal void Save(System.IO.Stream output, string password, PrivateKeyFormat format)
		{
			byte[] data = _encoded;
			string label = "PRIVATE KEY";
			if (password != null)
			{
				data = EncryptPkcs8(password);
				label = "ENCRYPTED PRIVATE KEY";
			}
			switch (format)
			{
				case PrivateKeyFormat.RawPkcs8:
					break;
				case PrivateKeyFormat.Base64Pkcs8:
					data = System.Text.Encoding.ASCII.GetBytes(new string(System.Security.Cryptography.PemEncoding.Write(label, data)) + "\n");
					break;
				default:
					throw new System.NotSupportedException("Unsupported private key format.");
			}
			output.Write(data, 0, data.Length);
		}

		private byte[] EncryptPkcs8(string password)
		{
			PbeParameters parameters = new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA256, 100000);
			foreach (System.Func<AsymmetricAlgorithm> create in new System.Func<AsymmetricAlgorithm>[] { RSA.Create, DSA.Create, ECDsa.Create })
			{
				using (AsymmetricAlgorithm key = create())
				{
					try
					{
						key.ImportPkcs8PrivateKey(_encoded, out _);
					}
					catch (CryptographicException)
					{
						continue;
					}
					return key.ExportEncryptedPkcs8PrivateKey(password, parameters);
				}
			}
			throw new CryptographicException("Unsupported key algorithm.");
		}

		/// <summary>
		/// The key as PKCS#8 PrivateKeyInfo.
		/// </summary>
		public byte[] Encode()
		{
			return (byte[])_encoded.Clone();
		}

		/// <summary>
		/// The key's algorithm (with the curve as parameters for EC keys).
		/// </summary>
		internal AlgorithmIdentifier KeyAlgorithm
		{
			get { return Decode().Algorithm; }
		}

		/// <summary>
		/// The SSH name of the key's algorithm (RFC 4253 6.6, RFC 5656 6.2, RFC 8709).
		/// </summary>
		internal string SshAlgorithmName
		{
			get
			{
				AlgorithmIdentifier algorithm = KeyAlgorithm;
				switch (algorithm.Oid.Value)
				{
					case OBJECT_IDENTIFIER.RsaEncryption: return "ssh-rsa";
					case OBJECT_IDENTIFIER.Dsa: return "ssh-dss";
					case EcPublicKey: return "ecdsa-sha2-" + SR.GetCurveName(algorithm);
					case Ed25519: case Ed25519Legacy: return "ssh-ed25519";
					default: throw new CryptographicException("Unsupported key algorithm.");
				}
			}
		}

		/// <summary>
		/// The contents of the privateKey OCTET STRING: the algorithm's own encoding of the key.
		/// </summary>
		internal byte[] GetPrivateKey()
		{
			return (byte[])Decode().PrivateKey.Contents.Clone();
		}

		/// <summary>
		/// The public part of the key.
		/// </summary>
		internal PublicKeyInfo GetPublicKey()
		{
			byte[] encoded;
			switch (KeyAlgorithm.Oid.Value)
			{
				case OBJECT_IDENTIFIER.RsaEncryption:
					using (RSA rsa = RSA.Create()) { rsa.ImportPkcs8PrivateKey(_encoded, out _); encoded = rsa.ExportSubjectPublicKeyInfo(); }
					break;
				case OBJECT_IDENTIFIER.Dsa:
					using (DSA dsa = DSA.Create()) { dsa.ImportPkcs8PrivateKey(_encoded, out _); encoded = dsa.ExportSubjectPublicKeyInfo(); }
					break;
				case EcPublicKey:
					using (ECDsa ecdsa = ECDsa.Create()) { ecdsa.ImportPkcs8PrivateKey(_encoded, out _); encoded = ecdsa.ExportSubjectPublicKeyInfo(); }
					break;
				case Ed25519: case Ed25519Legacy:
					encoded = EncodeEd25519PublicKey(KeyAlgorithm.Oid.Value, GetPrivateKey());
					break;
				default:
					throw new CryptographicException("Unsupported key algorithm.");
			}
			PublicKeyInfo info = new PublicKeyInfo();
			BerDecoder.Decode(info, encoded);
			return info;
		}

		internal RSAParameters GetRSAParameters()
		{
			using (RSA rsa = RSA.Create())
			{
				rsa.ImportPkcs8PrivateKey(_encoded, out _);
				return rsa.ExportParameters(true);
			}
		}

		internal DSAParameters GetDSAParameters()
		{
			using (DSA dsa = DSA.Create())
			{
				dsa.ImportPkcs8PrivateKey(_encoded, out _);
				return dsa.ExportParameters(true);
			}
		}

		private const string EcPublicKey = "1.2.840.10045.2.1";
		private const string Ed25519 = "1.3.101.112";
		private const string Ed25519Legacy = "1.3.6.1.4.1.11591.15.1";

		private PrivateKeyInfoNode Decode()
		{
			return Decode(_encoded);
		}

		private static PrivateKeyInfoNode Decode(byte[] encoded)
		{
			PrivateKeyInfoNode key = new PrivateKeyInfoNode();
			BerDecoder.Decode(key, encoded);
			return key;
		}

		/// <summary>
		/// SubjectPublicKeyInfo of an Ed25519 key: the OpenSSH form keeps the public key after the 32-byte seed,
		/// else it is computed from the seed.
		/// </summary>
		private static byte[] EncodeEd25519PublicKey(string oid, byte[] privateKey)
		{
			byte[] publicKey;
			if (privateKey.Length == 64)
			{
				publicKey = new byte[32];
				System.Array.Copy(privateKey, 32, publicKey, 0, 32);
			}
			else
			{
				publicKey = new Org.BouncyCastle.Crypto.Parameters.Ed25519PrivateKeyParameters(privateKey, 0).GeneratePublicKey().GetEncoded();
			}
			var writer = new System.Formats.Asn1.AsnWriter(System.Formats.Asn1.AsnEncodingRules.DER);
			writer.PushSequence();
			writer.PushSequence();
			writer.WriteObjectIdentifier(oid);
			writer.PopSequence();
			writer.WriteBitString(publicKey);
			writer.PopSequence();
			return writer.Encode();
		}

		/// <summary>
		/// Encoding of a key, as told by its outer SEQUENCE.
		/// </summary>
		internal enum KeyEncoding
		{
			/// <summary>EncryptedPrivateKeyInfo (PKCS#8): { AlgorithmIdentifier, OCTET STRING }.</summary>
			EncryptedPkcs8,
			/// <summary>A bare key of INTEGERs: PKCS#1 RSAPrivateKey or the DSA { version, p, q, g, y, x }.</summary>
			BareKey,
			/// <summary>No private key: { AlgorithmIdentifier, BIT STRING } is a SubjectPublicKeyInfo; also the unrecognized case.</summary>
			NoPrivateKey,
			/// <summary>PrivateKeyInfo (PKCS#8): { version, AlgorithmIdentifier, OCTET STRING, ... }.</summary>
			Pkcs8,
		}
	}
}
