using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/TicketUpdates.aspx: the ticket changes widget (control 33: on the helpdesk tab
/// and the main tab): the choice of changes (2 my assigned tickets and my tickets, else my teams') and how many to list,
/// as LS.Widgets.TicketUpdates loads them. The changes show as a placeholder.
/// </summary>
public partial class Widgets_TicketUpdates : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected DropDownList ticketschangerep;
    protected TextBox topchanges;
    public string title = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.TicketUpdates.Load(sender, e, ref WidgetForm, ref title, ref ticketschangerep, ref topchanges);
    }
}
