namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PhysicalAddressIndexType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PhysicalAddressIndexType
	{
		None,
		Business,
		Home,
		Other,
	}
}
