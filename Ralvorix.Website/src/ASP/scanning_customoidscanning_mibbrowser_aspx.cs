/*
 * Serves the MIB Importer page inside the Scanning master page by filling its head and main
 * content areas with render delegates that write literal HTML and script. The constructor stores a
 * list of six file dependencies the first time the type is constructed. FrameworkInitialize builds
 * the content templates, attaches those dependencies and turns on request validation. Both render
 * methods check the License field inherited from the base page. Without feature access, the page
 * shows a warning and a disabled file picker; with access, it embeds the output of the
 * LoadImportMib action.
 */
#pragma warning disable 1591

#pragma warning disable 0436

namespace ASP {
    using System.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Configuration;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    
    
    /// <summary>
    /// Renders only through delegates, so all markup depends on the inherited License field being
    /// read at render time.
    /// </summary>
    public class scanning_customoidscanning_mibbrowser_aspx : Scanning_MibBrowser_Default, System.Web.IHttpHandler {

        /// <summary>
        /// Guards one-time dependency setup for the type; it is set only after the dependency list
        /// has been stored.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list shared by every instance and attached to each page in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_customoidscanning_mibbrowser_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Scanning/CustomOidScanning/MibBrowser.aspx";
            // Only the first construction builds the list; later instances reuse the stored static
            // value.
            if ((ASP.scanning_customoidscanning_mibbrowser_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/CustomOidScanning/MibBrowser.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/CustomOidScanning/MibBrowser.aspx.cs";
                ASP.scanning_customoidscanning_mibbrowser_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.scanning_customoidscanning_mibbrowser_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The content control draws itself with __RenderContent1 instead of rendering child
            // controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // ShowLoading and HideLoading toggle the two overlay elements written in MainContent,
            // and the ready handler marks the MibBrowser link in the left navigation as active.
            @__w.Write("\r\n    <title>MIB Importer | Scanning</title>\r\n    <script type=\"text/javascri" +
                    "pt\">\r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").sho" +
                    "w();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        function" +
                    " HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#l" +
                    "oadingDialog2\").hide();\r\n        }\r\n        $(document).ready(function () {\r\n" +
                    "            $(\"#navigationLeft a#MibBrowser\").addClass(\"active\");\r\n        });" +
                    "\r\n        function featureAllowed() {\r\n            ");
            
 // The body of featureAllowed is chosen on the server: without access it only raises the alert, so
 // it returns undefined, which is falsy; with access it returns true.
 if (!License.HasAccessToFeatures()) { 
            
            @__w.Write("\r\n                CustomAlert(\"This feature is disabled for your license type.\","+
                    " \"Warning\", \"warning\");\r\n            ");
            
} else { 
            
            @__w.Write(" return true; ");
            
} 
            
            @__w.Write("\r\n        }\r\n        $(document).on(\'click\', \'#addNewOIDGroup\', function (e" +
                    ") {\r\n            e.preventDefault();\r\n            StandardAppendDialog(\'");
            
 // The path prefix is written before the relative action URL so the dialog request resolves from
 // the site root.
 @__w.Write(LS.General.PathPrefix()); 
            
            // On success the reply's AddedRows[0][2] becomes the option value and AddedRows[0][0]
            // its title and text; the picker is refreshed and the dialog's first button is
            // re-enabled. On error, Emsg replaces any earlier error in the newest append dialog,
            // and the handler returns false.
            @__w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup\', \'Add Ass" +
                    "etgroup\', function (data) {\r\n                var obj = jQuery.parseJSON(data);" +
                    "\r\n                if (!obj.Error) {\r\n                    $(\'#typeselection\')." +
                    "append(\'<option selected=\"selected\" value=\"\' + obj.AddedRows[0][2] + \'\" t" +
                    "itle=\"\' + obj.AddedRows[0][0] + \'\">\' + obj.AddedRows[0][0] + \'</option>\');\r" +
                    "\n                    $(\'#typeselectiontd .selectp\').selectpicker(\'refresh\');\r" +
                    "\n                    $(\'#frmEditCustomOidScanningTarget\').parent().parent().par" +
                    "ent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-di" +
                    "sabled\");\r\n                    $(\'#frmEditCustomOidScanningTarget\').parent()" +
                    ".parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disab" +
                    "led\", false);\r\n                } else {\r\n                    $(\'#DialogLoader" +
                    "Append\' + window.numberOfAppendDialogs).parents(\".ui-dialog\").first().find(" +
                    "\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\'#DialogLoade" +
                    "rAppend\' + window.numberOfAppendDialogs).parents(\".ui-dialog\").first().find(" +
                    "\".ui-dialog-buttonpane\").append(\"<div class=\'verror\' data-cy=\'errormessage" +
                    "\'><span class=\'rred\'>Error while saving:<br /> \" + obj.Emsg + \"</span><br" +
                    "></div>\");\r\n                    return false;\r\n                }\r\n            });" +
                    "\r\n        });\r\n    </script>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Both loading elements start hidden (display: none) until ShowLoading reveals them.
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fix" +
                    "ed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;" +
                    "\'></div>\r\n    <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid" +
                    " black; background-color: white;color: black; font-size: 20px;position:fixed;to" +
                    "p:50%;left:40%; z-index: 1009; display: none;\'><img style=\'float:left;margin-ri" +
                    "ght:5px;\' src=\'");
            
 @__w.Write(LS.General.PathPrefix()); 
            
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Proces" +
                    "sing ...</div></div>\r\n    \r\n    <div class=\"configbartop\">MIB Importer\r\n     " +
                    "   <a href=\"https://www.ralvorix.com/knowledgebase/mib-browser/\" class=\"onlin" +
                    "ehelp\" target=\"_blank\">\r\n            <img src=\"");
            
 @__w.Write(LS.General.PathPrefix()); 
            
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right: 2px;\" />On" +
                    "line Help</a>\r\n    </div>\r\n    \r\n    ");
            
 // Same license check as the head script, so the warning script and the main content stay
 // consistent.
 if (!License.HasAccessToFeatures()) { 
            
            @__w.Write(" \r\n        <div style=\"margin-bottom: 10px;\">\r\n            ");
            
       // Server.Execute writes the feature error page's output into this response here, passing
       // the feature as its integer enum value.
       Server.Execute(LS.General.PathPrefix()+"FeatureError.aspx?feature="+(int)LS.Enums.Feature.CustomOIDsImporter); 
            
            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <table>\r\n         " +
                    "   <tr>\r\n                <td>\r\n                    <input type=\"file\" id=\"f" +
                    "akeFileSelect\" style=\"width: 600px; color: #cccccc;\" disabled=\"disabled\"/>\r\n  " +
                    "              </td>\r\n            </tr>\r\n        </table>\r\n    ");
            
// Returning here skips the LoadImportMib section, so without access only the error and the
// disabled picker are rendered.
return; } 
            
            @__w.Write("\r\n        <div id=\"LoadImportMib\">\r\n            ");
            
       // Embeds the importer form produced by the actions page at this point in the response.
       Server.Execute(LS.General.PathPrefix()+"Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=LoadImportMib"); 
            
            @__w.Write("\r\n        </div>\r\n    ");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.scanning_customoidscanning_mibbrowser_aspx @__ctrl) {
            // The master page must be set before the content templates are added, so that their
            // names can be matched to the master's placeholders.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Scanning/Scanning.master";
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            // "HeadContent" and "MainContent" must match placeholder IDs in the master page, or
            // the content is not placed.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));

            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            
            // Adds the trailing line break after the content blocks as a literal child.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters: the base page initializes first, then the control tree is built and
            // the shared dependencies are attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.scanning_customoidscanning_mibbrowser_aspx.@__fileDependencies);
            // Turns on request validation, so the Form, QueryString and Cookies collections are
            // checked for dangerous input when they are read.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Constant for this page type; ASP.NET uses it in view state checks, so it must stay
            // the same for the same markup.
            return -1314615341;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes straight to the Page request pipeline, which drives the build and render
            // steps above.
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    
    
    /// <summary>
    /// The private constructor means only the static create method is used, and it returns a new
    /// page instance typed as object.
    /// </summary>
    internal class FastObjectFactory_app_web_fexey5ic {
        
        private FastObjectFactory_app_web_fexey5ic() {
        }
        
        private static object Create_ASP_scanning_customoidscanning_mibbrowser_aspx() {
            object result = new ASP.scanning_customoidscanning_mibbrowser_aspx();
            return result;
        }
    }
}
#pragma warning restore 1591
