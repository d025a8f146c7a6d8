/*
 * Code-behind page that builds its view model from the LDAP loader and exposes it as a public
 * field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using LS.CF.Ldap;
using LS.Models.ViewModels;

public partial class Scanning_ScanningMethods_LdapConfigurations : LS.NoViewStatePage
{
    public LdapConfigurationsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, so the model is rebuilt each time.
        ViewModel = LdapConfigurations.Load();
    }
}
