namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ImAddressKeyType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ImAddressKeyType
	{
		ImAddress1,
		ImAddress2,
		ImAddress3,
	}
}
