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
