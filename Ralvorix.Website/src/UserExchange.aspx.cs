/*
 * Checks the People permission, then loads exchange data for the user named by the upn request
 * value into a public field the page can read.
 */
using System;
using System.Web.UI;

using System.Web;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.WS;

public partial class UserExchange : System.Web.UI.Page
{
    public LS.Models.Exchange.ExchangeUser UserExchangeData;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Permission check for the whole page.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.People);
           
        // Without feature access, UserExchangeData is left unset.
        if (((LS.License)(CacheController.GetFromCache(CacheItem.License))).HasAccessToFeatures())
        {
            UserExchangeData = LS.Controllers.Exchange.ExchangeUserController.GetAllUserData(Request["upn"]);
        }
    }
}
