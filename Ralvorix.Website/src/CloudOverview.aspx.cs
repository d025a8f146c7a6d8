/*
 * Builds the cloud link overview for users with configUpdate permission. Page_Load reads the
 * cached scan server table and the stored cloud configuration, then GetCloudConfigOverView copies
 * the configuration's names and sync status into CloudConfigOverView and adds whether the
 * configured sync server polled recently.
 */
using System;
using System.Data;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.Cloud;

public partial class configuration_LinkWithCloudSite_CloudOverview : NoViewStatePage
{
    /// <summary>
    /// One controller and repository are shared by every request to this page.
    /// </summary>
    private static readonly CloudConfigurationController CloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());

    public CloudConfigOverview CloudConfigOverView;

    protected void Page_Load(object sender, EventArgs e)
    {
        var currentUser = LS.User.Current();
        currentUser.CheckRoleRedirect(LS.Enums.Permission.configUpdate);

        var scanServers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername", new IDbDataParameter[0]);
        var cloudConfig = CloudConfigurationController.GetConfiguration(string.Empty);
        CloudConfigOverView = GetCloudConfigOverView(cloudConfig, scanServers);
    }

    private static CloudConfigOverview GetCloudConfigOverView(CloudConfiguration cloudConfig, DataTable scanServers)
    {
        // Without a stored configuration the page gets a null overview and no server is checked.
        if (cloudConfig == null)
            return null;
        
        var syncServerStatus = false;
        
        foreach (DataRow row in scanServers.Rows)
        {
            var lastPolled = DateTime.Now;
            // The name test is an exact, case-sensitive match. A matching row whose
            // ServiceLastPolled does not parse counts as not found, and the loop goes on.
            var found = row["ServerName"].ToString() == cloudConfig.ScanningServerName &&
                        DateTime.TryParse(row["ServiceLastPolled"].ToString(), out lastPolled);

            if (found)
            {
                var t = lastPolled - DB.GetDBDate();
                // The server counts as online if it polled less than 90 seconds before the
                // database clock. Polled 60 s earlier gives -60, so true; 120 s earlier gives
                // -120, so false. The first match ends the search, and with no match the status
                // stays false.
                syncServerStatus = t.TotalSeconds > -90;
                break;
            }
        }

        var config = new CloudConfigOverview()
        {
           SiteName = cloudConfig.ClientName,
           InstallationName = cloudConfig.InstallationName,
           SyncServer = cloudConfig.ScanningServerName,
           SyncServerStatus = syncServerStatus,
           Status = cloudConfig.GetSyncStatus()
        };
        
        return config;
    }
}
