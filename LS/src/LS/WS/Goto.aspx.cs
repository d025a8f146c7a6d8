/*
 * Reads the t, s and q values of the current request, using an empty string for any that are
 * absent, hands them to General.ProcessSearch and redirects the browser to the URL it returns.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Data.SqlClient;

namespace LS.WS
{
    public static class Goto
    {
        public static void Load(object sender, System.EventArgs e)
        {
            // The sender and event arguments are ignored; all input comes from the current request
            // context.
            HttpContext context = HttpContext.Current;
            string category = "";
            string subcategory = "";
            string query = "";

            if (context.Request["t"] != null)
            {
                category = context.Request["t"];
            }
            if (context.Request["s"] != null)
            {
                subcategory = context.Request["s"];
            }
            if (context.Request["q"] != null)
            {
                query = context.Request["q"];
            }
            string redirectUrl = General.ProcessSearch(category, subcategory, query);
            // This single-argument Redirect overload also ends the current response.
            context.Response.Redirect(redirectUrl);
        }
    }
}
