namespace PrineMex.Utilities.MacAddresses
{
    public static class MacAddressHelper
    {
        /// <summary>
        /// True for an all-zero MAC in any notation ("000000000000", "00:00:00:00:00:00", "00-00-...").
        /// </summary>
        public static bool IsZeroMac(this string mac)
        {
            return !string.IsNullOrWhiteSpace(mac) && mac.Any(char.IsDigit)
                && mac.All(c => c == '0' || c == ':' || c == '-' || c == '.' || char.IsWhiteSpace(c));
        }
    }
}
