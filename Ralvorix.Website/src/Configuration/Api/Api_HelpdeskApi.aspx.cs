/*
 * Web page code that checks the user's API key permission on load, then fills a public table of
 * API keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS;

public partial class configuration_Api_HelpdeskApi : NoViewStatePage
{
    public DataTable apikeys;
    public License license = (License)CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ConfigureAPIKey);
        // Passed by ref so the loader can assign the field itself.
        ApiKeys.Load(ref apikeys);
    }
}
