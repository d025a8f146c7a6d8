namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration CalendarItemTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum CalendarItemTypeType
	{
		Single,
		Occurrence,
		Exception,
		RecurringMaster,
	}
}
