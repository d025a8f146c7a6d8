using System;
using System.Web;

namespace LS.WS
{
    /// <summary>
    /// The sign-in page's virtual admin (login.aspx's admin row and its default-user button): the built-in admin, LS's
    /// account that is no Windows account ("Unauthenticated" in the domain ".."), offered while admin login is allowed.
    /// </summary>
    public partial class Login
    {
        /// <summary>The virtual admin's name, as the sign-in logs and shows the built-in admin.</summary>
        public const string VirtualAdmin = "Built-in admin";

        /// <summary>
        /// The default-user button was clicked: signs in as the virtual admin, as the built-in admin's sign-in by name
        /// does, while admin login is allowed.
        /// </summary>
        /// <param name="sender">Login.aspx</param>
        /// <param name="e">EventArgs</param>
        /// <param name="adminlogin">Admin login allowed</param>
        public static void DefaultUserClick(object sender, EventArgs e, bool adminlogin)
        {
            if (!adminlogin) return;
            Controllers.LoggingController.InsertLogin(true, HttpContext.Current.Request.UserHostAddress, VirtualAdmin);
            Continue(sender, e, "admin", "admin", "admin");
        }
    }
}
