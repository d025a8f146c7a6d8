/*
 * Serves the report pages' stylesheet through a page request. It combines fixed CSS with values
 * filled in on each request: the image path prefix for four background images, and the left margin
 * of the report title bar. That margin depends on
 * LS.Utility.ApplicationProperties.IsUiModernizationEnabled. When it is enabled, the margin is the
 * width from LS.General.GetNavigationLeftWidth plus 10 pixels; otherwise it is 170 pixels. As in
 * the other stylesheet pages, the first instance builds a static dependency list, and
 * FrameworkInitialize installs __Render__control1 and attaches that list.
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
    /// Declares read-only session access, so session data can be read but not changed during the
    /// request.
    /// </summary>
    public class css_report_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static flag shared by all instances, so the dependency list is built by the first
        /// constructor only.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Wrapped dependency on ~/css/report.css.aspx; it is filled in the constructor and read by
        /// FrameworkInitialize on every request.
        /// </summary>
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_report_css_aspx()
        {
            // The same path is listed as the page's only file dependency below.
            this.AppRelativeVirtualPath = "~/css/report.css.aspx";
            if ((__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/css/report.css.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        /// <summary>
        /// Typed profile accessor; the cast throws if Context.Profile has a different type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }

        /// <summary>
        /// With auto events off, methods named like Page_Load are not hooked up, and output comes
        /// only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Casts the current HttpApplication to global_asax and throws InvalidCastException for any
        /// other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Called from FrameworkInitialize to set encoding and turn off view state and event
        /// validation. It then replaces normal child rendering with __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_report_css_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the headers, then alternates fixed CSS literals with computed values: the prefix
        /// four times and the title-bar margin once.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            #line 1 "C:\Ralvorix44.3\Website\css\report.css.aspx"
 
// Marks the response as CSS; without this the page default would label it as HTML.
System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
// 10080 minutes is one week, so clients may keep this stylesheet, including the computed title
// margin, for that long.
Response.Expires = 10080;

            #line default
            #line hidden
            // The literal ends inside url(" for the fixed #reptitle bar background; the prefix and
            // the rest of the path follow.
            __w.Write("\r\n#prevp, #nextp\r\n{\r\n    margin-top: 1px;\r\n}\r\n\r\n.menuleft\r\n{\r\n    width: 170px;\r\n    position: fixed;\r\n    height: 100%;\r\n    border-right: 1px solid #B6B6B6;\r\n    background-color: white;\r\n}\r\n\r\na.active {\r\n    color: #FF6600;\r\n}\r\n\r\n#reptitle\r\n{\r\n    width: 100%;\r\n    position: fixed;\r\n    background-image: url(\"");
            // Example: a prefix of "/app/" yields url("/app/images/topbar.png").
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/topbar.png\");\r\n    background-repeat: repeat-x;\r\n    border-bottom: 1px solid #B6B6B6;\r\n    border-left: 1px solid #B6B6B6;\r\n    border-right: 1px solid #B6B6B6;\r\n    color: #333333;\r\n    font-size: 12px;\r\n    font-weight: bold;\r\n    height: 16px;\r\n    padding: 6px 5px;\r\n    text-align: left;\r\n    margin: 0px;\r\n    margin-left: ");
            // The ternary picks the title bar's left margin. With modernization enabled and a
            // navigation width of 200, the margin is 210px. When it is disabled the margin is
            // 170px, the same as the fixed .menuleft column's width. The chosen value is
            // HTML-encoded before it is written.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 170));
            __w.Write("px;\r\n    float: left;\r\n}\r\n\r\n#reptablewrapper\r\n{\r\n    float: left;\r\n    margin-top: 28px;\r\n    width: 100%;\r\n}\r\n\r\n#reptablefixedhead th\r\n{\r\n    text-align: left;\r\n    white-space: nowrap;\r\n}\r\n\r\n#reptablefixedhead th:first-letter\r\n{\r\n    text-transform: uppercase;\r\n}\r\n\r\n#reptable th:first-letter\r\n{\r\n    text-transform: uppercase;\r\n}   \r\n\r\n#reptable th, #reptablefixedhead th\r\n{\r\n    color: #000000;\r\n    font-size: 11px;\r\n    padding-right: 2px;\r\n    text-align: left;\r\n    cursor: pointer;\r\n    height: 18px;\r\n    padding-right: 3px;\r\n    padding-left: 3px;\r\n    padding-top: 2px;\r\n    padding-bottom: 2px;\r\n}\r\n\r\n#reptable\r\n{\r\n    white-space: nowrap;\r\n}\r\n\r\n#reptable td\r\n{\r\n    padding-right: 5px;\r\n    padding-left: 5px;\r\n    padding-top: 2px;\r\n    padding-bottom: 2px;\r\n}\r\n\r\n#reptable\r\n{\r\n    empty-cells: show;\r\n    float: left;\r\n    border-left: 1px solid #B6B6B6;\r\n}\r\n\r\n#reptable td\r\n{\r\n    border-bottom: 1px dotted #E1E1E1;\r\n}\r\n\r\n#reptable tr:nth-child(odd)\r\n{\r\n    background-color: #F6F6F6;\r\n}\r\n\r\n.filtercol\r\n{\r\n    width: 100%;\r\n    font-size: 10px;\r\n    border: #CCC solid 1px;\r\n    background: #FFF url(\"");
            // Adds the prefix to the search icon shown at the right of each .filtercol input.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/search.png\") no-repeat right;\r\n}\r\n\r\na.disabled\r\n{\r\n    color: grey;\r\n}\r\n\r\na.disabled:hover\r\n{\r\n    text-decoration: none;\r\n}\r\n\r\n.sorting_asc\r\n{\r\n    background: url(\"");
            // Each sorting class gets its own arrow image, with the prefix written before it.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n}\r\n\r\n.sorting_desc\r\n{\r\n    background: url(\"");
            __w.Write(LS.General.PathPrefix());
            // The remaining rules are static: row colors, jQuery UI spinner layout and removal of
            // #contentSite's left padding.
            __w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n}\r\n   \r\ntr.lgr a\r\n{\r\n    color: #5E5E5E;\r\n}\r\n\r\ntr.lgr\r\n{\r\n    color: #5E5E5E;\r\n}\r\n\r\ntr.rred a\r\n{\r\n    color: #FF0000;\r\n}\r\n\r\n#titletext\r\n{\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n\r\n.uneven\r\n{\r\n    background-color: #f6f6f6;\r\n}\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align: middle;\r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transparent;\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding: 0;\r\n    vertical-align: middle;\r\n}\r\n\r\n.ui-spinner-button {\r\n    cursor: default;\r\n    display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    text-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n\r\n.ui-spinner a.ui-spinner-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n    border-top: medium none;\r\n}\r\n\r\n.ui-spinner .ui-icon {\r\n    left: 0;\r\n    margin-top: -8px;\r\n    position: absolute;\r\n    top: 50%;\r\n}\r\n\r\n.ui-spinner-up {\r\n    top: 0;\r\n}\r\n\r\n.ui-spinner-down {\r\n    bottom: 0;\r\n}\r\nspan.ui-spinner {\r\n    background: none repeat scroll 0 0 transparent;\r\n    background: white;   \r\n}\r\n\r\n.ui-spinner .ui-icon-triangle-1-s {\r\n    background-position: -65px -16px;\r\n}\r\n\r\n#contentSite {\r\n    padding-left: 0px!important;\r\n}\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            // A fixed value for this page type, returned without computation.
            return -957128423;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
