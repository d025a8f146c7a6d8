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
	}

	internal static class SymmetricKeyAlgorithm
	{
		/// <summary>
		/// True for the algorithms the managed .NET library provides.
		/// </summary>
		public static bool IsSupported(SymmetricKeyAlgorithmId algorithm)
		{
			return algorithm == SymmetricKeyAlgorithmId.AES || algorithm == SymmetricKeyAlgorithmId.TripleDES || algorithm == SymmetricKeyAlgorithmId.DES;
		}
	}
}
