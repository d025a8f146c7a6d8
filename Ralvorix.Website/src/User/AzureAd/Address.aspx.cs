/*
 * Looks up one Azure AD user per request: Page_Load reads the "upn" request value and stores what
 * the controller returns for it in the public AzureAdUser field.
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

public partial class User_Tabs_AzureAd_Address : System.Web.UI.Page
{
    private readonly AzureAdController _azureAdController = new AzureAdController(new AzureAdRepository());

    public AzureAdUser AzureAdUser;

    protected void Page_Load(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;
        // The HttpRequest indexer searches query string, form, cookies and server variables in
        // turn, and yields null when "upn" is absent.
        string upn = context.Request["upn"];
        // The result is stored unchecked, so AzureAdUser may be null.
        AzureAdUser = _azureAdController.GetAzureAdUserByUpn(upn);
    }
}
