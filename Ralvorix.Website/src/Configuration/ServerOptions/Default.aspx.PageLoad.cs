/*
 * Fills public fields with database server, fetcher and auto-update settings for the server
 * options page during page load, after a read-permission check.
 */
using LS;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Web;

public partial class Configuration_Serveroptions_Default : NoViewStatePage
{
    public string ServerName;
    public string Fetcher;
    public bool ServerDown = false;
    public bool AreAutoUpdatesEnabled = false;
    public DateRange AutoUpdateMaintenancePeriod;
    /// <summary>
    /// Unlike the other fields here it has no initializer, so it stays null until the loader
    /// assigns it.
    /// </summary>
    public List<ScanServer> Servers;
    public int AutoUpdateHistoryCount = 0;
    public bool HasCloudConfiguration = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);

        // Passed by ref and matched by position, so reordering these arguments would put values
        // into the wrong fields.
        LS.CF.DatabaseServer.Load(ref ServerName, ref Servers, ref Fetcher, ref ServerDown, ref AreAutoUpdatesEnabled, ref AutoUpdateMaintenancePeriod, ref AutoUpdateHistoryCount, ref HasCloudConfiguration);
    }
}
