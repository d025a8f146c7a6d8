using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using LS.Models.Citrix;

/// <summary>
/// Widgets/CitrixOverview.aspx: the Citrix (XenServer) overview widget (state showhosts/showguests/
/// showstorages/shownetworks/showvdi/showtemplates/defaultexpanded/height): the pools with their hosts, the hosts' guests
/// and storages, and the hosts without a pool, as LS.Widgets.CitrixOverview loads them.
/// </summary>
public partial class Widgets_CitrixOverview : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public List<CitrixPool> pools = new List<CitrixPool>();
    public List<CitrixHost> hostsWithNoPool = new List<CitrixHost>();
    public bool Showhosts;
    public bool showguests;
    public bool showstorages;
    public bool shownetworks;
    public bool showvdi;
    public bool showtemplates;
    public bool defaultexpanded;
    public string height = "auto";

    /// <summary>The edit panel's check boxes: the posted field and whether it is set.</summary>
    public KeyValuePair<string, bool>[] Options()
    {
        return new[] { new KeyValuePair<string, bool>("showhosts", Showhosts), new KeyValuePair<string, bool>("showguests", showguests),
            new KeyValuePair<string, bool>("showstorages", showstorages), new KeyValuePair<string, bool>("shownetworks", shownetworks),
            new KeyValuePair<string, bool>("showvdi", showvdi), new KeyValuePair<string, bool>("showtemplates", showtemplates),
            new KeyValuePair<string, bool>("defaultexpanded", defaultexpanded) };
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.CitrixOverview.Load(sender, e, ref WidgetForm, ref pools, ref hostsWithNoPool, ref Showhosts, ref showguests, ref showstorages,
            ref shownetworks, ref showvdi, ref showtemplates, ref defaultexpanded, ref height);
    }
}
