namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SearchPageDirectionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SearchPageDirectionType
	{
		Previous,
		Next,
	}
}
