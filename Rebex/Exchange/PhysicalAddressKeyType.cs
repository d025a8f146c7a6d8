namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PhysicalAddressKeyType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PhysicalAddressKeyType
	{
		Business,
		Home,
		Other,
	}
}
