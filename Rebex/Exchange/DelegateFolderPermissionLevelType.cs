namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DelegateFolderPermissionLevelType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DelegateFolderPermissionLevelType
	{
		None,
		Editor,
		Reviewer,
		Author,
		Custom,
	}
}
