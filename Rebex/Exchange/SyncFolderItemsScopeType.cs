namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SyncFolderItemsScopeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SyncFolderItemsScopeType
	{
		NormalItems,
		NormalAndAssociatedItems,
	}
}
