/*
 * Formats a DateTime as year-month-day, T, 24-hour time with milliseconds, then a literal Z,
 * without converting the value to UTC first.
 */
namespace PrineMex.Syncer.Extensions;

public static class DateExtensions
{
    public static string ToISOString(this DateTime date)
    {
        return date.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
    }
}
