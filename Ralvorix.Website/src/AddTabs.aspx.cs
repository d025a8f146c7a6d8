using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// AddTabs.aspx: the dashboard's add-tab page, as LS.WS.AddTabs handles it: the tab name (txtTabs,
/// filled from tabid when given) and the global check box; a post with the name's checksum adds the tab and answers its id.
/// </summary>
public partial class AddTabs : LS.NoViewStatePage
{
    protected HtmlInputText txtTabs;
    protected CheckBox isGlobal;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.AddTabs.Load(sender, e, txtTabs, isGlobal);
    }
}
