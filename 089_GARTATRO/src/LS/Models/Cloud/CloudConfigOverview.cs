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
        /// <summary>The service's cloud link of the scan server (the latest when none is named), or null without a link.</summary>
        public CloudConfiguration GetConfiguration(string serverName)
        {
            DataTable table = DB.ExecuteDataset(@"SELECT TOP 1 CloudConfigurationID, ClientName, InstallationName, ScanningServerName, Status, FeedbackMessage, LastSyncedDateTime
                FROM CloudConfiguration WHERE ISNULL(IsDeleted, 0) = 0" + (string.IsNullOrEmpty(serverName) ? "" : " AND ScanningServerName = @serverName") + " ORDER BY CloudConfigurationID DESC",
                DB.NewDBParameter("@serverName", serverName ?? ""));
            if (table.Rows.Count == 0)
                return null;
            DataRow row = table.Rows[0];
            // The service stores its CloudConfigurationStatus by number.
            int.TryParse(row["Status"].ToString(), out int status);
            return new CloudConfiguration
            {
                CloudConfigurationId = (int)row["CloudConfigurationID"],
                ClientName = row["ClientName"].ToString(),
                InstallationName = row["InstallationName"].ToString(),
                ScanningServerName = row["ScanningServerName"].ToString(),
                Status = (CloudConfigurationStatus)status,
                FeedbackMessage = row["FeedbackMessage"].ToString(),
                LastSyncedDateTime = row["LastSyncedDateTime"] as DateTime?
            };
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
