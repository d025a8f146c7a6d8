using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widgets/DashBoard.aspx: the dashboard widget (tsysWebControls ControlID 1, whose state WebUser
/// writes as SelectPage): the report totals of the chosen dashboard report page (tsyspages, configuration/Dashboard),
/// as LS.Widgets.DashBoard loads them for the widget's TabControlID.
/// </summary>
public partial class Widgets_DashBoard : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected DropDownList SelectPage;
    public DataTable dspages = new DataTable();
    public DataTable dsreports = new DataTable();
    public int alertReportRefresh;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.DashBoard.Load(sender, e, ref WidgetForm, ref SelectPage, ref dspages, ref dsreports, ref alertReportRefresh);
    }
}
