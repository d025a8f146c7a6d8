namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration DayOfWeekType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum DayOfWeekType
	{
		Sunday,
		Monday,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Saturday,
		Day,
		Weekday,
		WeekendDay,
	}
}
