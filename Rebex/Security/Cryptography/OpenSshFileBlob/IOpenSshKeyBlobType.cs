using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Cryptography.OpenSshFileBlob
{
	/// <summary>
	/// One key type of the OpenSSH private key blob: ReadPrivateKey reads its private fields into a PKCS#8 key, WriteKey writes a key
	/// as its public and private blobs (EcdsaKeyBlob, DsaKeyBlob, Ed25519KeyBlob, RsaKeyBlob).
	/// </summary>
	internal interface IOpenSshKeyBlobType
	{
		Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode ReadPrivateKey(Rebex.IO.SshDataBuffer reader, string curveName);

		OpenSshKeyBlobPair WriteKey(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo keyInfo);
	}

	/// <summary>
	/// Makes the PKCS#8 key of an OpenSSH key blob: the key's own encoding under its algorithm (an EC curve goes
	/// as the parameters of id-ecPublicKey, RSA with NULL parameters, other algorithms with none).
	/// </summary>
	internal static class OpenSshPkcs8Key
	{
		private const string EcPublicKey = "1.2.840.10045.2.1";

		public static Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode Create(byte[] keyValue, ObjectIdentifier algorithm)
		{
			AlgorithmIdentifier identifier;
			if (SR.IsCurve(algorithm))
				identifier = new AlgorithmIdentifier(new ObjectIdentifier(EcPublicKey), DerEncoder.Encode(new OBJECT_IDENTIFIER(algorithm)));
			else if (algorithm.Value == OBJECT_IDENTIFIER.RsaEncryption)
				identifier = new AlgorithmIdentifier(algorithm, DerEncoder.Encode(new NULL()));
			else
				identifier = new AlgorithmIdentifier(algorithm, null);
			PrivateKeyInfoNode result = new PrivateKeyInfoNode();
			result.PrivateKey = new OCTET_STRING(keyValue);
			result.Algorithm = identifier;
			return result;
		}
	}
}
