namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ClientAccessTokenTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ClientAccessTokenTypeType
	{
		ExtensionCallback,
		CallerIdentity,
		ScopedToken,
	}
}
