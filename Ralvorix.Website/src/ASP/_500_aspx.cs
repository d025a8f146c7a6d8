/*
 * Serves ~/500.aspx as a minimal error page: each rendered response gets status 500 and an XHTML
 * document whose only content is a head holding the title "500 Internal error". The constructor
 * fills three static fields once per type. FrameworkInitialize then builds a control tree of head,
 * title and literal, and installs a render delegate. That delegate sets the status and writes the
 * document around the head control. The delegate reads the head as Controls[0], so it depends on
 * the tree-building step having added the head as the first child.
 */
namespace ASP {
    
    
    /// <summary>
    /// _500_aspx 的类定义
    /// </summary>
    /// <remarks>
    /// 注意: 标记名将作为类名使用。
    /// </remarks>
    public class _500_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        /// <summary>
        /// 类构造函数。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public _500_aspx() {
            this.AppRelativeVirtualPath = "~/500.aspx";
            // Runs once per type: the first instance reads the string resource and wraps the
            // dependency list into the static fields, and later instances skip this block and
            // reuse them.
            if ((global::ASP._500_aspx.@__initialized == false)) {
                global::ASP._500_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/500.aspx";
                global::ASP._500_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP._500_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Profile 属性。
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Explicit cast of Context.Profile; a profile object of any other type makes the
                // cast throw InvalidCastException, while null passes through unchanged.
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
                // False means handlers such as Page_Load are not bound by name, so this page does
                // all its work in the render delegate.
                return false;
            }
        }

        /// <summary>
        /// Set only after the two fields below are filled, so a true value means both already hold
        /// what the first instance read.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared by all instances; FrameworkInitialize hands it to SetStringResourcePointer.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped form of the one-entry dependency list, added to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// 控件 title 的 BuildControl 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            // The title's single child is this literal, so the title always renders exactly this
            // fixed text.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("500 Internal error"));
            return @__ctrl;
        }
        
        /// <summary>
        /// 控件 head 的 BuildControl 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            // The title is built first and then parsed into the head, giving the nesting head,
            // title, literal.
            @__ctrl1 = this.@__BuildControl__control3();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        /// <summary>
        /// 控件 top 的 BuildControl 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP._500_aspx @__ctrl) {
            // Page settings go on the instance passed in, which FrameworkInitialize sets to this
            // page itself.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            // The head becomes the page's first and only parsed child, which is the index the
            // render method later reads.
            @__parser.AddParsedSubObject(@__ctrl1);
            // With a render delegate set, the page calls __Render__control1 instead of rendering
            // its children directly; the children still exist and are rendered from inside the
            // delegate.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Status text and code are set before this method writes any markup.
            Response.Status = "500 Internal error";
            Response.StatusCode = 500;
            @__w.Write("\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n");
            // parameterContainer is the page, so Controls[0] is the head built above; adding a
            // child ahead of it would render a different control here.
            parameterContainer.Controls[0].RenderControl(@__w);
            
            @__w.Write("\n<body>\n</body>\n</html>\n");
        }
        
        /// <summary>
        /// FrameworkInitialize 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Attaches the shared resource at offset 0 before the tree is built and before
            // anything renders.
            this.SetStringResourcePointer(global::ASP._500_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP._500_aspx.@__fileDependencies);
            // Turns on validation of request input, which is applied when request collections are
            // read later.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed value returned to the page framework for this page type.
            return 1238305174;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
