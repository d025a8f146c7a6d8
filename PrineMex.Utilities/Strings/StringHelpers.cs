using System.Text.RegularExpressions;

namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// String helpers the scanners call on PrineMex.Utilities.Strings.StringHelpers (075's VMware
    /// managers call RemoveJunk as well).
    /// </summary>
    public static partial class StringHelpers
    {
        /// <summary>
        /// Matches a text made of digits only (at least one), e.g. "20378" but not "20L7" or "".
        /// </summary>
        public static readonly Regex DigitsOnlyRegex = new Regex(@"^[0-9]+$", RegexOptions.Compiled);

        /// <summary>
        /// Turns control characters (tabs, line breaks, NULs) into blanks, folds runs of blanks
        /// into one and trims, e.g. "Intel(R) Xeon(R) CPU\t  E5-2670\n" gives
        /// "Intel(R) Xeon(R) CPU E5-2670". Null stays null.
        /// </summary>
        public static string RemoveJunk(this string value)
        {
            if (value == null)
            {
                return null;
            }

            return Regex.Replace(Regex.Replace(value, @"\p{C}", " "), " {2,}", " ").Trim();
        }

        /// <summary>
        /// Escapes a value for use inside double quotes in bash: backslash, double quote, dollar
        /// and backtick get a backslash, so the value reaches the command unchanged.
        /// </summary>
        public static string EscapeBashString(string value)
        {
            return Regex.Replace(value ?? "", "[\\\\\"$`]", "\\$0");
        }

        /// <summary>
        /// Replaces only the first occurrence of find (ordinal); text without it comes back as is.
        /// </summary>
        public static string ReplaceFirstOccurance(string text, string find, string replacement)
        {
            int at = text.IndexOf(find, StringComparison.Ordinal);
            return at < 0 ? text : text.Substring(0, at) + replacement + text.Substring(at + find.Length);
        }

        /// <summary>
        /// Replaces only the first occurrence of find under the given comparison.
        /// </summary>
        public static string ReplaceFirst(this string text, string find, string replacement, StringComparison comparison)
        {
            int at = text.IndexOf(find, comparison);
            return at < 0 ? text : text.Substring(0, at) + replacement + text.Substring(at + find.Length);
        }

        /// <summary>
        /// Normalises an ADSI/LDAP path: lower case, no blanks around the commas and equals signs of
        /// its dc= and ou= parts, trimmed; null gives "".
        /// </summary>
        public static string FixAdsiPath(this string adsi)
        {
            return adsi == null ? "" : Regex.Replace(adsi.ToLowerInvariant(), @" ?, ?(dc|ou) ?= ?", ",$1=").Trim();
        }
    }
}
