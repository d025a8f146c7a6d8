using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// What the SCCM agent derives from the inventory it has read: the asset's address (from its adapters)
    /// and its type (from its operating system).
    /// </summary>
    public partial class SccmAsset
    {
        /// <summary>
        /// The first address of the adapters, lowest index first; null when none has one.
        /// </summary>
        public string GetIpAddress()
        {
            return SccmNetworkAdapters
                .Where(adapter => !string.IsNullOrWhiteSpace(adapter.IpAddress) && adapter.IpAddress != "0.0.0.0")
                .OrderBy(adapter => adapter.Index)
                .Select(adapter => adapter.IpAddress)
                .FirstOrDefault();
        }

        /// <summary>
        /// The asset type told by the operating system names SCCM reports; Windows when none tells another.
        /// </summary>
        public AssetTypes DetermineAssetType()
        {
            var os = string.Join(" ", OperatingSystemNameandVersion, OsCaption, OsName);

            if (os.IndexOf("Mac OS", StringComparison.OrdinalIgnoreCase) >= 0 || os.IndexOf("macOS", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return AssetTypes.Macintosh;
            }

            if (os.IndexOf("Linux", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return AssetTypes.Linux;
            }

            if (os.IndexOf("Unix", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return AssetTypes.Unix;
            }

            return AssetTypes.Windows;
        }
    }

    public partial class SccmNetworkAdapter
    {
        /// <summary>
        /// An adapter that tells neither an address nor a MAC address.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(IpAddress) && string.IsNullOrWhiteSpace(MacAddress);
    }
}
