/*
 * Serves the main master layout's stylesheet through a page request. The body is fixed CSS with a
 * few values filled in when the page renders: the menu height from LS.General.GetMenuHeight,
 * written three times, and the image path prefix from LS.General.PathPrefix, written once. The
 * first instance builds a file-dependency list and keeps it in static fields. On each request
 * FrameworkInitialize installs __Render__control1 as the page's renderer and attaches that list.
 * At render time the method marks the response as CSS that can be cached for a week, writes the
 * shared rules, then writes one of two menu rule sets depending on whether UI modernization is
 * enabled.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Implements IReadOnlySessionState, so the request can read session values but cannot store
    /// them back. The page has no child controls or event handlers, and all of its output comes
    /// from the render delegate.
    /// </summary>
    public class css_main_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set by the first constructor call and never cleared. Because it is static, the
        /// dependency array below is built once per application domain for this type, and every
        /// later instance reuses it.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped dependency list for the page's own file. FrameworkInitialize reads it
        /// on every request, so it must already be filled, and the constructor makes sure of that
        /// before FrameworkInitialize can run.
        /// </summary>
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_main_master_css_aspx()
        {
            // The same path string is the only entry in the dependency list below, so the page
            // depends on exactly the file it renders.
            this.AppRelativeVirtualPath = "~/css/main.master.css.aspx";
            if ((__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/css/main.master.css.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        /// <summary>
        /// Gives a typed view of the request's profile. The cast throws InvalidCastException if
        /// Context.Profile is some other profile type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the page from wiring up methods such as Page_Load by name, so none
        /// would run even if they were added.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Casts the running HttpApplication to the site's global_asax class. It throws
        /// InvalidCastException if the application instance has another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// FrameworkInitialize calls this once per request. It adds no child controls: it only sets
        /// page options and swaps in the custom render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_main_master_css_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are switched off because the output is a stylesheet
            // with no form, so there is nothing to persist or validate.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // From here on, rendering the page calls __Render__control1 instead of rendering child
            // controls. The parameterContainer argument it receives is never read.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the whole stylesheet straight to the writer in one pass. The fixed CSS comes
        /// first with the dynamic values spliced in, followed by exactly one of two menu rule sets.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("ï»¿\r\n");
            #line 4 "C:\Ralvorix44.3\Website\css\main.master.css.aspx"

// Replaces the default HTML content type, so browsers accept the response as a stylesheet.
// HttpContext.Current.Response is the same response object as this page's Response during the
// request.
System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
// Response.Expires is measured in minutes: 10080 / 60 / 24 = 7, so clients may reuse this
// stylesheet for a week, including the menu height and prefix baked into it.
Response.Expires = 10080;

            #line default
            #line hidden
            __w.Write("\r\n\r\n\r\n.grtop {height: ");
            // The menu height is HTML-encoded and written as a pixel value; for example, a height
            // of 78 produces "height: 78px;". The same value sets the .grtop height twice and the
            // top margin of #Maincontent.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            __w.Write("px;}\r\n.grtop {height: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            __w.Write("px;}\r\n#Maincontent {margin-top: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            // This long fixed block ends partway through the url(" value for the hidden pop-up
            // tables; the next two writes finish that value.
            __w.Write("px;}\r\n#navLeft {top:78px;}\r\n#userdetailsdiv {top: 43px;}\r\n.navmenu .stippel {white-space: nowrap;}\r\n.lb-close img {display: none;}\r\n.notificationhistoryid \r\n{\r\n    display: none;   \r\n}\r\n#mainlsmenu li\r\n{\r\n    float: left;\r\n}\r\n.snoozeselect option {\r\n    margin-left: 3px;\r\n    padding: 0px;\r\n}\r\n.notificationtitle {\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    white-space: nowrap;\r\n    width: 395px;\r\n    word-break: break-all;\r\n    float: left;\r\n}\r\n        \r\n.kbmenudot {\r\n    float: left;\r\n    position: absolute;\r\n    top: -5px;\r\n    font-size: 6px;\r\n    width: 7px;\r\n    height: 7px;\r\n    border-radius: 5px;\r\n}\r\n        \r\n#serverlogstbl, #serveroptionstbl, #scanningtargetstbl, #assetradartbl, #assetradarlogtbl, #Emailalertstbl {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    background: url(\"");
            // Prepends the site path prefix to a relative image path without encoding it. With a
            // prefix of "/app/", the rule becomes url("/app/images/transparantgr.png"). The
            // #menuwebversion background later in the same literal uses a root path and does not
            // get this prefix.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/transparantgr.png\") repeat scroll left top;\r\n    border: 0 none;\r\n    padding-left: 3px;\r\n}\r\n.serverlogstblright, .Emailalertstblright\r\n{\r\n    padding: 5px 5px 5px 0px;\r\n    border-top-right-radius: 5px;\r\n    border-bottom-right-radius: 5px;\r\n}\r\n.serverlogstblleft, .Emailalertstblleft {\r\n    padding: 5px 0px 5px 5px;\r\n    border-top-left-radius: 5px;\r\n    border-bottom-left-radius: 5px;\r\n}\r\n.serveroptionsmenuitem, .serverlogmenuitem, .scanningtargetsmenuitem, .assetradarmenuitem, .assetradarlogmenuitem, .Emailalertsmenuitem {\r\n    position: relative;\r\n}\r\n#emailservererrorsdiv span {\r\n    min-width: 400px;\r\n}\r\n#assetradartbl > table, #assetradarlogtbl > table, #scanningtargetstbl > table {\r\n    float: left;\r\n}\r\n\r\n\r\n#menuwebversion {\r\n    position: absolute;\r\n    right: 5px;\r\n    top: 40px;\r\n    color: #CCC;\r\n    font-size:10px;\r\n    background-image: url(/images/bar2.png);\r\n    background-repeat: repeat-x;\r\n    width: 100px;\r\n    padding: 9px;\r\n    z-index: 1001;\r\n}\r\n@-moz-document url-prefix() {\r\n    #menuwebversion {\r\n        top: 38px;\r\n    }\r\n}\r\n\r\n\r\n\r\n\r\n");
            #line 364 "C:\Ralvorix44.3\Website\css\main.master.css.aspx"
 // Chooses the menu styling: when UI modernization is enabled only the block just below is
 // written, and otherwise only the block after the closing brace is written.
 if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { 
            #line default
            #line hidden
            __w.Write("\r\n    .menu__linktocloud {\r\n        display: flex;\r\n        flex-direction: row;\r\n        align-items: center;\r\n        padding: 7px 16px;\r\n        position: static;\r\n        width: 184px;\r\n        height: 32px;\r\n        left: 0px;\r\n        top: 0px;\r\n        background: var(--global-neutral-90);\r\n        border: 1px solid var(--global-neutral-30);\r\n        box-sizing: border-box;\r\n        border-radius: 6px;\r\n        flex: none;\r\n        order: 0;\r\n        flex-grow: 0;\r\n        margin: 0px 0px;\r\n        text-decoration: none !important;\r\n    }\r\n\r\n    .menu__linktocloud span {\r\n        position: static;\r\n        width: 128px;\r\n        height: 14px;\r\n        left: 40px;\r\n        top: 9px;\r\n        font-family: \'Inter\';\r\n        font-style: normal;\r\n        font-weight: 400;\r\n        font-size: 13px;\r\n        line-height: 100%;\r\n        font-feature-settings: \'salt\' on;\r\n        color: #FFFFFF;\r\n        flex: none;\r\n        order: 1;\r\n        flex-grow: 0;\r\n        margin: 0px 8px;\r\n    }\r\n\r\n    .menu__infoicon {\r\n        position: static;\r\n        width: 16px;\r\n        height: 16px;\r\n        flex: none;\r\n        order: 1;\r\n        flex-grow: 0;\r\n        margin: 12px 8px;\r\n    }\r\n    .menu__infoicon img {\r\n        margin-top: -4px;\r\n    }\r\n\r\n    .menu__linked-overview {\r\n        width: 100%;\r\n        margin-bottom: 16px;\r\n    }\r\n\r\n    .menu__linked-overview td {\r\n        line-height: 20px;\r\n    }\r\n\r\n    .menu__linked-overview-iconcell {\r\n        display: flex;\r\n        align-items: center;\r\n    }\r\n");
            // Ends rendering early so the non-modernized menu rules below are not emitted. Without
            // this return both sets would be written, and the later .menu__linktocloud and
            // .menu__infoicon rules would apply on top of these.
            return;
 } 
            // Rules for the non-modernized menu: the version text, the cloud link container and a
            // tooltip. The tooltip is shown by :hover on the info icon container or on a linked
            // cloud link.
            __w.Write("\r\n    .menu__webversion {\r\n        color: #CCC;\r\n        font-size:10px;\r\n    }\r\n    .menu__webversion > span {\r\n        float: left;\r\n        line-height: 38px;\r\n        padding-right: 16px;\r\n        position: relative;\r\n        top: 4px;\r\n    }\r\n\r\n    @-moz-document url-prefix() {\r\n        .menu__webversion {\r\n            top: 38px;\r\n        }\r\n    }\r\n\r\n    .menuitemstext {\r\n        position: relative;\r\n        z-index: 1000;\r\n    }\r\n\r\n    .menu__cloudcontainer {\r\n        position: absolute;\r\n        top: 4px;\r\n        right: 16px;\r\n        display: flex;\r\n        align-items: center;\r\n    }\r\n\r\n    a.menu__linktocloud {\r\n        padding: 4px;\r\n        color: #CCC;\r\n        border: 1px solid #CCC;\r\n        border-radius: 2px;\r\n        display: flex;\r\n        align-items: center;\r\n        height: 16px;\r\n        cursor: pointer;\r\n        transition: color .25s ease-in-out, border-color .25s ease-in-out;\r\n    }\r\n\r\n    a.menu__linktocloud--linked {\r\n        border-color: transparent;\r\n    }\r\n\r\n    a.menu__linktocloud > img {\r\n        margin-right: 8px;\r\n    }\r\n\r\n    a.menu__linktocloud > span {\r\n        line-height: 16px;\r\n    }\r\n\r\n    a.menu__linktocloud:hover {\r\n        color: white;\r\n        border-color: white;\r\n        text-decoration: none;\r\n    }\r\n\r\n    a.menu__linktocloud--linked:hover {\r\n        border-color: transparent;\r\n    }\r\n\r\n    a.menu__linktocloud--linked:hover + .menu__infoicon-container > .menu__infoicon-tooltip {\r\n        display: block;\r\n    }\r\n\r\n    .menu__linked-overview {\r\n        width: 100%;\r\n        margin-bottom: 16px;\r\n    }\r\n\r\n    .menu__linked-overview td {\r\n        line-height: 20px;\r\n    }\r\n\r\n    .menu__linked-overview-iconcell {\r\n        display: flex;\r\n        align-items: center;\r\n    }\r\n\r\n    .menu__infoicon-container {\r\n        position: relative;\r\n        margin-left: 8px;\r\n    }\r\n\r\n    .menu__infoicon {\r\n        cursor: help;\r\n    }\r\n\r\n    .menu__infoicon-tooltip {\r\n        background: none repeat scroll 0 0 #FFFFFF;\r\n        border: 1px solid #BEBEBE;\r\n        box-shadow: 0 2px 4px rgba(0, 0, 0, 0.2);\r\n        position: absolute;\r\n        text-align: left;\r\n        z-index: 1002;\r\n        padding: 16px;\r\n        right: -8px;\r\n        width: 256px;\r\n        top: calc(100% + 7px);\r\n        display: none;\r\n    }\r\n\r\n    .menu__infoicon-tooltip--linked {\r\n        right: 8px;\r\n        top: calc(100% + 12px);\r\n    }\r\n\r\n    .menu__infoicon-tooltip p {\r\n        margin-top: 0;\r\n        margin-bottom: 12px;\r\n    }\r\n\r\n    .menu__infoicon-tooltip p:last-of-type {\r\n        margin-bottom: 0;\r\n    }\r\n\r\n    .menu__infoicon-container:hover > .menu__infoicon-tooltip {\r\n        display: block;\r\n    }\r\n\r\n    .menu__infoicon-tooltip-hover {\r\n        position: absolute;\r\n        height: 24px;\r\n        width: 30px;\r\n        right: 0px;\r\n        top: -24px;\r\n    }\r\n\r\n    .menu__infoicon-tooltip-arrow {\r\n        position: absolute;\r\n        height: 6px;\r\n        width: 6px;\r\n        background-color: white;\r\n        transform: rotateZ(45deg);\r\n        right: 11px;\r\n        top: -4px;\r\n        border-left: 1px solid #BEBEBE;\r\n        border-top: 1px solid #BEBEBE;\r\n    }\r\n");
        }

        /// <summary>
        /// Lifecycle hook that runs before rendering. The base setup runs first, then the control
        /// tree installs the render delegate, and then the static dependency list is attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            // Attaches the list built once in the constructor; this is the only place that list is
            // used.
            AddWrappedFileDependencies(__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value for this page type instead of computing one at runtime.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 2103191765;
        }

        /// <summary>
        /// HTTP handler entry point. All the work happens in Page.ProcessRequest, which drives the
        /// page lifecycle: it calls FrameworkInitialize and later the render delegate set above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
