/*
 * Reads the selection, page index and sort settings from the query or form values, checks the
 * current user for the ConfigureDeployment permission, and loads the matching deployment packages
 * and the total package count into public fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using LS;
using LS.CF;
using LS.Models.Deployment;

public partial class deployment_CurrentPackages : Page
{
	public List<DeploymentPackage> Packages;
	public int PackagesCount;
	public int Selected;
	public int Page;
	public int TotalPackagesCount;
	public int MaxPackagesPerPage;
	protected void Page_Load(object sender, EventArgs e)
	{
		var context = HttpContext.Current;
        var thispage = (Page)HttpContext.Current.Handler;

        // With no sel value, Selected is -1; a non-numeric value makes Int32.Parse throw.
        Selected = context.Request["sel"] == null ? -1 : Int32.Parse(context.Request["sel"]);
        // A missing or negative page value becomes 0, so page=-3 gives 0 and page=4 gives 4.
        Page = context.Request["page"] == null || Int32.Parse(context.Request["page"]) < 0 ? 0 : Int32.Parse(context.Request["page"]);
        // Without these values, sort key 2 and "asc" are used.
        var packagesSort = context.Request["packagesSort"] == null ? 2 : Int32.Parse(context.Request["packagesSort"]);
        var packagesOrder = context.Request["packagesOrder"] ?? "asc";

        Packages = DeploymentActions.LoadPackages(Page, packagesSort, packagesOrder);
        PackagesCount = Packages.Count;
	    MaxPackagesPerPage = 25;

        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigureDeployment);
        TotalPackagesCount = DeploymentActions.PackagesCount();
	}
}
