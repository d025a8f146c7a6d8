using System.Linq;

namespace PrineMex.Utilities.Strings
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// The OS code a Windows version is stored under: its major.minor.build ("10.0.17763.5122" gives
        /// "10.0.17763"); a shorter or non-numeric version is kept as it is, a blank one gives null.
        /// </summary>
        public static string GetWindowsOsCode(string osVersion)
        {
            if (string.IsNullOrWhiteSpace(osVersion))
                return null;

            string[] parts = osVersion.Trim().Split('.');
            return parts.Length > 3 && parts.Take(3).All(p => int.TryParse(p, out _))
                ? string.Join(".", parts.Take(3))
                : osVersion.Trim();
        }
    }
}
