using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/MonthlyTickets.aspx: the monthly tickets widget (control 60):
/// the tickets of the chosen year counted per month and priority, type or source, as LS.Widgets.MonthlyTickets loads
/// them (the year defaults to the current one).
/// </summary>
public partial class Widgets_MonthlyTickets : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected DropDownList monthwidgettype;
    protected DropDownList monthwidgetyear;
    public DataTable data = new DataTable();
    public int minyear = DateTime.Now.Year;
    public int year;
    public string title = "";
    public string elementtype = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.MonthlyTickets.Load(sender, e, ref WidgetForm, ref data, ref minyear, ref year, ref title, ref monthwidgettype, ref monthwidgetyear, ref elementtype);
    }
}
