/*
 * Sends every request for this page on to the LinkWithCloudSite configuration page, so the page
 * itself shows no content. The constructor records the page's own file as a dependency once per
 * type, using two static fields shared by all instances. FrameworkInitialize then installs a
 * render delegate, attaches those dependencies and turns on request validation, in that order. The
 * redirect runs only when the page renders, and the factory class builds a new page instance for
 * each call.
 */
namespace ASP {
    #line 1 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
    
    #line default
    #line hidden
    
    #line 4 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
    
    #line default
    #line hidden
    using System.Security.Principal;
    using System.Web;
    
    #line 9 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
    using System.Web.Profile;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.UI;
    
    #line 10 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 2 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
    using LS;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class configuration_itassetdataplatform_default_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; it becomes true after the first constructor runs, so the
        /// dependency list is built only once.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built from the single page path, then attached to each instance
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        #line 1 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_itassetdataplatform_default_aspx() {
            this.AppRelativeVirtualPath = "~/configuration/ITAssetDataPlatform/Default.aspx";
            // Only the first instance builds the list; later instances reuse the stored static
            // value.
            if ((global::ASP.configuration_itassetdataplatform_default_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [1];
                dependencies[0] = "~/configuration/ITAssetDataPlatform/Default.aspx";
                global::ASP.configuration_itassetdataplatform_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_itassetdataplatform_default_aspx.@__initialized = true;
            }
        }
        
        #line default
        #line hidden
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops Page_Load-style handlers from being wired up automatically, so the
        /// render delegate is the only place page code runs.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line 1 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_itassetdataplatform_default_aspx @__ctrl) {
            this.InitializeCulture();
            // Replaces default child rendering, so the page's output comes from the method below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

#line 2 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
// Prefix and relative path are joined with no separator, so the prefix must end with a slash. For
// example, a prefix of "/app/" gives "/app/configuration/LinkWithCloudSite/Default.aspx". With the
// one-argument overload, Redirect also ends the response.
Response.Redirect(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/Default.aspx"); 

#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The control tree must exist before dependencies and validation are set, because it
            // installs the render delegate.
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_itassetdataplatform_default_aspx.@__fileDependencies);
            // Marks the request's input collections for validation, so reading them later checks
            // their values.
            this.Request.ValidateInput();
        }

        #line default
        #line hidden
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value, so every instance reports the same type hash.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the standard Page pipeline, which reaches the render delegate
            // and the redirect.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    
    
    #line 1 "/HubPath/configuration/ITAssetDataPlatform/Default.aspx"
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    internal class FastObjectFactory_app_web_nd3m53g1 {
        
        private FastObjectFactory_app_web_nd3m53g1() {
        }
        
        /// <summary>
        /// Uses the parameterless constructor, so the static dependency setup also runs for the
        /// first instance created here.
        /// </summary>
        private static object Create_ASP_configuration_itassetdataplatform_default_aspx() {
            return new global::ASP.configuration_itassetdataplatform_default_aspx();
        }
    }
}
#pragma warning restore 1591


#pragma warning restore 1591

#pragma warning restore 1591
