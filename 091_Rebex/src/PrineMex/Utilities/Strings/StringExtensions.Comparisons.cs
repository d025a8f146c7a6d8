namespace PrineMex.Utilities.Strings
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// Ordinal comparison ignoring case; two nulls are equal.
        /// </summary>
        public static bool CaseInsensitiveEquals(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the sequence holds the value, compared ordinally ignoring case.
        /// </summary>
        public static bool CaseInsensitiveContains(this IEnumerable<string> values, string value)
        {
            return values != null && values.Contains(value, StringComparer.OrdinalIgnoreCase);
        }
    }
}
