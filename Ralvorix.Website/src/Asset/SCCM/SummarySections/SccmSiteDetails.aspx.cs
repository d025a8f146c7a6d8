/*
 * Loads one SCCM site, named by the sccmsiteid request value, making two calls on one controller:
 * the site's assets as a table, then the site's details.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers.Sccm;
using LS.DAL;
using LS.Models.Sccm;

public partial class Asset_SCCM_SummarySections_SccmSiteDetails : System.Web.UI.Page
{
    public int sccmSiteId;
    public SccmSite sccmSiteInfo = new SccmSite();
    /// <summary>
    /// With no initializer this stays null when sccmsiteid does not parse, unlike sccmSiteInfo,
    /// which keeps an empty instance.
    /// </summary>
    public DataTable sccmSiteAssets;

    protected void Page_Load(object sender, EventArgs e)
    {
        SccmController sc = new SccmController(new SccmRepository());

        if (Int32.TryParse(Request["sccmsiteid"], out sccmSiteId))
        {
            sccmSiteAssets = sc.GetAssetsForSccmSiteId(sccmSiteId);
            sccmSiteInfo = sc.GetSccmSiteInfoBySccmSiteId(sccmSiteId);
        }
    }
}
