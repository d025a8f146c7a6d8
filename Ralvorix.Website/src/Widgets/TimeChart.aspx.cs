using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TimeRange = LS.Widgets.TimeChart.TimeRange;

/// <summary>
/// Widgets/TimeChart.aspx: the time chart widget (state chartreport/charttype/txtheight/startdate/
/// enddate/timerange/showlegend/average/totals/legendposition): a helpdesk time chart report's series over the chosen time
/// range, as LS.Widgets.TimeChart builds them (one value per label and series), drawn with jqPlot where the page has it.
/// </summary>
public partial class Widgets_TimeChart : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected CheckBox chkShowlegend;
    protected DropDownList drplegendposition;
    protected DropDownList report;
    protected TextBox txtheight;
    protected RadioButtonList charttype;
    protected CheckBox chkAverages;
    protected CheckBox chkTotals;
    public string myCount = "";
    public string myUrl = "";
    public string chartoptions = "";
    public string charttypeselected = "";
    public Dictionary<string, Dictionary<string, double>> data = new Dictionary<string, Dictionary<string, double>>();
    public string error = "";
    public int height;
    public string legendposition = "ne";
    public bool showdata;
    public bool showlegend;
    public string title = "";
    public DateTime startdate;
    public DateTime enddate;
    public TimeRange timeRange;
    public int labelAngle;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.TimeChart.Load(ref WidgetForm, ref myCount, ref myUrl, ref chartoptions, ref charttypeselected, ref data, ref error, ref height,
            ref legendposition, ref showdata, ref showlegend, ref title, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight,
            ref charttype, ref startdate, ref enddate, ref timeRange, ref chkAverages, ref chkTotals, ref labelAngle);
    }
}
