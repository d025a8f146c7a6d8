/*
 * Serves a stylesheet through an ASP.NET page rather than a static file. The constructor records
 * the page's virtual path and, when the static flag is still unset, builds its file dependencies.
 * FrameworkInitialize turns off view state and event validation, sends rendering to
 * RenderStylesheet and attaches those dependencies. RenderStylesheet writes a fixed block of CSS,
 * then one of two blocks chosen by the customheader request value. The dependency object is
 * static, so each later instance reuses the value the first one built.
 */
#pragma warning disable 1591

using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    
    
    public class css_client_master_css_aspx : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
    {
        
        private const string VirtualPath = "~/css/Client.master.css.aspx";

        /// <summary>
        /// Set once the dependencies exist, so later constructions skip rebuilding them; being
        /// static, one flag serves every instance.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// FrameworkInitialize attaches this to each instance, so it must be filled before that
        /// call, which the constructor does.
        /// </summary>
        private static object fileDependencies;

        public css_client_master_css_aspx()
        {
            this.AppRelativeVirtualPath = VirtualPath;
            if (!initialized)
            {
                fileDependencies = this.GetWrappedFileDependencies(new string[] { VirtualPath });
                initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the context's profile is of another
                // type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// SupportAutoEvents property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected override global::System.Boolean SupportAutoEvents
        {
            get
            {
                // With false, handlers such as Page_Load are not bound by name; the output comes
                // from RenderStylesheet instead.
                return false;
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// The render delegate set here replaces normal child-control rendering, so the response
        /// body is exactly what RenderStylesheet writes.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new RenderMethod(this.RenderStylesheet));
            this.AddWrappedFileDependencies(fileDependencies);
        }

        public override int GetTypeHashCode()
        {
            return 369184611;
        }

        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

        private void RenderStylesheet(HtmlTextWriter writer, Control container)
        {
            // Declares the body as CSS; otherwise the page's default HTML content type would be
            // sent.
            HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            // Expires counts minutes: 10080 / 60 / 24 gives seven days of client caching.
            this.Response.Expires = 10080;

            writer.Write("\r\n\r\n#Maincontent {margin-top: 71px;}\r\n#navLeft {top:78px;}\r\n#userdetailsdiv {top: 43px;}\r\n.navmenu .stippel {white-space: nowrap;}\r\n.lb-close img {display: none;}\r\n\r\n#userdetails \r\n{\r\n    margin-left: 5px; \r\n    margin-top: -5px; \r\n    float: left; \r\n    padding: 2px 7px; \r\n    background: #535353;\r\n    border-color: #333333;\r\n    text-shadow: none;         \r\n}\r\n#userdetails span \r\n{\r\n    color: #98BCDA;   \r\n}\r\n.notificationhistoryid \r\n{\r\n    display: none;   \r\n}\r\n\r\n#MainContent_hdmenubar {\r\n    z-index: 100;\r\n    background-color: #ffffff;\r\n}\r\n\r\n");

            // The indexer looks in query string, form, cookies and server variables; a missing key
            // gives null, so only the exact text "1" selects the custom-header block.
            if (this.Request["customheader"] == "1")
            {
                writer.Write("\r\n    .grtop {height: ");
                // Menu height plus 27: a menu height of 50 writes ".grtop {height: 77px;}".
                // Encoding leaves the digits unchanged.
                writer.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 27));
                writer.Write("px;} \r\n\r\n    #hdlogo \r\n    {\r\n        float: left;   \r\n    }\r\n        \r\n    #hdlogo img \r\n    {\r\n        max-height: 70px; \r\n        padding-left: 3px; \r\n        padding-top: 3px;   \r\n    }\r\n        \r\n    #hdtitle \r\n    {\r\n        font-size: 24px;\r\n        float: left;\r\n        margin-left: 10px;\r\n        margin-top: 20px;  \r\n    }\r\n");
            }
            else
            {
                writer.Write("\r\n    .grtop {height: 40px;} \r\n    #userdetails:hover \r\n    {\r\n        background: #575757;\r\n    }\r\n    .snoozeselect option {\r\n        margin-left: 3px;\r\n        padding: 0px;\r\n    }\r\n    #emailservererrorsdiv span {\r\n        min-width: 400px;\r\n    }\r\n");
            }
        }
    }
}

#pragma warning restore 1591
