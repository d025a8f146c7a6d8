using System;

namespace Rebex.Security.Cryptography
{
	public partial class KeyDerivationOptions
	{
		// inputs of the "TLS_PRF" function: protocol version, secret and label
		internal int Version;
		internal byte[] Secret;
		internal byte[] Data;
	}

	internal static partial class SR
	{
		/// <summary>
		/// The hash algorithm id of a name such as "SHA256".
		/// </summary>
		public static HashingAlgorithmId ToAlgorithmName(string name)
		{
			return (HashingAlgorithmId)Enum.Parse(typeof(HashingAlgorithmId), name, true);
		}
	}
}
