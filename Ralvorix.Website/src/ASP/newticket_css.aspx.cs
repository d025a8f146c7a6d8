/*
 * Serves the new-ticket form's stylesheet through a page request. The body is fixed CSS with one
 * value inserted at render time: the image path prefix from LS.General.PathPrefix, used for the
 * delete icon shown beside removable list items. The first instance builds a dependency list and
 * keeps it in static fields. FrameworkInitialize then installs __Render__control1 as the renderer
 * and attaches that list, and ProcessRequest passes the request straight to Page.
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
    /// With read-only session state the request can see session data but cannot write it back.
    /// </summary>
    public class css_newticket_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// A one-time flag shared by all instances of this page type; once the first constructor
        /// sets it, later instances reuse the stored dependencies.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped form of the single dependency on ~/css/NewTicket.css.aspx, which
        /// FrameworkInitialize reads on every request.
        /// </summary>
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_newticket_css_aspx()
        {
            // Identical to the dependency entry below, so the page depends on exactly the file it
            // is built from.
            this.AppRelativeVirtualPath = "~/css/NewTicket.css.aspx";
            if ((__initialized == false))
            {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/css/NewTicket.css.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        /// <summary>
        /// Typed profile accessor; the cast throws InvalidCastException if the context holds
        /// another profile type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }

        /// <summary>
        /// Turns off name-based event wiring, so a method such as Page_Load would never be called
        /// for this page.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Application accessor; it throws InvalidCastException when the current HttpApplication is
        /// not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Prepares the page for output before it renders: UTF-8 encoding, no view state, no event
        /// validation, the culture initialized, and rendering routed to the custom method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_newticket_css_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // After this call, rendering goes through __Render__control1 instead of the child
            // controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Sets the headers first, then writes the CSS in three pieces: the fixed rules up to the
        /// delete-icon url, the path prefix, and the remaining rules.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            #line 1 "C:\Ralvorix44.3\Website\css\NewTicket.css.aspx"
 
// Declares the body as text/css so browsers treat the response as a stylesheet rather than HTML.
System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
// Expires is measured in minutes, so 10080 allows seven days of client caching, prefix included.
Response.Expires = 10080;

            #line default
            #line hidden
            // The first literal stops inside url(" in the rule shared by the delete links for
            // client assets, subscribers, CC clients and assigned users. It also defines the
            // progress bar, whose .bar starts at width 0% over a full-width .barbg.
            __w.Write("\r\n\r\n#newticketfrm > table\r\n{\r\n    width: 922px;   \r\n    margin-left: 25px;\r\n    border-spacing:1em;\r\n}\r\n    \r\n#newtickettable2 td \r\n{\r\n    width: auto;   \r\n}\r\n    \r\n#newticketfrm table td  label \r\n{\r\n    font-weight: bold;\r\n    white-space: pre;\r\n}\r\n    \r\n.progress { position:relative; width:400px; border-radius: 3px;opacity: 1;height: 50px;}\r\n.waitmessage{ font-weight: bold;font-size: 21px;}\r\n.bar { position: absolute;bottom: 0px;background-color: #B4F5B4; width:0%; height:20px; border-radius: 3px;opacity: 1; }\r\n.barbg {position: absolute;bottom: 0px; background-color: #ffffff; width:100%; height:20px; border-radius: 3px;opacity: 1; }\r\n.percent {color: black ;position:absolute; display:inline-block; top:34px; left:48%;opacity: 1; }\r\n    \r\n#selectedclientassets li\r\n{\r\n    cursor: pointer;   \r\n}\r\n.delclientasset, .subscriberitem td:first-child a, #selectedccclients td:first-child a, .delclientasset, .delassigned\r\n{\r\n    background: url(\"");
            // Prefix example: "/app/" produces url("/app/images/delete.png"). The value is written
            // without encoding.
            __w.Write(LS.General.PathPrefix());
            // The remaining rules are static: form layout, the .knop button, the multi-file upload
            // list, and a .fixed bar at z-index 89. The datepicker's z-index is raised to 100 so
            // it appears above that bar.
            __w.Write("images/delete.png\") no-repeat scroll 0 0 rgba(0, 0, 0, 0);\r\n    display: block;\r\n    height: 10px;\r\n    margin-left: 5px;\r\n    margin-right: 2px;\r\n    margin-top: 3px;\r\n    overflow: hidden;\r\n    text-indent: -9999px;\r\n    width: 10px;\r\n    float: left;\r\n}\r\n.customfield strong \r\n{\r\n    white-space: nowrap;   \r\n}\r\n    \r\n#newticketfrm \r\n{\r\n    margin-left: 39px;\r\n    min-width: 990px; \r\n    margin-top: 10px;\r\n    background-color: #ffffff;\r\n    float: left;\r\n}\r\n#hdcontent \r\n{\r\n    background-color: #ffffff;\r\n    margin-left: inherit;\r\n}\r\n#fastactionsbar \r\n{\r\n    display: none;\r\n}\r\n    \r\n.knop {\r\n    background: none repeat scroll 0 0 #0571A6;\r\n    border-color: #045A8B;\r\n    border-radius: 3px 3px 3px 3px;\r\n    border-style: solid;\r\n    border-width: 1px;\r\n    color: #FFFFFF !important;\r\n    cursor: pointer;\r\n    font-size: 12px;\r\n    line-height: 1.35;\r\n    overflow: visible;\r\n    padding: 0 4px;\r\n    vertical-align: top;\r\n    width: auto;\r\n    box-shadow: 1px 1px 3px rgb(116, 116, 116);\r\n    padding: 4px 13px;\r\n}\r\n    \r\n.MultiFile-wrap\r\n{\r\n        display: block;\r\n        width: 0px;\r\n        height: 0px;\r\n}\r\n#newticktext \r\n{\r\n    font-weight: bold; \r\n    height: 100%; \r\n    width: 45px; \r\n    font-size: 12px; \r\n    position: fixed; \r\n    left: 10px;\r\n    padding: 3px;\r\n    border-radius: 2px;\r\n}\r\n#newticktext .newtickchar \r\n{\r\n    float: left;\r\n    margin-left: 20px;\r\n}\r\n.MultiFile-label * \r\n{ \r\n}\r\n.MultiFile-label \r\n{\r\n    min-width: 300px;\r\n    margin-right: 15px;\r\n    margin-top: 5px;\r\n}\r\n.MultiFile-label span\r\n{\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    white-space: nowrap;\r\n    word-wrap: break-word;\r\n}\r\n#file_wrap_list \r\n{\r\n    margin-top: 5px;  \r\n    width: 340px;\r\n}\r\n\r\n#newtickettable2 tr tr td:nth-child(1)\r\n{\r\n    min-width: 80px;\r\n}\r\n\r\n#newticketfrm input[type=\'text\']:focus, #newticketfrm textarea:focus, #newticketfrm input[type=\'text\']:hover, #newticketfrm textarea:hover\r\n{\r\n    border: 1px solid #C7E2F1;\r\n    border-top: 1px solid #5794BF;  \r\n}\r\n\r\n    \r\n.nowrap {\r\n    white-space: nowrap;\r\n}\r\n    \r\n#ttype option {\r\n    padding-right: 30px;\r\n}\r\n    \r\n#ttype \r\n{\r\n    min-width: 300px;\r\n    width: 300px;\r\n}\r\n    \r\n#insertemplatespan a\r\n{\r\n    display: block;\r\n    float: left;\r\n    background: #F2F2F2; \r\n    padding-top: 5px;\r\n\tcolor:black;\r\n}\r\n    \r\n#selectedccclients li \r\n{\r\n    cursor: pointer;   \r\n}\r\n    \r\n.newtickettable a {\r\n    color: #000000;\r\n}\r\n    \r\n.fixed {\r\n    position: fixed;\r\n    left:66px;\r\n    width: 919px; \r\n    z-index: 89;\r\n}\r\n    \r\n#ui-datepicker-div\r\n{\r\n    z-index : 100 !important;\r\n}\r\n\r\n#selectedsubscribers, #selectedccclients, #selectedclientassets \r\n{\r\n    max-height: 110px;\r\n    overflow-y: auto;\r\n}\r\n");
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
            // A fixed per-type value returned without any computation.
            return 909526700;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
