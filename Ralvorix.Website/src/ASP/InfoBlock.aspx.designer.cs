namespace ASP {
    
    
    /// <summary>
    /// infoblock_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class infoblock_aspx : global::InfoBlock, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Initialize method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public infoblock_aspx() {
            this.AppRelativeVirtualPath = "~/InfoBlock.aspx";
            if ((ASP.infoblock_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [2];
                dependencies[0] = "~/InfoBlock.aspx";
                dependencies[1] = "~/InfoBlock.aspx.cs";
                ASP.infoblock_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.infoblock_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(infoblock_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
#line 1 "InfoBlock.aspx"
 if (this.InfoBlockObject != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div ");
            
            #line 3 "InfoBlock.aspx"
 if(!string.IsNullOrEmpty(ElementId)) { 
            
            #line default
            #line hidden
            @__w.Write("id=\"");
            
            #line 3 "InfoBlock.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(ElementId));
            
            #line default
            #line hidden
            @__w.Write("\"");
            
            #line 3 "InfoBlock.aspx"
 } 
            
            #line default
            #line hidden
            
            #line 3 "InfoBlock.aspx"
 if (!Display) { 
            
            #line default
            #line hidden
            @__w.Write("style=\"display: none;\"");
            
            #line 3 "InfoBlock.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n        <div class=\"infoBlock\" style=\"margin-left: 5px; background: linear-g" +
                    "radient(to right, ");
            
            #line 4 "InfoBlock.aspx"
 __w.Write(InfoBlockObject.Color); 
            
            #line default
            #line hidden
            @__w.Write(" 6px,");
            
            #line 4 "InfoBlock.aspx"
 __w.Write(InfoBlockObject.Color); 
            
            #line default
            #line hidden
            @__w.Write(" 6px,#eaeaea 6px,#eaeaea 100%); max-width: 99%;\">\r\n            <table>\r\n   " +
                    "             <tr>\r\n                    <td>\r\n                        <img s" +
                    "rc=\"");
            
            #line 7 "InfoBlock.aspx"
 __w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            
            #line 7 "InfoBlock.aspx"
 __w.Write(InfoBlockObject.Icon); 
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"info\"/>\r\n                    </td>\r\n                    <td style=\"w" +
                    "idth: 100%;\">\r\n                        ");
            
            #line 9 "InfoBlock.aspx"
 if(!string.IsNullOrEmpty(InfoBlockObject.Title)) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <div style=\"font-weight: bold; margin-bottom: 5p" +
                    "x;\">\r\n                                ");
            
            #line 12 "InfoBlock.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(InfoBlockObject.Title));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </div>\r\n                        ");
            
            #line 14 "InfoBlock.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <div>\r\n                            ");
            
            #line 16 "InfoBlock.aspx"
 __w.Write(string.Format(InfoBlockObject.Description, LS.General.PathPrefix())); 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 17 "InfoBlock.aspx"
 if(!string.IsNullOrEmpty(InfoBlockObject.Url)) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <a href=\"");
            
            #line 18 "InfoBlock.aspx"
 __w.Write(InfoBlockObject.Url); 
            
            #line default
            #line hidden
            @__w.Write("\" target=\"_blank\">");
            
            #line 18 "InfoBlock.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(InfoBlockObject.Link));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            ");
            
            #line 19 "InfoBlock.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </div>\r\n                    </td>\r\n                " +
                    "    ");
            
            #line 22 "InfoBlock.aspx"
 if (!InfoBlockObject.IsStatic) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td style=\"vertical-align: middle;\" class=\"stoppropag" +
                    "ation closeinfoblock\" title=\"Dismiss\" data-infoblockid=\"");
            
            #line 23 "InfoBlock.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(InfoBlockObject.InfoBlockId));
            
            #line default
            #line hidden
            @__w.Write("\" data-global=\"");
            
            #line 23 "InfoBlock.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(InfoBlockObject.IsGlobal ? 1 : 0));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                            <img alt=\"\" src=\"");
            
            #line 24 "InfoBlock.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/closesmall.png\" align=\"absmiddle\">\r\n                        </td>\r\n     " +
                    "               ");
            
            #line 26 "InfoBlock.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                </tr>\r\n            </table>\r\n        </div>\r\n        <br cl" +
                    "ass=\"clear\"/>\r\n    </div>\r\n");
            
            #line 31 "InfoBlock.aspx"
 } 

            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.infoblock_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1307842476;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
