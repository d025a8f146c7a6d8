using System;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The first-run wizard's actions (Firstrun/FirstRunActions.aspx). The wizard's form is saved by
    /// Firstrun/Default.aspx (LS.WS.FirstRun.Load); the one step it does not save is "Configure login"
    /// (Firstrun/AdminCredentials.aspx, whose button the wizard's Next clicks): <c>saveadmincredentials</c> stores the
    /// built-in admin's user name and password hash (adminAccountUsername, adminAccountPassword) in the service's
    /// configuration (csw_SystemConfig), which FirstRun.Load reads to tell whether they are filled in. The password
    /// must hold an upper-case letter, a lower-case letter and a number (the step's list). Answers a JsReturnObject.
    /// </summary>
    public static class FirstRunActions
    {
        private const int SaltSize = 16, HashSize = 32, HashIterations = 10000;

        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            General.CheckWebsiteAccess();
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            var js = new JsReturnObject();
            switch (context.Request["action"])
            {
                case "saveadmincredentials":
                    SaveAdminCredentials(js, (context.Request["adminAccountUsername"] ?? "").Trim(), context.Request["adminAccountPassword"] ?? "");
                    break;
                default:
                    js.Error = true;
                    js.Emsg = "Unknown action.";
                    break;
            }
            context.Response.Write(js.GetJson());
        }

        private static void SaveAdminCredentials(JsReturnObject js, string username, string password)
        {
            string missing = username == "" ? "a user name"
                : !password.Any(char.IsUpper) ? "an uppercase letter in the password"
                : !password.Any(char.IsLower) ? "a lowercase letter in the password"
                : !password.Any(char.IsDigit) ? "a number in the password"
                : null;
            if (missing != null)
            {
                js.Error = true;
                js.ErrorType = username == "" ? "username" : "password";
                js.Emsg = "Please enter " + missing + ".";
                return;
            }

            if (DB.ExecuteDataset("SELECT TOP 1 Config FROM [[string -2003549132]]].csw_SystemConfig").Rows.Count == 0)
            {
                // The row is the scanning service's: it writes it when it first starts.
                js.Error = true;
                js.Emsg = "The scanning service has not stored its configuration yet.";
                return;
            }
            DB.ExecuteNonQuery("UPDATE [[string -2003549132]]].csw_SystemConfig SET AdminUserName = @username, AdminPasswordHash = @hash",
                DB.NewDBParameter("@username", username), DB.NewDBParameter("@hash", HashPassword(password)));
            Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Set the built-in admin account '" + username + "'.", User.Current());
        }

        /// <summary>PBKDF2 (HMAC-SHA1, 10000 rounds) with a random salt, stored as base64 of salt followed by hash.</summary>
        private static string HashPassword(string password)
        {
            var salt = new byte[SaltSize];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            using (var derive = new Rfc2898DeriveBytes(password, salt, HashIterations))
                return Convert.ToBase64String(salt.Concat(derive.GetBytes(HashSize)).ToArray());
        }
    }
}
