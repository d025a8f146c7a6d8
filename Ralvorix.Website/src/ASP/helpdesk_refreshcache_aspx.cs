using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// helpdesk/RefreshCache.aspx, the console's heartbeat (010's object factory creates it),
    /// which every console page's script asks each minute for agents and configurers
    /// (main.master.js, Client.master.js): it answers the JSON of LS.WS.RefreshCache.Load, uncached.
    /// </summary>
    public class helpdesk_refreshcache_aspx : Page, IRequiresSessionState, IHttpHandler
    {
        public helpdesk_refreshcache_aspx()
        {
            this.AppRelativeVirtualPath = "~/helpdesk/RefreshCache.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderJson));
        }

        private void RenderJson(HtmlTextWriter writer, Control container)
        {
            this.Response.CacheControl = "no-cache";
            this.Response.Expires = -1;
            writer.Write(LS.WS.RefreshCache.Load());
        }
    }
}
