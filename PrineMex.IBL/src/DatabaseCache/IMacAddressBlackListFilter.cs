using PrineMex.Utilities.Filters;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// MAC address black list (tsysmacblacklist)
    /// </summary>
    public interface IMacAddressBlackListFilter : IFilter<string>
    {
        /// <summary>
        /// Determines whether this filter has any match with the mac addresses.
        /// </summary>
        /// <param name="macAddresses">MAC addresses, not formatted via PrineMex.Utilities.MacUtilities.FormatMac.</param>
        /// <returns><c>true</c> if match; otherwise, <c>false</c>.</returns>
        bool IsMatch(List<string> macAddresses);
        /// <summary>
        /// Filters the specified mac address based on this filter
        /// </summary>
        /// <param name="macAddress">The mac address, not formatted via PrineMex.Utilities.MacUtilities.FormatMac</param>
        /// <returns></returns>
        string Filter(string macAddress);
    }
}
