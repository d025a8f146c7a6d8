/*
 * Builds one page of a scan server list for users with the EditDefaults permission. Page 0 fetches
 * one fewer server and puts the cloud-syncing server first, so it still holds at most Top entries.
 * It also loads the total count, the cloud configuration, the notifications kept in application
 * state, the platform's minimum version and the database time for the markup. ConvertSecondsToDHM
 * turns the config's pending changes into an estimated sync time.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using LS;
using LS.Authentication;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;
using LS.Utility;

public partial class configuration_LinkWithCloudSite_Scanservers : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;
    public List<LS.Models.Notification> ScanServerNotifications;
    public List<LS.Models.ScanServer> ScanServers = new List<LS.Models.ScanServer>();
    public int Page;
    public int Amount;
    /// <summary>
    /// Page size; page 0 keeps one slot for the cloud-syncing server.
    /// </summary>
    public readonly int Top = 10;
    public string MinVersion = "";
    public DateTime DbDateTime;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditDefaults);

        // A missing or empty "page" value means page 0; a non-numeric value makes int.Parse throw.
        Page = string.IsNullOrEmpty(Request["page"]) ? 0 : int.Parse(Request["page"]);
        var controller = new ScanServerController(new ScanServerRepository());
        ScanServers = controller.GetScanServers(Page == 0 ? Top - 1 : Top,Page,true);
        if (Page == 0)
        {
            var cloudSyncServer = controller.GetCloudSyncingScanServer();
            ScanServers.Insert(0, cloudSyncServer);
        }
        
        Amount = controller.GetScanServerCount();
        CloudConfig = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration(String.Empty);
        // Copies the application-level list so this request works on its own list; a missing entry
        // gives an empty list.
        ScanServerNotifications = new List<LS.Models.Notification>((List<LS.Models.Notification>)Application["scanserverlist"] ?? new List<LS.Models.Notification>());

        try
        {
            //get the platform ralvorix version
            var auth = new AuthenticationManager();
            var platformVersion = auth.GetPlatformRalvorixVersion();           
            // A null result shows "Unknown"; if the call throws, the error is logged and
            // MinVersion stays empty.
            MinVersion = (platformVersion != null) ? platformVersion.Version : "Unknown";

        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex);
        }
        DbDateTime = LS.DB.GetDBDate();
    }

    protected string ConvertSecondsToDHM()
    {
        var retVal = string.Empty;
        const int secondsInDay = 86400;
        const int secondsInHour = 3600;
        const int secondsInMinute = 60;

        if (CloudConfig.JournalSyncInterval != null &&  CloudConfig.JournalSyncBatch != null)
        {
            // Example: 500 changes × 60 s interval / 100 per batch = 300 s, which prints "5m". A
            // null change count counts as zero.
            var value = (CloudConfig.NumberOfChangesForNextSync*CloudConfig.JournalSyncInterval)/CloudConfig.JournalSyncBatch ?? 0;

            // Example: 93,784 s gives 1 day, then 7,384 s left gives 2 hours, and 184 s gives 3
            // minutes, printed "1d 2h 3m".
            var days = System.Math.Floor((decimal)(value / secondsInDay));
            var hours = System.Math.Floor((decimal)((value % secondsInDay) / secondsInHour));
            var minutes = System.Math.Floor((decimal)((value % secondsInHour) / secondsInMinute));

            var d = days > 0 ? days + "d " : string.Empty;
            var h = hours > 0 ? hours + "h " : string.Empty;
            var m = minutes > 0 ? minutes + "m" : string.Empty;

            retVal = d + h + m;
        }

        // A null interval or batch, or a total under a minute, prints "0m".
        if (string.IsNullOrWhiteSpace(retVal))
            retVal = "0m";
        return retVal;
    }
}
