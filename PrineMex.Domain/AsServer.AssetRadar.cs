namespace PrineMex.Domain
{
    /// <summary>
    /// The server's Asset Radar state and counters as the cloud reports them (the cloud link's
    /// AssetRadarMessageHandler sets and clears them; columns of the same names in tblAssets_ServerConfig).
    /// </summary>
    public partial class AsServer
    {
        public bool InitialDone { get; set; }
        public int TotalQueries { get; set; }
        public int QueriesDone { get; set; }
        public int UnresolvedQueries { get; set; }
        public int PhCount { get; set; }
        public int RecentLinksCount { get; set; }
        public int CountHReceivedLast6H { get; set; }
        public int CountHReceivedLas24H { get; set; }
        public int AccHReceivedLast6H { get; set; }
        public int AccHReceivedLas24H { get; set; }
        public int CountCImported { get; set; }
        public int CountCName { get; set; }
        public int CountCDomain { get; set; }
        public int CountCIP { get; set; }
        public int CountCTelemetry { get; set; }
        public int CountCOwner { get; set; }
        public int CountCOS { get; set; }
        public int CountCMAC { get; set; }
        public int TelemetryTotalCpuCores { get; set; }
        public int TelemetryCountCpuCores { get; set; }
        public int TelemetryCountRam { get; set; }
        public int TelemetryCountDiskSpace { get; set; }
        public long TelemetryTotalRam { get; set; }
        public long TelemetryTotalDiskSpace { get; set; }
        public double TelemetryAverageUsedCpuPercentage { get; set; }
        public double TelemetryAverageUsedRamPercentage { get; set; }
        public double TelemetryAverageUsedDiskSpacePercentage { get; set; }
    }
}
