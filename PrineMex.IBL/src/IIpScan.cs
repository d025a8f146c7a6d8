/*
 * Declares a check of whether a given AssetTypes value is excluded.
 */
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL
{
    public interface IIpScan
    {
        bool AssetTypeIsExcluded(AssetTypes assetType);
    }
}
