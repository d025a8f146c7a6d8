using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers;
using LS.Enums;

/// <summary>
/// Code-behind of configuration/WebUsers/Default.aspx: the website settings.
/// The markup reads the configuration row (built-in admin, forced HTTPS, banner, website access), the sign-in page's
/// layout (TsysCustomLayout, as the sign-in page reads it), the protocol the console is reached over, whether the
/// installation is linked to the cloud (the multi-factor notice is shown otherwise) and the signed-in users' sessions.
/// </summary>
public class configuration_WebUsers_Default : NoViewStatePage
{
    public DataTable config;
    public DataRow customlayout;
    public string WebsiteAccess = "";
    public string Protocol;
    public bool HasCloudConfiguration;
    public Dictionary<string, WebUser> sessions;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);

        config = DB.ExecuteDataset("SELECT TOP 1 adminlogin, ForceHttps, showbanner, banner, WebsiteAccess FROM tsysConfig", true);
        WebsiteAccess = Utils.FixDbNull<string>(config.Rows[0]["WebsiteAccess"]) ?? "";
        customlayout = DB.ExecuteDataset("SELECT * FROM TsysCustomLayout", true).Rows[0];
        Protocol = Request.IsSecureConnection ? "HTTPS" : "HTTP";
        HasCloudConfiguration = Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT COUNT(1) FROM [TsysCloudConfiguration]")) > 0;
        sessions = new Dictionary<string, WebUser>((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers));
    }
}
