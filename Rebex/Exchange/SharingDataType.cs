namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SharingDataType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SharingDataType
	{
		Calendar,
		Contacts,
	}
}
