using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	internal static class CryptoHelper
	{
		/// <summary>
		/// .NET on this platform enforces no FIPS-only policy, so every algorithm may be offered.
		/// </summary>
		public static bool UseFipsAlgorithmsOnly { get { return false; } }

		/// <summary>
		/// A DSA signature as r and s one after the other (as signed) in its DER form, SEQUENCE { r, s }
		/// (RFC 3279 2.2.2); other signatures are returned as they are.
		/// </summary>
		public static byte[] EncodeSignature(byte[] signature, Rebex.Security.Certificates.KeyAlgorithm algorithm)
		{
			if (algorithm != Rebex.Security.Certificates.KeyAlgorithm.DSA)
				return signature;
			int half = signature.Length / 2;
			var writer = new System.Formats.Asn1.AsnWriter(System.Formats.Asn1.AsnEncodingRules.DER);
			writer.PushSequence();
			writer.WriteIntegerUnsigned(new ReadOnlySpan<byte>(signature, 0, half));
			writer.WriteIntegerUnsigned(new ReadOnlySpan<byte>(signature, half, signature.Length - half));
			writer.PopSequence();
			return writer.Encode();
		}

		/// <summary>
		/// The DER form of a DSA signature back as r and s one after the other, each 20 bytes (the SHA-1 size
		/// DSA signs with here) or as long as the longer of them.
		/// </summary>
		public static byte[] DecodeSignature(byte[] signature, Rebex.Security.Certificates.KeyAlgorithm algorithm)
		{
			if (algorithm != Rebex.Security.Certificates.KeyAlgorithm.DSA)
				return signature;
			try
			{
				var reader = new System.Formats.Asn1.AsnReader(signature, System.Formats.Asn1.AsnEncodingRules.DER);
				var sequence = reader.ReadSequence();
				byte[] r = Pkcs.INTEGER.ToBinary(sequence.ReadIntegerBytes().ToArray());
				byte[] s = Pkcs.INTEGER.ToBinary(sequence.ReadIntegerBytes().ToArray());
				sequence.ThrowIfNotEmpty();
				reader.ThrowIfNotEmpty();
				int size = Math.Max(20, Math.Max(r.Length, s.Length));
				byte[] result = new byte[size * 2];
				Array.Copy(r, 0, result, size - r.Length, r.Length);
				Array.Copy(s, 0, result, size * 2 - s.Length, s.Length);
				return result;
			}
			catch (System.Formats.Asn1.AsnContentException e)
			{
				throw new CryptographicException("Invalid DSA signature.", e);
			}
		}

		public static RandomNumberGenerator CreateRandomNumberGenerator() { return RandomNumberGenerator.Create(); }

		public static byte[] GenerateRandomBytes(int count) { return RandomNumberGenerator.GetBytes(count); }

		/// <summary>
		/// Checks a key and IV given to CreateEncryptor/CreateDecryptor and leaves copies of them, so
		/// later changes by the caller don't reach the transform. ECB takes no IV.
		/// </summary>
		public static void ValidateKeyAndIV(ref byte[] key, ref byte[] iv, int keySize, int blockSize, CipherMode mode, KeySizes[] legalKeySizes)
		{
			if (key == null)
				throw new ArgumentNullException("rgbKey");
			bool legal = false;
			foreach (KeySizes sizes in legalKeySizes)
			{
				int bits = key.Length * 8;
				if (bits >= sizes.MinSize && bits <= sizes.MaxSize && (sizes.SkipSize == 0 ? bits == sizes.MinSize : (bits - sizes.MinSize) % sizes.SkipSize == 0))
					legal = true;
			}
			if (!legal)
				throw new CryptographicException("Specified key is not a valid size for this algorithm.");
			key = (byte[])key.Clone();

			if (mode == CipherMode.ECB)
			{
				iv = null;
				return;
			}
			if (iv == null)
				throw new ArgumentNullException("rgbIV");
			if (iv.Length * 8 != blockSize)
				throw new CryptographicException("Specified initialization vector (IV) does not match the block size for this algorithm.");
			iv = (byte[])iv.Clone();
		}
	}

	/// <summary>
	/// A symmetric cipher in CBC mode with its IV, as an algorithm identifier names it.
	/// </summary>
	internal sealed class SymmetricKeyAlgorithm
	{
		public SymmetricKeyAlgorithm(SymmetricKeyAlgorithmId algorithm, byte[] iv)
		{
			Algorithm = algorithm;
			IV = iv;
		}

		public SymmetricKeyAlgorithmId Algorithm { get; }

		public byte[] IV { get; }

		/// <summary>
		/// True for the algorithms the managed .NET library provides.
		/// </summary>
		public static bool IsSupported(SymmetricKeyAlgorithmId algorithm)
		{
			return algorithm == SymmetricKeyAlgorithmId.AES || algorithm == SymmetricKeyAlgorithmId.TripleDES || algorithm == SymmetricKeyAlgorithmId.DES;
		}

		/// <summary>
		/// Encrypts or decrypts data with the key in CBC mode with PKCS#7 padding (RFC 5652, 6.3).
		/// </summary>
		public byte[] Transform(byte[] key, byte[] data, bool encrypt)
		{
			SymmetricAlgorithm cipher;
			switch (Algorithm)
			{
				case SymmetricKeyAlgorithmId.AES: cipher = Aes.Create(); break;
				case SymmetricKeyAlgorithmId.TripleDES: cipher = TripleDES.Create(); break;
				case SymmetricKeyAlgorithmId.DES: cipher = DES.Create(); break;
				default: throw new CryptographicException("Unsupported encryption algorithm.");
			}
			using (cipher)
			{
				cipher.Key = key;
				return encrypt ? cipher.EncryptCbc(data, IV) : cipher.DecryptCbc(data, IV);
			}
		}
	}
}
