namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PermissionActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PermissionActionType
	{
		None,
		Owned,
		All,
	}
}
