/*
 * Resolves the Azure AD user for the request's "upn" value, then, only when that user exists,
 * looks up the tenant for the user's object id and keeps its TenantId.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.AzureAd;
using LS.Models.AzureAd.AzureAdUserData;

public partial class User_Tabs_AzureAd_Organization : System.Web.UI.Page
{
    private readonly AzureAdController _azureAdController = new AzureAdController(new AzureAdRepository());

    public AzureAdUser AzureAdUser;
    /// <summary>
    /// Keeps its default value when no user is found, since it is only assigned inside the null
    /// check.
    /// </summary>
    public Guid AzureAdUserTenantId;

    protected void Page_Load(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;
        string upn = context.Request["upn"];
        AzureAdUser = _azureAdController.GetAzureAdUserByUpn(upn);
        // The guard is needed because the tenant lookup dereferences AzureAdUser.AzureAdUserId.
        if (AzureAdUser != null)
            AzureAdUserTenantId = _azureAdController.GetTenantIdAndNameByAdObjectId(AzureAdUser.AzureAdUserId).TenantId;
    }
}
