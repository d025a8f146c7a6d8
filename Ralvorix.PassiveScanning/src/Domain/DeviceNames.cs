using System;
using System.Text;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Shared cleanup of device names before they are reported.
    /// </summary>
    public static class DeviceNames
    {
        /// <summary>
        /// Maximum length of a reported device name.
        /// </summary>
        public const int MaxLength = 100;

        /// <summary>
        /// Removes control characters, trims padding and trailing dots, and discards empty names as well as names
        /// that are really a MAC address.
        /// </summary>
        /// <returns>The normalized name, or null when the name must be dropped.</returns>
        public static System.String Normalize(System.String candidate, System.String macAddress)
        {
            // Null, empty or whitespace-only candidates are dropped right away.
            if (string.IsNullOrWhiteSpace(candidate))
            {
                return null;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder(candidate.Length);
            foreach (char c in candidate)
            {
                if (!char.IsControl(c))
                {
                    sb.Append(c);
                }
            }

            // Trimming comes after control characters are removed, so whitespace that sat next to
            // a control character is trimmed too. Trailing dots are removed, so "host." becomes
            // "host".
            string name = sb.ToString().Trim().TrimEnd('.');
            if (name.Length == 0 || name == "(")
            {
                return null;
            }

            // Some devices put their MAC address as the hostname, which would report a garbage hostname
            if (!string.IsNullOrEmpty(macAddress) && string.Equals(DeviceNames.GetMacDigits(name), DeviceNames.GetMacDigits(macAddress), System.StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Truncation happens after the MAC check, so the comparison uses the full name.
            if (name.Length > Ralvorix.PassiveScanning.Domain.DeviceNames.MaxLength)
            {
                name = name.Substring(0, Ralvorix.PassiveScanning.Domain.DeviceNames.MaxLength);
            }

            return name;
        }

        private static string GetMacDigits(string value)
        {
            return value.Replace(":", string.Empty).Replace("-", string.Empty).Replace(".", string.Empty);
        }
    }
}
