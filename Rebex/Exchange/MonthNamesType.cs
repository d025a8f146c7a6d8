namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MonthNamesType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MonthNamesType
	{
		January,
		February,
		March,
		April,
		May,
		June,
		July,
		August,
		September,
		October,
		November,
		December,
	}
}
