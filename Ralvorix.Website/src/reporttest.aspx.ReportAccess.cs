/*
 * Guards a report page behind a report permission, adding a second permission check for one value
 * of the det request parameter, then stores the requested server name and passes most public
 * fields by reference to one load call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using Tt = LS.WS.Reportaspx;

public partial class reporttest : LS.NoViewStatePage
{
    public string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public DataTable dschanges;
    public LS.License license = (LS.License)CacheController.GetFromCache(Enums.CacheItem.License);

    public int licensedAssets;
    public bool showExportToExcel;
    public String Servername;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.Report_Access);

        if (HttpContext.Current.Request["det"] == "web50scannedlicensekeys")
            User.Current().CheckRoleRedirect(Enums.Permission.Scanned_license_key_Access);

        HttpContext var_dump = HttpContext.Current; 
        // The request indexer searches the query string, form, cookies and server variables in
        // turn, and yields null when @server is absent.
        Servername = var_dump.Request["@server"];

        // Fields passed by ref may be assigned by this call; Servername and license are not
        // passed.
        Tt.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExportToExcel);
    }
}
