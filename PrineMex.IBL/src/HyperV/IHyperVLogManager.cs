/*
 * Declares the log workflow for a host asset. It checks whether the asset is scannable, scans its
 * logs with credentials, and saves the result under the host asset id with the scan start time. It
 * also purges logs by scan server, by age in days, by asset ids or by guest id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;

namespace PrineMex.IBL.HyperV;

public interface IHyperVLogManager
{
    void ScanHyperVLogs(List<SystemCredential> credentials, Asset hyperVHostAsset,
        DateTime startCurrentHyperVLogsScan, IDbContext dbContext);

    void SaveHyperVLogsOfAsset(HyperVLogScanResult hyperVLogs, int hyperVHostAssetId, DateTime startCurrentHyperVLogsScan, IDbContext context);

    void RemoveAllAndSave(string scanServer, IDbContext context);

    void RemoveOlderThanAndSave(int numberOfDays, string scanServer, IDbContext context);

    void RemoveAndCleanupHyperVLogForAssetIds(List<int> assetIds, IDbContext context);

    void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context);

    bool AssetIsHyperVLogScannable(Asset asset, IDbContext dbContext);
}
