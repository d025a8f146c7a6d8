using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The fields that the report widgets' dispatchers (LS.Widgets.OneReport, LS.Widgets.HelpdeskReport: one signature)
/// fill: the form, the report choice, height and row count, and the report's rows.
/// </summary>
public abstract class Widgets_ReportWidgetPage : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected DropDownList report;
    protected TextBox txtheight;
    protected TextBox txttop;
    public int count;
    public DataTable dschanges = new DataTable();
    public string errormessage = "";
    public bool hasassetid;
    public bool hasthestate;
    public string height = "350";
    public DataTable result = new DataTable();
    public string title = "";
    public int top;
}
