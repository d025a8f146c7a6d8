using System;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The website settings' actions (configuration/WebUsers/WebUserActions.aspx), as the settings
    /// page's scripts post them: the sign-in page's layout, forced HTTPS, the built-in admin, the banner, clearing the
    /// website access list and the new menu layout. The change-website-access dialog, the HTTPS port (kept in the web
    /// server's own configuration) and the roles table the script names have no action here.
    /// </summary>
    public static class WebUserActions
    {
        /// <summary>TsysCustomLayout's columns in the order the page's showCustomLayout reads the returned row.</summary>
        private static readonly string[] LayoutColumns =
        {
            "loginlogo", "loginheaderheight", "loginheaderimg", "loginheadercolor", "loginfootertext", "loginfootertextcolor",
            "loginfooterheight", "loginfooterimg", "loginfootercolor", "loginmessage", "loginmessagecolor", "showloginmessage",
            "showloginheader", "showloginfooter", "loginmessageposition"
        };

        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            User.Current().CheckRoleRedirect(Permission.Configuration);
            var js = new JsReturnObject();
            switch (context.Request["action"])
            {
                case "loginlayout":
                    SaveLoginLayout(js, context.Request["name"], context.Request["value"] ?? "");
                    break;
                case "toggleHttps":
                    SaveConfig("ForceHttps", context.Request["value"] == "true");
                    break;
                case "customlogin":
                    SaveAdminLogin(js, context.Request["adm"] == "1");
                    break;
                case "setbanner":
                    SaveBanner(context, context.Request["showbanner"] == "1", context.Request["banner"] ?? "");
                    break;
                case "clearwebsiteaccess":
                    SaveConfig("WebsiteAccess", "");
                    LoggingController.InsertLogItem(LogAction.Changed, "Cleared the website access list.", User.Current());
                    break;
                case "toggleui":
                    DB.ExecuteNonQuery("UPDATE TsysCustomLayout SET UiModernization = @p1", DB.NewDBParameter("@p1", context.Request["enabled"] == "1"));
                    break;
                default:
                    js.Error = true;
                    js.Emsg = "Unknown action.";
                    break;
            }
            context.Response.Write(js.GetJson());
        }

        private static void SaveConfig(string column, object value)
        {
            DB.ExecuteNonQuery("UPDATE tsysConfig SET " + column + " = @p1", DB.NewDBParameter("@p1", value));
        }

        /// <summary>Stores one layout field (a column name the page names; the check flags as 0/1) and answers the whole layout.</summary>
        private static void SaveLoginLayout(JsReturnObject js, string name, string value)
        {
            string column = LayoutColumns.FirstOrDefault(c => c.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (column == null)
            {
                js.Error = true;
                js.Emsg = "Unknown layout setting.";
                return;
            }
            object stored = value;
            if (column.StartsWith("show"))
                stored = value == "1";
            else if (column.EndsWith("height") || column == "loginmessageposition")
            {
                int number;
                if (!int.TryParse(value, out number))
                {
                    js.Error = true;
                    js.Emsg = "Not a number.";
                    return;
                }
                stored = number;
            }
            DB.ExecuteNonQuery("UPDATE TsysCustomLayout SET " + column + " = @p1", DB.NewDBParameter("@p1", stored));
            var layout = DB.ExecuteDataset("SELECT * FROM TsysCustomLayout", true).Rows[0];
            js.AddedRows.Add(LayoutColumns.Select(c => layout[c] is bool ? ((bool)layout[c] ? "1" : "0") : Convert.ToString(layout[c])).ToArray());
        }

        /// <summary>
        /// The built-in admin may be turned off only by a Windows user (ex1) and only while a role with the website
        /// configuration permission has members to sign in with instead (ex3).
        /// </summary>
        private static void SaveAdminLogin(JsReturnObject js, bool allowed)
        {
            if (!allowed)
            {
                if (User.Current().IsAnonymous)
                {
                    js.Error = true;
                    js.Emsg = "ex1";
                    return;
                }
                if (!WebroleController.GetCachedWebRoles().Values.Any(r => r.Permissions.Contains(Permission.Configuration) && r.Members.Count > 0))
                {
                    js.Error = true;
                    js.Emsg = "ex3";
                    return;
                }
            }
            SaveConfig("adminlogin", allowed);
            LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Allow built-in admin' checkbox.", !allowed, allowed, User.Current());
        }

        /// <summary>The banner page shown once per session (main master: Application["banner"]) when enabled.</summary>
        private static void SaveBanner(HttpContext context, bool show, string banner)
        {
            DB.ExecuteNonQuery("UPDATE tsysConfig SET Showbanner = @p1, Banner = @p2", DB.NewDBParameter("@p1", show), DB.NewDBParameter("@p2", banner));
            context.Application["showbanner"] = show ? "1" : "0";
            context.Application["banner"] = show ? banner : "";
        }
    }
}
