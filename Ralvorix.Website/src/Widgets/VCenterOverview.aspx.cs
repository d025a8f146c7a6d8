using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using LS.Models.vCenter;

/// <summary>
/// Widgets/VCenterOverview.aspx: the vCenter overview widget (state showhosts/showguests/
/// showstorages/shownetworks/defaultexpanded/height): each vCenter's datacenters with their hosts (in their clusters),
/// the hosts' guests, datastores and networks, as LS.Widgets.VCenterOverview loads them.
/// </summary>
public partial class Widgets_VCenterOverview : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public List<VCenter> vCenters = new List<VCenter>();
    public bool Showhosts;
    public bool showguests;
    public bool shownetworks;
    public bool showstorages;
    public bool defaultexpanded;
    public string height = "auto";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.VCenterOverview.Load(sender, e, ref WidgetForm, ref vCenters, ref Showhosts, ref showguests, ref shownetworks, ref showstorages,
            ref defaultexpanded, ref height);
    }

    /// <summary>A datacenter's hosts: those in its clusters and its own.</summary>
    public static IEnumerable<Esxi> Hosts(DataCenter datacenter)
    {
        return (datacenter.HostClusters ?? new List<EsxiCluster>()).SelectMany(c => c.Hosts ?? new List<Esxi>())
            .Concat(datacenter.Hosts ?? new List<Esxi>());
    }
}
