namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ClientExtensionScopeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ClientExtensionScopeType
	{
		None,
		User,
		Organization,
		Default,
	}
}
