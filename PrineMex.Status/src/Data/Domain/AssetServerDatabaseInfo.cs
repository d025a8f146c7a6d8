/*
 * Holds an asset server's name, version and asset counts, filled by two separate queries.
 */
using System;

namespace PrineMex.Status.Data.Domain
{
    public class AssetServerDatabaseInfo
    {
        public int NewAssetsLast30Days { get; set; }
        public int TotalScannedAssets { get; set; }
        public string AssetServerName { get; set; }
        public string Version { get; set; }
    }
}
