using System;
using System.Data;
using System.Web.UI.HtmlControls;

/// <summary>
/// Widgets/AllReports.aspx: the all-reports widget (state height/empty): every report with its
/// total (or only those with results), in a box of the stored height, as LS.Widgets.AllReports lists them.
/// </summary>
public partial class Widgets_AllReports : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public int height;
    public DataTable reports = new DataTable();
    public bool empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.AllReports.Load(sender, e, ref WidgetForm, ref height, ref reports, ref empty);
    }
}
