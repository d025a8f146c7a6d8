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

        /// <summary>
        /// Whether the text holds part, compared ordinally ignoring case.
        /// </summary>
        public static bool CaseInsensitiveContains(this string value, string part)
        {
            return value != null && part != null && value.Contains(part, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// SQL LIKE match ignoring case: % stands for any run of characters, _ for one character; the
        /// whole value must match. A null value or pattern never matches.
        /// </summary>
        public static bool Like(this string value, string pattern)
        {
            if (value == null || pattern == null)
                return false;
            var regex = "^" + string.Concat(pattern.Select(c => c == '%' ? ".*" : c == '_' ? "." : System.Text.RegularExpressions.Regex.Escape(c.ToString()))) + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(value, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline, TimeSpan.FromMilliseconds(200));
        }

        public static bool CaseInsensitiveStartsWith(this string value, string prefix)
        {
            return value != null && prefix != null && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lower case (invariant); null stays null.
        /// </summary>
        public static string LCase(this string value)
        {
            return value?.ToLowerInvariant();
        }
    }
}
