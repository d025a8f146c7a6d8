/*
 * Web page code that checks the current user's deployment read permission, then fills three public
 * fields with a package share, a password-empty flag and an IP location.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI.WebControls;
using System.Dynamic;
using LS;
using LS.Models;
using LS.CF;

public partial class deployment_PackageShareActions : LS.NoViewStatePage
{
    public DataRow PackageShare;
    public bool PasswordEmpty;
    public DataRow CurrentIPLocation;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WebUser CurrentUser = LS.User.Current();
        CurrentUser.CheckRoleRedirect(LS.Enums.Permission.DeploymentRead);

        // The loader fills these fields through its out parameters, so they hold values only after
        // Page_Load has run.
        LS.CF.PackageShares.Load(out PackageShare, out PasswordEmpty, out CurrentIPLocation);
    }
}
