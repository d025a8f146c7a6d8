using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/AgentTracker.aspx: the agent tracker widget (control 61): per
/// chosen agent (or each agent of the chosen team) the closed and all tickets, work and response times and the chosen
/// report over the range, as LS.Widgets.AgentTracker loads them; chartdata (the chart's series) is not drawn.
/// </summary>
public partial class Widgets_AgentTracker : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected DropDownList selectteams;
    protected DropDownList selectagent;
    protected DropDownList selectagent2;
    protected DropDownList selectreport;
    protected RadioButtonList charttype;
    protected CheckBox chkdatatable;
    protected CheckBox chkShowlegend;
    protected DropDownList drplegendposition;
    protected TextBox txtrange1;
    protected TextBox txtrange2;
    protected CheckBox chkagentdata;
    protected HtmlSelect rangeselect;
    protected HtmlInputRadioButton rangeTypeAT1;
    protected HtmlInputRadioButton rangeTypeAT2;
    public string error = "";
    public List<DataTable> data = new List<DataTable>();
    public string chartoptions = "";
    public List<List<string>> chartdata = new List<List<string>>();
    public List<string> legend = new List<string>();
    public List<string> ticks = new List<string>();
    public string txtstartdate = "";
    public string txtenddate = "";
    public List<DataTable> agentdata = new List<DataTable>();
    public bool chktoday;
    public List<DataTable> subscriptions = new List<DataTable>();
    public List<int> avgworked = new List<int>();
    public List<string> agentslist = new List<string>();
    public List<DataTable> tabledata = new List<DataTable>();
    public List<Tuple<string, string>> mostworkedon = new List<Tuple<string, string>>();
    public List<Tuple<string, string>> leastworkedon = new List<Tuple<string, string>>();
    public List<int> avgresponse = new List<int>();
    public List<Tuple<string, string>> bestresponse = new List<Tuple<string, string>>();
    public List<Tuple<string, string>> worstresponse = new List<Tuple<string, string>>();
    public List<int> avgresolution = new List<int>();
    public List<int> slapercentage = new List<int>();
    public string date1 = "";
    public string date2 = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.AgentTracker.Load(ref WidgetForm, ref selectteams, ref selectagent, ref selectagent2, ref selectreport, ref charttype, ref chkdatatable,
            ref chkShowlegend, ref drplegendposition, ref error, ref data, ref chartoptions, ref chartdata, ref legend, ref ticks, ref txtstartdate,
            ref txtenddate, ref txtrange1, ref txtrange2, ref chkagentdata, ref agentdata, ref chktoday, ref subscriptions, ref avgworked, ref agentslist,
            ref tabledata, ref mostworkedon, ref leastworkedon, ref avgresponse, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2, ref bestresponse,
            ref worstresponse, ref avgresolution, ref slapercentage, ref date1, ref date2);
    }

    /// <summary>The i-th value of one of the per-agent lists, empty where the list stops short.</summary>
    protected static object At<T>(List<T> list, int i)
    {
        return i < list.Count ? list[i] : "";
    }
}
