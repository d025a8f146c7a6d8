/*
 * Code-behind for the IP range schedule page. Each load first checks the current user against the
 * Tasks permission. It then passes three public tables by reference to a shared loader, along with
 * the page's event arguments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using LS;
using LS.Enums;

using Ralvorix.FeatureToggles;
using Ralvorix.BaseClasses;
using Ralvorix.Models.Misc;
using Ralvorix.CustomModels;
using Ralvorix.Paging;
using Ralvorix.DataAccess;
using Ralvorix.ViewModels.DataTables;
using Ralvorix.Web.Modules;
using Ralvorix.ExtensionMethods;

public partial class Scanning_ScanningMethods_IpRangeSchedule : LS.NoViewStatePage
{
    /// <summary>
    /// The tables start empty, so they are never null before Page_Load. Because they are passed by
    /// ref, the loader may replace these instances.
    /// </summary>
    public DataTable OptionInformations = new DataTable();
    public DataTable SiteInformation = new DataTable();
    public DataTable ExtraInformation = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Tasks);
        LS.CF.ScanningServerActions.LoadOptions(sender, e, ref OptionInformations, ref SiteInformation, ref ExtraInformation);
    }
}
