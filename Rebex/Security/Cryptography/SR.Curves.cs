using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography
{
	internal static partial class SR
	{
		private static readonly string[,] Curves = new string[,]
		{
			{ "nistp256", "1.2.840.10045.3.1.7" },
			{ "nistp384", "1.3.132.0.34" },
			{ "nistp521", "1.3.132.0.35" },
		};

		/// <summary>
		/// The OID of an SSH curve name (RFC 5656 10.1: "nistp256" ...).
		/// </summary>
		public static ObjectIdentifier GetCurveOid(string curveName)
		{
			for (int i = 0; i < Curves.GetLength(0); i++)
			{
				if (Curves[i, 0] == curveName)
					return new ObjectIdentifier(Curves[i, 1]);
			}
			throw new CryptographicException("Unsupported curve.");
		}

		/// <summary>
		/// The SSH curve name of an EC key's algorithm identifier (id-ecPublicKey with the curve as parameters).
		/// </summary>
		public static string GetCurveName(AlgorithmIdentifier algorithm)
		{
			byte[] parameters = algorithm.GetParameters();
			if (parameters != null)
			{
				string oid = OBJECT_IDENTIFIER.Decode(parameters).Oid.Value;
				for (int i = 0; i < Curves.GetLength(0); i++)
				{
					if (Curves[i, 1] == oid)
						return Curves[i, 0];
				}
			}
			throw new CryptographicException("Unsupported curve.");
		}

		internal static bool IsCurve(ObjectIdentifier oid)
		{
			for (int i = 0; i < Curves.GetLength(0); i++)
			{
				if (Curves[i, 1] == oid.Value)
					return true;
			}
			return false;
		}
	}
}
