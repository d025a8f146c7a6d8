namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SearchResultType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SearchResultType
	{
		StatisticsOnly,
		PreviewOnly,
	}
}
