namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ConflictResolutionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ConflictResolutionType
	{
		NeverOverwrite,
		AutoResolve,
		AlwaysOverwrite,
	}
}
