using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/Chart.aspx: the chart widget (tsysWebControls ControlID 21, whose state WebUser writes
/// as chartreport/charttype/txtheight/txtshowtop/showdata/showlegend/legendposition): a chart report drawn with jqPlot
/// from the series LS.Widgets.Chart builds, with the report's table below when showdata is set.
/// </summary>
public partial class Widgets_Chart : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected CheckBox chkdatatable;
    protected CheckBox chkShowlegend;
    protected DropDownList drplegendposition;
    protected DropDownList report;
    protected TextBox txtheight;
    protected RadioButtonList charttype;
    protected DataGrid tabledata;
    protected TextBox txtshowtop;
    public string MyCount = "";
    public string MyUrl = "";
    public List<string> chartdata = new List<string>();
    public string chartoptions = "";
    public string charttypeselected = "";
    public DataTable data = new DataTable();
    public string error = "";
    public int height;
    public string legend = "[]";
    public string legendposition = "ne";
    public bool showdata;
    public bool showlegend;
    public string ticks = "[]";
    public string title = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.Chart.Load(ref WidgetForm, ref MyCount, ref MyUrl, ref chartdata, ref chartoptions, ref charttypeselected,
            ref data, ref error, ref height, ref legend, ref legendposition, ref showdata, ref showlegend, ref ticks, ref title,
            ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref tabledata, ref txtshowtop);
    }
}
