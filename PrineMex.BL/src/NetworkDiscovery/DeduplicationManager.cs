/*
 * Finds a stored asset that matches a newly mapped one, and persists assets, opening a separate
 * database context for each call and disposing it when the call ends. Matching tries the MAC
 * address, then the serial number, then the asset's unique key, and returns the first hit.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IDL;

namespace PrineMex.BL.NetworkDiscovery;

public class DeduplicationManager(
    IDbContextFactory dbContextFactory,
    IAssetRepository assetRepository,
    IAssetCustomRepository assetCustomRepository) : IDeduplicationManager
{
    public Asset? GetExistingAsset(Asset newAsset)
    {
        using var contextManager = new ContextManager(dbContextFactory);

        var existingAssetByMac = GetExistingAsset(newAsset.Mac, contextManager.Context);
        if (existingAssetByMac is not null)
            return existingAssetByMac;

        // Reads AssetCustom[0], so the new asset must carry at least one custom record, which
        // MapDeviceToAsset provides.
        var existingAssetsBySerial = assetRepository.GetAssetsBySerial(newAsset.AssetCustom[0].Serialnumber, contextManager.Context);
        if (existingAssetsBySerial.Count > 0)
        {
            if (existingAssetsBySerial.Count == 1)
                return existingAssetsBySerial[0];

            // With several serial matches, keep those with a blank MAC or with a custom record
            // whose scanned serial equals the new serial. Only exactly one survivor counts;
            // otherwise the search falls through to the unique-key lookup.
            var existingAssetBySerialWithSameMac = existingAssetsBySerial
                .Where(assetCustom =>
                    string.IsNullOrWhiteSpace(assetCustom.Mac) ||
                    assetCustom.AssetCustom.Exists(x => x.SerialNumberScanned == newAsset.AssetCustom[0].Serialnumber))
                .ToList();
            if (existingAssetBySerialWithSameMac.Count == 1)
                return existingAssetBySerialWithSameMac[0];
        }

        return assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, contextManager.Context);
    }

    public Asset? GetExistingAsset(string mac, Ralvorix.EF.Toolkit.IDbContext context)
    {
        return assetRepository.GetAssetByMacAddress(mac, context);
    }

    public void SaveAsset(Asset asset)
    {
        using var contextManager = new ContextManager(dbContextFactory);

        assetRepository.AddOrUpdateAndSave(asset, contextManager.Context);
        assetCustomRepository.AddOrUpdateAndSave(asset.AssetCustom, contextManager.Context);
    }
}
