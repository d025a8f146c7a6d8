using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// An X.509 certificate (DER encoded), parsed by the .NET X509 classes.
	/// </summary>
	public class Certificate
	{
		private readonly X509Certificate2 _certificate;

		public Certificate(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			_certificate = X509CertificateLoader.LoadCertificate(data);
		}

		/// <summary>
		/// Loads a certificate with its private key from PKCS#12 (.pfx) data.
		/// </summary>
		public Certificate(byte[] data, string password)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			_certificate = X509CertificateLoader.LoadPkcs12(data, password, X509KeyStorageFlags.Exportable);
		}

		public DistinguishedName GetIssuer()
		{
			return new DistinguishedName(_certificate.IssuerName.RawData);
		}

		/// <summary>
		/// The serial number, big-endian as the certificate encodes it.
		/// </summary>
		public byte[] GetSerialNumber()
		{
			return _certificate.SerialNumberBytes.ToArray();
		}

		/// <summary>
		/// The subject key identifier extension's value, or null when the certificate has none.
		/// </summary>
		public byte[] GetSubjectKeyIdentifier()
		{
			X509SubjectKeyIdentifierExtension extension = _certificate.Extensions["2.5.29.14"] as X509SubjectKeyIdentifierExtension;
			return extension == null ? null : extension.SubjectKeyIdentifierBytes.ToArray();
		}

		/// <summary>
		/// The public key as the certificate's subjectPublicKey BIT STRING holds it.
		/// </summary>
		public byte[] GetPublicKey()
		{
			return _certificate.PublicKey.EncodedKeyValue.RawData;
		}

		/// <summary>
		/// The RSA key's parameters (with the private ones when asked and present); for a certificate without
		/// an RSA key, empty parameters when silent, else an exception.
		/// </summary>
		public RSAParameters GetRSAParameters(bool includePrivateParameters, bool silent)
		{
			RSA rsa = includePrivateParameters ? _certificate.GetRSAPrivateKey() : _certificate.GetRSAPublicKey();
			if (rsa == null)
			{
				if (silent)
					return new RSAParameters();
				throw new CryptographicException("The certificate has no RSA key.");
			}
			return rsa.ExportParameters(includePrivateParameters);
		}

		public KeyAlgorithm KeyAlgorithm
		{
			get
			{
				switch (_certificate.PublicKey.Oid.Value)
				{
					case "1.2.840.113549.1.1.1": return KeyAlgorithm.RSA;
					case "1.2.840.10040.4.1": return KeyAlgorithm.DSA;
					default: return KeyAlgorithm.Unsupported;
				}
			}
		}

		/// <summary>
		/// Signs a hash with the certificate's private key (RSA with PKCS#1 v1.5 padding, or DSA).
		/// Every caller passes true as the last argument; it is not read.
		/// </summary>
		public byte[] SignHash(byte[] hash, SignatureHashAlgorithm hashAlgorithm, bool flag)
		{
			RSA rsa = _certificate.GetRSAPrivateKey();
			if (rsa != null && hashAlgorithm == SignatureHashAlgorithm.MD5SHA1)
				return SignMd5Sha1(rsa, hash);
			if (rsa != null)
				return rsa.SignHash(hash, AsymmetricKeyAlgorithm.GetHashName(hashAlgorithm), RSASignaturePadding.Pkcs1);
			DSA dsa = _certificate.GetDSAPrivateKey();
			if (dsa != null)
				return dsa.CreateSignature(hash, DSASignatureFormat.Rfc3279DerSequence);
			throw new CryptographicException("The certificate has no private key.");
		}

		public bool HasPrivateKey
		{
			get { return _certificate.HasPrivateKey; }
		}

		/// <summary>
		/// Encrypts (a content-encryption key) with the RSA public key, PKCS#1 v1.5 padding (RFC 3370, 4.2.1).
		/// </summary>
		internal byte[] Encrypt(byte[] data)
		{
			RSA rsa = _certificate.GetRSAPublicKey();
			if (rsa == null)
				throw new CryptographicException("Unsupported key algorithm.");
			return rsa.Encrypt(data, RSAEncryptionPadding.Pkcs1);
		}

		internal byte[] Decrypt(byte[] data)
		{
			RSA rsa = _certificate.GetRSAPrivateKey();
			if (rsa == null)
				throw new CryptographicException("The certificate has no RSA private key.");
			return rsa.Decrypt(data, RSAEncryptionPadding.Pkcs1);
		}

		/// <summary>
		/// Checks a signature of a hash with the certificate's public key.
		/// </summary>
		public bool VerifyHash(byte[] hash, SignatureHashAlgorithm hashAlgorithm, byte[] signature)
		{
			RSA rsa = _certificate.GetRSAPublicKey();
			if (rsa != null && hashAlgorithm == SignatureHashAlgorithm.MD5SHA1)
				return VerifyMd5Sha1(rsa, hash, signature);
			if (rsa != null)
				return rsa.VerifyHash(hash, signature, AsymmetricKeyAlgorithm.GetHashName(hashAlgorithm), RSASignaturePadding.Pkcs1);
			DSA dsa = _certificate.GetDSAPublicKey();
			if (dsa != null)
				return dsa.VerifySignature(hash, signature, DSASignatureFormat.Rfc3279DerSequence);
			throw new CryptographicException("Unsupported key algorithm.");
		}

		/// <summary>
		/// The RSA signature of an MD5SHA1 hash (TLS before 1.2, RFC 4346 7.4.3): PKCS#1 v1.5 block type 1 over
		/// the 36 bytes themselves, with no DigestInfo, which the .NET RSA has no padding for.
		/// </summary>
		private static byte[] SignMd5Sha1(RSA rsa, byte[] hash)
		{
			RSAParameters key = rsa.ExportParameters(true);
			System.Numerics.BigInteger modulus = ToNumber(key.Modulus);
			System.Numerics.BigInteger value = System.Numerics.BigInteger.ModPow(ToNumber(Md5Sha1Block(hash, key.Modulus.Length)), ToNumber(key.D), modulus);
			return ToBytes(value, key.Modulus.Length);
		}

		private static bool VerifyMd5Sha1(RSA rsa, byte[] hash, byte[] signature)
		{
			RSAParameters key = rsa.ExportParameters(false);
			System.Numerics.BigInteger value = ToNumber(signature);
			System.Numerics.BigInteger modulus = ToNumber(key.Modulus);
			if (value >= modulus)
				return false;
			byte[] block = ToBytes(System.Numerics.BigInteger.ModPow(value, ToNumber(key.Exponent), modulus), key.Modulus.Length);
			return CryptographicOperations.FixedTimeEquals(block, Md5Sha1Block(hash, key.Modulus.Length));
		}

		private static byte[] Md5Sha1Block(byte[] hash, int length)
		{
			if (hash.Length + 11 > length)
				throw new CryptographicException("The key is too short.");
			byte[] block = new byte[length];
			block[1] = 1;
			for (int i = 2; i < length - hash.Length - 1; i++)
				block[i] = 0xFF;
			Array.Copy(hash, 0, block, length - hash.Length, hash.Length);
			return block;
		}

		private static System.Numerics.BigInteger ToNumber(byte[] data)
		{
			return new System.Numerics.BigInteger(data, true, true);
		}

		private static byte[] ToBytes(System.Numerics.BigInteger value, int length)
		{
			byte[] bytes = value.ToByteArray(true, true);
			byte[] result = new byte[length];
			Array.Copy(bytes, 0, result, length - bytes.Length, bytes.Length);
			return result;
		}

		/// <summary>The .NET certificate this one wraps.</summary>
		public static explicit operator X509Certificate2(Certificate certificate)
		{
			return certificate == null ? null : certificate._certificate;
		}

		internal Certificate(X509Certificate2 certificate)
		{
			_certificate = certificate;
		}

		public DistinguishedName GetSubject()
		{
			return new DistinguishedName(_certificate.SubjectName.RawData);
		}

		public byte[] GetRawCertData()
		{
			return _certificate.RawData;
		}

		/// <summary>
		/// The certificate's RSA public key, or null when it holds another kind of key.
		/// </summary>
		public RSA GetRSAPublicKey()
		{
			return _certificate.GetRSAPublicKey();
		}
	}
}
