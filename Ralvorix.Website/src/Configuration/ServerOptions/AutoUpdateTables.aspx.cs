/*
 * Gathers the data for an auto-update status page in one loader call during page load, after a
 * read-permission check. Results land straight in the page's public fields, where the page's
 * markup can read them.
 */
using LS;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Web;

public partial class configuration_ServerOptions_AutoUpdateTables : System.Web.UI.Page
{
    /// <summary>
    /// Starts as an empty list rather than null, as do the other two lists, so each already holds
    /// an instance before being passed by ref.
    /// </summary>
    public List<ScanServer> Servers = new List<ScanServer>();
    public List<AutoUpdate> AvailableUpdates = new List<AutoUpdate>();
    public List<AutoUpdateHistory> AutoUpdateHistory = new List<AutoUpdateHistory>();
    public bool DisableTriggerCheckUpdatesButton;
    public bool DisableTriggerAutoUpdateButton;
    public bool FetcherServerDown;
    public string FetcherServerName;
    public bool CheckCriticalUpdates;
    public bool CheckNonCriticalUpdates;
    public string LastTimeCheckedForUpdates;
    public string AutoUpdateFeedbackMessage;
    public bool FetchingUpdates;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the loader, so the role check comes before any data is fetched.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);

        // Each field is passed by ref, so the loader writes results directly into this page;
        // arguments are matched by position and must follow the loader's parameter order.
        LS.WS.AutoUpdateData.Load(ref Servers, ref AvailableUpdates, ref AutoUpdateHistory, ref DisableTriggerCheckUpdatesButton, ref DisableTriggerAutoUpdateButton, ref FetcherServerDown, ref FetcherServerName, ref CheckCriticalUpdates, ref CheckNonCriticalUpdates, ref LastTimeCheckedForUpdates, ref AutoUpdateFeedbackMessage, ref FetchingUpdates);
    }
}
