#pragma warning disable 1591

namespace ASP {

    /// <summary>
    /// The control tree of asset.aspx, which the precompiled piece (asset_aspx.cs) lacks: the page sits in asset.master and
    /// fills its two placeholders. The render method of the detail content (the asset summary) is lost; it writes a marker.
    /// </summary>
    public partial class asset_aspx {

        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("[lost: asset summary]");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(asset_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
    }
}
