using System;

/// <summary>
/// Widgets/OneReport.aspx: the one-report widget (tsysWebControls ControlID 20, whose state WebUser
/// writes as report/reporttitle/height): the chosen report's first rows (top), fetched from Reportjson.aspx, in a box of
/// the stored height, as LS.Widgets.OneReport loads them (the fields of Widgets_ReportWidgetPage).
/// </summary>
public partial class Widgets_OneReport : Widgets_ReportWidgetPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.OneReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate,
            ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
    }
}
