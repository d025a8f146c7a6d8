namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ClientExtensionProvidedToType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ClientExtensionProvidedToType
	{
		Everyone,
		SpecificUsers,
	}
}
