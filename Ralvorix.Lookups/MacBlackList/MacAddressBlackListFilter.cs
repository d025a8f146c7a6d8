using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Ralvorix.Lookups.MacBlackList
{
    /// <summary>
    /// MAC addresses to leave alone, given as regular expressions (the installation's blacklist patterns);
    /// a MAC matches when any pattern matches it, ignoring case.
    /// </summary>
    public class MacAddressBlackListFilter(ILogger<MacAddressBlackListFilter> logger) : IMacAddressBlackListFilter
    {
        private readonly List<Regex> _patterns = new List<Regex>();

        /// <summary>
        /// Blank patterns are skipped; a pattern that is no valid regular expression is logged and skipped.
        /// </summary>
        public void AddCustomPatterns(IEnumerable<string> patterns)
        {
            foreach (var pattern in patterns ?? Enumerable.Empty<string>())
            {
                if (string.IsNullOrWhiteSpace(pattern))
                    continue;
                try
                {
                    _patterns.Add(new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, TimeSpan.FromMilliseconds(200)));
                }
                catch (ArgumentException ex)
                {
                    logger.LogWarning(ex, "MAC blacklist pattern {Pattern} is no valid regular expression; skipped", pattern);
                }
            }
        }

        public bool IsMatch(string mac)
        {
            return !string.IsNullOrEmpty(mac) && _patterns.Any(pattern => pattern.IsMatch(mac));
        }
    }
}
