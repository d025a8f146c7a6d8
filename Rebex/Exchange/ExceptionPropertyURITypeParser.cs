/*
 * Maps a prefixed property path token for an attachment, recurrence or time zone field to its
 * ExceptionPropertyURIType member, and throws for anything it does not list.
 */
namespace Rebex.Exchange;

using System;

internal class ExceptionPropertyURITypeParser
{
    public static ExceptionPropertyURIType Parse(string value)
    {
        switch (value)
        {
            // The enum name drops the colon from the token, so "attachment:ContentType" yields
            // attachmentContentType.
            case "attachment:Name":
                return ExceptionPropertyURIType.attachmentName;
            case "attachment:ContentType":
                return ExceptionPropertyURIType.attachmentContentType;
            case "attachment:Content":
                return ExceptionPropertyURIType.attachmentContent;
            case "recurrence:Month":
                return ExceptionPropertyURIType.recurrenceMonth;
            case "recurrence:DayOfWeekIndex":
                return ExceptionPropertyURIType.recurrenceDayOfWeekIndex;
            case "recurrence:DaysOfWeek":
                return ExceptionPropertyURIType.recurrenceDaysOfWeek;
            case "recurrence:DayOfMonth":
                return ExceptionPropertyURIType.recurrenceDayOfMonth;
            // Only the exact prefix spelling is accepted, so "Recurrence:Interval" with a capital
            // prefix does not match and throws.
            case "recurrence:Interval":
                return ExceptionPropertyURIType.recurrenceInterval;
            case "recurrence:NumberOfOccurrences":
                return ExceptionPropertyURIType.recurrenceNumberOfOccurrences;
            case "timezone:Offset":
                return ExceptionPropertyURIType.timezoneOffset;
            default:
                // Null and unlisted paths both reach this branch, because no partial or fallback
                // matching is attempted.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ExceptionPropertyURIType'.", value));
        }
    }
}
