/*
 * On load, checks the Edit permission and then has LS.CF.ScanningServerActions.LoadOptions fill
 * the three public DataTables, which are passed by reference.
 */
using System;
using System.Data;

using LS;

public partial class Scanning_ScanningMethods_IpRangeSchedule : NoViewStatePage
{
    public DataTable OptionInformations = new DataTable();
    public DataTable SiteInformation = new DataTable();
    public DataTable ExtraInformation = new DataTable();

    protected System.Web.UI.HtmlControls.HtmlForm frmEditIpRangeSchedule;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Edit);
        // Each table starts as an empty DataTable from its initializer, so none is null before
        // this call.
        LS.CF.ScanningServerActions.LoadOptions(sender, e, ref OptionInformations, ref SiteInformation, ref ExtraInformation);
    }
}
