namespace ASP {
    
    
    /// <summary>
    /// browsernotsupported_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class browsernotsupported_aspx : global::BrowserNotSupported, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Initialize method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public browsernotsupported_aspx() {
            this.AppRelativeVirtualPath = "~/BrowserNotSupported.aspx";
            if ((ASP.browsernotsupported_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [2];
                dependencies[0] = "~/BrowserNotSupported.aspx";
                dependencies[1] = "~/BrowserNotSupported.aspx.cs";
                ASP.browsernotsupported_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.browsernotsupported_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// @__BuildControlmaster_xuaCompatibleMeta direct building method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmaster_xuaCompatibleMeta() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("meta");
            this.master_xuaCompatibleMeta = @__ctrl;
            
            #line 7 "BrowserNotSupported.aspx"
            @__ctrl.ID = "master_xuaCompatibleMeta";
            
            #line default
            #line hidden
            @__ctrl.Attributes["name"] = "master_xuaCompatibleMeta";
            @__ctrl.Attributes["http-equiv"] = "X-UA-Compatible";
            @__ctrl.Attributes["content"] = "IE=edge,chrome=1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(browsernotsupported_aspx @__ctrl) {
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlmaster_xuaCompatibleMeta();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n    <head>\r\n        <title>Ralvorix - Browser not supported</title>\r\n" +
                    "        ");
#line 7 "BrowserNotSupported.aspx"
 parameterContainer.Controls[0].RenderControl(__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />" +
                    "\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 11 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("css/BrowserNotSupported.css?");
            
            #line 11 "BrowserNotSupported.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            #line default
            #line hidden
            @__w.Write("\" />\r\n    </head>\r\n    <body>\r\n        <div id=\"not-supported-error-wrapper\">\r\n  " +
                    "          <div id=\"error-header-wrapper\">\r\n                <img style=\"margin-t" +
                    "op: 40px;\" width=\"232\" height=\"40\" src=\"");
            
            #line 14 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/bigLogo.png\">\r\n                <img style=\"margin-top: 32px;\" src=\"");
            
            #line 15 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/browser-not-supported.png\">\r\n                <img id=\"header-mask\" width=" +
                    "\"1903\" height=\"96\" src=\"");
            
            #line 16 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/header-bottom-mask.png\">\r\n            </div>\r\n            <div id=\"err" +
                    "or-content-wrapper\">\r\n                <h2 class=\"main-text\">The web browser you" +
                    " are using is not supported.</h2>\r\n                <h2 class=\"main-text\">We reco" +
                    "mmend using the latest version of:</h2>\r\n                <div id=\"browser-inform" +
                    "ation\">\r\n                    <div class=\"row\">\r\n                        <img s" +
                    "rc=\"");
            
            #line 21 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/ChromeOs48.PNG\" width=\"56\" height=\"56\">\r\n                        <h2>Go" +
                    "ogle Chrome</h2>\r\n                    </div>\r\n                    <h2 class=\"te" +
                    "xt-separation\">\r\n                        You can also use the latest version of o" +
                    "ne of these browsers:\r\n                    </h2>\r\n                    <div class" +
                    "=\"row\">\r\n                        <img class=\"small\" src=\"");
            
            #line 29 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/firefox-logo.png\" width=\"50\" height=\"52\">\r\n                        <" +
                    "h2 class=\"secondary-text\">Firefox</h2>\r\n                        <img class=\"sma" +
                    "ll\" src=\"");
            
            #line 31 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/opera-logo.png\" width=\"48\" height=\"48\">\r\n                        <h2 cl" +
                    "ass=\"secondary-text\">Opera</h2>\r\n                        <img class=\"small\" sr" +
                    "c=\"");
            
            #line 33 "BrowserNotSupported.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/microsoft-edge-logo.png\" width=\"48\" height=\"48\">\r\n                   " +
                    "     <h2 class=\"secondary-text\">Microsoft Edge</h2>\r\n                    </div>" +
                    "\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </body>\r\n</ht" +
                    "ml>");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.browsernotsupported_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 690148104;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
