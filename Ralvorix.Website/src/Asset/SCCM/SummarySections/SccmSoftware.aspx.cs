/*
 * Loads one asset's SCCM record, keyed by the assetid request value, through a controller over a
 * new repository.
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

public partial class Asset_SCCM_SummarySections_sccmsoftware : System.Web.UI.Page
{
    public int assetId;
    public SccmAsset sccmAssetInfo = new SccmAsset();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Request[] checks the query string, form, cookies and server variables; without a
        // parsable id no lookup runs.
        if (Int32.TryParse(Request["assetid"], out assetId))
        {
            SccmController sc = new SccmController(new SccmRepository());
            sccmAssetInfo = sc.GetSccmInfoByAssetId(assetId);
        }
    }
}
