/*
 * Renders the credential mappings table as HTML for the page whose code-behind fills
 * CredentialMappings. The constructor does one-time setup per page type: it stores a shared string
 * resource and a file dependency list. FrameworkInitialize then attaches that resource, installs
 * the render delegate, registers the dependencies and turns on request validation, so the resource
 * must be in place before any rendering. Rendering writes a header with sort markers and filter
 * inputs taken from the query string, one row per mapping with its credentials in stored order,
 * and a hidden count taken from Item1.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.Serialization.Json;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Xsl;
    using LS.Enums;
    using LS.Models;
    
    
    /// <summary>
    /// Derives from the code-behind page, so the render code can read CredentialMappings and
    /// Request directly. As an IHttpHandler, an instance serves a request through ProcessRequest.
    /// </summary>
    public class scanning_credentials_credentialsmappings_aspx : global::Scanning_Credentials_CredentialsMappings, System.Web.IHttpHandler {
        #pragma warning disable 162

        /// <summary>
        /// Static, so the setup in the constructor runs for the first instance of this page type
        /// and is skipped by every later one. It is raised only after both shared values are
        /// stored.
        /// </summary>
        private static bool @__initialized = false;

        /// <summary>
        /// Page string resource, read once and shared by all instances. FrameworkInitialize hands
        /// it to each page, and every WriteUTF8ResourceString call in the render method writes
        /// stored markup out of it.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped dependency object built from the .aspx file and its code file. Each instance
        /// registers it in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_credentials_credentialsmappings_aspx() {
            string[] dependencies;
            // Set on every construction, outside the one-time block, so each instance knows its
            // own virtual path even when the shared setup is skipped.
            this.AppRelativeVirtualPath = "~/Scanning/Credentials/CredentialsMappings.aspx";
            if ((global::ASP.scanning_credentials_credentialsmappings_aspx.@__initialized == false)) {
                // ReadStringResource loads the resource for this page type. Storing it statically
                // lets later instances skip the read.
                global::ASP.scanning_credentials_credentialsmappings_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/Credentials/CredentialsMappings.aspx";
                dependencies[1] = "~/Scanning/Credentials/CredentialsMappings.aspx.cs";
                // The markup file and the code file are wrapped together into one dependency
                // object, which every instance shares.
                global::ASP.scanning_credentials_credentialsmappings_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised last: if reading the resource or wrapping the dependencies throws, the
                // flag stays false and the next construction retries the whole setup.
                global::ASP.scanning_credentials_credentialsmappings_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_credentials_credentialsmappings_aspx @__ctrl) {
            // Culture is initialized here, while the tree is built and before anything is
            // rendered.
            this.InitializeCulture();
            // The page renders through this delegate rather than through child controls, so every
            // visible byte comes from __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole response body in one pass, interleaving literal markup with values from
        /// Request and CredentialMappings in document order. The order of these writes is the order
        /// of the HTML.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w,  System.Web.UI.Control parameterContainer) {
            // Opens the table and the header row. The class attribute of the first sortable header
            // is left open so that a sort marker can be appended before it closes.
            @__w.Write("\n\n<table class=\"configtable\" id=\"mapcredentials\">\n    <thead>\n        <tr>\n    " +
                    "        <th class=\"lock\"></th>\n            <th class=\"dummy\"></th>\n         " +
                    "   <th style=\"cursor: pointer\" class=\"mappingssort ");
            
            #line 23 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                         // Column 2 is the Mapping type header. With
                                                                         // mappingssort=2 and mappingsorder=asc its class
                                                                         // becomes "mappingssort sorting_asc". Any other
                                                                         // mappingssort value leaves just "mappingssort ".
                                                                         if (Request["mappingssort"] == "2") { 
            
            #line default
            #line hidden
            @__w.Write("sorting_");
            
            #line 23 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                  // The order value comes straight from the query
                                                                                                                  // string and lands inside an attribute, so it is
                                                                                                                  // HTML-encoded first.
                                                                                                                  @__w.Write(HttpUtility.HtmlEncode(Request["mappingsorder"]));
            
            #line default
            #line hidden
            }
            
            #line default
            #line hidden
            @__w.Write("\">Mapping type</th>\n            <th style=\"cursor: pointer\" class=\"mappingssor" +
                    "t ");
            
            #line 24 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                               // Same marker rule for column 3, the second sortable
                                                                               // header. A given mappingssort value can match at
                                                                               // most one of the two.
                                                                               if (Request["mappingssort"] == "3") { 
            
            #line default
            #line hidden
            @__w.Write("sorting_");
            
            #line 24 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(Request["mappingsorder"]));
            
            #line default
            #line hidden
            }
            
            #line default
            #line hidden
            // Writes a block of stored static markup from the shared string resource. It leads
            // into the select element whose options follow.
            this.WriteUTF8ResourceString(@__w, 47682, 418, true);
            
            #line 27 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                     // Writes one option per CredentialMappingType value, in the order
                     // Enum.GetValues returns them, which is sorted by the values' binary
                     // magnitude.
                     foreach (CredentialMappingType type in Enum.GetValues(typeof(CredentialMappingType)))
                    { 
            
            #line default
            #line hidden
            @__w.Write("\n                        <option value=\"");
            
            #line 29 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                // The option value is the enum's integer, so the type filter travels as a number
                // rather than a name.
                @__w.Write((int)type);
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 29 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                    // Pre-selects the option whose integer string equals mappingtypefilter. For
                    // example, mappingtypefilter=1 selects the option for value 1, while a name or
                    // a padded value such as "01" selects none.
                    if (Request["mappingtypefilter"] == ((int)type).ToString()) { 
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 29 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                               }
            
            #line default
            #line hidden
            @__w.Write(">");
            
            #line 29 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                            // The option text is the GetDescription label,
                                                                                            // encoded because it becomes element content.
                                                                                            @__w.Write(HttpUtility.HtmlEncode(type.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("</option>\n                    ");
            
            #line 30 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                    } 
            
            #line default
            #line hidden
            @__w.Write("\n                </select>\n            </th>\n            <th><input type=\"text" +
                    "\" class=\"filtercol\" id=\"mappingtargetfilter\" value=\"");
            
            #line 33 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
// Echoes mappingtargetfilter, encoded, into the text box, so the box shows the filter this request
// was made with.
__w.Write(HttpUtility.HtmlEncode(Request["mappingtargetfilter"]));
            
            #line default
            #line hidden
            // Closes the filter row and the header, and opens the body that the loop below fills.
            @__w.Write("\"></th>\n            <th></th>\n            <th width=\"16\"></th>\n            <th" +
                    " width=\"16\"></th>\n        </tr>\n    </thead>\n    <tbody>\n        ");
            
            #line 37 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
          // Writes one row per entry in Item2. Only the value is read, and rows follow the
          // dictionary's enumeration order, so any ordering of mappings has to be present in the
          // dictionary already.
          foreach (KeyValuePair<string, CredentialMapping> item in  CredentialMappings.Item2) {
            
            #line default
            #line hidden
            @__w.Write("\n            <tr>\n                <td valign=\"top\"><img src=\"");
            
            #line 39 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                  // PathPrefix is placed in front of every image and link path on
                                  // this page, so all of them resolve from the same root.
                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 39 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                   // The icon file name comes from the mapping type's
                                                                   // GetIcon and is encoded before it goes into src.
                                                                   @__w.Write(HttpUtility.HtmlEncode(item.Value.Type.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\" width=\"16\" height=\"16\" /></td>\n                <td axis=\"id\" class=\"lock nodis" +
                    "play\">");
            
            #line 40 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                    // Hidden cell (nodisplay) holding the mapping's
                                                                    // ItemID, tagged axis="id" like the other
                                                                    // axis-tagged cells in the row.
                                                                    @__w.Write(HttpUtility.HtmlEncode(item.Value.ItemID));
            
            #line default
            #line hidden
            @__w.Write("</td>\n                <td valign=\"top\" class=\"lock\" axis=\"type\">");
            
            #line 41 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                         @__w.Write(HttpUtility.HtmlEncode(item.Value.Type.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("</td>\n                <td valign=\"top\" class=\"lock\" axis=\"DomainName\">");
            
            #line 42 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                             // The mapping's Mapping value, encoded, shown in the
                                                             // cell tagged DomainName.
                                                             @__w.Write(HttpUtility.HtmlEncode(item.Value.Mapping));
            
            #line default
            #line hidden
            @__w.Write("</td>\n                <td valign=\"top\" class=\"lock\" width=\"240\" valign=\"top\">\n  " +
                    "                  <div class=\"CredentialBlock\">\n                        <div" +
                    " class=\"SortWrap\">\n                            <ul ");
            
            #line 45 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                               // Only non-AD lists get the SortCredentialList class; AD mappings
                               // render a plain list. This matches AD mappings also getting no
                               // remove links and no trailing entry further down.
                               if (item.Value.Type !=  CredentialMappingType.AD)
                                { 
            
            #line default
            #line hidden
            @__w.Write("class=\"SortCredentialList\"");
            
            #line 45 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                            }
            
            #line default
            #line hidden
            @__w.Write(">\n                                ");
            
            #line 46 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                 // i numbers credentials from 1 in the order Credentials.Values
                                 // yields them and becomes the position prefix of each item id.
                                 // For example, CredIDs 7 then 3 give ids "1_7" and "2_3", so the
                                 // same CredID appearing twice still yields distinct ids.
                                 int i = 0;
                                foreach (Credential credential in item.Value.Credentials.Values)
                                {
                                    i++;

            
            #line default
            #line hidden
            @__w.Write("\n\n                                        <li id=\"");
            
            #line 51 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                   // The item id is the position and the CredID joined by an underscore.
                   @__w.Write(i + "_" + credential.CredID);
            
            #line default
            #line hidden
            @__w.Write("\" title=\"drag to change scan priority\">\n                                         " +
                    "   <img width=\"10\" height=\"10\" class=\"litypeimg\" src=\"");
            
            #line 52 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                           @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 52 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                      // The credential's icon file name is written as
                                                                                                                      // stored.
                                                                                                                      @__w.Write(credential.Icon);
            
            #line default
            #line hidden
            @__w.Write("\" align=\"absbottom\" style=\"padding-top: 1px;\"/>\n                             " +
                    "               <div style=\"display: inline; \" class=\"liText credname");
            
            #line 53 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                                      // The CredID is appended to the credname class; for
                                                                                                                                      // example, CredID 7 gives class "liText credname7".
                                                                                                                                      @__w.Write(credential.CredID);
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 53 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                                                    // The credential name, encoded as element content.
                                                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(credential.Name));
            
            #line default
            #line hidden
            @__w.Write("</div>\n                             " +
                    "               ");
            
            #line 54 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                       // The remove link is written only for non-AD mappings, so
                                       // AD credentials are listed without one.
                                       if (item.Value.Type !=  CredentialMappingType.AD)
                                        {
            
            #line default
            #line hidden
            @__w.Write("\n                                                <a href=\"#\" class=\"liDelete\" rel=" +
                    "\"");
            
            #line 56 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                  // The rel attribute carries the CredID of the
                                                                  // credential this link is titled to remove.
                                                                  @__w.Write(credential.CredID);
            
            #line default
            #line hidden
            @__w.Write("\" title=\"Remove credential\"><img width=\"10\" height=\"10\" src=\"");
            
            #line 56 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\"/></a>\n                                            ");
            
            #line 57 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                        } 
            
            #line default
            #line hidden
            @__w.Write(" \n                                        </li>\n                                 " +
                    "   ");
            
            #line 59 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                } 
            
            #line default
            #line hidden
            
            #line 59 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                 // After its credentials, a non-AD mapping gets one more fixed
                                 // entry marked ui-state-disabled. Its markup continues in the
                                 // stored block below.
                                 if (item.Value.Type !=  CredentialMappingType.AD)
                                { 
            
            #line default
            #line hidden
            @__w.Write("\n                                        <li class=\"ui-state-disabled\"  title=" +
                    "\"drag to change scan priority\">\n                                            <" +
                    "img width=\"10\" height=\"10\" class=\"litypeimg\" src=\"");
            
            #line 63 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Stored static markup that completes the fixed entry, up to the point where the next
            // path prefix is written.
            this.WriteUTF8ResourceString(@__w, 48100, 319, true);
            
            #line 68 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\"/></a>\n                                        </li>\n    " +
                    "                                ");
            
            #line 70 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                } 
            
            #line default
            #line hidden
            // Stored static markup that closes the list and opens the credential link, whose
            // attribute text follows.
            this.WriteUTF8ResourceString(@__w, 48419, 265, true);
            
            #line 73 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                    // Non-AD mappings read "Add credential" and AD
                                                                                    // mappings "Change credential". The icon choice
                                                                                    // below follows the same split.
                                                                                    @__w.Write( item.Value.Type !=  CredentialMappingType.AD ? "Add" : "Change");
            
            #line default
            #line hidden
            @__w.Write(" credential\"  href=\"");
            
            #line 73 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The link opens SelectCredential.aspx with action=select and type=mapping. No mapping
            // id appears in the URL.
            @__w.Write("Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping\"><img src" +
                    "=\"");
            
            #line 73 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 73 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                                                                                                         // The icon is plusbl for non-AD mappings and
                                                                                                                                                                                         // fullscan for AD mappings, with ".png" appended
                                                                                                                                                                                         // right after.
                                                                                                                                                                                         @__w.Write(item.Value.Type !=  CredentialMappingType.AD ? "plusbl" : "fullscan");
            
            #line default
            #line hidden
            @__w.Write(".png\" width=\"12\" height=\"12\"/>&nbsp;Credential</a>\n                </td>\n      " +
                    "          ");
            
            #line 75 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                 // Every type except Computers gets a delete-mapping link. Computers rows get an
                 // empty lock cell, so that mapping offers no delete link in this table.
                 if (item.Value.Type !=  CredentialMappingType.Computers)
                { 
            
            #line default
            #line hidden
            @__w.Write("\n                    <td valign=\"top\" style=\"text-align: center;\">\n             " +
                    "           <a href=\"");
            
            #line 78 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The delMapping link targets credentialsactions.aspx with action=delMapping. As with
            // the add link, the URL carries no mapping id.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=delMapping\" class=\"delMapping\"" +
                    "><img src=\"");
            
            #line 78 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                                                                                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\n                    </td>\n    " +
                    "            ");
            
            #line 80 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                }
                else
                { 
            
            #line default
            #line hidden
            @__w.Write("\n                    <td class=\"lock\"></td>\n                ");
            
            #line 83 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                } 
            
            #line default
            #line hidden
            // Closes the row before the loop moves to the next mapping.
            @__w.Write("\n            </tr> \n        ");
            
            #line 85 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
            } 
            
            #line default
            #line hidden
            // Ends the table and opens the hidden countmappings paragraph.
            @__w.Write("\n    </tbody>\n</table>\n<p style=\"display: none;\" id=\"countmappings\">");
            
            #line 87 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CredentialsMappings.aspx"
                 // Item1 is written as given; it is not counted from the rows rendered above.
                 @__w.Write(CredentialMappings.Item1);
            
            #line default
            #line hidden
            @__w.Write("</p>\n");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource is attached before the control tree is built, because the render
            // delegate installed there writes from it.
            this.SetStringResourcePointer(global::ASP.scanning_credentials_credentialsmappings_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Registers the dependency object stored by the constructor on this instance.
            this.AddWrappedFileDependencies(global::ASP.scanning_credentials_credentialsmappings_aspx.@__fileDependencies);
            // Turns on request validation, so values later read from the query string, form and
            // cookies, including the Request lookups in the render method, throw
            // HttpRequestValidationException when they hold content the validator rejects.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number for this page type.
            return -78827423;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the request to the base page lifecycle, which loads and then renders the page.
            base.ProcessRequest(context);
        }
        #pragma warning restore 162
    }
}
