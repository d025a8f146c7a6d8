using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/StateSummary.aspx: the helpdesk tab's ticket-states widget (control 39, whose state
/// SetHelpdeskTab writes as report/reporttitle/excludestates): the tickets counted per agent, priority, type or source
/// and state, as LS.Widgets.StateSummary loads them.
/// </summary>
public partial class Widgets_StateSummary : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected DropDownList report;
    protected HiddenField excludestates;
    public DataTable result = new DataTable();
    public DataTable states = new DataTable();
    public DataTable allstates = new DataTable();
    public string title = "";
    public string statesstr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.StateSummary.Load(sender, e, ref WidgetForm, ref result, ref title, ref report, ref states, ref excludestates, ref allstates, ref statesstr);
    }
}
