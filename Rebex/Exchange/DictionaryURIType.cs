namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DictionaryURIType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DictionaryURIType
	{
		itemInternetMessageHeader,
		contactsImAddress,
		contactsPhysicalAddressStreet,
		contactsPhysicalAddressCity,
		contactsPhysicalAddressState,
		contactsPhysicalAddressCountryOrRegion,
		contactsPhysicalAddressPostalCode,
		contactsPhoneNumber,
		contactsEmailAddress,
		distributionlistMembersMember,
	}
}
