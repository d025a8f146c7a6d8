using System;
using System.Web;

namespace LS.WS
{
    /// <summary>Code for ping.aspx, the keep-alive the pages call now and then.</summary>
    public static class Ping
    {
        /// <summary>Answers uncached, so every ping reaches the server and keeps the session alive.</summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.CacheControl = "no-cache";
            response.AddHeader("Pragma", "no-cache");
            response.Expires = -1;
        }
    }
}
