/*
 * Fetches the SCCM server record tied to one asset, whose id comes from the assetid request value.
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

public partial class Asset_SCCM_SummarySections_SccmSites : System.Web.UI.Page
{
    public int assetId;
    public SccmServer sccmServerInfo = new SccmServer();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An unparsable id leaves assetId at 0 and sccmServerInfo as its empty default.
        if (Int32.TryParse(Request["assetid"], out assetId))
        {
            SccmController sc = new SccmController(new SccmRepository());
            sccmServerInfo = sc.GetSccmServerByAssetId(assetId);
        }
    }
}
