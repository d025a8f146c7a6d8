using System;

/// <summary>
/// Report/EditReportActions.aspx: the actions the report editor posts
/// (LS.WS.EditReportActions).
/// </summary>
public partial class Report_EditReportActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.EditReportActions.Load(sender, e);
    }
}
