using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// The BCrypt (Windows CNG primitives, bcrypt.dll) algorithm ids of the elliptic-curve key class
	/// BCryptEllipticCurveAlgorithm: one instance for each, Name the id string BCryptOpenAlgorithmProvider takes
	/// (the class opens them through CngAlgorithmsAndMonoPosix.cs's CngAlgorithmProvider and calls bcrypt.dll through CngNative).
	/// </summary>
	internal sealed class BCryptAlgorithmIdentifiers
	{
		public static readonly BCryptAlgorithmIdentifiers ECDsaP256Algorithm = new BCryptAlgorithmIdentifiers("ECDSA_P256");
		public static readonly BCryptAlgorithmIdentifiers ECDsaP384Algorithm = new BCryptAlgorithmIdentifiers("ECDSA_P384");
		public static readonly BCryptAlgorithmIdentifiers ECDsaP521Algorithm = new BCryptAlgorithmIdentifiers("ECDSA_P521");
		public static readonly BCryptAlgorithmIdentifiers ECDHP256Algorithm = new BCryptAlgorithmIdentifiers("ECDH_P256");
		public static readonly BCryptAlgorithmIdentifiers ECDHP384Algorithm = new BCryptAlgorithmIdentifiers("ECDH_P384");
		public static readonly BCryptAlgorithmIdentifiers ECDHP521Algorithm = new BCryptAlgorithmIdentifiers("ECDH_P521");

		private readonly string name;

		private BCryptAlgorithmIdentifiers(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}

	/// <summary>
	/// Thread-safe lazy values.
	/// </summary>
	internal static class ThreadingHelper
	{
		/// <summary>
		/// A function that runs factory once, on its first call, and then returns that value.
		/// </summary>
		public static Func<T> Lazy<T>(Func<T> factory)
		{
			Lazy<T> value = new Lazy<T>(factory, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
			return () => value.Value;
		}
	}
}
