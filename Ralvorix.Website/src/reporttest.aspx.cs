/*
 * Builds a report page for users with ViewAssets permission: it loads the scan servers, marks the
 * two AssetRadar log reports and then lets Reportaspx.Report_Load fill the public fields the
 * markup reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LS.Models;
using LS.Controllers;
using LS.DAL;
using LS.WS;
using LS;


public partial class reporttest : LS.NoViewStatePage
{
	public string url;
	public string title;
	public string reportname;
	public string dbparams;
	public bool isreadonly;
	public DataTable dschanges;
	public int licensedAssets;
	public bool showExport;

	public string Servername;
	public List<ScanServer> ScanServers = new List<ScanServer>();

	public bool IsAssetRadar = false;
	public bool IsCdrEnabled = false;
	public bool ShowLifecycleDataInfoBlock = false;

	public License license = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);

        HttpContext hc = HttpContext.Current;
		// The Request indexer looks through the query string, form, cookies and server variables,
		// so this is null when no "@server" value is sent.
		this.Servername = hc.Request["@server"];

		ScanServerController scanServerController = new ScanServerController(new ScanServerRepository());
		ScanServers = scanServerController.GetScanServers();

		//check if the report shows 'AssetRadar' log info
		if (Request["det"] == "web50AssetRadarLogForServer" || Request["det"] == "web50AssetRadarLogForAllServers")
		{
			IsAssetRadar = true;

			// The "All Scanservers" entry goes first only when there are two or more servers; with
			// one server the list stays as loaded.
			if (ScanServers.Count > 1)
				ScanServers.Insert(0, new ScanServer { ServerName = "All Scanservers" });

			IsCdrEnabled = ScanServers.Any(x => x.EnableAssetRecognition == true);
		}   
		

		// Every ref argument is written back by Report_Load, so the report fields are set only
		// after this call.
		Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExport, ref ShowLifecycleDataInfoBlock);

    }
}
