namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration EmailAddressKeyType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum EmailAddressKeyType
	{
		EmailAddress1,
		EmailAddress2,
		EmailAddress3,
	}
}
