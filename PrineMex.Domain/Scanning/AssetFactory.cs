using PrineMex.Utilities.Collections.Chains;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.Domain.Scanning
{
    /// <summary>
    /// Makes a new ScanningAsset with an empty MAC address collection (an ordered set: each address once, in the
    /// order found).
    /// </summary>
    public class AssetFactory : IAssetFactory
    {
        public ScanningAsset Create()
        {
            return new ScanningAsset { MacAddresses = new MacAddressCollection(new OrderedSetChain<string>()) };
        }
    }
}
