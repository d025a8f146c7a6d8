namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// The kind of a name in GeneralNames (RFC 5280 4.2.1.6); the value is its context tag.
	/// </summary>
	internal enum AttributeType
	{
		DnsName = 2,
		Uri = 6,
	}
}
