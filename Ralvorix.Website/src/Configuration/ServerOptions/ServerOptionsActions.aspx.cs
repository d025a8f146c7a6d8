/*
 * Checks that the current user holds the Administration permission, then fills the page's public
 * fields from one shared loader call. The fields stay null or default until Page_Load runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using LS;
using LS.Models;
using LS.Enums;

public class configuration_ServerOptions_ServerOptionsActions : NoViewStatePage
{
    protected System.Web.UI.HtmlControls.HtmlForm FetcherForm;
    protected System.Web.UI.HtmlControls.HtmlForm manualUpdateForm;
    protected System.Web.UI.HtmlControls.HtmlForm maintenancePeriodFrm;
    protected System.Web.UI.HtmlControls.HtmlForm checkWarrantyPrerequisitesForm;

    public List<ScanServer> Fetchers;
    public string Action;
    public int ScanServerCount;
    public string CurrentServerName;
    public string Version;
    public DateRange AutoUpdateMaintenanceWindow;
    /// <summary>
    /// Unlike Fetchers, which starts null, ScanServers starts as an empty list; because it is
    /// passed by ref, the loader may fill it or replace it.
    /// </summary>
    public List<ScanServer> ScanServers = new List<ScanServer>();
    public string ServerName;
    public ScanServer WarrantyTracker;
    public bool ServiceDown;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any data is loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administration);

        // Each field is passed by ref, so the loader writes its results straight into this page's
        // fields.
        LS.CF.ServerOptionsActions.Load(
            ref Fetchers,
            ref Action,
            ref ScanServerCount,
            ref CurrentServerName,
            ref Version,
            ref AutoUpdateMaintenanceWindow,
            ref ServerName,
            ref ServiceDown,
            ref ScanServers,
            ref WarrantyTracker
        );
    }
}
