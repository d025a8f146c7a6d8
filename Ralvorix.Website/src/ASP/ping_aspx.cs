/*
 * Serves ~/ping.aspx through the ping class it derives from, and renders no content of its own
 * beyond marking the response as uncacheable. The constructor records both ping.aspx and
 * ping.aspx.cs as file dependencies, once per type. FrameworkInitialize applies those dependencies
 * along with the string resource, the page settings and the render delegate.
 */
namespace ASP {
    
    
    /// <summary>
    /// ping_aspx 的类定义
    /// </summary>
    /// <remarks>
    /// 注意: 标记名将作为类名使用。
    /// </remarks>
    public class ping_aspx : global::ping, global::System.Web.IHttpHandler {
        /// <summary>
        /// 类构造函数。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public ping_aspx() {
            this.AppRelativeVirtualPath = "~/ping.aspx";
            // Static setup runs for the first instance only; later instances reuse the cached
            // resource and dependencies.
            if ((global::ASP.ping_aspx.@__initialized == false)) {
                global::ASP.ping_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/ping.aspx";
                // The two-entry array covers the markup file and its code-behind file.
                dependencies[1] = "~/ping.aspx.cs";
                global::ASP.ping_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.ping_aspx.@__initialized = true;
            }
        }

        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;
        
        /// <summary>
        /// 控件 top 的 BuildControl 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.ping_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // No child controls are added, so setting headers in the delegate is the only
            // rendering work.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
        }
        
        /// <summary>
        /// FrameworkInitialize 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.ping_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.ping_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed value returned to the page framework for this page type.
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
