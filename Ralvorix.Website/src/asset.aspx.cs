/*
 * Code-behind for an asset page: on load it takes the cached license, builds the feature-gating
 * query string from it, and, if the master's asset table has rows, passes the page's tables to a
 * shared loader that fills them and sets AssetDashboard. If no rows are found, the tables stay
 * empty and AssetDashboard keeps its default false.
 */
using System.Data;
using System.Web.Profile;

public class asset : LS.NoViewStatePage
{
	protected DefaultProfile Profile
	{
		get { return (DefaultProfile)Context.Profile; }
	}

	protected ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax)Context.ApplicationInstance; }
	}

	/// <summary>
	/// Hides the base Master with the typed master, whose DsAsset the load checks and passes on by
	/// ref.
	/// </summary>
	public new ASP.asset_master Master
	{
		get { return (ASP.asset_master)base.Master; }
	}

	public string featureGatingQuerystring;
	public bool AssetDashboard;

	/// <summary>
	/// These tables start empty and go to the loader by ref, so it can fill or replace them.
	/// </summary>
	public DataTable DsEvents = new DataTable();
	public DataTable DsEvents1comp = new DataTable();
	public DataTable DsGroups = new DataTable();

	public DataTable DsHyperVGuest = new DataTable();
	public DataTable DsMacPartition = new DataTable();
	public DataTable DsSSHvolumes = new DataTable();
	public DataTable DsWhichVmwareHost = new DataTable();
	public DataTable DsWarranty = new DataTable();
	public DataTable DsUps = new DataTable();
	public DataTable DsAntivirus = new DataTable();
	public DataTable DsAntivirusSoftware = new DataTable();
	public LS.License License;

	public int Tel;
	public System.Globalization.NumberStyles numberStyle;
	public DataTable DsWhichHyperVHost = new DataTable();

	/// <summary>Loads what the summary shows of the asset the master loaded (none for an asset that doesn't exist).</summary>
	protected void Page_Load(object sender, System.EventArgs e)
	{
		License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
		featureGatingQuerystring = LS.WS.MainMaster.FeatureWarningQuerystring(License);
		// Returning here still leaves License and featureGatingQuerystring set.
		if (Master.DsAsset.Rows.Count == 0)
			return;
		LS.WS.AssetPageActions.Load(sender, e, ref DsEvents, ref DsEvents1comp, ref DsGroups, out AssetDashboard, ref DsWhichVmwareHost, ref DsWhichHyperVHost,
			ref DsSSHvolumes, ref DsMacPartition, ref DsHyperVGuest, ref DsWarranty, ref Master.DsAsset, ref DsUps, ref DsAntivirus, ref DsAntivirusSoftware);
	}
}
