namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ResolveNamesSearchScopeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ResolveNamesSearchScopeType
	{
		ActiveDirectory,
		ActiveDirectoryContacts,
		Contacts,
		ContactsActiveDirectory,
	}
}
