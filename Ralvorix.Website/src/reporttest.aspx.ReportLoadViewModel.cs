/*
 * Page load fills ViewModel from Reportaspx.Report_Load after checking the current user's ViewRead
 * permission.
 */
using System;
using LS;
using LS.WS;

public partial class reporttest : LS.NoViewStatePage
{
    public LS.Models.ViewModels.ReportLoadViewModel ViewModel;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The check comes before the report load, so it always runs first.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewRead);
        ViewModel = Reportaspx.Report_Load(sender, e);
    }
}
