namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration AggregateType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum AggregateType
	{
		Minimum,
		Maximum,
	}
}
