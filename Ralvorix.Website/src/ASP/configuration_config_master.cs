/*
 * Renders the shared frame for the configuration pages and nests it inside ~/main.master. It fills
 * the parent's HeadContent and MainContent slots, and it offers its own placeholders with the same
 * names to the pages that use it. FrameworkInitialize builds the control tree, and that build
 * registers two template builders. When the parent instantiates them, each builder creates an
 * inner ContentPlaceHolder, fills it from the child page's template and attaches a render
 * delegate. The head delegate writes cache headers, a permission check, styles and scripts, and
 * then the child's head content. The main delegate writes the left navigation, optional per-server
 * popup menus and then the child's main content. Both branch on IsUiModernizationEnabled and on
 * how many rows Master.ScanServers holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Hosting;
using System.Web.Configuration;
using System.Web.Instrumentation;
using System.Web.Script.Serialization;

namespace ASP {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using LS;
    using System.Linq;
    using Ralvorix.FeatureToggles;


    /// <summary>
    /// A master page that is itself a content page of main.master, so it has two sides. Its
    /// builders supply content for the parent's placeholders. Its own HeadContent and MainContent
    /// placeholders receive templates from pages that name Config.master as their master. The same
    /// ID string, "HeadContent" or "MainContent", links all three levels.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_config_master : System.Web.UI.MasterPage {
        
        /// <summary>
        /// Set in __BuildControlHeadContent when the parent instantiates the head template. It
        /// stays null until then, so code that runs before the parent builds its content must not
        /// read it.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
        
        /// <summary>
        /// Holds the head template supplied by the child page. __BuildControlHeadContent overwrites
        /// it from ContentTemplates whenever that dictionary exists, so a value set earlier through
        /// Template_HeadContent is replaced. The only exception is when ContentTemplates is null.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Set in __BuildControlMainContent. Like HeadContent, it stays null until the parent
        /// master builds its MainContent template.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;
        
        /// <summary>
        /// Child page's template for the main area. It is read from ContentTemplates under the key
        /// "MainContent" during the build, and stays null when the child page provides no such
        /// content.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_MainContent;
        
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_config_master() {
            // Gives this control its app-relative location. The framework uses it as the base when
            // it resolves paths relative to this control, so it points at the configuration folder
            // rather than the site root.
            this.AppRelativeVirtualPath = "~/configuration/Config.master";
            if ((global::ASP.configuration_config_master.__initialized == false)) {
                global::ASP.configuration_config_master.__initialized = true;
            }
            // Declares the placeholder names that content pages may target. They are registered in
            // lower case, while the builders look templates up with the mixed-case IDs
            // "HeadContent" and "MainContent". Renaming one side without the other leaves the
            // child's content unplaced.
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }
        
        /// <summary>
        /// Gives typed access to the request's profile through a direct cast. If Context.Profile
        /// holds some other profile type, the getter throws InvalidCastException rather than
        /// returning null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of handlers by method name, such as
        /// Page_Load. Any lifecycle handler added to this class has to be attached explicitly, or
        /// it never runs.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running application object to the global_asax type. The getter throws if the
        /// application class is anything else.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// TemplateInstance.Single declares that the head template is instantiated once. Controls
        /// declared inside it can therefore be treated as single instances by the page, not as
        /// repeated items.
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return __Template_HeadContent;
            }
            set {
                __Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Same contract as Template_HeadContent, but for the main area. __BuildControlMainContent
        /// refreshes the backing field from ContentTemplates before using it.
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return __Template_MainContent;
            }
            set {
                __Template_MainContent = value;
            }
        }
        
        /// <summary>
        /// Auto-generated property.
        /// </summary>
        /// <remarks>
        /// This is an auto-generated property, providing strong-typed access to
        /// <see cref="P:System.Web.UI.TemplateControl.Master" />.
        /// </remarks>
        public main_master Master {
            // Typed access to the parent master. The main-area rendering reads Master.ScanServers
            // in several places, and that works only because MasterPageFile is set to
            // ~/main.master in __BuildControlTree. Pointing this page at a different parent makes
            // the cast throw InvalidCastException on the first such read.
            get {
                return ((main_master)(base.Master));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            // Builds the inner HeadContent placeholder and fills it either from the child page's
            // template or from a whitespace default. It returns the placeholder so the caller can
            // attach it to the parent's container.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // The field is assigned before the template is instantiated. As a result, HeadContent
            // already refers to this placeholder while the child's controls are being created
            // inside it.
            this.HeadContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            // The ID must match the key used by content controls in child pages. It also must
            // match the lookup on the next lines, or the child's head content is never found.
            @__ctrl.ID = "HeadContent";
            // ContentTemplates is null when no child page has contributed any content. In that
            // case the field keeps its previous value, normally null, and the default branch below
            // is taken.
            if ((this.ContentTemplates != null)) {
                this.__Template_HeadContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates[((object)("HeadContent"))]));
            }
            // With a template, the child's controls are created directly inside this placeholder.
            // Without one, a single whitespace literal is added, so the head area renders as a
            // line break and indent and not as nothing.
            if ((this.__Template_HeadContent != null)) {
                this.InstantiateInContentPlaceHolder(((System.Web.UI.Control)(@__ctrl)), this.__Template_HeadContent);
            }
            else {
                System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
                // The literal reproduces the whitespace between the tags of the default head
                // content. It affects output only, not behaviour.
                @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            // Builder for the parent's HeadContent slot. Its container argument is the control
            // that main.master gives for its own placeholder. The inner placeholder is built first
            // so that it exists before the render delegate that refers to it is attached.
            @__ctrl1 = this.__BuildControlHeadContent();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Adding the placeholder as a parsed child makes it the first and only child of the
            // container. __RenderContent1 relies on this when it renders
            // parameterContainer.Controls[0]. Adding another child ahead of it would render the
            // wrong control.
            @__parser.AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, the container no longer renders its children by
            // itself. The delegate below must render the placeholder explicitly, or the child
            // page's head content disappears.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head section in a fixed order. It sets response cache headers, runs the
        /// permission check, adds the optional navigation stylesheet and the inline CSS, then the
        /// script includes and inline scripts. Last, it renders the child page's head placeholder,
        /// so child styles and scripts come after this page's and can build on them.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            
#line 9 "C:\Data\Home\www\configuration\config.master"

// These three lines set response headers before any markup. Because they run during head
// rendering, every page using this master inherits them and has no say in them.
this.Response.CacheControl = "no-cache";
this.Response.AddHeader("Pragma", "no-cache");
this.Response.Expires = -1;
// The current user is checked against Permission.Configuration through CheckRoleRedirect. The
// check runs after the cache headers and before any navigation or content markup is written.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);

            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
#line 16 "C:\Data\Home\www\configuration\config.master"
            // With the modernized UI, a shared navigation stylesheet is linked. The legacy branch
            // instead relies on the #navigationLeft rules that the inline style block adds further
            // down.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
            
            #line default
            #line hidden
            // The href is built from three pieces: PathPrefix(), the stylesheet path, and the
            // HTML-encoded result of GetWebversion(false) as the query string. For example, a
            // prefix "/" with version "7.2" gives "/css/Navigation.css.aspx?7.2".
            @__w.Write("        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
#line 17 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/Navigation.css.aspx?");
            
#line 17 "C:\Data\Home\www\configuration\config.master"
            // The version string goes into a double-quoted attribute. HtmlEncode makes sure that
            // any quote or angle bracket in it cannot end the attribute early.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" />\r\n");
            
#line 18 "C:\Data\Home\www\configuration\config.master"
            }
            
            #line default
            #line hidden
            // Base page CSS shared by both layouts. Its body min-width of 1000px keeps the
            // fixed-width left menu and the content area from overlapping on narrow windows.
            @__w.Write(@"
    <style type=""text/css"">

        body {
             
        font-family: Arial, sans-serif;
        font-size: 12px;
        margin: 1px 0px 20px 0px;
        color: #333333;
        min-width: 1000px;
        padding: 0;
        margin: 0;
        }
        html {
             padding: 0;
             margin: 0;
        }

       /* MENU LEFT */
");
            
#line 42 "C:\Data\Home\www\configuration\config.master"
            // Legacy layout only: the left menu is fixed to the viewport edge at 185px wide, with
            // full height and a border. In the modernized layout, the linked Navigation.css and
            // the resize script take over sizing.
            if(!LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
            
            #line default
            #line hidden
            @__w.Write(@"            #navigationLeft {
                position: fixed;
                left: 0px;
                width: 185px;                       /*EDITED*/
			    height:100%;
			    border-right: 1px solid #B6B6B6;
			    background-color: white;
			    z-index: 10;
            }
");
            
#line 52 "C:\Data\Home\www\configuration\config.master"
            }
            
            #line default
            #line hidden
            // #contentSite is pushed right by a margin so that it starts beside the fixed left
            // menu rather than underneath it.
            @__w.Write(@"        
        /* SITE CONTENT */
        #contentSite {
            position: static;
            left: auto;
            top: auto;
            padding: 0px;
            margin: 0px;
                  
            margin-left: ");
            
#line 64 "C:\Data\Home\www\configuration\config.master"
            // The margin is the navigation width from GetNavigationLeftWidth() plus 10. A width of
            // 185 gives "margin-left: 195px". The value is written as an integer followed by the
            // literal "px".
            @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetNavigationLeftWidth()+10)));
            
            #line default
            #line hidden
            // The rest of the base CSS styles the config cells, blocks and headings used by child
            // pages. The second #navigationLeft rule adds vertical scrolling in both layouts, so
            // long menus stay reachable.
            @__w.Write(@"px;
            margin-bottom: 10px;
            border-top: none;
            min-height: 575px;
                         /*EDITTED*/
            padding-left: 10px;
            padding-bottom: 10px;
            float: none;
            width: auto;
        }

       h3{ 
    
          
            color: black;          
            font-size: 12px;
            font-weight: bold;
            margin-left: -10px; 
			padding-left: 10px;     
            text-align: left;
            width: 100%;
        }
       

        
        /* PAGE TEST */
        .content 
        {
             float: left;
            width: 100%;
        }

        .yourlicensetable {
            float: left;
        }

        
        .configcell {
            background-color: white;
           border-bottom: 1px dotted #E1E1E1;
        }
        .configblock {
                width: 100%;
            float: left;
            padding: 0px;
            margin-top: -13px;
            padding-bottom: 10px;
        
}

.btn img {
    float: left;
}
.showdetails img {
    float: left;
}
a.scannow {
    width: 75px;
}
#navigationLeft {
    overflow-y: auto;
    
}

");
            
#line 144 "C:\Data\Home\www\configuration\config.master"
// The orange active-link colour for the left menu and its server popups is emitted only in the
// legacy layout.
if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { 
            
            #line default
            #line hidden
            @__w.Write("    #navigationLeft a.active, #serveroptionstblleft a.active, #serverlogstblleft a.active { color: #FF6600;} \r\n");
            
#line 146 "C:\Data\Home\www\configuration\config.master"
 }
            
            #line default
            #line hidden
            // Spinner and miscellaneous rules are written in both layouts. They style widgets that
            // child pages create, not anything rendered by this class.
            @__w.Write(@"





/* UI SPINNER TIME */



.ui-spinner {
    display: inline-block;
    overflow: hidden;
    padding: 0;
    position: relative;
    vertical-align: middle; 
}

.ui-spinner-input {
    background: none repeat scroll 0 0 transparent;
    border: medium none;
    margin: 0.2em 22px 0.2em 0.4em;
    padding: 0;
    vertical-align: middle;
}
.ui-spinner-button {
    cursor: default;
    display: block;
    font-size: 0.5em;
    height: 50%;
    margin: 0;
    overflow: hidden;
    padding: 0;
    position: absolute;
    right: 0;
    text-align: center;
    width: 16px;
    z-index: 100;
}
.ui-spinner a.ui-spinner-button {
    border-bottom: medium none;
    border-right: medium none;
    border-top: medium none;
}
.ui-spinner .ui-icon {
    left: 0;
    margin-top: -8px;
    position: absolute;
    top: 50%;
}
.ui-spinner-up {
    top: 0;
}
.ui-spinner-down {
    bottom: 0;
}
span.ui-spinner {
    background: none repeat scroll 0 0 transparent;
}
.ui-spinner .ui-icon-triangle-1-s {
    background-position: -65px -16px;
}    

#actworkscan h5
{
    margin-top: 5px;    
}

");
            
#line 211 "C:\Data\Home\www\configuration\config.master"
            // Legacy-only styles for the three per-server popup menus. Each starts hidden and
            // parked off screen at left -999px with fixed positioning. The hover scripts later
            // show a popup and set its left and top to place it next to the hovered row.
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { 
            
            #line default
            #line hidden
            @__w.Write(@"    #serverlogstblleft, #serveroptionstblleft, #Emailalertstblleft {
        display: none;
        left: -999px;
        position: fixed;
        border: 1px solid #888;
        border-left: none;
        background-color: #ffffff;
        padding: 5px 5px 5px 0px;
        border-top-right-radius: 5px;
        border-top-left-radius: 5px;
        border-bottom-right-radius: 5px;
        box-shadow: 3px 0px 6px #999;
        z-index: 100;
    }
    #serverlogstblleft div, #serveroptionstblleft div, #Emailalertstblleft div {
        margin-top: -5px;
        border-left: solid 1px #000000;
        float: left;
        border-top-left-radius: 5px;
    }
");
            
#line 231 "C:\Data\Home\www\configuration\config.master"
 }
            
            #line default
            #line hidden
            // The style block closes here, and the script includes begin. Every include URL has
            // the same shape: PathPrefix(), a script path, and the encoded GetWebversion(false) as
            // the query string.
            @__w.Write(@"
.dottedCheckbox {
    border-bottom: dotted 2px #FF6600;
    cursor: help;
}

#categoriesBlock {
    margin: 24px 0 0 0;
}

#categoryTitle {
    margin: 0 0 12px 0;
}

    </style>
    <script src=""");
            
#line 247 "C:\Data\Home\www\configuration\config.master"
            // The browser runs script tags in document order. If any later script or the inline
            // block uses something defined by an earlier one, the order written here has to be
            // kept.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/globalize.js?");
            
#line 247 "C:\Data\Home\www\configuration\config.master"
            // Because the version sits in the query string, the URL changes whenever
            // GetWebversion(false) returns a new value. A browser cache keyed by URL then fetches
            // the file again.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            
#line 248 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/jquery.jeditable.js?");
            
#line 248 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            
#line 249 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/ConfigTable.js.aspx?");
            
#line 249 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            
#line 250 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/jquery.dataTables.Tomextensions.js?");
            
#line 250 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            
#line 251 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/JSON2.js?");
            
#line 251 "C:\Data\Home\www\configuration\config.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            // The inline script's ready handler turns off jQuery AJAX caching for the page. It
            // keeps .configheader elements aligned during horizontal scrolling by subtracting
            // scrollLeft from their original left: a header at left 200 with scrollLeft 50 moves
            // to 150. If the widest .configtable exceeds #contentSite's width minus 50,
            // #contentSite floats left so the table can extend past it.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        $(docum" +
                    "ent).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n            " +
                    "var confhleft = parseInt($(\'.configheader\').css(\'left\'));\r\n\r\n            $(windo" +
                    "w).scroll(function () {\r\n                $(\'.configheader\').css({ \'left\': confhle" +
                    "ft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#cont" +
                    "entSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width())" +
                    ";\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let\'" +
                    "s float...\r\n\r\n            ");
            
#line 263 "C:\Data\Home\www\configuration\config.master"
            // The modernized layout fires a resize event once the DOM is ready. The resize handler
            // is bound further down in this same script block, at load time, so it already exists
            // by then. The trigger makes it size #navigationLeft immediately and not only after
            // the user resizes the window.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
            
            #line default
            #line hidden
            @__w.Write("                $(window).trigger(\'resize\');\r\n            ");
            
#line 265 "C:\Data\Home\www\configuration\config.master"
            }
            
            #line default
            #line hidden
            // A delegated click handler for .alteritemlanguages and .altertextlanguages.
            // Delegation through document means it also covers matching elements that child pages
            // add after load.
            @__w.Write(@"        });

        $(document).on('click', '.alteritemlanguages, .altertextlanguages', function (e) {
            e.preventDefault();
            var element = $(this);
            StandardDialog('");
            
#line 269 "C:\Data\Home\www\configuration\config.master"
            // StandardDialog is given a URL on HdConfigActions.aspx. The action parameter is the
            // element's entire class attribute, so any extra class on the element becomes part of
            // the action value. The type and id come from the data-type and data-id attributes.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The callback parses the response as JSON. If Error is set, any old .verror block is
            // removed and Emsg is shown in the dialog's button pane. On success, unless data-type
            // is autoclosemessage, the row's first cell is found by skipping cells that contain an
            // img or a select or have class dummy, and it gets AddedRows[0][0]. If AddedRows[0][1]
            // is not empty, the next non-dummy cell gets that value.
            @__w.Write("configuration/HdConfigActions.aspx?action=\' + $(this).attr(\'class\') + \'&type=\' +" +
                    " $(this).attr(\'data-type\') + \'&id=\' + $(this).attr(\'data-id\'), \'Alter language d" +
                    "ata\', function (data) {\r\n                var data = JSON.parse(data);\r\n          " +
                    "          if (data.Error) {\r\n                        $(\".ui-dialog-buttonpane .ve" +
                    "rror\").remove();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<di" +
                    "v style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>\"" +
                    " + data.Emsg + \"</span><br></div>\");\r\n\r\n                        return false;\r\n     " +
                    "                }\r\n                else {\r\n                    if (element.attr(\'" +
                    "data-type\') != \'autoclosemessage\') {\r\n                        var first = element.c" +
                    "losest(\'tr\').find(\'> td:first-child\');\r\n                        while (first.find" +
                    "(\'img\').length > 0 || first.hasClass(\'dummy\') || first.find(\'select\').length > 0) {" +
                    "\r\n                            first = first.next();\r\n                        }\r\n    " +
                    "                    first.html(data.AddedRows[0][0]);\r\n                        if (d" +
                    "ata.AddedRows[0][1] != \'\') {\r\n                            first = first.next();\r\n     " +
                    "                       while (first.hasClass(\'dummy\')) first = first.next();\r\n      " +
                    "                      first.html(data.AddedRows[0][1]);\r\n                        }\r\n   " +
                    "                 }\r\n                }\r\n            });\r\n        });\r\n        ");
            
#line 295 "C:\Data\Home\www\configuration\config.master"
            // The hover scripts for the three per-server popups are emitted only in the legacy
            // layout, and only when more than one scan server exists. This is the same pair of
            // conditions under which __RenderContent2 writes the popup divs and arrow images they
            // act on. One server therefore means plain links with no popups.
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled() && Master.ScanServers.Rows.Count > 1) {
            
            #line default
            #line hidden
            // Each menu row opens its popup on mouseover and closes it on a timer. For Server Log,
            // the popup's left is the row's right edge. Its viewport top is the row top minus 2
            // minus scrollTop, then minus the popup height plus 12. A row at offset 300, scrollTop
            // 100 and popup height 150 gives a top of 60px. If the popup would cross the window's
            // right edge by the 5px margin, it flips to the left of the row and its connector div
            // is hidden.
            @__w.Write(@"
            $(document).on('mouseover', '.serverlogmenuleft', function (e) {
                clearTimeout(window.serverlogtimeout);
                var left = $(this).offset().left + $(this).width();
                var top = $(this).offset().top - 2 - $(window).scrollTop();
                $('#serveroptionstblleft').hide();
                $('#Emailalertstblleft').hide();
                $('#serverlogstblleft').show();
                $('#serverlogstblleft').removeClass();
                $('#serverlogstblleft').css({ 'left': left + 'px', 'top': (top - $('#serverlogstblleft').height() + 12) + 'px' });
                $('#serverlogstblleft div').css('height', ($('#serverlogstblleft table').height() - 11) + 'px');
                if (left + $('#serverlogstblleft').width() + 5 > $(window).width()) {
                    $('#serverlogstblleft').css({ 'left': $(this).offset().left - $('#serverlogstblleft').width() - 5 + 'px' });
                    $('#serverlogstblleft div').hide();
                } else {
                    $('#serverlogstblleft div').show();
                }
            });
            $(document).on('mouseout', '.serverlogmenuleft', function (e) {
                window.serverlogtimeout = setTimeout(function () {
                    $('#serverlogstblleft').hide();
                    $('#serverlogstblleft').css('left', '-999px;');
                }, 200);
            });
            $(document).on('mouseover', '#serverlogstblleft', function (e) {
                clearTimeout(window.serverlogtimeout);
                $('#serverlogstblleft').show();
            });
            $(document).on('mouseout', '#serverlogstblleft', function (e) {
                window.serverlogtimeout = setTimeout(function () {
                    $('#serverlogstblleft').hide();
                    $('#serverlogstblleft').css('left', '-999px;');
                }, 200);
            });

            $(document).on('mouseover', '.serveroptionsmenuleft', function (e) {
                clearTimeout(window.serveroptionstimeout);
                var left = $(this).offset().left + $(this).width();
                var top = $(this).offset().top - 2 - $(window).scrollTop();
                $('#serverlogstblleft').hide();
                $('#Emailalertstblleft').hide();
                $('#serveroptionstblleft').show();
                $('#serverlogstblleft').removeClass();
                $('#serveroptionstblleft').css({ 'left': left + 'px', 'top': (top - $('#serveroptionstblleft').height() + 12) + 'px' });
                $('#serveroptionstblleft div').css('height', ($('#serveroptionstblleft table').height() - 11) + 'px');
                if (left + $('#serverlogstblleft').width() + 5 > $(window).width()) {
                    $('#serveroptionstblleft').css({ 'left': $(this).offset().left - $('#serveroptionstblleft').width() - 5 + 'px' });
                    $('#serveroptionstblleft div').hide();
                } else {
                    $('#serveroptionstblleft div').show();
                }
            });
        $(document).on('mouseout', '.serveroptionsmenuleft', function (e) {
                window.serveroptionstimeout = setTimeout(function () {
                    $('#serveroptionstblleft').hide();
                    $('#serveroptionstblleft').css('left', '-999px;');
                }, 100);
            });
            $(document).on('mouseover', '#serveroptionstblleft', function (e) {
                clearTimeout(window.serveroptionstimeout);
                $('#serveroptionstblleft').show();
            });
            $(document).on('mouseout', '#serveroptionstblleft', function (e) {
                window.serveroptionstimeout = setTimeout(function () {
                    $('#serveroptionstblleft').hide();
                    $('#serveroptionstblleft').css('left', '-999px;');
                }, 100);
            });

            $(document).on('mouseover', '.Emailalertsmenuleft', function (e) {
                clearTimeout(window.Emailalertstimeout);
                var left = $(this).offset().left + $(this).width();
                var top = $(this).offset().top - 2 - $(window).scrollTop();
                $('#serverlogstblleft').hide();
                $('#serveroptionstblleft').hide();
                $('#Emailalertstblleft').show();
                $('#serverlogstblleft').removeClass();
                $('#Emailalertstblleft').css({ 'left': left + 'px', 'top': (top - $('#Emailalertstblleft').height() + 12) + 'px' });
                $('#Emailalertstblleft div').css('height', ($('#Emailalertstblleft table').height() - 11) + 'px');
                if (left + $('#Emailalertstblleft').width() + 5 > $(window).width()) {
                    $('#Emailalertstblleft').css({ 'left': $(this).offset().left - $('#Emailalertstblleft').width() - 5 + 'px' });
                    $('#Emailalertstblleft div').hide();
                } else {
                    $('#Emailalertstblleft div').show();
                }
            });
            $(document).on('mouseleave', '.Emailalertsmenuleft', function (e) {
                window.Emailalertstimeout = setTimeout(function () {
                    $('#Emailalertstblleft').hide();
                    $('#Emailalertstblleft').css('left', '-999px;');
                }, 100);
            });
            $(document).on('mouseover', '#Emailalertstblleft', function (e) {
                clearTimeout(window.Emailalertstimeout);
                $('#Emailalertstblleft').show();
            });
            $(document).on('mouseleave', '#Emailalertstblleft', function (e) {
                window.Emailalertstimeout = setTimeout(function () {
                    $('#Emailalertstblleft').hide();
                    $('#Emailalertstblleft').css('left', '-999px;');
                }, 100);
            });
        ");
            
#line 399 "C:\Data\Home\www\configuration\config.master"
            }
            
            #line default
            #line hidden
            
#line 400 "C:\Data\Home\www\configuration\config.master"
            // The modernized layout keeps #navigationLeft sized to the window whenever the window
            // is resized, and once at load through the trigger above.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
            
            #line default
            #line hidden
            @__w.Write(@"            $(window).resize(function () {
                $('#navigationLeft').css('height', parseInt($(window).height()) - parseInt('");
            
#line 403 "C:\Data\Home\www\configuration\config.master"
            // The menu height is written into a JavaScript string literal and parsed with
            // parseInt. The navigation height becomes window height minus menu height minus 16. A
            // 900px window with a menu height of 60 gives 824px.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            
            #line default
            #line hidden
            @__w.Write("\') - 16 + \'px\');\r\n            });\r\n        ");
            
#line 405 "C:\Data\Home\www\configuration\config.master"
            }
            
            #line default
            #line hidden
            // The script block closes before the child page's head content, so child scripts run
            // after these handlers are bound and after jQuery setup.
            @__w.Write("    </script>\r\n    ");
            
#line 407 "C:\Data\Home\www\configuration\config.master"
            // Renders the inner HeadContent placeholder added by __BuildControlContent1, which is
            // the container's only child. This is the single point where the child page's head
            // content reaches the output.
            parameterContainer.Controls[0].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    \r\n\r\n    \r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent() {
            // Builds the inner MainContent placeholder in the same way as the head version. It has
            // no fallback literal, so a child page without MainContent content leaves this
            // placeholder empty.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "MainContent";
            // The template is looked up under "MainContent" only when ContentTemplates exists.
            // When there is no match, the field stays null and nothing is instantiated.
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates[((object)("MainContent"))]));
            }
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(((System.Web.UI.Control)(@__ctrl)), this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            // Builder for the parent's MainContent slot. Building the placeholder first and then
            // adding it makes it Controls[0], which __RenderContent2 renders at the end.
            @__ctrl1 = this.__BuildControlMainContent();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // As with the head container, setting the delegate means children render only when the
            // delegate renders them explicitly.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main area in order: the left navigation (modernized components or a legacy
        /// table) and, when there are multiple scan servers, three popup menus of per-server links.
        /// Then #contentSite wraps the child page's main content. The navigation must come before
        /// #contentSite so that the fixed menu and the content margin computed in the CSS line up.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n    \r\n    <div id=\"navigationLeft\">\r\n        ");
            
#line 419 "C:\Data\Home\www\configuration\config.master"
             // The modernized branch describes each menu section as a NavigationFrameControl
             // object. Each frame carries a heading, a permission and an array of link controls,
             // rather than as hand-written table rows.
             if(LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { 
            
            #line default
            #line hidden
            
#line 420 "C:\Data\Home\www\configuration\config.master"
             // HtmlTextWriter.Write(object) writes the object's ToString(). Whatever markup the
             // frame control returns from ToString is exactly what appears here, outside the
             // normal control render cycle.
             @__w.Write(new LS.CustomControls.NavigationFrameControl
                        {
                            Text = "Installation settings",
                            Permission = LS.Enums.Permission.Configuration,
                            Links = new LS.CustomControls.LsControl[]
                            {
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    // These link IDs reuse the anchor ids from the legacy table
                                    // ("license", "inventoryHost" and so on). Scripts or styles
                                    // that find menu entries by id therefore see the same ids in
                                    // either layout.
                                    ID = "license",
                                    Image = "license_key.png",
                                    Text = "Your Ralvorix license",
                                    Link = LS.General.PathPrefix() + "Configuration/"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "inventoryHost",
                                    Image = "Cloud-Scanning-Icon-48x48.png",
                                    Text = "Link with Cloud site",
                                    Link = LS.General.PathPrefix() + "Configuration/LinkWithCloudSite",
                                }
                            }
                        });

            
            #line default
            #line hidden
            
#line 445 "C:\Data\Home\www\configuration\config.master"
                             // Literal line breaks are written between frames. Each frame is a
                             // separate Write call, so reordering the calls reorders the menu
                             // sections.
                             @__w.Write("\r\n\r\n            ");
            
#line 447 "C:\Data\Home\www\configuration\config.master"
             // Security section: user access, website settings and privacy settings. These link
             // targets use "Configuration/" with no trailing slash, while the legacy table links
             // to "configuration/WebUsers/" and "configuration/PrivacyOptions/" with one.
             @__w.Write(new LS.CustomControls.NavigationFrameControl
                        {
                            Text = "Security settings",
                            Permission = LS.Enums.Permission.Configuration,
                            Links = new LS.CustomControls.LsControl[]
                            {
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "hdusers",
                                    Image = "user2.png",
                                    Text = "User access & roles",
                                    Link = LS.General.PathPrefix() + "Configuration/HelpdeskUsers"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "webaccess",
                                    Image = "page_white_world.png",
                                    Text = "Website settings",
                                    Link = LS.General.PathPrefix() + "Configuration/WebUsers"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "privacyoptions",
                                    Image = "shield.png",
                                    Text = "Privacy settings",
                                    Link = LS.General.PathPrefix() + "Configuration/PrivacyOptions"
                                }
                            }
                        });

            
            #line default
            #line hidden
            
#line 475 "C:\Data\Home\www\configuration\config.master"
                             @__w.Write("\r\n\r\n            ");
            
#line 478 "C:\Data\Home\www\configuration\config.master"
             // Scanning section. PopupId is filled in only when Master.ScanServers has more than
             // one row, naming the popup that is rendered later in this method. Otherwise it is an
             // empty string. The Database Tables link also sets its own Permission of Development,
             // in addition to the frame's Configuration permission.
             @__w.Write(new LS.CustomControls.NavigationFrameControl
                        {
                            Text = "Scanning setup",
                            Permission = LS.Enums.Permission.Configuration,
                            Links = new LS.CustomControls.LsControl[]
                            {
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    // SpecialRequirements takes the value of
                                    // FeatureTogglesProvider.IsProductivityDisplaysEnabled. The
                                    // legacy branch uses the same flag to decide whether to write
                                    // the General row at all.
                                    ID = "ScanningSetupGeneral",
                                    CssClass = "scanningsetupgeneralmenuleft",
                                    Image = "setup.png",
                                    Text = "General",
                                    Link = LS.General.PathPrefix() + "Configuration/ScanningSetupGeneral",
                                    SpecialRequirements = FeatureTogglesProvider.IsProductivityDisplaysEnabled
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "serveroptions",
                                    Image = "server.png",
                                    Text = "Server options",
                                    Link = LS.General.PathPrefix() + "Configuration/ServerOptions",
                                    PopupId = Master.ScanServers.Rows.Count > 1 ? "serveroptionstblleft" : string.Empty
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "serverlog",
                                    Image = "serverlog.png",
                                    Text = "Server log",
                                    Link = LS.General.PathPrefix() + "Configuration/ServerLog",
                                    PopupId = Master.ScanServers.Rows.Count > 1 ? "serverlogstblleft" : string.Empty,
                                    CypressAttribute = "configuration-serverlog"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "scripts",
                                    Image = "database.png",
                                    Text = "Database tables",
                                    Link = LS.General.PathPrefix() + "Configuration/DatabaseOptions",
                                    Permission = LS.Enums.Permission.Development,
                                    CypressAttribute = "configuration-databasetables"
                                }
                            }
                        });

            
            #line default
            #line hidden
            
#line 515 "C:\Data\Home\www\configuration\config.master"
                             @__w.Write("\r\n\r\n            ");
            
#line 517 "C:\Data\Home\www\configuration\config.master"
             // Asset management section with six links, each under the prefixed Configuration
             // path. None of them opens a popup.
             @__w.Write(new LS.CustomControls.NavigationFrameControl
                        {
                            Text = "Asset management",
                            Permission = LS.Enums.Permission.Configuration,
                            Links = new LS.CustomControls.LsControl[]
                            {
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    // The ids assetgroups, assetpages, userpages, assetmap,
                                    // relationalmap and widgets match the anchors in the legacy
                                    // Asset Management block.
                                    ID = "assetgroups",
                                    Image = "tag_green.png",
                                    Text = "Asset groups",
                                    Link = LS.General.PathPrefix() + "Configuration/AssetGroups"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "assetpages",
                                    Image = "page_white_wrench.png",
                                    Text = "Asset pages",
                                    Link = LS.General.PathPrefix() + "Configuration/AssetPages"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "userpages",
                                    Image = "user.png",
                                    Text = "User pages",
                                    Link = LS.General.PathPrefix() + "Configuration/UserPages"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "assetmap",
                                    Image = "mapping.png",
                                    Text = "Asset mapping",
                                    Link = LS.General.PathPrefix() + "Configuration/AssetMapping"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "relationalmap",
                                    Image = "relationalmapping.png",
                                    Text = "Relational mapping",
                                    Link = LS.General.PathPrefix() + "Configuration/RelationalMapping"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "widgets",
                                    Image = "widget.png",
                                    Text = "Widgets",
                                    Link = LS.General.PathPrefix() + "Configuration/Widgets"
                                }
                            }
                        });

            
            #line default
            #line hidden
            
#line 557 "C:\Data\Home\www\configuration\config.master"
                             @__w.Write("\r\n\r\n            ");
            
#line 560 "C:\Data\Home\www\configuration\config.master"
             // Reports section. Only the E-mail alerts link gets a PopupId, under the same
             // more-than-one-server rule as the scanning links, so it points at the
             // Emailalertstblleft popup.
             @__w.Write(new LS.CustomControls.NavigationFrameControl
                        {
                            Text = "Reports & alerts",
                            Permission = LS.Enums.Permission.Configuration,
                            Links = new LS.CustomControls.LsControl[]
                            {
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    // The id "dashboardrep" is shared with the legacy Report
                                    // Options anchor.
                                    ID = "dashboardrep",
                                    Image = "alertreport.png",
                                    Text = "Report options",
                                    Link = LS.General.PathPrefix() + "Configuration/Reports"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "emailalerts",
                                    Image = "email_error.png",
                                    Text = "E-mail alerts",
                                    Link = LS.General.PathPrefix() + "Configuration/Emailalerts",
                                    PopupId = Master.ScanServers.Rows.Count > 1 ? "Emailalertstblleft" : string.Empty
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "notifications",
                                    Image = "bell_bright.png",
                                    Text = "In-app notifications",
                                    Link = LS.General.PathPrefix() + "Configuration/Notifications"
                                }
                            }
                        });

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n            ");
            
#line 596 "C:\Data\Home\www\configuration\config.master"
             // Helpdesk section. Its links use a lower-case "configuration/" path, and three of
             // them point straight at .aspx files in subfolders rather than at folder routes.
             @__w.Write(new LS.CustomControls.NavigationFrameControl
                        {
                            Text = "Helpdesk settings",
                            Permission = LS.Enums.Permission.Configuration,
                            Links = new LS.CustomControls.LsControl[]
                            {
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    // The helpdesk link ids (hdmainpage, hdsetup, hdemail,
                                    // hdcontent, hdlook, hdapi, tickettransfer, translations)
                                    // match the legacy Helpdesk Settings rows.
                                    ID = "hdmainpage",
                                    Image = "bank--pencil.png",
                                    Text = "News page",
                                    Link = LS.General.PathPrefix() + "configuration/MainPage"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "hdsetup",
                                    Image = "setup.png",
                                    Text = "General settings",
                                    Link = LS.General.PathPrefix() + "configuration/HelpdeskSetup"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "hdemail",
                                    Image = "email_edit.png",
                                    Text = "E-mail settings",
                                    Link = LS.General.PathPrefix() + "configuration/HelpdeskEmail"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "hdcontent",
                                    Image = "layout.png",
                                    Text = "Ticket content",
                                    Link = LS.General.PathPrefix() + "configuration/TicketContent"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "hdlook",
                                    Image = "palette.png",
                                    Text = "Look & feel",
                                    Link = LS.General.PathPrefix() + "configuration/HelpdeskLook"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "hdapi",
                                    Image = "multigear.png",
                                    Text = "Ticket API",
                                    Link = LS.General.PathPrefix() + "configuration/Api/HelpdeskApi.aspx"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "tickettransfer",
                                    Image = "link-comp.png",
                                    Text = "Import tickets",
                                    Link = LS.General.PathPrefix() + "configuration/TicketTransfer/TicketTransfer.aspx"
                                },
                                new LS.CustomControls.NavigationLinkControl
                                {
                                    ID = "translations",
                                    Image = "translate.png",
                                    Text = "Translations",
                                    Link = LS.General.PathPrefix() + "configuration/Translations/Translations.aspx",
                                    CypressAttribute = "configuration-translations"
                                },
                            }
                        });

            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
#line 658 "C:\Data\Home\www\configuration\config.master"
             }
             else { 
            
            #line default
            #line hidden
            // Legacy layout: a single table with id "configtable" in which each section is a
            // header row followed by a row holding a nested table of icon-and-link rows. Section
            // visibility is checked here with IsInRole, where the modernized branch passes a
            // Permission to each frame instead.
            @__w.Write("\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configt" +
                    "able\">\r\n            ");
            
#line 661 "C:\Data\Home\www\configuration\config.master"
                // The Installation Settings block is written only when the current user is in
                // Permission.Configuration. Otherwise the table skips straight to the next check.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) { 
            
            #line default
            #line hidden
            @__w.Write(@"                <tr>
                    <td class=""configcategory"" style=""border-bottom:1px solid #b6b6b6;"">
                        Installation Settings
                    </td>
                </tr>
                <tr>
                    <td>
                        <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                            <tr>
                                <td width=""16""><img src=""");
            
#line 670 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Each link row pairs a 16x16 icon with an anchor. Both the image src and the href are
            // prefixed with PathPrefix(), so the menu resolves from any folder depth.
            @__w.Write("images/license_key.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n       " +
                    "                         <td class=\"stippel\"><a href=\"");
            
#line 671 "C:\Data\Home\www\configuration\config.master"
                                                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/\" id=\"license\">Your Ralvorix License</a></td>\r\n                " +
                    "            </tr>\r\n                            <tr>\r\n                        " +
                    "        <td width=\"16\"><img src=\"");
            
#line 674 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/Cloud-Scanning-Icon-48x48.png\" width=\"16\" height=\"16\" align=\"absbottom\" /" +
                    "></td>\r\n                                <td class=\"stippel\"><a href=\"");
            
#line 675 "C:\Data\Home\www\configuration\config.master"
                                                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/");
            
#line 675 "C:\Data\Home\www\configuration\config.master"
                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            
            #line default
            #line hidden
            @__w.Write("\" id=\"inventoryHost\">Link With ");
            
#line 675 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode("Cloud"));
            
            #line default
            #line hidden
            @__w.Write(" Site</a></td>\r\n                            </tr>\r\n                        <" +
                    "/table>\r\n                    </td>\r\n                </tr>\r\n            ");
            
#line 679 "C:\Data\Home\www\configuration\config.master"
                }
            
            #line default
            #line hidden
            
#line 680 "C:\Data\Home\www\configuration\config.master"
                // The Helpdesk block has its own Configuration check. The legacy menu order
                // (Installation, Helpdesk, Security, Scanning, Assets, Reports) differs from the
                // modernized order, where Helpdesk comes last.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) { 
            
            #line default
            #line hidden
            @__w.Write(@"             <tr>
                <td class=""configcategory"" style=""border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;"">
                    Helpdesk Settings
                </td>
            </tr>
            <tr>
                <td><table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                    <tr>
                      <td width=""16""><img src=""");
            
#line 689 "C:\Data\Home\www\configuration\config.master"
                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bank--pencil.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n               " +
                    "       <td class=\"stippel\"><a href=\"");
            
#line 690 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/MainPage\" id=\"hdmainpage\">News Page</a></td>\r\n                    <" +
                    "/tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img src=" +
                    "\"");
            
#line 693 "C:\Data\Home\www\configuration\config.master"
                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/setup.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      <td" +
                    " class=\"stippel\"><a href=\"");
            
#line 694 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskSetup\" id=\"hdsetup\">General Settings</a></td>\r\n              " +
                    "      </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img s" +
                    "rc=\"");
            
#line 697 "C:\Data\Home\www\configuration\config.master"
                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/email_edit.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      " +
                    "<td class=\"stippel\"><a href=\"");
            
#line 698 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskEmail\" id=\"hdemail\">E-mail Settings</a></td>\r\n              " +
                    "      </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img s" +
                    "rc=\"");
            
#line 701 "C:\Data\Home\www\configuration\config.master"
                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/layout.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      <t" +
                    "d class=\"stippel\"><a href=\"");
            
#line 702 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent\" id=\"hdcontent\">Ticket Content</a></td>\r\n               " +
                    "     </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img" +
                    " width=\"16\" height=\"16\" src=\"");
            
#line 705 "C:\Data\Home\www\configuration\config.master"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/palette.png\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
#line 706 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskLook\" id=\"hdlook\">Look &amp; Feel</a></td>\r\n                  " +
                    "  </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img wid" +
                    "th=\"16\" height=\"16\" src=\"");
            
#line 709 "C:\Data\Home\www\configuration\config.master"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/multigear.png\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
#line 710 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/Api/HelpdeskApi.aspx\" id=\"hdapi\">Ticket API</a></td>\r\n                  " +
                    "  </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img wid" +
                    "th=\"16\" height=\"16\" src=\"");
            
#line 713 "C:\Data\Home\www\configuration\config.master"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/link-comp.png\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
#line 714 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketTransfer/TicketTransfer.aspx\" id=\"tickettransfer\">Import Tic" +
                    "kets</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                " +
                    "      <td width=\"16\"><img width=\"16\" height=\"16\" src=\"");
            
#line 717 "C:\Data\Home\www\configuration\config.master"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/translate.png\"/></td>\r\n                        <td class=\"stippel\"><a " +
                    "href=\"");
            
#line 718 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/Translations/Translations.aspx\" id=\"translations\" data-cy=\"configur" +
                    "ation-translations\">Translations</a></td>\r\n                    </tr>\r\n              " +
                    "  </table></td>\r\n                </tr>\r\n                ");
            
#line 721 "C:\Data\Home\www\configuration\config.master"
                }
            
            #line default
            #line hidden
            
#line 722 "C:\Data\Home\www\configuration\config.master"
                // One Configuration check covers four sections: Security, Scanning Setup, Asset
                // Management and Reports & Alerts. Everything up to the matching closing brace is
                // written or skipped as a unit.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) { 
            
            #line default
            #line hidden
            @__w.Write(@"                <tr>
                    <td class=""configcategory"" style=""border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;"">
                        Security Settings
                    </td>
                </tr>
                <tr>
                    <td><table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                        <tr>
                          <td><img width=""16"" height=""16"" src=""");
            
#line 730 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/user2.png\"/></td>\r\n                          <td class=\"stippel\"><a href=\"");
            
#line 731 "C:\Data\Home\www\configuration\config.master"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers\" id=\"hdusers\">User Access &amp; Roles</a></td>\r\n      " +
                    "                  </tr>\r\n                        <tr>\r\n                        " +
                    "    <td width=\"16\"><img src=\"");
            
#line 734 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/page_white_world.png\" width=\"16\" height=\"16\"/></td>\r\n                   " +
                    "         <td class=\"stippel\"><a href=\"");
            
#line 735 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/WebUsers/\" id=\"webaccess\">Website Settings</a></td>\r\n                " +
                    "        </tr>\r\n                        <tr>\r\n                            <td w" +
                    "idth=\"16\"><img src=\"");
            
#line 738 "C:\Data\Home\www\configuration\config.master"
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/shield.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td" +
                    " class=\"stippel\"><a href=\"");
            
#line 739 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/PrivacyOptions/\" id=\"privacyoptions\">Privacy Settings</a></td>\r\n     " +
                    "                   </tr>\r\n                    </table></td>\r\n                " +
                    "</tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" s" +
                    "tyle=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n          " +
                    "              Scanning Setup\r\n                    </td>\r\n                </tr>" +
                    "\r\n                <tr>\r\n                    <td ><table width=\"100%\" border=\"0" +
                    "\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    ");
            
#line 747 "C:\Data\Home\www\configuration\config.master"
                        // The General scanning row appears only when IsProductivityDisplaysEnabled
                        // is true. Its row class, scanningsetupgeneralmenuleft, is the same
                        // CssClass given to the modernized link.
                        if(FeatureTogglesProvider.IsProductivityDisplaysEnabled){
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr class=\"scanningsetupgeneralmenuleft\">\r\n                    " +
                    "        <td width=\"16\"><img src=\"");
            
#line 749 "C:\Data\Home\www\configuration\config.master"
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/setup.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td " +
                    "class=\"stippel\"><a style=\"float: left;\" href=\"");
            
#line 750 "C:\Data\Home\www\configuration\config.master"
                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/ScanningSetupGeneral\" id=\"ScanningSetupGeneral\">General</a></td>\r\n" +
                    "                        </tr>\r\n                    ");
            
#line 752 "C:\Data\Home\www\configuration\config.master"
                        }
            
            #line default
            #line hidden
            // The serveroptionsmenuleft class on this row is what the legacy hover script binds
            // to. Hovering the row opens the Server Options popup when it exists.
            @__w.Write("\r\n                            <tr class=\"serveroptionsmenuleft\">\r\n                " +
                    "        <td width=\"16\"><img src=\"");
            
#line 754 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/server.png\" width=\"16\" height=\"16\" /></td>\r\n                        <td " +
                    "class=\"stippel\"><a style=\"float: left;\" href=\"");
            
#line 755 "C:\Data\Home\www\configuration\config.master"
                                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/ServerOptions/\" id=\"serveroptions\">Server Options</a>");
            
#line 755 "C:\Data\Home\www\configuration\config.master"
                                                                                                                             // The right-arrow image is added only when there is
                                                                                                                             // more than one scan server. It shows that hovering
                                                                                                                             // the row opens a per-server popup, and matches the
                                                                                                                             // condition under which both the popup and its
                                                                                                                             // script exist.
                                                                                                                             if (Master.ScanServers.Rows.Count > 1) {
            
            #line default
            #line hidden
            @__w.Write("<img alt=\"\" src=\"");
            
#line 755 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            
#line 755 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                                                                                      }
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr class=\"serverlogmenuleft" +
                    "\">\r\n                        <td width=\"16\"><img src=\"");
            
#line 757 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/serverlog.png\" width=\"16\" height=\"16\" /></td>\r\n                        <" +
                    "td class=\"stippel\"><a style=\" float: left;\" href=\"");
            
#line 758 "C:\Data\Home\www\configuration\config.master"
                                                                          @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The data-cy attribute gives tests a fixed hook on the Server Log link. The
            // modernized link sets the same value through its attribute property.
            @__w.Write("Configuration/ServerLog/\" id=\"serverlog\" data-cy=\"configuration-serverlog\">Server Lo" +
                    "g</a>");
            
#line 758 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                            if (Master.ScanServers.Rows.Count > 1) {
            
            #line default
            #line hidden
            @__w.Write("<img alt=\"\" src=\"");
            
#line 758 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            
#line 758 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                                                                                                             }
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                    ");
            
#line 760 "C:\Data\Home\www\configuration\config.master"
                    // The Database Tables row needs Permission.Development in addition to the
                    // Configuration check around it. Users without it see no row at all.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Development)) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
#line 762 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/database.png\" width=\"16\" height=\"16\" /></td>\r\n                        <t" +
                    "d><a href=\"");
            
#line 763 "C:\Data\Home\www\configuration\config.master"
                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/DatabaseOptions/\" id=\"scripts\" data-cy=\"configuration-databasetable" +
                    "s\">Database Tables</a></td>\r\n                    </tr>\r\n                    ");
            
#line 765 "C:\Data\Home\www\configuration\config.master"
                    }
            
            #line default
            #line hidden
            // After the Scanning table closes, the Asset Management and Reports sections follow
            // inside the same Configuration check.
            @__w.Write(@"                    </table>
                    </td>
                </tr>
                <tr>
                    <td class=""configcategory"" style=""border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;"">
                        Asset Management
                    </td>
                </tr>
                <tr>
                    <td ><table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                    <tr>
                        <td width=""16""><img src=""");
            
#line 775 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\"/></td>\r\n                        <" +
                    "td class=\"stippel\"><a href=\"");
            
#line 776 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/AssetGroups/\" id=\"assetgroups\">Asset Groups</a></td>\r\n               " +
                    "     </tr>\r\n                    <tr>\r\n                        <td width=\"16" +
                    "\"><img src=\"");
            
#line 779 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/page_white_wrench.png\" width=\"16\" height=\"16\"/></td>\r\n                  " +
                    "      <td class=\"stippel\"><a href=\"");
            
#line 780 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/AssetPages/\" id=\"assetpages\">Asset Pages</a></td>\r\n                 " +
                    "   </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img " +
                    "src=\"");
            
#line 783 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/user.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td cl" +
                    "ass=\"stippel\"><a href=\"");
            
#line 784 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/UserPages/\" id=\"userpages\">User Pages</a></td>\r\n                    " +
                    "</tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img s" +
                    "rc=\"");
            
#line 787 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/mapping.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td" +
                    " class=\"stippel\"><a href=\"");
            
#line 788 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/AssetMapping/\" id=\"assetmap\">Asset Mapping</a></td>\r\n                  " +
                    "  </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img" +
                    " src=\"");
            
#line 791 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/relationalmapping.png\" width=\"16\" height=\"16\"/></td>\r\n                 " +
                    "       <td class=\"stippel\"><a href=\"");
            
#line 792 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/RelationalMapping/\" id=\"relationalmap\">Relational Mapping</a></td>" +
                    "\r\n                    </tr>\r\n                    <tr>\r\n                        " +
                    "<td width=\"16\"><img src=\"");
            
#line 795 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/widget.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td" +
                    " ><a href=\"");
            
#line 796 "C:\Data\Home\www\configuration\config.master"
                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/Widgets/\" id=\"widgets\">Widgets</a></td>\r\n                    </tr>\r\n " +
                    "                   </table></td>\r\n                </tr>\r\n                <tr>\r" +
                    "\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #" +
                    "b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Reports &amp; Alert" +
                    "s\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n " +
                    "                   <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpaddin" +
                    "g=\"2\">\r\n                    <tr>\r\n                        <td width=\"16\"><img s" +
                    "rc=\"");
            
#line 805 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/alertreport.png\" width=\"16\" height=\"16\"/></td>\r\n                        <" +
                    "td class=\"stippel\"><a href=\"");
            
#line 806 "C:\Data\Home\www\configuration\config.master"
                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/Reports/\" id=\"dashboardrep\">Report Options</a></td>\r\n              " +
                    "      </tr>\r\n                    <tr class=\"Emailalertsmenuleft\">\r\n                " +
                    "        <td width=\"16\"><img src=\"");
            
#line 809 "C:\Data\Home\www\configuration\config.master"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/email_error.png\" width=\"16\" height=\"16\"/></td>\r\n                        <" +
                    "td class=\"stippel\"><a style=\"float: left;\" href=\"");
            
#line 810 "C:\Data\Home\www\configuration\config.master"
                                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/Emailalerts/\" id=\"emailalerts\">E-mail Alerts</a>");
            
#line 810 "C:\Data\Home\www\configuration\config.master"
                                                                                                                             // The e-mail alerts arrow follows the same
                                                                                                                             // more-than-one-server rule as the two scanning
                                                                                                                             // rows. The Emailalertsmenuleft row class is what
                                                                                                                             // the mouseleave-based hover script binds to.
                                                                                                                             if (Master.ScanServers.Rows.Count > 1) {
            
            #line default
            #line hidden
            @__w.Write("<img alt=\"\" src=\"");
            
#line 810 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            
#line 810 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                                                                                      }
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr class=\"Notificationsme" +
                    "nuleft\">\r\n                        <td width=\"16\"><img src=\"");
            
#line 812 "C:\Data\Home\www\configuration\config.master"
                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bell_bright.png\" width=\"16\" height=\"16\"/></td>\r\n                        <" +
                    "td class=\"stippel\"><a style=\"float: left;\" href=\"");
            
#line 813 "C:\Data\Home\www\configuration\config.master"
                                                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/Notifications/\" id=\"notifications\">In-app Notifications</a></td>\r\n " +
                    "                   </tr>\r\n                    </table></td>\r\n                </" +
                    "tr>\r\n                ");
            
#line 816 "C:\Data\Home\www\configuration\config.master"
                }
            
            #line default
            #line hidden
            // A 62px spacer row closes the table. It sits outside every role check, so it is
            // written even for a user who sees none of the sections.
            @__w.Write(@"                <tr style=""height: 62px;"">
                    <td></td>   
                </tr>
        
            </table>
        ");
            
#line 822 "C:\Data\Home\www\configuration\config.master"
             }
            
            #line default
            #line hidden
            @__w.Write("\r\n    </div>    \r\n        \r\n        ");
            
#line 825 "C:\Data\Home\www\configuration\config.master"
         // Per-server popup menus exist only when Master.ScanServers has more than one row. With
         // zero or one row, nothing is written here, and the menu rows carry no arrow and no
         // PopupId.
         if(Master.ScanServers.Rows.Count > 1) { 
            
            #line default
            #line hidden
            
#line 826 "C:\Data\Home\www\configuration\config.master"
             if(LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { 
            
            #line default
            #line hidden
            
#line 827 "C:\Data\Home\www\configuration\config.master"
             // The modernized popups map each server name to a URL that carries the UrlEncoded
             // name in the server query parameter. Server names are dictionary keys, so
             // ToDictionary throws if two rows share a name or a name is null.
             @__w.Write(new LS.CustomControls.NavigationPopupControl
                            {
                                ID = "serverlogstblleft",
                                Image = "serverlog.png",
                                Links = Master.ScanServers.AsEnumerable().ToDictionary(
                                    x => x.Field<string>("Servername"),
                                    x => LS.General.PathPrefix() + "Configuration/ServerLog/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
                                )
                            });

            
            #line default
            #line hidden
            
#line 835 "C:\Data\Home\www\configuration\config.master"
                             @__w.Write("\r\n\r\n                ");
            
#line 837 "C:\Data\Home\www\configuration\config.master"
             // The Server Options popup uses the same name-to-URL mapping as the Server Log popup,
             // pointing at ServerOptions/Default.aspx instead.
             @__w.Write(new LS.CustomControls.NavigationPopupControl
                            {
                                ID = "serveroptionstblleft",
                                Image = "server.png",
                                Links = Master.ScanServers.AsEnumerable().ToDictionary(
                                    x => x.Field<string>("Servername"),
                                    x => LS.General.PathPrefix() + "Configuration/ServerOptions/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
                                ),
                            });

            
            #line default
            #line hidden
            
#line 845 "C:\Data\Home\www\configuration\config.master"
                             @__w.Write("\r\n\r\n                ");
            
#line 847 "C:\Data\Home\www\configuration\config.master"
             // The E-mail Alerts popup again maps server names to URLs, here pointing at
             // Emailalerts/Default.aspx.
             @__w.Write(new LS.CustomControls.NavigationPopupControl
                            {
                                ID = "Emailalertstblleft",
                                Image = "email_error.png",
                                Links = Master.ScanServers.AsEnumerable().ToDictionary(
                                    x => x.Field<string>("Servername"),
                                    x => LS.General.PathPrefix() + "Configuration/Emailalerts/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))
                                ),
                            });

            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
#line 854 "C:\Data\Home\www\configuration\config.master"
             } else { 
            
            #line default
            #line hidden
            // The legacy popups are plain divs with the ids the CSS and hover scripts expect. Each
            // holds a spacer div, used as the visual connector that the script sizes and hides,
            // followed by one or more floating tables of links.
            @__w.Write("\r\n                <div id=\"serverlogstblleft\">\r\n                    <div>&nbsp;</div>\r\n    " +
                    "                <table style=\"background-color: #ffffff; float: left;\">\r\n           " +
                    "             ");
            
#line 858 "C:\Data\Home\www\configuration\config.master"
                         // The counter i is shared by all three loops below and is reset to 0
                         // before each one. It drives the splitting of each popup into columns.
                         int i = 0; 
            
            #line default
            #line hidden
            
#line 859 "C:\Data\Home\www\configuration\config.master"
                          foreach (DataRow dr in Master.ScanServers.Rows){ 
            
            #line default
            #line hidden
            
#line 860 "C:\Data\Home\www\configuration\config.master"
                                 // A new floating table, a new column, starts before every seventh
                                 // server except the first. With 10 servers, indexes 0 to 6 fill
                                 // the first column and 7 to 9 the second. With exactly 7 servers,
                                 // no split happens.
                                 if (i != 0 && i % 7 == 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </table>\r\n                                <tabl" +
                    "e style=\"background-color: #ffffff; float: left;\">\r\n                            ");
            
#line 863 "C:\Data\Home\www\configuration\config.master"
                                 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <tr>\r\n                                <td>&nbsp;</" +
                    "td>\r\n                                <td width=\"16\"><img src=\"");
            
#line 865 "C:\Data\Home\www\configuration\config.master"
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/serverlog.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n       " +
                    "                         <td class=\"stippel\"><a href=\"");
            
#line 866 "C:\Data\Home\www\configuration\config.master"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/ServerLog/Default.aspx?server=");
            
#line 866 "C:\Data\Home\www\configuration\config.master"
                                                                                                                          // The server name is URL-encoded for the query
                                                                                                                          // string and then HTML-encoded for the attribute. A
                                                                                                                          // name "srv 01&b" becomes "srv+01%26b" in the URL. A
                                                                                                                          // DBNull name turns into an empty server parameter.
                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
#line 866 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                               // The visible link text is only HTML-encoded, so
                                                                                                                                                                                               // names are shown as stored. Angle brackets and
                                                                                                                                                                                               // ampersands in a name are still written as entities
                                                                                                                                                                                               // and not as markup.
                                                                                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n                            </tr> \r\n                        ");
            
#line 868 "C:\Data\Home\www\configuration\config.master"
                                                                                                                  // The counter is incremented after each row is
                                                                                                                  // written, so the column check above sees the index
                                                                                                                  // of the server it is about to place.
                                                                                                                  i++;
                        }
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </table> \r\n                </div> \r\n                <div id" +
                    "=\"serveroptionstblleft\">\r\n                    <div>&nbsp;</div>\r\n                   " +
                    " <table style=\"background-color: #ffffff; float: left;\">\r\n                        " +
                    "");
            
#line 874 "C:\Data\Home\www\configuration\config.master"
                         // The counter is reset for the Server Options popup, so its columns break
                         // at the same servers as the Server Log popup.
                         i = 0; 
            
            #line default
            #line hidden
            
#line 875 "C:\Data\Home\www\configuration\config.master"
                          // Same loop shape as the Server Log popup. Only the icon and the target
                          // page differ, so the two popups list servers in the same order and
                          // column layout.
                          foreach (DataRow dr in Master.ScanServers.Rows){ 
            
            #line default
            #line hidden
            
#line 876 "C:\Data\Home\www\configuration\config.master"
                                 if (i != 0 && i % 7 == 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </table>\r\n                                <tabl" +
                    "e style=\"background-color: #ffffff; float: left;\">\r\n                            ");
            
#line 879 "C:\Data\Home\www\configuration\config.master"
                                 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <tr>\r\n                                <td>&nbsp;</" +
                    "td>\r\n                                <td width=\"16\"><img src=\"");
            
#line 881 "C:\Data\Home\www\configuration\config.master"
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/server.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n            " +
                    "                    <td class=\"stippel\"><a href=\"");
            
#line 882 "C:\Data\Home\www\configuration\config.master"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/ServerOptions/Default.aspx?server=");
            
#line 882 "C:\Data\Home\www\configuration\config.master"
                                                                                                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
#line 882 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n                            </tr> \r\n                        ");
            
#line 884 "C:\Data\Home\www\configuration\config.master"
                                                                                                                  i++;
                        }
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </table> \r\n                </div>\r\n                <div id" +
                    "=\"Emailalertstblleft\">\r\n                    <div>&nbsp;</div>\r\n                   " +
                    " <table style=\"background-color: #ffffff; float: left;\">\r\n                        " +
                    "");
            
#line 890 "C:\Data\Home\www\configuration\config.master"
                         // Counter reset for the E-mail Alerts popup. This third loop again walks
                         // every ScanServers row in table order.
                         i = 0; 
            
            #line default
            #line hidden
            
#line 891 "C:\Data\Home\www\configuration\config.master"
                          foreach (DataRow dr in Master.ScanServers.Rows){ 
            
            #line default
            #line hidden
            
#line 892 "C:\Data\Home\www\configuration\config.master"
                                 if (i != 0 && i % 7 == 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </table>\r\n                                <tabl" +
                    "e style=\"background-color: #ffffff; float: left;\">\r\n                            ");
            
#line 895 "C:\Data\Home\www\configuration\config.master"
                                 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <tr>\r\n                                <td>&nbsp;</" +
                    "td>\r\n                                <td width=\"16\"><img src=\"");
            
#line 897 "C:\Data\Home\www\configuration\config.master"
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/email_error.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n        " +
                    "                        <td class=\"stippel\"><a href=\"");
            
#line 898 "C:\Data\Home\www\configuration\config.master"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Configuration/Emailalerts/Default.aspx?server=");
            
#line 898 "C:\Data\Home\www\configuration\config.master"
                                                                                                                           @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
#line 898 "C:\Data\Home\www\configuration\config.master"
                                                                                                                                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n                            </tr> \r\n                        ");
            
#line 900 "C:\Data\Home\www\configuration\config.master"
                                                                                                                  i++;
                        }
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </table> \r\n                </div>\r\n            ");
            
#line 903 "C:\Data\Home\www\configuration\config.master"
             }
            
            #line default
            #line hidden
            
#line 904 "C:\Data\Home\www\configuration\config.master"
         }
            
            #line default
            #line hidden
            // #contentSite wraps the child page's main content. It gets its left margin and
            // minimum height from the inline CSS, and the ready script may switch it to float when
            // a wide config table does not fit.
            @__w.Write("\r\n        \r\n             \r\n        \r\n        <div id=\"contentSite\">\r\n          \r\n " +
                    "           ");
            
#line 912 "C:\Data\Home\www\configuration\config.master"
            // Renders the inner MainContent placeholder, the container's only child, so the child
            // page's controls appear inside #contentSite. A clearing div follows so that floated
            // child elements stay within it.
            parameterContainer.Controls[0].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n    \r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void __BuildControlTree(global::ASP.configuration_config_master @__ctrl) {
            // Names main.master as the parent. The typed Master property and its ScanServers reads
            // depend on this setting, so it has to stay in step with the main_master cast.
            @__ctrl.MasterPageFile = "~/main.master";
            // Registers builders for the parent's HeadContent and MainContent placeholders. The
            // parent calls them when it builds its own tree, and that is when the inner
            // placeholders are created and the child page's templates are instantiated.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // These two literals are the whitespace around the content blocks in the master's own
            // markup. Only the registered templates produce visible output.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, and then the control tree is built. Because of
            // this order, the parent master file and the content templates are set before the
            // framework creates the master hierarchy for the request.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
