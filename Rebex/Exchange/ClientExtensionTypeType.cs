namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ClientExtensionTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ClientExtensionTypeType
	{
		Default,
		Private,
		MarketPlace,
	}
}
