using System.Text.RegularExpressions;

namespace LS
{
    /// <summary>Format checks of imported values.</summary>
    public static class RegexValidation
    {
        private static readonly Regex Ipv4Pattern = new Regex(@"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$");
        private static readonly Regex MacPattern = new Regex(@"^([0-9A-Fa-f]{2}[:-]){5}[0-9A-Fa-f]{2}$|^[0-9A-Fa-f]{12}$");

        /// <summary>A dotted IPv4 address such as 192.168.0.1.</summary>
        public static bool IPv4(string value)
        {
            return value != null && Ipv4Pattern.IsMatch(value.Trim());
        }

        /// <summary>A MAC address as six hex pairs split by ':' or '-', or twelve hex digits.</summary>
        public static bool MAC(string value)
        {
            return value != null && MacPattern.IsMatch(value.Trim());
        }
    }
}
