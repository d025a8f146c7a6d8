/*
 * Maps a discovered hub device to an asset and merges new asset data into an existing asset.
 */
using PrineMex.Domain;

namespace PrineMex.IBL.NetworkDiscovery;

public interface IDataMapper
{
    Asset MapDeviceToAsset(Discovery.Model.Proto.Hub.Device device, DateTime currentDbDateTime);

    Asset UpdateAsset(Asset existingAsset, Asset newAsset);
}
