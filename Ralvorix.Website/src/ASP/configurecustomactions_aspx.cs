/*
 * Renders ~/ConfigureCustomActions.aspx for users with the ConfigureSettings permission. The page
 * builds no child controls. Its render delegate checks the permission, then interleaves three
 * consecutive slices of the shared string resource with dynamic parts: the site path prefix ahead
 * of each path, a link to ExportFile.aspx?type=trustedSite, and the HTML-encoded host of the
 * current request. Setup of the static resource and dependencies follows the same once-per-type
 * pattern as the other pages.
 */
namespace ASP {
    
    
    /// <summary>
    /// configurecustomactions_aspx 的类定义
    /// </summary>
    /// <remarks>
    /// 注意: 标记名将作为类名使用。
    /// </remarks>
    public class configurecustomactions_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        /// <summary>
        /// 类构造函数。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public configurecustomactions_aspx() {
            this.AppRelativeVirtualPath = "~/ConfigureCustomActions.aspx";
            // The first construction caches the resource and dependency list in static fields;
            // WriteUTF8ResourceString in the render method reads from that resource later.
            if ((global::ASP.configurecustomactions_aspx.@__initialized == false)) {
                global::ASP.configurecustomactions_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/ConfigureCustomActions.aspx";
                global::ASP.configurecustomactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configurecustomactions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Profile 属性。
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// ApplicationInstance 属性。
        /// </summary>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// 如果使用代码隐藏文件，则为 True，如果内联页面代码，则为 False。
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                // False keeps handlers from being bound by name; output comes only from the render
                // delegate.
                return false;
            }
        }

        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;
        
        /// <summary>
        /// 控件 top 的 BuildControl 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configurecustomactions_aspx @__ctrl) {
            // Only page settings and the render delegate are set up here; no child controls are
            // created, so all output comes from __Render__control1.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The permission check runs at render time, before this method writes anything.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigureSettings);
            // Each call writes a slice given by offset and length. The three slices are
            // contiguous: 33963 + 354 = 34317 is where the second starts, and 34317 + 359 = 34676
            // is where the third starts.
            this.WriteUTF8ResourceString(@__w, 33963, 354, true);
            // LS.General.PathPrefix() is written directly ahead of each relative path that
            // follows.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ExportFile.aspx?type=trustedSite\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 34317, 359, true);
            
                // The request host is HTML-encoded, so characters such as < or & appear as text
                // instead of markup.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpContext.Current.Request.Url.Host));
            
            @__w.Write("</span>\n    <img src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 34676, 356, true);
            
            @__w.Write(LS.General.PathPrefix());
            
            // Unlike the earlier paths, this last image path is written as a literal rather than
            // taken from the resource.
            @__w.Write("img/configureCustomActions/IEcustomactions.jpg\" />\n");
        }
        
        /// <summary>
        /// FrameworkInitialize 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must be attached before rendering, because every WriteUTF8ResourceString call reads
            // through this pointer.
            this.SetStringResourcePointer(global::ASP.configurecustomactions_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configurecustomactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -957128423;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
