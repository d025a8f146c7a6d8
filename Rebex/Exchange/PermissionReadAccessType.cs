namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PermissionReadAccessType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PermissionReadAccessType
	{
		None,
		FullDetails,
	}
}
