/*
 * Loads a report page: it checks that the current user may see reports, adds a second permission
 * check for one particular "det" request value, records the requested server name, and then has
 * Reportaspx.Report_Load fill the page's public fields by reference.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ralvorix.Reports;
using LS;
using System.Xml.Serialization;
using LS.WS;

public partial class reporttest : LS.NoViewStatePage
{
    /// <summary>
    /// Report_Load sets these fields through its ref parameters during Page_Load.
    /// </summary>
    public string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public DataTable dschanges;
    public int licensedAssets;
    public bool showExportToExcel;
    public string Servername;
    public bool ShowLifecycleDataInfoBlock;

    /// <summary>
    /// Taken from the cache whenever a page instance is constructed, before Page_Load runs.
    /// </summary>
    public License license = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.CurrentLicense);

    protected void Page_Load(object sender, System.EventArgs e) {
        User.Current().CheckRoleRedirect(Enums.Permission.SeeReports);
        // Only this exact "det" value also requires the UpdateCredentials permission.
        if(HttpContext.Current.Request["det"] == "web50scannedlicensekeys"){
            User.Current().CheckRoleRedirect(Enums.Permission.UpdateCredentials);
        }
        //Get the context and store it in a local variable:
        HttpContext c = HttpContext.Current;
        Servername = c.Request["@server"];
        // This runs only after the permission checks above.
        Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExportToExcel, ref ShowLifecycleDataInfoBlock);
    }
}
