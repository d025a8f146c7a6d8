using System;
using System.Numerics;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Diffie-Hellman (RFC 2409/3526 MODP groups), elliptic-curve Diffie-Hellman on the managed
	/// .NET primitives, and X25519. Values are big-endian unsigned byte arrays.
	/// </summary>
	internal class KeyAgreementAlgorithm : AsymmetricAlgorithm
	{
		private BigInteger _p, _g, _x;
		private ECDiffieHellman _ecdh;
		private byte[] _x25519;

		public override string KeyExchangeAlgorithm { get { return _ecdh != null || _x25519 != null ? "ECDH" : "DH"; } }

		/// <summary>
		/// The MODP group prime of the given size: p = 2^n - 2^(n-64) - 1 + 2^64 * (floor(2^(n-130) * pi) + k)
		/// with generator 2 (RFC 2409 section 6.2, RFC 3526).
		/// </summary>
		public static DiffieHellmanParameters GetDhParameters(int modulusBits)
		{
			int k;
			switch (modulusBits)
			{
				case 1024: k = 129093; break;
				case 2048: k = 124476; break;
				case 3072: k = 1690314; break;
				case 4096: k = 240904; break;
				case 6144: k = 929484; break;
				case 8192: k = 4743158; break;
				default: throw new CryptographicException("Unsupported Diffie-Hellman group size.");
			}
			int n = modulusBits;
			BigInteger p = BigInteger.Pow(2, n) - BigInteger.Pow(2, n - 64) - 1 + BigInteger.Pow(2, 64) * (PiTimesPowerOfTwo(n - 130) + k);
			return new DiffieHellmanParameters { P = ToBytes(p), G = new byte[] { 2 } };
		}

		/// <summary>
		/// Modulus size of the MODP group with the given number (RFC 2409, RFC 3526).
		/// </summary>
		public static int GetDhGroupSize(int group)
		{
			switch (group)
			{
				case 2: return 1024;
				case 14: return 2048;
				case 15: return 3072;
				case 16: return 4096;
				case 17: return 6144;
				case 18: return 8192;
				default: throw new CryptographicException("Unsupported Diffie-Hellman group.");
			}
		}

		// floor(pi * 2^bits) by Machin's formula pi = 16 atan(1/5) - 4 atan(1/239), with guard bits
		private static BigInteger PiTimesPowerOfTwo(int bits)
		{
			const int guard = 64;
			BigInteger one = BigInteger.One << (bits + guard);
			BigInteger pi = 16 * ArcTanInverse(5, one) - 4 * ArcTanInverse(239, one);
			return pi >> guard;
		}

		private static BigInteger ArcTanInverse(int x, BigInteger one)
		{
			BigInteger sum = 0, term = one / x, x2 = x * x;
			for (int i = 1; !term.IsZero; i += 2)
			{
				sum += ((i / 2) % 2 == 0 ? term : -term) / i;
				term /= x2;
			}
			return sum;
		}

		private static BigInteger FromBytes(byte[] value) { return new BigInteger(value, true, true); }

		private static byte[] ToBytes(BigInteger value) { return value.ToByteArray(true, true); }

		public void ImportKey(DiffieHellmanParameters parameters)
		{
			_p = FromBytes(parameters.P);
			_g = FromBytes(parameters.G);
			KeySizeValue = (int)_p.GetBitLength();
			if (parameters.X != null)
			{
				_x = FromBytes(parameters.X);
			}
			else
			{
				// private exponent: random, below p - 1
				byte[] random = RandomNumberGenerator.GetBytes(Math.Min(64, (KeySizeValue - 1) / 8));
				_x = FromBytes(random) + 2;
			}
		}

		/// <summary>
		/// Generates an elliptic-curve key on the curve given by its OID (key agreement only).
		/// </summary>
		public void GenerateKey(AsymmetricKeyAlgorithmId algorithm, string curveOid, int keySize)
		{
			if (algorithm != AsymmetricKeyAlgorithmId.ECDH)
				throw new CryptographicException("Unsupported key agreement algorithm.");
			if (curveOid == "curve25519")
			{
				_x25519 = Curve25519.GeneratePrivateKey();
				KeySizeValue = 256;
				return;
			}
			_ecdh = ECDiffieHellman.Create(ECCurve.CreateFromValue(curveOid));
			KeySizeValue = _ecdh.KeySize;
		}

		/// <summary>
		/// Returns the own public value: g^x mod p for DH (the data is not used), the uncompressed
		/// point for ECDH.
		/// </summary>
		public byte[] Encrypt(byte[] data)
		{
			return GetPublicKey();
		}

		/// <summary>
		/// Computes the shared secret from the peer's public value (DH).
		/// </summary>
		public byte[] Decrypt(byte[] peerValue)
		{
			BigInteger y = FromBytes(peerValue);
			if (y <= 1 || y >= _p - 1)
				throw new CryptographicException("Invalid Diffie-Hellman public value.");
			return ToBytes(BigInteger.ModPow(y, _x, _p));
		}

		public byte[] GetPublicKey()
		{
			if (_x25519 != null)
				return Curve25519.GetPublicKey(_x25519);
			if (_ecdh == null)
				return ToBytes(BigInteger.ModPow(_g, _x, _p));

			ECPoint q = _ecdh.ExportParameters(false).Q;
			byte[] point = new byte[1 + q.X.Length + q.Y.Length];
			point[0] = 4;
			q.X.CopyTo(point, 1);
			q.Y.CopyTo(point, 1 + q.X.Length);
			return point;
		}

		/// <summary>
		/// Agrees on the shared secret with the peer's uncompressed point (ECDH) or its 32-byte
		/// public key (X25519, whose output is used as a big-endian number, RFC 8731).
		/// </summary>
		public KeyMaterialDeriver GetKeyMaterialDeriver(byte[] peerPoint)
		{
			if (_x25519 != null)
			{
				if (peerPoint.Length != 32)
					throw new CryptographicException("Invalid Curve25519 public key.");
				byte[] secret = Curve25519.ScalarMult(_x25519, peerPoint);
				if (Array.TrueForAll(secret, b => b == 0))
					throw new CryptographicException("Invalid Curve25519 shared secret.");
				return new SharedSecretKeyMaterialDeriver(secret);
			}
			int size = (peerPoint.Length - 1) / 2;
			if (peerPoint.Length < 3 || peerPoint[0] != 4 || peerPoint.Length != 1 + 2 * size)
				throw new CryptographicException("Invalid elliptic curve point.");

			ECParameters parameters = new ECParameters
			{
				Curve = _ecdh.ExportParameters(false).Curve,
				Q = new ECPoint { X = peerPoint.AsSpan(1, size).ToArray(), Y = peerPoint.AsSpan(1 + size, size).ToArray() },
			};
			using (ECDiffieHellman peer = ECDiffieHellman.Create(parameters))
			{
				return new SharedSecretKeyMaterialDeriver(_ecdh.DeriveRawSecretAgreement(peer.PublicKey));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _ecdh != null)
				_ecdh.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Derives key material from a shared secret held in memory.
	/// </summary>
	internal class SharedSecretKeyMaterialDeriver : KeyMaterialDeriver
	{
		private readonly byte[] _secret;

		public SharedSecretKeyMaterialDeriver(byte[] secret)
		{
			_secret = secret;
		}

		/// <summary>
		/// The secret as a signed little-endian integer (the reverse of its SSH mpint form).
		/// </summary>
		public byte[] SharedSecret
		{
			get { return new BigInteger(_secret, true, true).ToByteArray(); }
		}

		/// <summary>
		/// "HASH": hash of SecretPrepend, the secret and SecretAppend.
		/// </summary>
		public override byte[] DeriveKeyMaterial(KeyDerivationOptions options)
		{
			if (options.KeyDerivationFunction != "HASH")
				throw new NotSupportedException("Unsupported key derivation function.");
			using (IHashTransform hash = new HashingAlgorithm(options.HashAlgorithm).CreateTransform())
			{
				if (options.SecretPrepend != null) hash.Process(options.SecretPrepend, 0, options.SecretPrepend.Length);
				hash.Process(_secret, 0, _secret.Length);
				if (options.SecretAppend != null) hash.Process(options.SecretAppend, 0, options.SecretAppend.Length);
				return hash.GetHash();
			}
		}
	}

}
