/*
 * Finds an existing asset for an incoming module or a MAC. It also weighs whether stored or
 * incoming data is more important, by asset type or by the scanners that reported it.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.OT;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL.NetworkDiscovery.OT;

public interface IDeduplicationManagerOT
{
    Asset? GetExistingAsset(Module module, Asset newAsset);

    Asset? GetExistingAsset(string mac, IDbContext context);

    bool IsExistingDataMoreImportant(int assetId, AssetTypes assetType);

    bool IsIncomingDataMoreImportant(IEnumerable<OTScannedBy> scannedBy);
}
