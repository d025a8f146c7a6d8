using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/EventSummary.aspx: the event summary widget (tsysWebControls ControlID 15, whose state
/// WebUser writes as domain/domainrole/days): the event sources with the most events of the last days, for a domain and
/// servers or workstations, as LS.Widgets.EventSummary counts them.
/// </summary>
public partial class Widgets_EventSummary : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected TextBox txtdomain;
    protected TextBox days;
    protected DropDownList domainrole;
    public int dayss;
    public string displaydomainrole = "";
    public string domain = "";
    public DataTable result = new DataTable();
    public int thedomainrole;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.EventSummary.Load(sender, e, ref WidgetForm, ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole,
            ref txtdomain, ref days, ref domainrole);
    }
}
