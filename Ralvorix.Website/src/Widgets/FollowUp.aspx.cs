using System;
using System.Data;
using System.Web.UI.HtmlControls;

/// <summary>
/// Widgets/FollowUp.aspx: the follow-ups widget (control 34: on the helpdesk tab and the
/// main tab): the flagged open tickets of the agent's teams or the agent's own, as LS.Widgets.FollowUp loads them.
/// </summary>
public partial class Widgets_FollowUp : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public string title = "";
    public string options = "";
    public DataTable tickets = new DataTable();
    public int height;
    public int report;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.FollowUp.Load(sender, e, ref WidgetForm, ref title, ref options, ref tickets, ref height, ref report);
    }
}
