namespace ASP {
    
    
    /// <summary>
    /// credentialcheck_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class credentialcheck_aspx : global::CredentialCheck, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Initialize method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public credentialcheck_aspx() {
            this.AppRelativeVirtualPath = "~/CredentialCheck.aspx";
            if ((ASP.credentialcheck_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [2];
                dependencies[0] = "~/CredentialCheck.aspx";
                dependencies[1] = "~/CredentialCheck.aspx.cs";
                ASP.credentialcheck_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.credentialcheck_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(credentialcheck_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
#line 4 "Credentialcheck.aspx"
LS.General.CheckWebsiteAccess();

#line default
#line hidden
            
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.credentialcheck_aspx.@__fileDependencies);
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
