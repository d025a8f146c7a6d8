/*
 * Fetches the SCCM data of one asset, named by the assetid request value, through a controller
 * over a fresh repository.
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


public partial class Asset_SCCM_SummarySections_GeneralSccmInfo : System.Web.UI.Page
{
    public int assetId;
    public SccmServer sccmServerInfo = new SccmServer();
    public SccmAsset sccmAssetInfo = new SccmAsset();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing, non-numeric or out-of-range id sets assetId to 0 and skips the lookup,
        // leaving the empty default SccmAsset.
        if (Int32.TryParse(Request["assetid"], out assetId))
        {
            SccmController sc = new SccmController(new SccmRepository());
            sccmAssetInfo = sc.GetSccmInfoByAssetId(assetId);
        }
    }
}
