/*
 * Looks up one asset's SCCM record on page load, using the same assetid parsing and controller
 * call as the general info section.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.Sccm;
using LS.DAL;
using LS.Models.Sccm;

public partial class Asset_SCCM_SummarySections_sccmnetworkadapterinfo : System.Web.UI.Page
{
    public int assetId;
    public SccmAsset sccmAssetInfo = new SccmAsset();

    protected void Page_Load(object sender, EventArgs e)
    {
        // If parsing fails, no query runs and sccmAssetInfo keeps its empty default instance.
        if (Int32.TryParse(Request["assetid"], out assetId))
        {
            SccmController sc = new SccmController(new SccmRepository());
            sccmAssetInfo = sc.GetSccmInfoByAssetId(assetId);
        }
    }
}
