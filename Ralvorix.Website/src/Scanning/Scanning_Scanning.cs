using System;
using System.Web.UI.WebControls;

/// <summary>
/// Code-behind of Scanning/Scanning.master: the report query string the report options' rescan and
/// export links carry, and whether the page is an Asset Radar log report.
/// </summary>
public partial class Scanning_Scanning : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;

    /// <summary>Captured once per page instance, before Page_Load runs.</summary>
    public string url = LS.Utils.GetEncodedQueryString();
    public bool IsAssetRadar;

    protected void Page_Load(object sender, EventArgs e)
    {
        string det = Request["det"];
        IsAssetRadar = string.Equals(det, "web50AssetRadarLogForServer", StringComparison.InvariantCultureIgnoreCase)
            || string.Equals(det, "web50AssetRadarLogForAllServers", StringComparison.InvariantCultureIgnoreCase);
    }
}
