/*
 * Builds the head section of a master page and writes the link and script tags for every page that
 * uses it. The constructor registers the two content placeholder names. __BuildControlmaster_Head
 * calls the other build methods in a fixed order, adds each result as a child of an HtmlHead, and
 * stores several of them in page fields for later code. One child is a PlaceHolder whose output
 * comes from __Render__control3, which prefixes URLs with LS.General.PathPrefix() and picks one of
 * two asset sets by matching the request path against
 * LS.Utility.Constants.VulnerabilityUpdatedPages. The last child is HeadContent, filled from the
 * template a content page supplies.
 */
#pragma warning disable 1591

using System.Linq;

namespace ASP {
    
    
    /// <summary>
    /// main_master class.
    /// </summary>
    public partial class main_master : global::main {
        
        /// <summary>
        /// Template for the "HeadContent" region, exposed through Template_HeadContent.
        /// __BuildControlHeadContent overwrites it from ContentTemplates whenever that dictionary
        /// exists.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Template for the "MainContent" region, exposed through Template_MainContent.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;

        /// <summary>
        /// Static, so one value is shared by every instance in the application domain. The first
        /// constructor call sets it to true, and later instances find it already set and skip the
        /// assignment.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Sets the page's virtual path and declares which content regions content pages may fill.
        /// The placeholder IDs are added here before any controls are built, because content pages
        /// are matched against this list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public main_master() {
            // The path is app-relative ("~/"), so it does not depend on the folder the application
            // is deployed under.
            this.AppRelativeVirtualPath = "~/main.master";
            if ((global::ASP.main_master.__initialized == false)) {
                global::ASP.main_master.__initialized = true;
            }
            // Registered in lower case, while the control IDs and the ContentTemplates lookup
            // below use "HeadContent" and "MainContent".
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }
        
        /// <summary>
        /// TemplateContainer names MasterPage as the naming container of the template's controls.
        /// TemplateInstance.Single means the template is instantiated once, so its controls can be
        /// reached as single objects rather than per-row copies. The getter and setter only read
        /// and write the backing field, without validation.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Same pattern as Template_HeadContent, but for the "MainContent" region, with the same
        /// container and single-instance attributes.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            set {
                this.__Template_MainContent = value;
            }
        }
        
        /// <summary>
        /// Creates the X-UA-Compatible meta tag and stores it in master_xuaCompatibleMeta, so later
        /// code can change or remove it. The tag carries a name attribute equal to its ID as well
        /// as the http-equiv attribute.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControlmaster_xuaCompatibleMeta() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            this.master_xuaCompatibleMeta = @__ctrl;
            @__ctrl.ID = "master_xuaCompatibleMeta";
            @__ctrl.Name = "master_xuaCompatibleMeta";
            // Added through Attributes because http-equiv is set here as a raw attribute rather
            // than through HtmlMeta.HttpEquiv.
            @__ctrl.Attributes.Add("http-equiv", "X-UA-Compatible");
            @__ctrl.Content = "IE=edge,chrome=1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Content-Type meta tag declaring UTF-8. It has no ID and is not kept in a
        /// field, so code can only reach it through the head's Controls collection.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Attributes.Add("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            return @__ctrl;
        }

        /// <summary>
        /// Creates an empty PlaceHolder with ID "metatags" and keeps it in the metatags field.
        /// Other code can add meta controls to it, and they appear after the two fixed meta tags
        /// and before the asset block.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControlmetatags() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            this.metatags = @__ctrl;
            @__ctrl.ID = "metatags";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a PlaceHolder with no children of its own. Registering __Render__control3 as its
        /// render delegate makes the placeholder write that method's output instead of rendering
        /// child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControl__control3() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control3));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head's links and scripts on every render, reading the current request and
        /// user each time. Every URL starts with LS.General.PathPrefix(), and many carry
        /// GetWebversion(false) as a query string. When that value changes the URL changes, so
        /// browsers fetch the file again instead of reusing a cached copy. Tags are written in the
        /// order the browser loads them, so any library must stay ahead of the plugins that extend
        /// it.
        /// </summary>
        private void __Render__control3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <link rel=\"shortcut icon\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/style.aspx?");
            // The UI modernization flag is appended right after the version with no separator. For
            // example, if GetWebversion(false) returned 42 and the flag were true, the URL would
            // end "style.aspx?42True".
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled()));
            // Defines window.dateFormat in an inline script before any script file below, so those
            // scripts can read it as soon as they run.
            __w.Write("\" />\r\n        <script type=\"text/javascript\">\r\n            window.dateFormat = \"");
            __w.Write(LS.User.Current().DateFormat);
            __w.Write("\";\r\n        </script>\r\n        ");

            // Strips the prefix by length only, without checking that the path starts with it.
            // With prefix "/app/" (5 characters), "/app/Admin/Users.aspx" becomes
            // "Admin/Users.aspx". A request path shorter than the prefix makes Substring throw
            // ArgumentOutOfRangeException.
            string virtualPath = Request.Path.Substring(LS.General.PathPrefix().Length);
            // True when the remaining path starts with any listed entry, ignoring the case of the
            // path. Only the path slice is lowercased, so an entry matches only if it is itself
            // lower case: "admin/" matches "Admin/Users.aspx". The length test stops Substring
            // from throwing on paths shorter than the entry. An empty list gives false and selects
            // the second branch.
            if (LS.Utility.Constants.VulnerabilityUpdatedPages.Any(page => virtualPath.Length >= page.Length && virtualPath.Substring(0, page.Length).ToLowerInvariant() == page))
            {
                // Asset set for matching pages: jQuery 3.6.0 with jQuery UI 1.13.1, DataTables
                // 1.11.5, validate 1.19.3, moment 2.29.3 and slimselect. jQuery loads before
                // jquery.browser, cleditor and every jQuery-dependent file after it.
                __w.Write("\r\n                <link rel=\"stylesheet\" type=\"text/css\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/ralvorix/jquery-ui-1.13.1.custom.css\" />\r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/jquery-ui-timepicker-addon-1.6.3.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/slimselect.min-1.27.1.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/enums.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery-3.6.0.min.js\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.browser.min.js\" type=\"text/javascript\"></script> \r\n                <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                // Some files are served through ".aspx" URLs, so the server processes them rather
                // than sending a static file. Each one gets the version query like the other
                // stamped URLs.
                __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.MultiFile.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n                \r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/ralvorix.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled()));
                // The application script takes the user's language and date format as query
                // parameters, in addition to the version and modernization flag.
                __w.Write("&lang=");
                // The cast sends the language enum as its numeric value, not its name.
                __w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.User.Current().Lang));
                __w.Write("&dateformat=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery-ui.min-1.13.1.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/dataTables-1.11.5.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.validate-1.19.3.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery-ui-timepicker-addon-1.6.3.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/moment-2.29.3.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n                <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.ui.datepicker-variable.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n                <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/slimselect.min-1.27.1.js\"></script>\r\n            ");
            }
            else
            {
                // Asset set for all other pages: jQuery 1.9.1 with jQuery UI 1.10.1, the plain
                // DataTables and validate 1.11.1 files, and bootstrap-select (stylesheet and
                // script) in place of slimselect. Here jQuery and jquery.browser are also
                // version-stamped, unlike in the first branch.
                __w.Write("\r\n                <link rel=\"stylesheet\" type=\"text/css\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/ralvorix/jquery-ui-1.10.1.custom.css?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" />\r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/bootstrap-select.css?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" rel=\"stylesheet\" type=\"text/css\"/> \r\n                <link href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/enums.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery-1.9.1.min.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.browser.min.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script> \r\n                <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.MultiFile.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n                \r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                // Same application script URL and parameters as in the first branch, so both asset
                // sets pass it the same values.
                __w.Write("js/ralvorix.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled()));
                __w.Write("&lang=");
                __w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.User.Current().Lang));
                __w.Write("&dateformat=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery-ui-1.10.1.custom.min.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.dataTables.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.validate_1-11-1.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery-ui-timepicker-addon.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/moment.min.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/bootstrap-select.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n                <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/moment.min.js\" type=\"text/javascript\"></script>\r\n                <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.ui.datepicker-variable.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n            ");
            }
            // Written after either branch, so these files always follow the validation library and
            // jQuery that the branch loaded.
            __w.Write("\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/Validate-additional-methods-v6.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/constants.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // The master stylesheet is linked last among the files written here. For rules of
            // equal specificity, it overrides the stylesheets before it. Its query uses a
            // "webversion=" key, unlike the bare values above.
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/main.master.css.aspx?webversion=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled()));
            __w.Write("\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the HeadContent placeholder, stores it in the HeadContent field, and fills it
        /// with the content page's template if there is one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.HeadContent = @__ctrl;
            @__ctrl.ID = "HeadContent";
            // ContentTemplates is keyed by the content region ID. When the dictionary exists, its
            // "HeadContent" entry replaces any template set earlier through Template_HeadContent.
            if ((this.ContentTemplates != null)) {
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates[((object)("HeadContent"))]));
            }
            // With no template the placeholder stays empty and adds nothing to the head.
            // InstantiateInContentPlaceHolder builds the template's controls inside the
            // placeholder.
            if ((this.__Template_HeadContent != null)) {
                InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the head and stores it in master_Head. The children are added in this order:
        /// X-UA-Compatible meta, Content-Type meta, the metatags placeholder, the asset block, then
        /// HeadContent. A content page's head content therefore follows the master's scripts and
        /// styles.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlmaster_Head() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.master_Head = @__ctrl;
            @__ctrl.ID = "master_Head";
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl1 = this.__BuildControlmaster_xuaCompatibleMeta();
            // Children are attached through IParserAccessor.AddParsedSubObject, the same entry
            // point the page parser uses, rather than through Controls.Add directly.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.PlaceHolder @__ctrl3 = this.__BuildControlmetatags();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.PlaceHolder @__ctrl4 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl5 = this.__BuildControlHeadContent();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Set after all children are added. The head's output then comes from
            // __Rendermaster_Head instead of the default HtmlHead rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendermaster_Head));
            return @__ctrl;
        }
    }
}
