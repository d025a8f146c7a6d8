using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// What a key may be used for (the CNG key classes keep one usage each).
	/// </summary>
	public enum AsymmetricKeyUsage
	{
		Signing = 0,
		KeyAgreement = 1,
	}

	/// <summary>
	/// A key that can agree a secret with another party's public key (the CNG/BCrypt elliptic-curve classes).
	/// </summary>
	internal interface IAsymmetricKeyEnrichment
	{
		KeyMaterialDeriver CreateKeyMaterialDeriver(byte[] otherPublicKey);
	}

	/// <summary>
	/// The key-class API the Windows CNG/BCrypt key classes (BCryptEllipticCurveAlgorithm, CngEllipticCurveAlgorithm)
	/// override, added beside the RSA/DSA one: a key id, its usage and export policy, byte-array import and export
	/// (PKCS#8 and SubjectPublicKeyInfo) through the protected virtual methods, data signatures, and the conversions
	/// between those encodings and the BCrypt ECC key blobs. The base's own methods run
	/// over the .NET RSA/DSA key as the rest of this class does.
	/// </summary>
	public partial class AsymmetricKeyAlgorithm
	{
		private readonly string _keyId;
		private readonly AsymmetricKeyUsage _allowedUsage;
		private readonly int _plaintextExportPolicyMask;
		private bool _disposed;
		private bool _loadedPublic;
		private bool _loadedPrivate;

		/// <summary>
		/// The key size in bits that the key classes generate or were given.
		/// </summary>
		internal int KeySizeValue;

		public AsymmetricKeyAlgorithm()
		{
		}

		internal AsymmetricKeyAlgorithm(string keyId, AsymmetricKeyUsage allowedUsage, int keyBits, int plaintextExportPolicyMask)
		{
			_keyId = keyId;
			_allowedUsage = allowedUsage;
			KeySizeValue = keyBits;
			_plaintextExportPolicyMask = plaintextExportPolicyMask;
		}

		internal string KeyId
		{
			get { return _keyId; }
		}

		internal AsymmetricKeyUsage AllowedUsage
		{
			get { return _allowedUsage; }
		}

		internal int PlaintextExportPolicyMask
		{
			get { return _plaintextExportPolicyMask; }
		}

		internal int KeySize
		{
			get { return _key != null ? _key.KeySize : KeySizeValue; }
		}

		/// <summary>
		/// An encrypted form of the private key kept for export; null unless set.
		/// </summary>
		internal byte[] CachedEncryptedPrivateKey { get; set; }

		/// <summary>
		/// The .NET name of the signature algorithm ("RSA", "DSA").
		/// </summary>
		public virtual string SignatureAlgorithm
		{
			get { ThrowIfDisposed(); return Key.SignatureAlgorithm; }
		}

		/// <summary>
		/// The .NET name of the key exchange algorithm (RSA's; none for DSA).
		/// </summary>
		public virtual string KeyExchangeAlgorithm
		{
			get { ThrowIfDisposed(); return Key.KeyExchangeAlgorithm; }
		}

		/// <summary>
		/// Signs data: RSA with SHA-256 and PKCS#1 v1.5, DSA with SHA-1 (DER signature).
		/// </summary>
		public virtual byte[] CreateSignature(byte[] data)
		{
			ThrowIfDisposed();
			EnsurePrivate();
			RSA rsa = Key as RSA;
			if (rsa != null)
				return rsa.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			return ((DSA)Key).SignData(data, HashAlgorithmName.SHA1, DSASignatureFormat.Rfc3279DerSequence);
		}

		public virtual bool Verify(byte[] data, byte[] signature)
		{
			ThrowIfDisposed();
			EnsurePublic();
			RSA rsa = Key as RSA;
			if (rsa != null)
				return rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			return ((DSA)Key).VerifyData(data, signature, HashAlgorithmName.SHA1, DSASignatureFormat.Rfc3279DerSequence);
		}

		/// <summary>
		/// Loads a private key (PKCS#8) for the given usage.
		/// </summary>
		internal void LoadPrivateKey(byte[] privateKey, AsymmetricKeyUsage usage)
		{
			ThrowIfDisposed();
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			ImportPrivateKey(privateKey, usage);
			_loadedPrivate = true;
			_loadedPublic = true;
		}

		internal void LoadPrivateKey(PrivateKeyInfo privateKey, AsymmetricKeyUsage usage)
		{
			LoadPrivateKey(privateKey.Encode(), usage);
		}

		/// <summary>
		/// Loads a public key (SubjectPublicKeyInfo) for the key's own usage.
		/// </summary>
		internal void LoadPublicKey(byte[] publicKey)
		{
			LoadPublicKey(publicKey, AllowedUsage);
		}

		internal void LoadPublicKey(byte[] publicKey, AsymmetricKeyUsage usage)
		{
			ThrowIfDisposed();
			if (publicKey == null)
				throw new ArgumentNullException("publicKey");
			ImportPublicKey(publicKey, usage);
			_loadedPublic = true;
		}

		internal void LoadPublicKey(PublicKeyInfo publicKey, AsymmetricKeyUsage usage)
		{
			LoadPublicKey(publicKey.Encode(), usage);
		}

		/// <summary>
		/// Generates a new key pair of KeySizeValue bits.
		/// </summary>
		internal void GenerateNewKey()
		{
			ThrowIfDisposed();
			GenerateKey();
			_loadedPrivate = true;
			_loadedPublic = true;
		}

		protected virtual void ImportPrivateKey(byte[] privateKey, AsymmetricKeyUsage usage)
		{
			ImportKey(new PrivateKeyInfo(privateKey));
		}

		protected virtual void ImportPublicKey(byte[] publicKey, AsymmetricKeyUsage usage)
		{
			PublicKeyInfo info = new PublicKeyInfo();
			BerDecoder.Decode(info, publicKey);
			ImportKey(info);
		}

		protected virtual byte[] ExportPrivateKey()
		{
			return Key.ExportPkcs8PrivateKey();
		}

		protected virtual byte[] ExportPublicKey()
		{
			return Key.ExportSubjectPublicKeyInfo();
		}

		protected virtual void GenerateKey()
		{
			GenerateKey(_algorithm, KeySizeValue);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				ReleaseKey();
			_disposed = true;
		}

		protected void ThrowIfDisposed()
		{
			if (_disposed)
				throw new ObjectDisposedException(GetType().FullName);
		}

		protected void EnsurePrivate()
		{
			if (!_loadedPrivate && !(_key != null && _hasPrivateKey))
				throw new CryptographicException("The key has no private part.");
		}

		protected void EnsurePublic()
		{
			if (!_loadedPublic && _key == null)
				throw new CryptographicException("No key has been generated or imported.");
		}

		/// <summary>
		/// The BCrypt ECC private key blob (BCRYPT_ECCKEY_BLOB: magic, coordinate size, X, Y, d) of a PKCS#8 EC key.
		/// </summary>
		protected byte[] DecodePrivateKey(byte[] privateKey, AsymmetricKeyUsage usage)
		{
			using (ECDsa ec = ECDsa.Create())
			{
				ec.ImportPkcs8PrivateKey(privateKey, out _);
				return EncodeEccBlob(ec.ExportParameters(true), usage, true);
			}
		}

		/// <summary>
		/// The BCrypt ECC public key blob (magic, coordinate size, X, Y) of a SubjectPublicKeyInfo EC key.
		/// </summary>
		protected byte[] DecodePublicKey(byte[] publicKey, AsymmetricKeyUsage usage)
		{
			using (ECDsa ec = ECDsa.Create())
			{
				ec.ImportSubjectPublicKeyInfo(publicKey, out _);
				return EncodeEccBlob(ec.ExportParameters(false), usage, false);
			}
		}

		/// <summary>
		/// The PKCS#8 form of a BCrypt ECC private key blob.
		/// </summary>
		protected static byte[] PackToPkcs8(byte[] blob)
		{
			using (ECDsa ec = ECDsa.Create(DecodeEccBlob(blob, true)))
				return ec.ExportPkcs8PrivateKey();
		}

		/// <summary>
		/// The SubjectPublicKeyInfo form of a BCrypt ECC public key blob.
		/// </summary>
		protected byte[] RepackToSubjectPublicKeyInfo(byte[] blob)
		{
			using (ECDsa ec = ECDsa.Create(DecodeEccBlob(blob, false)))
				return ec.ExportSubjectPublicKeyInfo();
		}

		// BCRYPT_ECD{SA,H}_{PUBLIC,PRIVATE}_P{256,384,521}_MAGIC: "ECS" (signing) or "ECK" (agreement) and a digit,
		// 1/3/5 public and 2/4/6 private for P-256/P-384/P-521, as a little-endian number.
		private static byte[] EncodeEccBlob(ECParameters parameters, AsymmetricKeyUsage usage, bool includePrivate)
		{
			int size = parameters.Q.X.Length;
			int digit = CurveIndex(size) * 2 + (includePrivate ? 2 : 1);
			byte[] blob = new byte[8 + size * (includePrivate ? 3 : 2)];
			blob[0] = (byte)'E';
			blob[1] = (byte)'C';
			blob[2] = (byte)(usage == AsymmetricKeyUsage.KeyAgreement ? 'K' : 'S');
			blob[3] = (byte)('0' + digit);
			BitConverter.GetBytes(size).CopyTo(blob, 4);
			parameters.Q.X.CopyTo(blob, 8);
			parameters.Q.Y.CopyTo(blob, 8 + size);
			if (includePrivate)
				parameters.D.CopyTo(blob, 8 + 2 * size);
			return blob;
		}

		private static ECParameters DecodeEccBlob(byte[] blob, bool includePrivate)
		{
			if (blob.Length < 8 || blob[0] != 'E' || blob[1] != 'C')
				throw new CryptographicException("Unsupported EC key blob.");
			int size = BitConverter.ToInt32(blob, 4);
			if (blob.Length != 8 + size * (includePrivate ? 3 : 2))
				throw new CryptographicException("Unsupported EC key blob.");
			ECParameters parameters = new ECParameters();
			parameters.Curve = CurveIndex(size) == 0 ? ECCurve.NamedCurves.nistP256 : CurveIndex(size) == 1 ? ECCurve.NamedCurves.nistP384 : ECCurve.NamedCurves.nistP521;
			parameters.Q = new ECPoint { X = Slice(blob, 8, size), Y = Slice(blob, 8 + size, size) };
			if (includePrivate)
				parameters.D = Slice(blob, 8 + 2 * size, size);
			return parameters;
		}

		private static int CurveIndex(int coordinateSize)
		{
			switch (coordinateSize)
			{
				case 32: return 0;
				case 48: return 1;
				case 66: return 2;
				default: throw new CryptographicException("Invalid EC key size.");
			}
		}

		private static byte[] Slice(byte[] data, int offset, int count)
		{
			byte[] result = new byte[count];
			Array.Copy(data, offset, result, 0, count);
			return result;
		}
	}
}
