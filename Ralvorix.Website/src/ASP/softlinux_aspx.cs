/*
 * Renders the Linux software list for one asset as content for the "~/asset.master" master page.
 * The constructor builds the page's file dependency list once for the type. FrameworkInitialize
 * then builds the control tree, which registers two content templates whose build methods attach
 * render delegates instead of child controls. At render time __RenderContent1 writes a script and
 * styles into "assethead", and __RenderContent2 writes the filter dropdown, a header row, export
 * links and one row per DsSoftware row into "assetdetail". SoftwareFilter, ColumnsToHide, DbObject
 * and DsSoftware are inherited from softlinux and must be ready before rendering; the
 * IsNewLinuxScanningEnabled toggle picks between two column layouts.
 */
using System;
using System.Data;
using System.Web;

namespace ASP {
    /// <summary>
    /// Page handler for softlinux.aspx that adds markup and wiring on top of softlinux, whose
    /// inherited members supply every value read while rendering.
    /// </summary>
    public class softlinux_aspx : global::softlinux, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by all instances; the first constructor call sets it, and every
        /// later instance skips building the dependency list again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built once by the constructor and attached to each instance in
        /// FrameworkInitialize; it stays null until the first constructor run finishes.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public softlinux_aspx() {
            string[] dependencies;
            // The app-relative path is set on every instance, outside the guard, while the static
            // dependency work below happens only once.
            this.AppRelativeVirtualPath = "~/softlinux.aspx";
            if ((ASP.softlinux_aspx.@__initialized == false)) {
                // Six entries: the page, both master pages with their code files, and the page's
                // own code file; together they become the page's file dependencies.
                dependencies = new string[6];
                dependencies[0] = "~/softlinux.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/softlinux.aspx.cs";
                ASP.softlinux_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the list is stored, so later instances skip straight
                // to reusing __fileDependencies.
                ASP.softlinux_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // Attaches a render delegate rather than adding child controls, so the content
            // container's output comes entirely from __RenderContent1 when it renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Output for the "assethead" placeholder. The script binds the change handler on document
        /// with a selector, so it also fires for the #softwareFilter dropdown that __RenderContent2
        /// writes later into a different placeholder; if the dropdown is not rendered, the handler
        /// never runs.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script>\r\n        $(document).on(\"change\", \"#softwareFilter\", function (e) {\r\n" +
                    "            window.location.href = \"");
            
            #line 6 ".\softlinux.aspx"
            // The value of LS.General.PathPrefix() is written in front of every relative page and
            // image path in this file, so all links share the same leading part.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("softlinux.aspx?AssetID=");
            
            #line 6 ".\softlinux.aspx"
            // The request's AssetID is URL-encoded before it goes into the script's URL string,
            // and the browser appends the chosen option value as filter; for example, AssetID 42
            // and option 2 navigate to the prefix plus softlinux.aspx?AssetID=42&filter=2.
            @__w.Write(HttpUtility.UrlEncode((Request["AssetID"] == null) ? null : Request["AssetID"].ToString()));
            
            #line default
            #line hidden
            // stopPropagation keeps the change event from bubbling further once navigation is set;
            // the styles color the table links, space the dropdown, and give header cells a top
            // border.
            @__w.Write("&filter=\" + e.target.value;\r\n            e.stopPropagation();\r\n        })\r\n    </scr" +
                    "ipt>\r\n    <style>\r\n        #softlinuxtable a \r\n        {\r\n            color: #0084b" +
                    "4;\r\n        }\r\n        #softlinuxtable a:hover \r\n        {\r\n            color: #ff6" +
                    "600;   \r\n        }\r\n        #softwareFilter {\r\n            margin: 5px;\r\n       " +
                    " }\r\n        \r\n        #softlinuxtable thead td {\r\n            border-top: #CCCCCC" +
                    " 1px solid;\r\n        }\r\n    </style>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Same pattern as __BuildControlContent1: the "assetdetail" container renders entirely
            // through __RenderContent2.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Output for the "assetdetail" placeholder. Order matters: optional filter dropdown, then
        /// the empty check, then the header row with export links, then one row per DsSoftware row.
        /// Header cells and row cells are written under the same toggle and ColumnsToHide tests, so
        /// their columns line up.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            
            #line 30 ".\softlinux.aspx"
             // The filter dropdown is written only when the new Linux scanning toggle is on; with
             // it off, the page offers no way to send a filter value.
             if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <div>\r\n            <select id=\"softwareFilter\">\r\n                <option value=\"");
            
            #line 34 ".\softlinux.aspx"
            // Each option's value is a fixed number passed through HtmlEncode(object): 0 for all
            // software, 1 Package, 2 Flatpak, 3 Snap, 4 Unbundled. The script in __RenderContent1
            // sends the selected number back as the filter query value.
            @__w.Write(HttpUtility.HtmlEncode(0));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 34 ".\softlinux.aspx"
            // Writes "selected" only on the option whose enum member equals SoftwareFilter, so the
            // dropdown shows the current filter after reloading; the other options get an empty
            // string.
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == (LS.Enums.LinuxSoftwareFilterType.All) ? "selected" : ""));
            
            #line default
            #line hidden
            // The remaining options repeat the same value-plus-selected pattern, one per
            // LinuxSoftwareFilterType member compared.
            @__w.Write(">\r\n                    Show All Software\r\n                </option>\r\n            " +
                    "    <option value=\"");
            
            #line 37 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 37 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == (LS.Enums.LinuxSoftwareFilterType.Package) ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Packages Software\r\n                </option>\r\n         " +
                    "       <option value=\"");
            
            #line 40 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(2));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 40 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == (LS.Enums.LinuxSoftwareFilterType.Flatpak) ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Flatpak Software\r\n                </option>\r\n        " +
                    "        <option value=\"");
            
            #line 43 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(3));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 43 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == (LS.Enums.LinuxSoftwareFilterType.Snap) ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Snap Software\r\n                </option>\r\n              " +
                    "  <option value=\"");
            
            #line 46 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(4));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 46 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == (LS.Enums.LinuxSoftwareFilterType.Unbundled) ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Unbundled Software\r\n                </option>\r\n  " +
                    "          </select>\r\n        </div>\r\n    ");
            
            #line 51 ".\softlinux.aspx"
            }
            
            #line default
            #line hidden
            
            #line 54 ".\softlinux.aspx"
             // With no rows, a message is written and the method returns, so no table, header or
             // export links are rendered. The filter dropdown above is already written by then, so
             // the user can still switch to another filter.
             if (DsSoftware.Rows.Count == 0)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div style=\"padding:8px\">No information found</div>\r\n ");
            
            #line 56 ".\softlinux.aspx"
                return;
            }
            
            #line default
            #line hidden
            // Header row: two blank cells over the approval and disc icon columns, then Software
            // and Version, which are always shown; the optional columns come next.
            @__w.Write("\r\n    <table id=\"softlinuxtable\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspac" +
                    "ing=\"0\">\r\n        <thead>\r\n    <tr>\r\n        <td valign=\"middle\" class=\"tblcell\">" +
                    "</td>\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <td valign=\"mi" +
                    "ddle\" class=\"tblcell\">Software</td>\r\n        <td valign=\"middle\" class=\"tblcell\">V" +
                    "ersion</td>\r\n        ");
            
            #line 67 ".\softlinux.aspx"
             // New layout: up to eight optional columns, each written unless its lowercase key is
             // in ColumnsToHide. The keys and their order must match the row cells further down,
             // or headers and values shift out of line.
             if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            {
                
            
            #line default
            #line hidden
            
            #line 69 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("type"))
                {
                    
            
            #line default
            #line hidden
            
            #line 71 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Type</td>");
            
            #line default
            #line hidden
            
            #line 72 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 73 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("description"))
                {
                    
            
            #line default
            #line hidden
            
            #line 75 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Description</td>");
            
            #line default
            #line hidden
            
            #line 76 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 77 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("size"))
                {
                    
            
            #line default
            #line hidden
            
            #line 79 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Size</td>");
            
            #line default
            #line hidden
            
            #line 80 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 81 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("publisher"))
                {
                    
            
            #line default
            #line hidden
            
            #line 83 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Publisher</td>");
            
            #line default
            #line hidden
            
            #line 84 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 85 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("architecture"))
                {
                    
            
            #line default
            #line hidden
            
            #line 87 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Architecture</td>");
            
            #line default
            #line hidden
            
            #line 88 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 89 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("applicationid"))
                {
                    
            
            #line default
            #line hidden
            
            #line 91 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Application Id</td>");
            
            #line default
            #line hidden
            
            #line 92 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 93 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("path"))
                {
                    
            
            #line default
            #line hidden
            
            #line 95 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Path</td>");
            
            #line default
            #line hidden
            
            #line 96 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 97 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("installdate"))
                {
                    
            
            #line default
            #line hidden
            
            #line 99 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Installed</td>");
            
            #line default
            #line hidden
            
            #line 100 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 101 ".\softlinux.aspx"
            }
            else
            {
                
            
            #line default
            #line hidden
            
            #line 104 ".\softlinux.aspx"
                // Old layout has only Publisher and Installed, tested with the same keys as the
                // new layout, so one ColumnsToHide entry works for both.
                if (!ColumnsToHide.Contains("publisher"))
                {
                    
            
            #line default
            #line hidden
            
            #line 106 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Publisher</td>");
            
            #line default
            #line hidden
            
            #line 107 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 108 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("installdate"))
                {
                    
            
            #line default
            #line hidden
            
            #line 110 ".\softlinux.aspx"
                    @__w.Write("<td valign=\"middle\" class=\"tblcell\">Installed</td>");
            
            #line default
            #line hidden
            
            #line 111 ".\softlinux.aspx"
                }
                
            
            #line default
            #line hidden
            
            #line 112 ".\softlinux.aspx"
            }
            
            #line default
            #line hidden
            // Blank header cell above the per-row search link column.
            @__w.Write("\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        ");
            
            #line 115 ".\softlinux.aspx"
             // Both branches write the same three export links, for xls, csv and xml; only the new
             // layout adds the @type parameter.
             if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n            <td align=\"right\" valign=\"middle\" class=\"tblcell nowrap\">\r\n        " +
                    "        &nbsp;\r\n                <a class=\"clicklink exportlink\" href=\"");
            
            #line 118 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=xls&amp;det=");
            
            #line 118 ".\softlinux.aspx"
            // DbObject and the asset ID are HTML-encoded because they sit inside an href
            // attribute. Separators are written as &amp; for the same reason.
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 118 ".\softlinux.aspx"
            // Request's default indexer searches the query string, form, cookies and server
            // variables with case-insensitive names, so "assetid" here finds the same value as
            // "AssetID" in the script above.
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;@type=");
            
            #line 118 ".\softlinux.aspx"
            // @type carries SoftwareFilter cast to int, so the export is narrowed to the filter
            // shown on the page.
            @__w.Write(HttpUtility.HtmlEncode(((int)(SoftwareFilter))));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <img src=\"");
            
            #line 119 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n  " +
                    "              </a>\r\n                &nbsp;\r\n                <a class=\"clic" +
                    "klink exportlink\" href=\"");
            
            #line 122 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=csv&amp;det=");
            
            #line 122 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 122 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;@type=");
            
            #line 122 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(((int)(SoftwareFilter))));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <img src=\"");
            
            #line 123 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n           " +
                    "     </a>\r\n                &nbsp;\r\n                <a class=\"clicklink exp" +
                    "ortlink\" href=\"");
            
            #line 126 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=xml&amp;det=");
            
            #line 126 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 126 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;@type=");
            
            #line 126 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(((int)(SoftwareFilter))));
            
            #line default
            #line hidden
            @__w.Write("\" >\r\n                    <img src=\"");
            
            #line 127 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n          " +
                    "      </a>\r\n                &nbsp;&nbsp;\r\n            </td>\r\n        ");
            
            #line 130 ".\softlinux.aspx"
            }
            else
            {
            
            #line default
            #line hidden
            // Old layout: the same three links without @type, so the exports do not depend on
            // SoftwareFilter.
            @__w.Write("\r\n            <td align=\"right\" valign=\"middle\" class=\"tblcell nowrap\">\r\n        " +
                    "        &nbsp;\r\n                <a class=\"clicklink exportlink\" href=\"");
            
            #line 134 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=xls&amp;det=");
            
            #line 134 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 134 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <img src=\"");
            
            #line 135 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n  " +
                    "              </a>\r\n                &nbsp;\r\n                <a class=\"clic" +
                    "klink exportlink\" href=\"");
            
            #line 138 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=csv&amp;det=");
            
            #line 138 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 138 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <img src=\"");
            
            #line 139 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n           " +
                    "     </a>\r\n                &nbsp;\r\n                <a class=\"clicklink exp" +
                    "ortlink\" href=\"");
            
            #line 142 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=xml&amp;det=");
            
            #line 142 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 142 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("\" >\r\n                    <img src=\"");
            
            #line 143 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n          " +
                    "      </a>\r\n                &nbsp;&nbsp;\r\n            </td>\r\n        ");
            
            #line 146 ".\softlinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n    </tr>\r\n\r\n        </thead>\r\n      ");
            
            #line 151 ".\softlinux.aspx"
             // Row counter starting at 1 drives striping: rows with an even count (the second,
             // fourth, and so on) get class "ne", and odd rows get no class.
             int i = 1;
            
            #line default
            #line hidden
            
            #line 152 ".\softlinux.aspx"
             foreach (DataRow r in DsSoftware.Rows)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n      <tr ");
            
            #line 154 ".\softlinux.aspx"
            // For example, the first row has i = 1, so no class is written; the second has i = 2,
            // so it gets class "ne".
            if (i % 2 == 0) {
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 154 ".\softlinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(">\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\">");
            
            #line 155 ".\softlinux.aspx"
            // approved is compared as text: "0" shows the unrated icon, "1" the approved icon, and
            // any other value, including DBNull (whose ToString is an empty string), shows the
            // not-approved icon.
            if (r["approved"].ToString() == "0")
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n          <img src=\"");
            
            #line 157 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n          ");
            
            #line 158 ".\softlinux.aspx"
            }
            else if (r["approved"].ToString() == "1"){
            
            #line default
            #line hidden
            @__w.Write("\r\n          <img src=\"");
            
            #line 160 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");
            
            #line 161 ".\softlinux.aspx"
            }
            else{
            
            #line default
            #line hidden
            @__w.Write("\r\n          <img src=\"");
            
            #line 163 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");
            
            #line 164 ".\softlinux.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n        </td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class" +
                    "=\"stippel\"><img src=\"");
            
            #line 167 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The second cell always shows the same disc icon and has no link, whatever the row
            // holds.
            @__w.Write("images/disc-blue.png\" hspace=\"1\" /></td>\r\n        <td class=\"stippel\" style=\"whi" +
                    "te-space: nowrap\"><a href=\"");
            
            #line 168 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullLinux&amp;@soft=");
            
            #line 168 ".\softlinux.aspx"
            // The name is URL-encoded in the query and HTML-encoded as link text, and &amp; is
            // used as the separator inside the href. "software" and "Software" reach the same
            // column because DataRow column lookup falls back to a case-insensitive match.
            @__w.Write(HttpUtility.UrlEncode(r["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Software report for ");
            
            #line 168 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\">");
            
            #line 168 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Software"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            
            #line 169 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The version link passes both the name as @soft and the version as @v, and its title
            // joins them with a space; for example, bash and 5.1 give title=Software report for
            // bash 5.1.
            @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullLinuxVersion&amp;@soft=");
            
            #line 169 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;@v=");
            
            #line 169 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["version"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Software report for ");
            
            #line 169 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 169 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["Version"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\">");
            
            #line 169 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Version"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n        ");
            
            #line 170 ".\softlinux.aspx"
             // Row cells for the new layout, in the same order and under the same ColumnsToHide
             // keys as the header cells above.
             if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            { 
            
            #line default
            #line hidden
            
            #line 171 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("type")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 171 ".\softlinux.aspx"
            // Each plain text cell HTML-encodes the column value, so markup characters stored in
            // the data are shown as text.
            @__w.Write(HttpUtility.HtmlEncode(r["Type"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 171 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 172 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("description")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 172 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Description"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 172 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 173 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("size")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 173 ".\softlinux.aspx"
            // A DBNull size writes an empty cell. Otherwise the stored value is passed as text to
            // LS.General.ConvertSizeToHumanReadableFormat with true, and that result is
            // HTML-encoded.
            @__w.Write(HttpUtility.HtmlEncode(r["Size"] != DBNull.Value ? LS.General.ConvertSizeToHumanReadableFormat(r["Size"].ToString(), true) : ""));
            
            #line default
            #line hidden
            @__w.Write(" </td>");
            
            #line 173 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 174 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("publisher")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            
            #line 174 ".\softlinux.aspx"
            // Publisher becomes a link to a publisher report: the name is URL-encoded in the query
            // and HTML-encoded in both the title attribute and the link text.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=Web50FindLinuxSoftwareByPublisher&amp;@publisher=");
            
            #line 174 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["Publisher"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Linux Software by publisher ");
            
            #line 174 ".\softlinux.aspx"
            @__w.Write(HttpUtility.UrlEncode(r["Publisher"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\" title=\"");
            
            #line 174 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Publisher"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 174 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Publisher"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>");
            
            #line 174 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 175 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("architecture")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 175 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Architecture"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 175 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 176 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("applicationid")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 176 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["ApplicationId"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 176 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 177 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("path")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 177 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Path"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 177 ".\softlinux.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 178 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("installdate")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 178 ".\softlinux.aspx"
            
                    // The (string) cast throws InvalidCastException if installdate holds a
                    // non-string value, and indexing throws if the column is absent; the empty
                    // catch swallows either, so the rest of the row and table still render.
                    try { 
                   
            
            #line default
            #line hidden
            
            #line 180 ".\softlinux.aspx"
                    // && short-circuits, so the cast runs only for non-DBNull values; an empty
                    // string writes no date.
                    if (r["installdate"] != DBNull.Value && (string)r["installdate"] != "") { 
            
            #line default
            #line hidden
            @__w.Write(HttpUtility.HtmlEncode(r["installdate"].ToString()));
            @__w.Write("</td>");
            
            #line 180 ".\softlinux.aspx"
                    }
                    }catch{}
                
            
            #line default
            #line hidden
            
            #line 184 ".\softlinux.aspx"
                } 
            
            #line default
            #line hidden
            
            #line 185 ".\softlinux.aspx"
            
            }
            else
            {
            
            #line default
            #line hidden
            
            #line 188 ".\softlinux.aspx"
                // Old layout shows the publisher as HTML-encoded plain text, with no report link.
                if (!ColumnsToHide.Contains("publisher")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 188 ".\softlinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(r["Publisher"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 188 ".\softlinux.aspx"
                } 
            
            #line default
            #line hidden
            
            #line 189 ".\softlinux.aspx"
                if (!ColumnsToHide.Contains("installdate")) { 
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 189 ".\softlinux.aspx"
            
                    try { 
                   
            
            #line default
            #line hidden
            
            #line 191 ".\softlinux.aspx"
                    if (r["installdate"] != DBNull.Value && (string)r["installdate"] != "") { 
            
            #line default
            #line hidden
            @__w.Write(HttpUtility.HtmlEncode(r["installdate"].ToString()));
            @__w.Write("</td>");
            
            #line 191 ".\softlinux.aspx"
                    }
                    }catch{}
                
            
            #line default
            #line hidden
            
            #line 195 ".\softlinux.aspx"
                } 
            
            #line default
            #line hidden
            
            #line 196 ".\softlinux.aspx"
            
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n            <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\"" +
                    "><a href=\"http://www.google.com/search?q=");
            
            #line 198 ".\softlinux.aspx"
            // The software name is URL-encoded into a web search query; target="_blank" opens the
            // results in a new window or tab.
            @__w.Write(HttpUtility.UrlEncode(r["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" target=\"_blank\"><img src=\"");
            
            #line 198 ".\softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The last cell has width 100% and takes up the spare width, so the nowrap data
            // columns stay at their content width.
            @__w.Write("images/google10.png\" title=\"Google software\" border=\"0\" /></a></td>\r\n        <t" +
                    "d class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");
            
            #line 200 ".\softlinux.aspx"
             // The counter advances after each row, so the next row's parity flips.
             i++;
            
            #line default
            #line hidden
            
            #line 201 ".\softlinux.aspx"
            }
            
            #line default
            #line hidden
            // Reached only when DsSoftware has at least one row, because the empty case returned
            // earlier.
            @__w.Write("\r\n  </table>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.softlinux_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser;
            // Title and master page are set here, during FrameworkInitialize, which runs before
            // PreInit; a page's MasterPageFile can only be set up to PreInit.
            this.Title = "";
            this.MasterPageFile = "~/asset.master";
            // InitializeCulture runs while the tree is built, ahead of the later lifecycle stages
            // and rendering.
            this.InitializeCulture();
            System.Web.UI.CompiledTemplateBuilder @__tb;
            // Each CompiledTemplateBuilder wraps one build method; when the master instantiates
            // the template, that method runs and attaches the matching render delegate.
            @__tb = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1));
            // The keys "assethead" and "assetdetail" must match ContentPlaceHolder IDs in the
            // master page, or the content cannot be placed.
            this.AddContentTemplate("assethead", @__tb);
            @__tb = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2));
            this.AddContentTemplate("assetdetail", @__tb);
            @__parser = ((System.Web.UI.IParserAccessor)(this));
            // Line breaks from the page markup outside the content blocks, added as literal
            // children.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order: base initialization first, then the control tree, then the static dependency
            // list; the constructor has always run by now, so the list has been built.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.softlinux_aspx.@__fileDependencies);
            // ValidateInput turns on request validation, so later reads of the form, query string
            // or cookies, such as the Request lookups in the render methods, are checked by
            // ASP.NET's validation.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant, so every instance of this page type reports the same hash.
            return -603452859;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the page lifecycle through the base class; this override adds nothing else.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
