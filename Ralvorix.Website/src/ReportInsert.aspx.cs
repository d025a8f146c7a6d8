/*
 * Guards the page with the Assets permission check and then hands loading to Report_Load, which
 * fills the page's public fields through ref parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Newtonsoft.Json;


public partial class ReportInsert : System.Web.UI.Page
{
    public string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public System.Data.DataTable dschanges;
    public System.Data.DataTable ScanServers;
    public int licensedAssets;
    public bool showExport;
    public bool ShowLifecycleDataInfoBlock;
    /// <summary>
    /// Read from the cache once per page instance when the page object is created; the cast expects
    /// the cached item to be an LS.License.
    /// </summary>
    public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs first, before any report data is loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets);
        // ScanServers is not among the ref arguments, so nothing here sets it.
        LS.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExport, ref ShowLifecycleDataInfoBlock);
    }
}
