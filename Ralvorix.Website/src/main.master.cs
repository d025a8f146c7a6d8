using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Web;

/// <summary>
/// Master page for mobile pages. It checks login before anything else and fills the public sidebar
/// fields read by the markup.
/// </summary>
public class main : System.Web.UI.MasterPage
{
    // Stuff for sidebar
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
    public Dictionary<int, LS.Models.HDShortcut> hdshortcuts = new Dictionary<int, LS.Models.HDShortcut>();
    public DataTable dsiplocation;
    public OrderedDictionary lasttickets;
    public int[] reportamounts;
    public DataTable hdSettings;
    public LS.WS.Exclude.JsHelpdeskCache hdcache;
    public bool showrolechanges;
    public int assetCount;

    public bool sendData;
    public bool IISServer;
    public bool SQLServer;
    public LS.License license;
    public string OS;
    public string DotNetVersion;
    public bool ShowLicenseWarning;
    public string FeatureWarningQuerystring;
    public List<LS.Models.Office365.Office365Organization> Office365Organizations = new List<LS.Models.Office365.Office365Organization>();
    public List<LS.Models.Exchange.ExchangeServer> ExchangeServers = new List<LS.Models.Exchange.ExchangeServer>();
    public DataTable DsCloudConfig;
    // The cloud configuration states the scan-server menu shows as errors.
    public List<LS.Models.Cloud.CloudConfigurationStatus> CloudConfigurationErrorStatuses = LS.WS.MenuNotifications.CloudConfigurationErrorStatuses;
    public bool HideCloudTab;

    /// <summary>
    /// Handles the Init event of the page control.
    /// This method will determine if the current page is accesible as a unauthenticated user.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected void Page_Init(object sender, EventArgs e)
    {
        HttpContext thisContext = HttpContext.Current;

        // If this requests isn't authenticated OR the request is authenticated, but this isn't allowed, redirect to the login page.
        if (!thisContext.User.Identity.IsAuthenticated)
        {
            // A request that is not authenticated is let through only when a session web user
            // exists and uses custom authentication.
            if (Session["Webuser"] == null)
            {
                LS.WS.HelpdeskActions.SetLoginReturn(thisContext.Request.Url.AbsoluteUri);
                Context.Response.Redirect(LS.General.PathPrefix() + "login.aspx");
            }
            else if (!LS.User.Current().CustomAuth)
            {
                LS.WS.HelpdeskActions.SetLoginReturn(thisContext.Request.Url.AbsoluteUri);
                Context.Response.Redirect(LS.General.PathPrefix() + "login.aspx");
            }
        }
        // This check runs even after a login redirect was issued above. Users without the website
        // login permission are sent to the helpdesk.
        if (!LS.User.Current().IsInRole(LS.Enums.Permission.WebsiteLogin))
        {
            Response.Redirect(LS.General.PathPrefix() + "helpdesk");
        }

        // Increase the script time-out to 600 seconds, loading the inventory can take long.
        Server.ScriptTimeout = 600;

        // Init all stuff in the left bit
        LS.WS.MainMaster.Init(sender, e, ref dsTabs, ref dsdomains, ref dsdevices, ref dsassetgroups, ref browsercheck, ref Updatecheck, ref webversion, ref serviceversions, ref dsstates, ref dsreports, ref kbenabled, ref banner, ref dsassetgroupsDynamic, ref ScanServers, ref lasttickets, ref reportamounts, ref hdshortcuts, ref hdSettings, ref hdcache, ref showrolechanges, ref dsiplocation, ref assetCount,
            ref sendData,
            ref IISServer,
            ref SQLServer,
            ref OS,
            ref DotNetVersion,
            ref license,
            ref ShowLicenseWarning,
            ref FeatureWarningQuerystring,
            ref Office365Organizations,
            ref ExchangeServers,
            ref DsCloudConfig,
            ref HideCloudTab);
    }

    /// <summary>
    /// Handles the pre init.
    /// This method will check if the user is logged in.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        HttpContext thisContext = HttpContext.Current;

        // Init repeats this same check, so it runs during PreInit first. Both blocks need to be
        // changed together.
        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            if (Session["Webuser"] == null)
            {
                LS.WS.HelpdeskActions.SetLoginReturn(thisContext.Request.Url.AbsoluteUri);
                thisContext.Response.Redirect(LS.General.PathPrefix() + "login.aspx");
            }
            else if (!LS.User.Current().CustomAuth)
            {
                LS.WS.HelpdeskActions.SetLoginReturn(thisContext.Request.Url.AbsoluteUri);
                thisContext.Response.Redirect(LS.General.PathPrefix() + "login.aspx");
            }
        }

        // Call the check to see if this page's permission is allowed
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.WebsiteLogin);
    }
}
