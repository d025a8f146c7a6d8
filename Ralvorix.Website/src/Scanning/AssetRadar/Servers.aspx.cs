/*
 * On every load, hands the page's server list and licence fields by reference to a shared loader
 * that fills them.
 */
#region
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.CF;
using LS.Models.AssetRadar;
#endregion
public partial class Scanning_AssetRadar_Servers : Page
{
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        // By ref, the loader may replace either field outright.
        AssetRadarServerConfig.LoadServers(ref Servers, ref Licence);
    }

    public List<AssetRadarServer> Servers = new List<AssetRadarServer>();
}
