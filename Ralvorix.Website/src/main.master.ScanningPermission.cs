/*
 * Guards pages that use this master page. Unauthenticated visitors without a custom-auth session
 * are sent to login with their return URL recorded, and users lacking the scanning permission are
 * sent to the helpdesk. Once a request passes these checks, Page_init raises the script timeout
 * and fills all the public fields in a single WS.MainMaster.Init call, which is the only place
 * this code assigns them.
 */
using LS;
using LS.Enums;
using LS.Models;
using LS.UI;
using LS.WS.Usersettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Transactions;
using System.Web;
using Enums = LS.Enums;
using Models = LS.Models;
using WS = LS.WS;

public partial class main : System.Web.UI.MasterPage
{
    public bool Updatecheck;
    public bool browsercheck;
    public DataTable dsTabs;
    public DataTable dsassetgroups;
    public DataTable dsdevices;
    public DataTable dsdomains;
    public string webversion;
    public List<Dictionary<string, string>> serviceversions;
    public DataTable dsstates;
    public DataTable dsreports;
    public bool kbenabled;
    public string banner;
    public DataTable dsassetgroupsDynamic;
    public DataTable ScanServers;
    public DataTable dsiplocation;
    public Dictionary<int, Models.HDShortcut> hdshortcuts = new Dictionary<int, Models.HDShortcut>();
    public System.Collections.Specialized.OrderedDictionary lasttickets;
    public int[] reportamounts;
    public DataTable hdSettings;
    public WS.Exclude.JsHelpdeskCache hdcache;
    public bool showrolechanges;
    public int assetCount;
    public bool sendData;
    public bool IISServer;
    public bool SQLServer;
    public License license;
    public string OS;
    public string DotNetVersion;
    public bool ShowLicenseWarning;
    public string FeatureWarningQuerystring;

    protected void Page_init(object sender, EventArgs e)
    {
        HttpContext current = HttpContext.Current;
        // A request passes when the identity is authenticated, or when a Webuser session exists
        // for a user flagged CustomAuth.
        if (!current.User.Identity.IsAuthenticated)
            if (base.Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                // The absolute URL is recorded through SetLoginReturn before the redirect to the
                // login page.
                WS.HelpdeskActions.SetLoginReturn(current.Request.Url.AbsoluteUri);
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "login.aspx");
            }
        // Authenticated users without the scanning permission are sent to the helpdesk instead of
        // the scanning pages.
        if (!LS.User.Current().IsInRole(Enums.Permission.SCANNING))
        {
            base.Response.Redirect(General.PathPrefix() + "helpdesk");
        }

        Server.ScriptTimeout = 600; //Set the maximum request time to 10 minutes
        // Each field is passed as an out argument, so every value is replaced by what Init
        // assigns, including the empty hdshortcuts dictionary from its initializer.
        WS.MainMaster.Init(sender, e, out dsTabs, out dsdomains, out dsdevices, out dsassetgroups, out browsercheck, out Updatecheck, out webversion, out serviceversions, out dsstates, out dsreports, out kbenabled, out banner, out dsassetgroupsDynamic, out ScanServers, out lasttickets, out reportamounts, out hdshortcuts, out hdSettings, out hdcache, out showrolechanges, out dsiplocation, out assetCount, out sendData, out IISServer, out SQLServer, out OS, out DotNetVersion, out license, out ShowLicenseWarning, out FeatureWarningQuerystring);
    }

    /// <summary>
    /// Repeats the login check from Page_init, but ends with CheckRoleRedirect instead of the
    /// helpdesk redirect.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        HttpContext current = HttpContext.Current;

        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            if (base.Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                WS.HelpdeskActions.SetLoginReturn(current.Request.Url.AbsoluteUri);
                current.Response.Redirect(LS.General.PathPrefix() + @"login.aspx");
            }
        }
        LS.User.Current().CheckRoleRedirect(Enums.Permission.SCANNING);
    }
}
