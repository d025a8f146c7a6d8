/*
 * Serves the left-navigation stylesheet through an ASP.NET page, with element widths worked out
 * per request from one configured panel width. The constructor records the virtual path and, when
 * the static flag is still unset, builds the shared file dependencies. FrameworkInitialize
 * attaches them and routes rendering to RenderStylesheet. RenderStylesheet writes literal CSS in
 * pieces, calling NavigationWidth between them with a different offset for each sized element. A
 * change to LS.General.GetNavigationLeftWidth() therefore moves the panel, frames, links, zoom box
 * and slider together.
 */
#pragma warning disable 1591

using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    
    
    public class css_navigation_css_aspx : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
    {
        
        private const string VirtualPath = "~/css/Navigation.css.aspx";

        /// <summary>
        /// Static, so dependencies are built only while the flag is still false.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// Shared by all instances and attached in FrameworkInitialize, which needs it already set.
        /// </summary>
        private static object fileDependencies;

        public css_navigation_css_aspx()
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
                // The cast throws InvalidCastException when the profile is of another type.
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
                // Prevents name-based handler binding; output comes solely from the render
                // delegate.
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
        /// Base setup first, then settings, then the render delegate, which replaces child-control
        /// rendering so only CSS is emitted.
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
            // A constant returned for this page type.
            return 2103191765;
        }

        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

        /// <summary>
        /// Subtracts the offset from the configured panel width and returns it as text. With a
        /// width of 300, offsets 40, 94, 54, 90, 70 and 79 give 260, 206, 246, 210, 230 and 221. A
        /// width below an offset gives a negative number, which CSS rejects for width, so that
        /// declaration is dropped by the browser.
        /// </summary>
        private static string NavigationWidth(int offset)
        {
            return HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth() - offset);
        }

        private void RenderStylesheet(HtmlTextWriter writer, Control container)
        {
            // Without this the page's default HTML content type would be sent.
            HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            // Minutes: 10080 is seven days of client caching, so width changes may not reach
            // returning browsers until the cache expires.
            this.Response.Expires = 10080;

            writer.Write("\r\n\r\n#navigationLeft {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    padding: 0px 24px 16px 24px;\r\n    position: fixed;\r\n    width: ");
            // Outer panel width, 40 less than the configured width; the literal before ended at
            // "width: " and the next begins with "px;".
            writer.Write(NavigationWidth(40));
            writer.Write("px;\r\n    height: 100%;\r\n    background: var(--global-neutral-10);\r\n    flex: none;\r\n    order: 0;\r\n    flex-grow: 0;\r\n    margin: 0px 0px;\r\n    overflow-y: auto;\r\n    overflow-x: hidden;\r\n    font-family: 'Inter';\r\n    font-style: normal;\r\n    font-size: 12px;\r\n    line-height: 100%;\r\n    font-feature-settings: 'salt' on;\r\n    border-right: solid 3px var(--global-neutral-30);\r\n    z-index: 10;\r\n    user-select: none;\r\n}\r\n\r\n.navigation-frame {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    padding: 0px;\r\n    position: static;\r\n    width: ");
            // Frame width, 94 less; the frame sits inside the panel's horizontal padding.
            writer.Write(NavigationWidth(94));
            writer.Write("px;\r\n    flex: none;\r\n    flex-grow: 0;\r\n    margin-top: 16px;\r\n}\r\n\r\n.navigation-frame .navigation-link {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    position: static;\r\n    flex: none;\r\n    flex-grow: 0;\r\n    \r\n}\r\n\r\n.navigation-frame .navigation-link:not(:last-child) {\r\n    margin-bottom: 2px;\r\n}\r\n\r\n.navigation-frame > span {\r\n    font-weight: 600;\r\n    margin-bottom: 8px;\r\n    padding-left: 8px;\r\n}\r\n\r\n.navigation-frame .navigation-link > a {\r\n    font-weight: 400;\r\n    color: var(--global-neutral-90); text-decoration: none;\r\n    padding: 4px 8px;\r\n    width: ");
            // Link anchor width, 54 less than the configured width.
            writer.Write(NavigationWidth(54));
            writer.Write("px;\r\n    border-radius: 4px;\r\n    height: 16px;\r\n    line-height: 100%;\r\n}\r\n\r\n.navigation-frame .navigation-link > a td:first-child {\r\n    width: 16px;\r\n}\r\n\r\n.navigation-frame .navigation-link > a:not(.Button-sm) td:last-child {\r\n    width: 16px;\r\n}\r\n\r\n.navigation-frame .navigation-link > a:not(.Button-sm) td:nth-child(2) {\r\n    width: ");
            // Middle table cell width, 90 less; the same value is written again as max-width so
            // long labels are clipped with an ellipsis rather than widening the cell.
            writer.Write(NavigationWidth(90));
            writer.Write("px;\r\n    max-width: ");
            // Must match the width above, or the cell could grow past it.
            writer.Write(NavigationWidth(90));
            writer.Write("px;\r\n    word-wrap: break-word;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    height: 16px;\r\n}\r\n\r\n.navigation-frame .navigation-link > a.Button-sm td:nth-child(2) {\r\n    height: 15px;\r\n}\r\n\r\n.navigation-frame td:first-child img {\r\n    margin-right: 8px;\r\n}\r\n\r\n.navigation-frame .navigation-link:not(.inactive-link) > a:hover {\r\n    background: var(--global-neutral-30);\r\n    color: var(--global-neutral-100);\r\n    text-decoration: none;\r\n}\r\n\r\n.navigation-frame .navigation-link > a.active {\r\n    background: var(--global-neutral-30);\r\n    color: var(--global-neutral-100);\r\n    font-weight: 600;\r\n}\r\n\r\n.navigation-frame .navigation-link .left-menu-chevron:hover {\r\n    background-color: var(--global-white-100);\r\n}\r\n\r\n.navigation-frame .navigation-link .navigation-amount {\r\n    color: var(--global-neutral-60);\r\n    margin-left: 8px;\r\n}\r\n\r\n.navigation-frame .inactive-link a {\r\n    color: var(--global-neutral-60);\r\n}\r\n\r\n/* button */\r\n\r\n.navigation-frame .navigation-link a.Button-sm {\r\n    padding: 4px 8px;\r\n    background: var(--global-neutral-90);\r\n    border-radius: 4px;\r\n    color: var(--global-white-100);\r\n    width: auto;\r\n    font-size: 14px;\r\n}\r\n\r\n.navigation-frame .navigation-link a.Button-sm:hover {\r\n    background: var(--global-neutral-100);\r\n    color: var(--global-white-100);\r\n}\r\n\r\n/* zoom */\r\n\r\n.navigation-zoom {\r\n    padding: 16px;\r\n    background-color: var(--global-white-100);\r\n    width: ");
            // Zoom box width, 70 less than the configured width.
            writer.Write(NavigationWidth(70));
            writer.Write("px;\r\n    font-weight: 600;\r\n}\r\n\r\n.navigation-zoom a {\r\n    font-weight: normal;\r\n}\r\n\r\n.navigation-zoom #restslider {\r\n    float: right;\r\n}\r\n\r\n.navigation-zoom #slider-range {\r\n    width: ");
            // Slider track width, 79 less; the rest of the output is fixed popup and slider
            // styling.
            writer.Write(NavigationWidth(79));
            writer.Write("px;\r\n    margin-top: 12px;\r\n    height: 2px;\r\n}\r\n\r\n.navigation-zoom #sliderdata {\r\n    background: var(--global-cyan-50);\r\n    border-radius: 100px;\r\n    width: 30px;\r\n    color: var(--global-white-100);\r\n    font-weight: normal;\r\n    font-weight: 500;\r\n    font-size: 10px;\r\n    line-height: 100%;\r\n    margin-top: 12px;\r\n    padding: 3px 4px;\r\n}\r\n\r\n.navigation-zoom .ui-slider-range {\r\n    background: var(--global-cyan-60);\r\n}\r\n\r\n.navigation-zoom .ui-slider-handle {\r\n    background: var(--global-cyan-60);\r\n    border-radius: 100px;\r\n    height: 12px;\r\n    width: 12px;\r\n    top: -6px;\r\n}\r\n\r\n/* popup */\r\n\r\n.navigation-popup {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    border: 1px solid var(--global-neutral-30);\r\n    background-color: var(--global-white-100);\r\n    padding: 16px;\r\n    z-index: 100;\r\n    border-radius: 6px;\r\n    box-shadow: 0px 4px 100px rgba(176, 178, 181, 0.25);\r\n    font-family: 'Inter';\r\n    font-style: normal;\r\n    font-size: 12px;\r\n    line-height: 100%;\r\n    font-feature-settings: 'salt' on;\r\n    max-height: 140px;\r\n    overflow-x: hidden;\r\n    overlow-y: auto;\r\n}\r\n\r\n.navigation-popup > a {\r\n    font-weight: 400;\r\n    color: var(--global-neutral-90); text-decoration: none;\r\n    padding: 5px 8px;\r\n    width: 150px;\r\n    border-radius: 4px;\r\n    display: block;\r\n    word-wrap: break-word;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n\r\n.navigation-popup > a img {\r\n    margin-right: 8px;\r\n}\r\n\r\n.navigation-popup > a:hover {\r\n    background: var(--global-neutral-30);\r\n    color: var(--global-neutral-100);\r\n    text-decoration: none;\r\n}\r\n");
        }
    }
}

#pragma warning restore 1591
