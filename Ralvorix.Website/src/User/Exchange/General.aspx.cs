/*
 * Page load checks the AssetInformation permission, then, if the cached license grants feature
 * access, fetches Exchange user data for the request's upn value into a public field.
 */
using LS.Controllers.Exchange;
using System;
using System.Web.Profile;
using LS;
using LS.Controllers;
using LS.Controllers.Exchange;
using LS.Enums;
using LS.Models.Exchange;
using static LS.User;
using ASP;

public class User_Tabs_Exchange_General : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public ExchangeUser UserExchangeData;

    protected DefaultProfile Profile => (DefaultProfile)Context.Profile;
    protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        Current().CheckRoleRedirect(LS.Enums.Permission.AssetInformation);

        // Without feature access the field stays null, so anything reading it must allow for null.
        if (((License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures())
            UserExchangeData = ExchangeUserController.GetAllUserData(Request["upn"]);
    }
}
