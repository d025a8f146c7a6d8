using System;
using System.Data;

/// <summary>
/// The console's start page, the dashboard (Default.aspx): the
/// user's tab from the query string's tabid, else the first of the tabs the main master lists, with its widgets in the
/// columns of the tab's template, as LS.WS.Default builds them.
/// </summary>
public partial class _Default : ViewPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dsTabs = Master.dsTabs;
        LS.WS.Default.Load(sender, e, ref tabID, ref TemplateID, out NumberOfWidgets, ref Loadertext, ref dsTabs, template, pageHeader, mainWidgets, listDiv, ref isGlobal);
    }
}
