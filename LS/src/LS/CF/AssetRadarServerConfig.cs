using System;
using System.Collections.Generic;
using System.Data;
using LS.Controllers;
using LS.Enums;
using LS.Models.AssetRadar;

namespace LS.CF
{
    /// <summary>The Asset Radar servers page's data (Scanning/AssetRadar/Servers.aspx, 020).</summary>
    public static class AssetRadarServerConfig
    {
        /// <summary>Each scanning server's Asset Radar state (tsysASServers, by name) and the console's licence.</summary>
        public static void LoadServers(ref List<AssetRadarServer> servers, ref License licence)
        {
            licence = (License)CacheController.GetFromCache(CacheItem.License);
            servers = new List<AssetRadarServer>();
            DataTable dt = DB.ExecuteDataset(@"SELECT Servername, Version, IsAssetRadarEnabled, IsAssetRadarCompatible, AssetRadarCompatibleLastScanned,
                CheckAssetRadarCompatibilityNow, InstallAssetRadarDriverNow, SupportErspan, SupportUdpTunnel, SupportDhcpRelay
                FROM tsysASServers ORDER BY Servername");
            foreach (DataRow row in dt.Rows)
            {
                servers.Add(new AssetRadarServer
                {
                    Servername = row["Servername"].ToString(),
                    Version = row["Version"].ToString(),
                    Mode = row["IsAssetRadarEnabled"] == DBNull.Value ? 0 : Convert.ToInt32(row["IsAssetRadarEnabled"]),
                    IsCompatible = Flag(row["IsAssetRadarCompatible"]),
                    CompatibleLastScanned = row["AssetRadarCompatibleLastScanned"] == DBNull.Value ? null : Convert.ToDateTime(row["AssetRadarCompatibleLastScanned"]),
                    CheckCompatibilityNow = Flag(row["CheckAssetRadarCompatibilityNow"]),
                    InstallDriverNow = Flag(row["InstallAssetRadarDriverNow"]),
                    SupportErspan = Flag(row["SupportErspan"]),
                    SupportUdpTunnel = Flag(row["SupportUdpTunnel"]),
                    SupportDhcpRelay = Flag(row["SupportDhcpRelay"])
                });
            }
        }

        private static bool Flag(object value)
        {
            return value != DBNull.Value && Convert.ToBoolean(value);
        }
    }
}
