using System;

/// <summary>
/// Widgets/HelpdeskReport.aspx: the helpdesk tab's report widget (control 37, whose state
/// SetHelpdeskTab writes as report/reporttitle/height/top): the chosen helpdesk report (htblreports), as
/// LS.Widgets.HelpdeskReport loads it.
/// </summary>
public partial class Widgets_HelpdeskReport : Widgets_ReportWidgetPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.HelpdeskReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate,
            ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
    }
}
