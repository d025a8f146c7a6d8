using System;
using LS.Controllers;
using LS.Controllers.Office365;
using LS.Enums;
using LS.Models.Office365;

/// <summary>
/// Code-behind of Software/OrganizationOffice365.aspx: the tenant named by "tenantid" with its
/// administrators, domains and users.
/// </summary>
public class Software_OrganizationOffice365 : System.Web.UI.Page
{
    /// <summary>Null for a missing or unknown tenant, or when the licence lacks feature access.</summary>
    public Office365Organization Organization;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request["tenantid"]) && ((LS.License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures())
        {
            Organization = Office365OrganizationController.GetAllOrganizationData(Request["tenantid"]);
        }
    }
}
