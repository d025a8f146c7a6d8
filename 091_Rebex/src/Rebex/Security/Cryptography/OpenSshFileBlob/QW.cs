using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography.OpenSshFileBlob
{
	/// <summary>
	/// One key type of the OpenSSH private key blob: O reads its private fields into a PKCS#8 key, A writes a key
	/// as its public and private blobs (KW: ECDSA, UW: DSA, GW: Ed25519, NW: RSA).
	/// </summary>
	internal interface QW
	{
		Rebex.Security.Cryptography.Pkcs.SW O(Rebex.IO.ZK reader, string curveName);

		LW A(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo);
	}

	/// <summary>
	/// Makes the PKCS#8 key of an OpenSSH key blob: the key's own encoding under its algorithm (an EC curve goes
	/// as the parameters of id-ecPublicKey, RSA with NULL parameters, other algorithms with none).
	/// </summary>
	internal static class EW
	{
		private const string EcPublicKey = "1.2.840.10045.2.1";

		public static Rebex.Security.Cryptography.Pkcs.SW V(byte[] keyValue, ObjectIdentifier algorithm)
		{
			AlgorithmIdentifier identifier;
			if (SR.IsCurve(algorithm))
				identifier = new AlgorithmIdentifier(new ObjectIdentifier(EcPublicKey), PO.M(new YR(algorithm)));
			else if (algorithm.Value == YR.BA)
				identifier = new AlgorithmIdentifier(algorithm, PO.M(new NULL()));
			else
				identifier = new AlgorithmIdentifier(algorithm, null);
			SW result = new SW();
			result.C = new OCTET_STRING(keyValue);
			result.D = identifier;
			return result;
		}
	}
}
