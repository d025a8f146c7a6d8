/*
 * Serves a report page: once the current user passes the Use permission check, a shared loader
 * fills this page's public fields through ref arguments, so their values come from that call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class ReportInsert : System.Web.UI.Page
{
	public string url;
	public string title;
    public string reportname;
    public string dbparams;
	public bool isreadonly = false;
	public DataTable dschanges;
    public DataTable ScanServers;
	/// <summary>
	/// Fetched from the cache as each page instance is built, before Page_Load runs; a cached item
	/// of another type makes the cast throw.
	/// </summary>
	public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
	public int licensedAssets = 0;

	protected void Page_Load(object sender, EventArgs e)
	{

		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Use);

		LS.WS.Reportaspx.Report_Load(sender, e, ref url, ref title,ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets);
	}
}
