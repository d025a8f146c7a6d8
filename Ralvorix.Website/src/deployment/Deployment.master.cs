/*
 * Master page for the deployment pages: on load it checks the current user for the
 * ConfigureDeployment permission, then one DeploymentActions.Load call fills the step, condition,
 * software, scan-server, licensing and list fields by reference.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.CF;

public partial class deployment_Deployment : System.Web.UI.MasterPage
{
    protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;

    public System.Data.DataTable stepTypes;
    public System.Data.DataTable steps;

    public System.Data.DataTable StepConditions;

    public System.Data.DataRow CurrentPackage;
    public System.Data.DataRow CurrentStep;

    public System.Data.DataTable ConditionTypes;
    public Dictionary<int, System.Data.DataTable> ConditionNames;

    public System.Data.DataTable Software;

    public System.Data.DataTable ScanServers;

    public bool ShareFilledIn;
    public int licensedAssets;

    public List<string> oss;

    protected void Page_Load(object sender, EventArgs e)
    {

        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigureDeployment);
	    // Each ref field may be replaced by Load, so these public fields hold whatever Load
	    // assigns.
	    LS.CF.DeploymentActions.Load( ref stepTypes, ref steps, ref StepConditions, ref CurrentStep, ref CurrentPackage, ref ConditionTypes, ref ConditionNames, ref Software, ref ScanServers, ref licensedAssets, ref oss);
    }
}
