using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// An RSA or DSA key pair over the managed .NET algorithms: generated, imported from PKCS#8 or
	/// SubjectPublicKeyInfo, signing and checking hashes. (CngAlgorithmsAndMonoPosix.cs's abstract byte-array key class of this
	/// name is built as ByteArrayKeyAlgorithm; the CNG key classes' API is in AsymmetricKeyAlgorithm.Keys.cs.)
	/// </summary>
	[ComVisible(false)]
	public partial class AsymmetricKeyAlgorithm : IDisposable
	{
		private AsymmetricAlgorithm _key;
		private AsymmetricKeyAlgorithmId _algorithm;
		private bool _hasPrivateKey;
		private bool _ownsKey = true;

		/// <summary>
		/// Wraps an RSA or DSA instance (with its private key, if it has one); when ownsKey is false, Dispose
		/// leaves the instance to its owner.
		/// </summary>
		public static AsymmetricKeyAlgorithm CreateFrom(AsymmetricAlgorithm algorithm, bool ownsKey)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			AsymmetricKeyAlgorithm result = new AsymmetricKeyAlgorithm();
			if (algorithm is RSA)
				result._algorithm = AsymmetricKeyAlgorithmId.RSA;
			else if (algorithm is DSA)
				result._algorithm = AsymmetricKeyAlgorithmId.DSA;
			else
				throw new CryptographicException("Unsupported key algorithm.");
			result._key = algorithm;
			result._ownsKey = ownsKey;
			result._hasPrivateKey = true;
			return result;
		}

		public AsymmetricKeyAlgorithmId Algorithm
		{
			get { return _algorithm; }
		}

		public void GenerateKey(AsymmetricKeyAlgorithmId algorithm, int keySize)
		{
			SetKey(algorithm, Create(algorithm));
			_key.KeySize = keySize;
			_hasPrivateKey = true;
		}

		public void ImportKey(PrivateKeyInfo privateKey)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			byte[] encoded = privateKey.Encode();
			foreach (AsymmetricKeyAlgorithmId algorithm in new[] { AsymmetricKeyAlgorithmId.RSA, AsymmetricKeyAlgorithmId.DSA })
			{
				AsymmetricAlgorithm key = Create(algorithm);
				try
				{
					key.ImportPkcs8PrivateKey(encoded, out _);
				}
				catch (CryptographicException)
				{
					key.Dispose();
					continue;
				}
				SetKey(algorithm, key);
				_hasPrivateKey = true;
				return;
			}
			throw new CryptographicException("Unsupported key algorithm.");
		}

		public void ImportKey(PublicKeyInfo publicKey)
		{
			if (publicKey == null)
				throw new ArgumentNullException("publicKey");
			byte[] encoded = publicKey.Encode();
			AsymmetricKeyAlgorithmId algorithm = GetAlgorithm(PublicKey.CreateFromSubjectPublicKeyInfo(encoded, out _).Oid.Value);
			AsymmetricAlgorithm key = Create(algorithm);
			key.ImportSubjectPublicKeyInfo(encoded, out _);
			SetKey(algorithm, key);
			_hasPrivateKey = false;
		}

		public PrivateKeyInfo GetPrivateKey()
		{
			EnsurePrivate();
			return new PrivateKeyInfo(ExportPrivateKey());
		}

		public PublicKeyInfo GetPublicKey()
		{
			PublicKeyInfo info = new PublicKeyInfo();
			BerDecoder.Decode(info, ExportPublicKey());
			return info;
		}

		public byte[] SignHash(byte[] hash, SignatureHashAlgorithm hashAlgorithm)
		{
			RSA rsa = Key as RSA;
			if (rsa != null)
				return rsa.SignHash(hash, GetHashName(hashAlgorithm), RSASignaturePadding.Pkcs1);
			return ((DSA)Key).CreateSignature(hash, DSASignatureFormat.Rfc3279DerSequence);
		}

		public bool VerifyHash(byte[] hash, SignatureHashAlgorithm hashAlgorithm, byte[] signature)
		{
			RSA rsa = Key as RSA;
			if (rsa != null)
				return rsa.VerifyHash(hash, signature, GetHashName(hashAlgorithm), RSASignaturePadding.Pkcs1);
			return ((DSA)Key).VerifySignature(hash, signature, DSASignatureFormat.Rfc3279DerSequence);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void ReleaseKey()
		{
			if (_key != null && _ownsKey)
				_key.Dispose();
			_key = null;
			_ownsKey = true;
		}

		internal static HashAlgorithmName GetHashName(SignatureHashAlgorithm hashAlgorithm)
		{
			switch (hashAlgorithm)
			{
				case SignatureHashAlgorithm.MD5: return HashAlgorithmName.MD5;
				case SignatureHashAlgorithm.SHA1: return HashAlgorithmName.SHA1;
				case SignatureHashAlgorithm.SHA256: return HashAlgorithmName.SHA256;
				case SignatureHashAlgorithm.SHA384: return HashAlgorithmName.SHA384;
				case SignatureHashAlgorithm.SHA512: return HashAlgorithmName.SHA512;
				default: throw new CryptographicException("Unsupported hash algorithm.");
			}
		}

		private AsymmetricAlgorithm Key
		{
			get
			{
				if (_key == null)
					throw new CryptographicException("No key has been generated or imported.");
				return _key;
			}
		}

		private void SetKey(AsymmetricKeyAlgorithmId algorithm, AsymmetricAlgorithm key)
		{
			ReleaseKey();
			_algorithm = algorithm;
			_key = key;
		}

		private static AsymmetricAlgorithm Create(AsymmetricKeyAlgorithmId algorithm)
		{
			switch (algorithm)
			{
				case AsymmetricKeyAlgorithmId.RSA: return RSA.Create();
				case AsymmetricKeyAlgorithmId.DSA: return DSA.Create();
				default: throw new CryptographicException("Unsupported key algorithm.");
			}
		}

		private static AsymmetricKeyAlgorithmId GetAlgorithm(string oid)
		{
			switch (oid)
			{
				case "1.2.840.113549.1.1.1": return AsymmetricKeyAlgorithmId.RSA;
				case "1.2.840.10040.4.1": return AsymmetricKeyAlgorithmId.DSA;
				default: throw new CryptographicException("Unsupported key algorithm.");
			}
		}
	}
}
