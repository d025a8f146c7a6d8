using System;
using LS;
using LS.Controllers;
using LS.Controllers.Office365;
using LS.Enums;
using LS.Models.Office365;

/// <summary>
/// Code-behind of the user page's Office 365 tab (User/Tabs/Office365/General.aspx?upn=, like its sibling,
/// the Exchange tab, 068): the user's Office 365 data by its UPN, for users who may see asset information, while the
/// licence gives access to the features.
/// </summary>
public class User_Tabs_Office365_General : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public Office365User UserOffice365Data;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetInformation);

        if (((License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures())
            UserOffice365Data = Office365UserController.GetAllUserData(Request["upn"]);
    }
}
