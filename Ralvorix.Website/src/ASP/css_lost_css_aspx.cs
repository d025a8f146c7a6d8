using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// A stylesheet page that 117's object factory creates, served as the other stylesheet pages are (css, cached a
    /// week), its style text a placeholder.
    /// </summary>
    public abstract class LostStylesheetPage : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
    {
        private readonly string styles;

        protected LostStylesheetPage(string virtualPath, string styles)
        {
            this.AppRelativeVirtualPath = virtualPath;
            this.styles = styles;
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderStylesheet));
        }

        private void RenderStylesheet(HtmlTextWriter writer, Control container)
        {
            HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            this.Response.Expires = 10080;
            writer.Write("\r\n/* [lost: " + styles + " styles] */\r\n");
        }
    }

    /// <summary>css/Knowledgebase.css.aspx, the knowledge base pages' stylesheet.</summary>
    public class css_knowledgebase_css_aspx : LostStylesheetPage
    {
        public css_knowledgebase_css_aspx() : base("~/css/Knowledgebase.css.aspx", "knowledge base")
        {
        }
    }

    /// <summary>css/Ticket.css.aspx, the helpdesk ticket page's stylesheet.</summary>
    public class css_ticket_css_aspx : LostStylesheetPage
    {
        public css_ticket_css_aspx() : base("~/css/Ticket.css.aspx", "ticket")
        {
        }
    }
}
