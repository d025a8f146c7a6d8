namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ExchangeVersionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ExchangeVersionType
	{
		Exchange2007,
		Exchange2007_SP1,
		Exchange2010,
		Exchange2010_SP1,
		Exchange2010_SP2,
		Exchange2013,
		Exchange2013_SP1,
	}
}
