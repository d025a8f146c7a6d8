using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The console's heartbeat (helpdesk/RefreshCache.aspx) as the site's user, a configurer on the fresh database: the
    /// asset count the asset limit is checked with, and the scan servers' state that the background loop it starts
    /// (HelpdeskActions.RefreshCacheData) reads from tsysASServers (the seed's server never polled: offline).
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class HeartbeatTests
    {
        private readonly ConsoleSite _site;

        public HeartbeatTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheHeartbeatCountsAssetsAndItsLoopListsOfflineScanServers()
        {
            string name = "heartbeat-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype) VALUES (@p0, @p0, -1); SELECT SCOPE_IDENTITY()", name));
            try
            {
                JObject beat = JObject.Parse(_site.Fetch("/helpdesk/RefreshCache.aspx"));
                Assert.Equal(Convert.ToInt32(_site.Sql("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208")), (int)beat["AssetCount"]);
                string server = (string)_site.Sql("SELECT TOP 1 Servername FROM tsysASServers WHERE Servicelastpolled IS NULL");
                for (int i = 0; i < 30 && !beat["ScanServerNotifications"].Any(n => (string)n["Title"] == "Scanserver " + server + " is offline"); i++)
                {
                    Thread.Sleep(1000);
                    beat = JObject.Parse(_site.Fetch("/helpdesk/RefreshCache.aspx"));
                }
                Assert.Contains(beat["ScanServerNotifications"], n => (string)n["Title"] == "Scanserver " + server + " is offline");
            }
            finally
            {
                _site.Sql("DELETE FROM tblAssets WHERE AssetID = @p0", id);
            }
        }
    }
}
