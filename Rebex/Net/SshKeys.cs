using System;
using System.IO;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// A public key in SSH encoding (RFC 4253 section 6.6, RFC 5656 section 3.1, RFC 8709): ssh-rsa,
	/// ecdsa-sha2-nistp256/384/521 and ssh-ed25519 keys can verify signatures here; X.509 host keys carry RSA.
	/// </summary>
	[Serializable]
	public class SshPublicKey
	{
		private readonly byte[] _blob;
		private readonly string _algorithm;
		private readonly RSAParameters _rsa;
		private readonly ECParameters _ec;
		private readonly byte[] _ed25519;

		public SshPublicKey(byte[] key)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			_blob = key;
			var reader = new PacketReader(key, 0, key.Length, EncodingTools.ASCII);
			_algorithm = reader.ReadString();
			switch (_algorithm)
			{
				case "ssh-rsa":
					byte[] e = reader.ReadStringRaw();
					byte[] n = reader.ReadStringRaw();
					_rsa = new RSAParameters { Exponent = TrimZeros(e), Modulus = TrimZeros(n) };
					break;
				case "ssh-ed25519":
					_ed25519 = reader.ReadStringRaw();
					break;
				case "ecdsa-sha2-nistp256":
				case "ecdsa-sha2-nistp384":
				case "ecdsa-sha2-nistp521":
					string curve = reader.ReadString();
					byte[] q = reader.ReadStringRaw();
					int size = (q.Length - 1) / 2;
					if (q.Length < 3 || q[0] != 4)
						throw new CryptographicException("Unsupported elliptic curve point format.");
					_ec = new ECParameters
					{
						Curve = curve == "nistp256" ? ECCurve.NamedCurves.nistP256 : curve == "nistp384" ? ECCurve.NamedCurves.nistP384 : ECCurve.NamedCurves.nistP521,
						Q = new ECPoint { X = q.AsSpan(1, size).ToArray(), Y = q.AsSpan(1 + size, size).ToArray() },
					};
					break;
			}
		}

		public SshPublicKey(Certificate certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			_blob = certificate.GetRawCertData();
			_algorithm = "x509v3-sign-rsa";
			using (RSA rsa = certificate.GetRSAPublicKey())
			{
				if (rsa == null)
					throw new CryptographicException("Certificate does not hold an RSA key.");
				_rsa = rsa.ExportParameters(false);
			}
		}

		private static byte[] TrimZeros(byte[] value)
		{
			int i = 0;
			while (i < value.Length - 1 && value[i] == 0) i++;
			return value.AsSpan(i).ToArray();
		}

		/// <summary>
		/// The SSH name of the key type, e.g. "ssh-rsa" or "ecdsa-sha2-nistp256".
		/// </summary>
		public string KeyAlgorithmId { get { return _algorithm; } }

		public SshFingerprint Fingerprint { get { return SshFingerprint.Compute(_blob); } }

		public byte[] GetPublicKey() { return (byte[])_blob.Clone(); }

		/// <summary>
		/// Verifies an SSH signature blob (string format name, string signature) over the data.
		/// </summary>
		internal bool VerifySignature(byte[] data, byte[] signature, SignatureHashAlgorithm hashAlgorithm)
		{
			var reader = new PacketReader(signature, 0, signature.Length, EncodingTools.ASCII);
			string format = reader.ReadString();
			byte[] value = reader.ReadStringRaw();
			HashAlgorithmName hash = ToHashName(hashAlgorithm);

			if (_algorithm == "ssh-rsa" || _algorithm == "x509v3-sign-rsa")
			{
				using (RSA rsa = RSA.Create(_rsa))
					return rsa.VerifyData(data, value, hash, RSASignaturePadding.Pkcs1);
			}

			if (_algorithm == "ssh-ed25519")
				return Rebex.Security.Cryptography.Curve25519.Verify(_ed25519, data, value);

			if (_algorithm.StartsWith("ecdsa-sha2-", StringComparison.Ordinal))
			{
				// the value is two mpints r and s (RFC 5656 section 3.1.2)
				var rs = new PacketReader(value, 0, value.Length, EncodingTools.ASCII);
				int size = _ec.Q.X.Length;
				byte[] ieee = new byte[2 * size];
				CopyRight(TrimZeros(rs.ReadStringRaw()), ieee, 0, size);
				CopyRight(TrimZeros(rs.ReadStringRaw()), ieee, size, size);
				using (ECDsa ecdsa = ECDsa.Create(_ec))
					return ecdsa.VerifyData(data, ieee, hash);
			}

			throw new SshException(SshExceptionCode.KeyExchangeFailed, string.Format("Unsupported host key algorithm '{0}'.", _algorithm));
		}

		private static void CopyRight(byte[] value, byte[] target, int offset, int size)
		{
			if (value.Length > size)
				throw new CryptographicException("Invalid signature.");
			value.CopyTo(target, offset + size - value.Length);
		}

		internal static HashAlgorithmName ToHashName(SignatureHashAlgorithm algorithm)
		{
			switch (algorithm)
			{
				case SignatureHashAlgorithm.MD5: return HashAlgorithmName.MD5;
				case SignatureHashAlgorithm.SHA1: return HashAlgorithmName.SHA1;
				case SignatureHashAlgorithm.SHA256: return HashAlgorithmName.SHA256;
				case SignatureHashAlgorithm.SHA384: return HashAlgorithmName.SHA384;
				case SignatureHashAlgorithm.SHA512: return HashAlgorithmName.SHA512;
				default: throw new CryptographicException("Unsupported signature hash algorithm.");
			}
		}
	}

	/// <summary>
	/// A private key for public key authentication, loaded from a PEM file (PKCS #1, PKCS #8 or
	/// SEC 1, optionally encrypted) or an unencrypted OpenSSH key file: RSA keys sign with
	/// rsa-sha2-256, EC keys with ecdsa-sha2-*.
	/// </summary>
	public class SshPrivateKey
	{
		private readonly AsymmetricAlgorithm _key;

		public SshPrivateKey(string path, string password)
			: this(File.ReadAllBytes(path), password)
		{
		}

		public SshPrivateKey(byte[] data, string password)
		{
			string pem = Encoding.ASCII.GetString(data);
			if (pem.Contains("BEGIN OPENSSH PRIVATE KEY"))
			{
				_key = ReadOpenSshKey(pem);
				return;
			}
			AsymmetricAlgorithm key = pem.Contains("EC PRIVATE KEY") || pem.Contains("BEGIN EC") ? ECDsa.Create() : RSA.Create();
			try
			{
				if (string.IsNullOrEmpty(password))
					key.ImportFromPem(pem);
				else
					key.ImportFromEncryptedPem(pem, password);
			}
			catch (ArgumentException) when (key is RSA)
			{
				// PKCS #8 holds the algorithm inside: an EC key in a PKCS #8 file
				key.Dispose();
				key = ECDsa.Create();
				if (string.IsNullOrEmpty(password))
					key.ImportFromPem(pem);
				else
					key.ImportFromEncryptedPem(pem, password);
			}
			_key = key;
		}

		/// <summary>
		/// Reads the OpenSSH key format ("openssh-key-v1", the default of ssh-keygen) holding one RSA or
		/// ECDSA key. Keys encrypted with a passphrase (bcrypt KDF) are not supported.
		/// </summary>
		private static AsymmetricAlgorithm ReadOpenSshKey(string pem)
		{
			PemFields fields = PemEncoding.Find(pem);
			byte[] blob = Convert.FromBase64String(pem.Substring(fields.Base64Data.Start.Value, fields.Base64Data.End.Value - fields.Base64Data.Start.Value));
			const string magic = "openssh-key-v1\0";
			if (blob.Length < magic.Length || Encoding.ASCII.GetString(blob, 0, magic.Length) != magic)
				throw new CryptographicException("Not an OpenSSH private key.");
			var reader = new PacketReader(blob, magic.Length, blob.Length - magic.Length, EncodingTools.ASCII);
			string cipher = reader.ReadString();
			string kdf = reader.ReadString();
			reader.ReadStringRaw();
			if (cipher != "none" || kdf != "none")
				throw new CryptographicException("Encrypted OpenSSH private keys (" + cipher + ", " + kdf + ") are not supported.");
			if (reader.ReadUInt32() != 1)
				throw new CryptographicException("OpenSSH key files with more than one key are not supported.");
			reader.ReadStringRaw();
			byte[] section = reader.ReadStringRaw();
			var keys = new PacketReader(section, 0, section.Length, EncodingTools.ASCII);
			keys.ReadUInt32();
			keys.ReadUInt32();
			string type = keys.ReadString();
			if (type == "ssh-rsa")
			{
				BigInteger n = ReadMpInt(keys), e = ReadMpInt(keys), d = ReadMpInt(keys), iqmp = ReadMpInt(keys), p = ReadMpInt(keys), q = ReadMpInt(keys);
				int size = n.ToByteArray(true, true).Length, half = (size + 1) / 2;
				return RSA.Create(new RSAParameters
				{
					Modulus = n.ToByteArray(true, true),
					Exponent = e.ToByteArray(true, true),
					D = Pad(d, size),
					P = Pad(p, half),
					Q = Pad(q, half),
					DP = Pad(d % (p - 1), half),
					DQ = Pad(d % (q - 1), half),
					InverseQ = Pad(iqmp, half),
				});
			}
			if (type.StartsWith("ecdsa-sha2-", StringComparison.Ordinal))
			{
				string curve = keys.ReadString();
				byte[] point = keys.ReadStringRaw();
				int size = (point.Length - 1) / 2;
				return ECDsa.Create(new ECParameters
				{
					Curve = curve == "nistp256" ? ECCurve.NamedCurves.nistP256 : curve == "nistp384" ? ECCurve.NamedCurves.nistP384 : ECCurve.NamedCurves.nistP521,
					Q = new ECPoint { X = point.AsSpan(1, size).ToArray(), Y = point.AsSpan(1 + size, size).ToArray() },
					D = Pad(ReadMpInt(keys), size),
				});
			}
			throw new CryptographicException("Unsupported OpenSSH private key type '" + type + "'.");
		}

		private static BigInteger ReadMpInt(PacketReader reader)
		{
			return new BigInteger(reader.ReadStringRaw(), true, true);
		}

		private static byte[] Pad(BigInteger value, int length)
		{
			byte[] bytes = value.ToByteArray(true, true);
			byte[] result = new byte[length];
			bytes.CopyTo(result, length - bytes.Length);
			return result;
		}

		private string CurveName
		{
			get
			{
				int bits = _key.KeySize;
				return bits <= 256 ? "nistp256" : bits <= 384 ? "nistp384" : "nistp521";
			}
		}

		/// <summary>
		/// The name of the signature algorithm used in authentication requests.
		/// </summary>
		internal string SignatureAlgorithm
		{
			get { return _key is RSA ? "rsa-sha2-256" : "ecdsa-sha2-" + CurveName; }
		}

		/// <summary>
		/// The public key in SSH encoding.
		/// </summary>
		internal byte[] GetPublicKeyBlob()
		{
			var writer = new PacketWriter(EncodingTools.ASCII);
			RSA rsa = _key as RSA;
			if (rsa != null)
			{
				RSAParameters p = rsa.ExportParameters(false);
				writer.WriteString("ssh-rsa");
				WriteMpInt(writer, p.Exponent);
				WriteMpInt(writer, p.Modulus);
			}
			else
			{
				ECParameters p = ((ECDsa)_key).ExportParameters(false);
				writer.WriteString("ecdsa-sha2-" + CurveName);
				writer.WriteString(CurveName);
				byte[] q = new byte[1 + p.Q.X.Length + p.Q.Y.Length];
				q[0] = 4;
				p.Q.X.CopyTo(q, 1);
				p.Q.Y.CopyTo(q, 1 + p.Q.X.Length);
				writer.WriteString(q, 0, q.Length);
			}
			return writer.ToArray();
		}

		/// <summary>
		/// Signs the data; returns the SSH signature blob.
		/// </summary>
		internal byte[] Sign(byte[] data)
		{
			var writer = new PacketWriter(EncodingTools.ASCII);
			writer.WriteString(SignatureAlgorithm);
			RSA rsa = _key as RSA;
			if (rsa != null)
			{
				byte[] s = rsa.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				writer.WriteString(s, 0, s.Length);
			}
			else
			{
				int bits = _key.KeySize;
				HashAlgorithmName hash = bits <= 256 ? HashAlgorithmName.SHA256 : bits <= 384 ? HashAlgorithmName.SHA384 : HashAlgorithmName.SHA512;
				byte[] ieee = ((ECDsa)_key).SignData(data, hash);
				int half = ieee.Length / 2;
				var rs = new PacketWriter(EncodingTools.ASCII);
				WriteMpInt(rs, ieee.AsSpan(0, half).ToArray());
				WriteMpInt(rs, ieee.AsSpan(half).ToArray());
				byte[] value = rs.ToArray();
				writer.WriteString(value, 0, value.Length);
			}
			return writer.ToArray();
		}

		private static void WriteMpInt(PacketWriter writer, byte[] value)
		{
			int i = 0;
			while (i < value.Length - 1 && value[i] == 0) i++;
			byte[] v = SshKeyExchanger.FormatMpInt(value.AsSpan(i).ToArray());
			writer.WriteString(v, 0, v.Length);
		}
	}
}
