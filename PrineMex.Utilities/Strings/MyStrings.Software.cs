namespace PrineMex.Utilities.Strings
{
    public static partial class MyStrings
    {
        /// <summary>
        /// A software name without the version it carries (e.g. "Tool 1.2.3" with version "1.2.3" gives "Tool"),
        /// trimmed of the separators left behind; the name as it is when the version is blank or not in it.
        /// </summary>
        public static string CleanSoftwareName(string name, string version)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return name?.Trim();
            }

            var cleaned = name.Trim();
            if (!string.IsNullOrWhiteSpace(version))
            {
                var at = cleaned.IndexOf(version.Trim(), StringComparison.OrdinalIgnoreCase);
                if (at > 0)
                {
                    cleaned = (cleaned.Substring(0, at) + cleaned.Substring(at + version.Trim().Length)).Replace("()", string.Empty).Replace("  ", " ");
                }
            }

            cleaned = cleaned.Trim().TrimEnd('-', '_', ',', '(', ' ');
            return cleaned.EndsWith(" v", StringComparison.OrdinalIgnoreCase) ? cleaned.Substring(0, cleaned.Length - 2).Trim() : cleaned;
        }
    }
}
