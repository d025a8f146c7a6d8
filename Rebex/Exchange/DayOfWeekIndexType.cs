namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DayOfWeekIndexType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DayOfWeekIndexType
	{
		First,
		Second,
		Third,
		Fourth,
		Last,
	}
}
