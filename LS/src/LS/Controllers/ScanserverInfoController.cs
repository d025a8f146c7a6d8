/*
 * Collects a status snapshot of the scanning side: the first scan server, whether its service is
 * running, the processing and queue counts, recent scans and the discovered asset count. All three
 * repositories are given at construction. Each GetScanserverInfo call queries them in turn and
 * keeps nothing between calls.
 */
using System;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    public class ScanserverInfoController
    {
        private readonly  ScanServerRepository _scanServerRepository;
        private readonly CurrentScanRepository _currentScanRepository;
        private readonly AssetRepository _assetRepository;

        /// <summary>
        /// This is the only constructor, so callers must supply all three repositories. A null one
        /// throws ArgumentException with the parameter name as its message.
        /// </summary>
        public ScanserverInfoController(ScanServerRepository scanServerRepository, CurrentScanRepository currentScanRepository, AssetRepository assetRepository)
        {
            _scanServerRepository = scanServerRepository ?? throw new ArgumentException(nameof(scanServerRepository));
            _currentScanRepository = currentScanRepository ?? throw new ArgumentException(nameof(currentScanRepository));
            _assetRepository = assetRepository ?? throw new ArgumentException(nameof(assetRepository));
        }

        /// <summary>
        /// Builds a status summary for the first scan server. When no server exists, Scanserver is
        /// null and ServiceDown gets a null name.
        /// </summary>
        public ScanserverInfo GetScanserverInfo()
        {
            var info = new ScanserverInfo();
            // Passing 1 asks for at most one server.
            var scanservers = _scanServerRepository.GetScanServers(1);
            info.Scanserver = scanservers.Count > 0 ? scanservers[0] : null;
            info.IsRunning = !General.ServiceDown(info.Scanserver?.ServerName);
            info.TotalScansProcessing = _currentScanRepository.GetTotalScansProcessing();
            info.TotalScanqueue = _currentScanRepository.GetTotalScanQueue();
            // Only the five most recent scans are included.
            info.LastScans = _currentScanRepository.GetCurrentScans(5);
            info.DiscoveredAssets = _assetRepository.GetAssetCount();
            return info;
        }
    }
}
