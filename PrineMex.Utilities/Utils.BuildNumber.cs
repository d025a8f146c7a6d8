namespace PrineMex.Utilities
{
    public static partial class Utils
    {
        /// <summary>
        /// The build number as stored: the leading digits and dots of the text, trimmed (e.g.
        /// "19045.2846 (22H2)" gives "19045.2846"); text that doesn't start with a digit is kept
        /// trimmed, null stays null.
        /// </summary>
        public static string CleanBuildNumber(string buildNumber)
        {
            var trimmed = buildNumber?.Trim();
            if (string.IsNullOrEmpty(trimmed) || !char.IsDigit(trimmed[0]))
            {
                return trimmed;
            }

            var length = 0;
            while (length < trimmed.Length && (char.IsDigit(trimmed[length]) || trimmed[length] == '.'))
            {
                length++;
            }

            return trimmed.Substring(0, length).TrimEnd('.');
        }
    }
}
