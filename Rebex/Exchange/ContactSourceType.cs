namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ContactSourceType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ContactSourceType
	{
		ActiveDirectory,
		Store,
	}
}
