using System.Globalization;

namespace PrineMex.Utilities
{
    public static class SimpleUtils
    {
        /// <summary>
        /// The date and time in the text (invariant culture, e.g. ISO 8601); null when it holds none.
        /// </summary>
        public static DateTime? ConvertStringToDateTime(string value)
        {
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : null;
        }
    }
}
