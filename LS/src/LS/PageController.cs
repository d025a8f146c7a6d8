using System;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;
using LS.Models.Office365;

namespace LS
{
    /// <summary>
    /// Base of the Office 365 user tab (UserOffice365): loads the user named by the "upn" request
    /// value, the way UserExchange loads its Exchange user.
    /// </summary>
    public class PageController : Page
    {
        /// <summary>Left null when the licence lacks feature access or the UPN is unknown.</summary>
        protected Office365User Office365UserData;

        protected override void OnLoad(EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(Permission.People);
            if (((License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures())
            {
                Office365UserData = LS.Controllers.Office365.Office365UserController.GetAllUserData(Request["upn"]);
            }
            base.OnLoad(e);
        }
    }
}
