using System;
using System.Data;
using System.Web.UI.HtmlControls;

/// <summary>
/// Widgets/Unresolved.aspx: the service-level widget (control 32: on the helpdesk tab
/// only): the open tickets past their SLA's initial response or resolution time, as LS.Widgets.Unresolved loads them.
/// </summary>
public partial class Widgets_Unresolved : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected HtmlInputCheckBox initial;
    protected HtmlInputCheckBox resolved;
    protected HtmlInputText widgetheight;
    public string title = "";
    public DataTable tickets = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.Unresolved.Load(sender, e, ref WidgetForm, ref initial, ref resolved, ref title, ref tickets, ref widgetheight);
    }
}
