using System;
using System.Data;
using System.Web.UI.HtmlControls;

/// <summary>
/// Widgets/Tickets.aspx: the tickets widget (control 31: on the helpdesk tab and the
/// main tab): the ticket counts per state of the agent's assigned tickets, teams or all tickets, as LS.Widgets.Tickets
/// loads them.
/// </summary>
public partial class Widgets_Tickets : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public string title = "";
    public string type = "";
    public DataTable data = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.Tickets.Load(sender, e, ref WidgetForm, ref title, ref type, ref data);
    }
}
