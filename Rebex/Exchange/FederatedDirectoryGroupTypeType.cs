namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration FederatedDirectoryGroupTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum FederatedDirectoryGroupTypeType
	{
		None,
		Private,
		Secret,
		Public,
	}
}
