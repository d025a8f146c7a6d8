using System;
using System.Data;
using LS.Models.Cloud;

namespace LS.Models.Cloud
{
    /// <summary>The cloud link's overview page (configuration/LinkWithCloudSite/CloudOverview.aspx): what it shows of the link.</summary>
    public class CloudConfigOverview
    {
        public string SiteName { get; set; }
        public string InstallationName { get; set; }
        public string SyncServer { get; set; }
        /// <summary>Whether the syncing scan server polled within the last 90 seconds.</summary>
        public bool SyncServerStatus { get; set; }
        public string Status { get; set; }
    }

    /// <summary>The service's cloud link (its CloudConfiguration row): the installation's name and the last sync.</summary>
    public partial class CloudConfiguration
    {
        public string InstallationName { get; set; }
        public DateTime? LastSyncedDateTime { get; set; }

        /// <summary>The link's state as the overview shows it, with the time of the last sync when there was one.</summary>
        public string GetSyncStatus()
        {
            return LastSyncedDateTime.HasValue ? Status + " (last synced " + LastSyncedDateTime.Value.ToString("yyyy-MM-dd HH:mm") + ")" : Status.ToString();
        }
    }
}

namespace LS.DAL
{
    public partial class CloudConfigurationRepository
    {
        /// <summary>The service's cloud link of the scan server (the latest when none is named), or null without a link; a link
        /// being unlinked (IsDeleted) is returned until the service removes it, as the pages show it as unlinking.</summary>
        public CloudConfiguration GetConfiguration(string serverName)
        {
            DataTable table = DB.ExecuteDataset(@"SELECT TOP 1 * FROM CloudConfiguration" + (string.IsNullOrEmpty(serverName) ? "" : " WHERE ScanningServerName = @serverName") + " ORDER BY CloudConfigurationID DESC",
                DB.NewDBParameter("@serverName", serverName ?? ""));
            return table.Rows.Count == 0 ? null : CloudConfiguration.FromRow(table.Rows[0]);
        }
    }
}

namespace LS.Controllers
{
    public partial class CloudConfigurationController
    {
        public CloudConfiguration GetConfiguration(string serverName)
        {
            return _enterpriseCloudRepository.GetConfiguration(serverName);
        }
    }
}
