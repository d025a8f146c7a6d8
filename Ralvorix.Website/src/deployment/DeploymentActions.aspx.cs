using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

/// <summary>
/// The package editor's code-behind (deployment/DeploymentActions.aspx): the fields its
/// markup reads, filled as the deployment master's are (LS.CF.DeploymentActions.Load), after the same permission check,
/// and the packages list's count and page size, as the current packages list (CurrentPackages.aspx) has them.
/// </summary>
public partial class Deployment_DeploymentActions : LS.NoViewStatePage
{
    public DataTable stepTypes;
    public DataTable steps;
    public DataTable StepConditions;
    public DataRow CurrentPackage;
    public DataRow CurrentStep;
    public DataTable ConditionTypes;
    public Dictionary<int, DataTable> ConditionNames;
    public DataTable Software;
    public DataTable ScanServers;
    public int licensedAssets;
    public List<string> oss;
    public int TotalPackagesCount;
    public int MaxPackagesPerPage;
    /// <summary>The package the list opens with: the first the current packages list shows (by name), none without packages.</summary>
    public int? FirstPackageId;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigureDeployment);
        LS.CF.DeploymentActions.Load(ref stepTypes, ref steps, ref StepConditions, ref CurrentStep, ref CurrentPackage, ref ConditionTypes, ref ConditionNames, ref Software, ref ScanServers, ref licensedAssets, ref oss);
        MaxPackagesPerPage = 25;
        TotalPackagesCount = LS.CF.DeploymentActions.PackagesCount();
        FirstPackageId = LS.CF.DeploymentActions.LoadPackages(0, 2, "asc").Select(p => (int?)p.PackageId).FirstOrDefault();
    }
}
