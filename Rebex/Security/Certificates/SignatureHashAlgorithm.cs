namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Hash algorithm of a signature.
	/// </summary>
	public enum SignatureHashAlgorithm
	{
		Unsupported = 0,
		MD5 = 1,
		SHA1 = 2,
		SHA256 = 3,
		SHA384 = 4,
		SHA512 = 5,
		MD5SHA1 = 6,
	}
}
