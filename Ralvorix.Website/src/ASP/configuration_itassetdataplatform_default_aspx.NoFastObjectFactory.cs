/*
 * Serves one app-relative page whose only output step redirects the browser to configuration/,
 * then a page-name constant, then /Default.aspx. FrameworkInitialize builds the control tree,
 * which swaps normal rendering for __Render__control1, so the redirect fires at render time. The
 * first constructed instance fills two static fields with the page's wrapped file dependencies,
 * and every instance reuses them.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class configuration_itassetdataplatform_default_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Once true, later constructors skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared by all instances and attached to each page in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False here, so handlers such as Page_Load are not wired up by name.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_itassetdataplatform_default_aspx() {
            this.AppRelativeVirtualPath = "~/configuration/ITAssetDataPlatform/Default.aspx";
            if ((global::ASP.configuration_itassetdataplatform_default_aspx.@__initialized == false)) {
                global::ASP.configuration_itassetdataplatform_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/configuration/ITAssetDataPlatform/Default.aspx"});
                global::ASP.configuration_itassetdataplatform_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(System.Web.UI.Control __ctrl) {
            this.InitializeCulture();
            // The delegate replaces child rendering, so the page writes nothing of its own.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // For example, prefix "/app/" and constant "Cloud" give
            // "/app/configuration/Cloud/Default.aspx"; Response.Redirect(string) also ends the
            // response.
            Response.Redirect(LS.General.PathPrefix() + "configuration/" + LS.Utility.Constants.CloudPlatformPage + "/Default.aspx");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Runs after base setup so the render delegate is in place before the page lifecycle
            // reaches rendering.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_itassetdataplatform_default_aspx.@__fileDependencies);
            // From here on, reads of request collections are checked for dangerous input.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
