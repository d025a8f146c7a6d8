using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>
    /// A scanning server. Computerscanned is null when no count is available.
    /// </summary>
    public class ScanServer
    {
        public string ServerName { get; set; }
        public bool Is64bit { get; set; }
        public int? Computerscanned { get; set; }
        /// <summary>Whether the server recognises the assets it finds (tsysASServers.EnableAssetRecognition).</summary>
        public bool EnableAssetRecognition { get; set; }
        /// <summary>Whether the server tracks the assets' warranties (tsysASServers.enableWarrantyScanning).</summary>
        public bool EnableWarrantyScanning { get; set; }
        /// <summary>Whether the server fetches the updates for the others (tsysASServers.IsAutoUpdateFetcher).</summary>
        public bool IsAutoUpdateFetcher { get; set; }
        /// <summary>When the server's service last polled the database (tsysASServers.Servicelastpolled).</summary>
        public System.DateTime ServiceLastPolled { get; set; }
        /// <summary>The server's service version (tsysASServers.Version).</summary>
        public string Version { get; set; }
    }

    /// <summary>
    /// A status snapshot of a scan server. LastScans starts empty so it never needs a null check.
    /// </summary>
    public class ScanserverInfo
    {
        public List<CurrentScan> LastScans;
        public bool IsRunning;
        public ScanServer Scanserver;
        public int TotalScansProcessing;
        public int TotalScanqueue;
        public int DiscoveredAssets;
        public ScanserverInfo()
        {
            LastScans = new List<CurrentScan>();
        }
    }
}
