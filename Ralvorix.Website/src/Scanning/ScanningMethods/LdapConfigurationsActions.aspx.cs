/*
 * Page that hands an LDAP configuration and a list of server names to a loader by reference on
 * each request.
 */
using System;
using System.Collections.Generic;
using LS.CF.Ldap;
using LS.Models;
using System.Web;
using System.Web.Security;

public partial class Scanning_ScanningMethods_LdapConfigurationsActions : LS.NoViewStatePage
{
    /// <summary>
    /// Both fields start as empty objects, so Load gets non-null values to fill or replace.
    /// </summary>
    public LdapConfiguration Configuration = new LdapConfiguration();
    public IEnumerable<string> AsServerNames = new List<string>();

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LdapConfigurationsActions.Load(ref Configuration, ref AsServerNames);
    }
}
