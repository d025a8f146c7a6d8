namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ConnectionStatusType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ConnectionStatusType
	{
		OK,
		Closed,
	}
}
