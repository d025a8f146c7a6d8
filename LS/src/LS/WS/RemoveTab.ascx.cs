/*
 * On POST, deletes the web tab given by form tabID from the current user's page, writing progress
 * text to the response.
 */
using System;
using System.Web;
using System.Web.UI;

namespace LS.WS
{
    public static class RemoveTab
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request.HttpMethod == "POST")
            {
                int tab = Convert.ToInt32(context.Request.Form["tabID"]);
                context.Response.Write("saving...");
                // Matching pageid limits the delete to the current user's page.
                DB.ExecuteNonQuery("delete from tsysWebTabs where TabID=@tabid and pageid=@pageid", DB.NewDBParameter("@tabid", tab), DB.NewDBParameter("@pageid", User.Current().PageID));
                context.Response.Write("saved");
            }
        }
    }
}
