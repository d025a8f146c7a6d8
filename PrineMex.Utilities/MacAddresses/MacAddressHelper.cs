namespace PrineMex.Utilities.MacAddresses
{
    public static class MacAddressHelper
    {
        /// <summary>
        /// True for a missing MAC or an all-zero one in any notation ("000000000000", "00:00:00:00:00:00", "00-00-..."):
        /// the scan saves that call it store no MAC row for either.
        /// </summary>
        public static bool IsZeroMac(this string mac)
        {
            return string.IsNullOrWhiteSpace(mac)
                || mac.All(c => c == '0' || c == ':' || c == '-' || c == '.' || char.IsWhiteSpace(c));
        }
    }
}
