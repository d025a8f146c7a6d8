namespace Rebex.Security.Certificates
{
	/// <summary>
	/// The public key algorithm of a certificate or key.
	/// </summary>
	public enum KeyAlgorithm
	{
		RSA,
		DSA,
		Unsupported,
	}
}
