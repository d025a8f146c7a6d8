/// <summary>
/// Parses date text by invariant-culture rules, reads text without a zone as local time, and
/// returns the value converted to UTC.
/// </summary>
internal static class InvariantDateTimeExtensions
{
    internal static System.DateTime ParseInvariantDateTime(this string value)
    {
        return System.DateTime.Parse(value, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.AssumeLocal | System.Globalization.DateTimeStyles.AdjustToUniversal);
    }
}
