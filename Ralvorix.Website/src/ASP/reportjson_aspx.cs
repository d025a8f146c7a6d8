/*
 * Serves the Reportjson page on top of the Reportjson base class. The first instance records the
 * page's file dependencies in static fields, and FrameworkInitialize then builds a control tree
 * that sets UTF-8 output, turns off view state and event validation, and installs a render
 * delegate. That delegate writes no markup and only adds headers that stop caching. Request
 * handling passes straight to the base class.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// reportjson_aspx
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class reportjson_aspx : global::Reportjson, System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance, so the dependency list is built once per application domain
        /// rather than per request.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public reportjson_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Reportjson.aspx";
            // Later instances skip this branch and reuse the stored dependency list.
            if ((global::ASP.reportjson_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Reportjson.aspx";
                dependencies[1] = "~/Reportjson.aspx.cs";
                global::ASP.reportjson_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.reportjson_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.reportjson_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Rendering goes through this delegate instead of child controls, so nothing of the
            // base page's own markup is written here.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // This relies on the constructor having filled the static list, which it has before
            // FrameworkInitialize runs.
            this.AddWrappedFileDependencies(global::ASP.reportjson_aspx.@__fileDependencies);
            // Request validation is turned off for this page, so query and form input reach the
            // page unchecked by ASP.NET. Mono's System.Web has no ValidateRequestMode (the site's
            // web.config turns validation off for every page there), so it is set where it exists.
            var validateRequestMode = typeof(System.Web.UI.Control).GetProperty("ValidateRequestMode");
            // Parsing the value by name avoids referring to the enum type directly.
            if (validateRequestMode != null)
                validateRequestMode.SetValue(this, System.Enum.Parse(validateRequestMode.PropertyType, "Disabled"), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
