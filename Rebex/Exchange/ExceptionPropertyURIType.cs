namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ExceptionPropertyURIType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ExceptionPropertyURIType
	{
		attachmentName,
		attachmentContentType,
		attachmentContent,
		recurrenceMonth,
		recurrenceDayOfWeekIndex,
		recurrenceDaysOfWeek,
		recurrenceDayOfMonth,
		recurrenceInterval,
		recurrenceNumberOfOccurrences,
		timezoneOffset,
	}
}
