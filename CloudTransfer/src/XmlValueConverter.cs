/// <summary>
/// Formats primitive values as culture-independent XML text, mostly through System.Xml.XmlConvert.
/// Booleans map to two looked-up strings, DateTime goes through agp.nqh, and DateTimeOffset has
/// both an XmlConvert form and a format-string form.
/// </summary>
internal static class XmlValueConverter
{
    internal static string ToXmlBoolean(bool value)
    {
        if (!value)
        {
            return StringLookup.GetString(-588448980);
        }

        return StringLookup.GetString(-588448991);
    }

    internal static string ToXmlByte(byte value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlDecimal(decimal value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlDateTime(this System.DateTime value)
    {
        return agp.nqh(value);
    }

    internal static string ToXmlDateTimeOffset(System.DateTimeOffset value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToDateTimeOffsetString(System.DateTimeOffset value)
    {
        // A zero offset is converted to UTC and written with the first format; any other offset is
        // written as it stands with the second. For example, 10:00 at +00:00 takes the first path,
        // and 12:00 at +02:00 takes the second.
        if (value.Offset == zeroOffset)
        {
            return value.ToUniversalTime().ToString(StringLookup.GetString(-588448968), System.Globalization.CultureInfo.InvariantCulture);
        }

        return value.ToString(StringLookup.GetString(-588449001), System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string ToXmlTimeSpan(this System.TimeSpan value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlDouble(this double value)
    {
        // XmlConvert writes infinities and NaN as INF, -INF and NaN rather than culture symbols.
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlInt16(this short value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlInt32(this int value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlInt64(this long value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlSByte(this sbyte value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToBase64String(this byte[] value)
    {
        // Convert.ToBase64String throws ArgumentNullException on null input.
        return System.Convert.ToBase64String(value);
    }

    internal static string ToXmlSingle(this float value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    internal static string ToXmlGuid(this System.Guid value)
    {
        return System.Xml.XmlConvert.ToString(value);
    }

    /// <summary>
    /// Equal to TimeSpan.Zero; the offset check in ToDateTimeOffsetString compares against it.
    /// </summary>
    private static readonly System.TimeSpan zeroOffset = new System.TimeSpan(0, 0, 0);
}
