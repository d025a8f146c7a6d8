namespace ASP {
    
    
    /// <summary>
    /// globalactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class globalactions_aspx : global::GlobalActions, System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Initialize method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public globalactions_aspx() {
            this.AppRelativeVirtualPath = "~/GlobalActions.aspx";
            if ((ASP.globalactions_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [2];
                dependencies[0] = "~/GlobalActions.aspx";
                dependencies[1] = "~/GlobalActions.aspx.cs";
                ASP.globalactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.globalactions_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(globalactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
#line 4 "GlobalActions.aspx"
 if (Request["action"] == "shortcutinfo") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n " +
                    "           $(\'#shortcutinfofrm\').closest(\'.ui-dialog\').find(\'#dialogCancel\').remo" +
                    "ve();\r\n        });\r\n    </script>\r\n    <form id=\"shortcutinfofrm\">\r\n        <b" +
                    " style=\"float: left; margin-left: 35px; margin-bottom: 10px;\">");
            
            #line 10 "GlobalActions.aspx"
            __w.Write( LS.Tr.Do("Keyboard shortcuts") );

            #line default
            #line hidden
            @__w.Write(":</b><br class=\"clear\"/>\r\n        <table class=\"configtable\" style=\"margin-left" +
                    ": 50px;\">\r\n            <thead><tr><th>");
            
            #line 12 "GlobalActions.aspx"
            __w.Write( LS.Tr.Do("Key") );

            #line default
            #line hidden
            @__w.Write("</th><th>");
            
            #line 12 "GlobalActions.aspx"
            __w.Write( LS.Tr.Do("Purpose") );

            #line default
            #line hidden
            @__w.Write("</th></tr></thead>\r\n            <tbody>\r\n                ");
            
            #line 14 "GlobalActions.aspx"
 lock(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.HDShortcut)) { 
                    foreach(LS.Models.HDShortcut shortcut in LS.Controllers.Helpdesk.HDShortcutController.GetClonedCachedShortcuts().Values)
                    {
                        if(shortcut.ShortcutID != 3 && shortcut.ShortcutID != 10 || LS.User.Current().IsAgent()) {

            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr><td style=\"text-align: center;\">");
            
            #line 18 "GlobalActions.aspx"
                        __w.Write( shortcut.Key );

            
            #line default
            #line hidden
            @__w.Write("</td><td>");
            
            #line 18 "GlobalActions.aspx"
                        __w.Write(System.Web.HttpUtility.HtmlEncode( shortcut.GetEffectTranslation() ));

            
            #line default
            #line hidden
            
            #line 18 "GlobalActions.aspx"
                            if(shortcut.ShortcutID == 9 || shortcut.ShortcutID == 10)
                            {

            
            #line default
            #line hidden
            @__w.Write(" *");
            
            #line 18 "GlobalActions.aspx"
                            }

            
            #line default
            #line hidden
            @__w.Write("</td></tr>\r\n                    ");
            
            #line 19 "GlobalActions.aspx"
                        }
                    }
                } 

            #line default
            #line hidden
            @__w.Write("\r\n                <tr><td style=\"text-align: center;\">Ctrl + Enter</td><td>");
            
            #line 28 "GlobalActions.aspx"
                                __w.Write( LS.Tr.Do("Send note") );

            #line default
            #line hidden
            @__w.Write(" **</td></tr>\r\n            </tbody>\r\n        </table>\r\n        <br class=\"cle" +
                    "ar\"/>\r\n        <br />\r\n        <i style=\"font-size: 11px; margin-left: 50px;\">*" +
                    " ");
            
            #line 32 "GlobalActions.aspx"
                                                                             __w.Write( LS.Tr.Do("Only work on single ticket page") );

            #line default
            #line hidden
            @__w.Write("</i>\r\n        <br/>\r\n        <i style=\"font-size: 11px; margin-left: 50px;\">** " +
                    "");
            
            #line 34 "GlobalActions.aspx"
                                                                                __w.Write( LS.Tr.Do("Only works on single ticket and new ticket pages") );

            #line default
            #line hidden
            @__w.Write("</i>\r\n    </form>\r\n");
            
            #line 36 "GlobalActions.aspx"
 }
 else if (Request["action"] == "browserdeprecation")
   {
 

            
            #line default
            #line hidden
            @__w.Write("\r\n    <div style=\"width: 960px; text-align: center; margin: 80px 0; color: #51515" +
                    "1\">\r\n        <img src=\"");
            
            #line 39 "GlobalActions.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/Unsupported_Browser_Icon.png\"/>\r\n        <p><h1>Your browser is not supp" +
                    "orted.</h1></p>\r\n        <p style=\"font-size: 12px\">\r\n            We created th" +
                    "e Ralvorix web console with the latest technology standards to ensure a fast an" +
                    "d safe user experience.<br/>\r\n            Unfortunately, the version of Internet " +
                    "Explorer you're using does not support these technologies. As a result, you may " +
                    "see display issues and broken functionalities.<br/>\r\n            Please use one " +
                    "of these web browsers instead to enjoy Ralvorix at its full potential: Internet" +
                    " Explorer 11, the latest version of Firefox or Chrome.<br/>\r\n        </p>\r\n    <" +
                    "/div>\r\n    ");
            
            #line 41 "GlobalActions.aspx"
}
else if (Request["action"] == "browsernotsupported")
{

            
            #line default
            #line hidden
            @__w.Write("\r\n            <div id=\"browserNotSupportedDialog\" title=\"Browser Not Supported\" st" +
                    "yle=\"width: 960px; text-align: center; margin: 80px 0; color: #515151\">\r\n        " +
                    "        <img src=\"");
            
            #line 43 "GlobalActions.aspx"
            __w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/Unsupported_Browser_Icon.png\"/>\r\n                <p><h1>Your browser is " +
                    "not supported.</h1></p>\r\n                <p style=\"font-size: 12px\">\r\n         " +
                    "           We created the Ralvorix web console with the latest technology stand" +
                    "ards to ensure a fast and safe user experience.<br/>\r\n                    Unfortu" +
                    "nately, the version of Internet Explorer you're using does not support these tech" +
                    "nologies.<br/>\r\n                    Please use one of these web browsers instead:" +
                    " Internet Explorer 11, the latest version of Firefox or Chrome.<br/>\r\n          " +
                    "      </p>\r\n            </div>\r\n");
            
            #line 46 "GlobalActions.aspx"
}
 

            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.globalactions_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2139407452;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
