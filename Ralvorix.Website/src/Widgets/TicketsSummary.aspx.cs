using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;

/// <summary>
/// Widgets/TicketsSummary.aspx: the tickets summary widget (control 36: on the helpdesk
/// tab only): the tickets of the chosen types, teams and agents opened in the chosen range, as LS.Widgets.TicketsSummary
/// loads them.
/// </summary>
public partial class Widgets_TicketsSummary : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected HtmlSelect rangeselect;
    protected HtmlInputRadioButton rangeTypeAT1;
    protected HtmlInputRadioButton rangeTypeAT2;
    public List<int> types = new List<int>();
    public List<int> teams = new List<int>();
    public List<int> agents = new List<int>();
    public string txtstartdate = "";
    public string txtenddate = "";
    public bool chktoday;
    public DataTable dttypes = new DataTable();
    public DataTable dtteams = new DataTable();
    public DataTable dtagents = new DataTable();
    public DataTable tickets = new DataTable();
    public string height = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.TicketsSummary.Load(sender, e, ref WidgetForm, ref types, ref teams, ref agents, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2,
            ref txtstartdate, ref txtenddate, ref chktoday, ref dttypes, ref dtteams, ref dtagents, ref tickets, ref height);
    }

    /// <summary>The check box of a type, team or agent, named as the widget's save reads it back.</summary>
    protected string Check(string kind, object id, List<int> chosen)
    {
        return "<input type=\"checkbox\" name=\"widget" + TabControlID + kind + id + "\"" + (chosen.Contains(Convert.ToInt32(id)) ? " checked=\"checked\"" : "") + " />";
    }
}
