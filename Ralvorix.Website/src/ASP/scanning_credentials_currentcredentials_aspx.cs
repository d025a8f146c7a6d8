/*
 * Renders the credentials table as HTML from the globalcredentials and credentials tables, the
 * hasherror flag and the amount count that the code-behind's Load fills. The constructor stores a
 * string resource and a file dependency list once per type. FrameworkInitialize attaches the
 * resource, installs the render delegate, registers the dependencies and enables request
 * validation. The render method writes a style rule, a header with sort markers, a type select and
 * text filters taken from the query string, then global rows (first page only), then the other
 * rows and a hidden count. A cached license decides how AnyToRead and AnyToWrite rows are shaded
 * and which status icon they show.
 */
namespace ASP {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.Linq;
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
    
    
    /// <summary>
    /// Subclass of the CurrentCredentials code-behind. Its render code reads the base page's public
    /// fields and calls CheckLoginAssigned, and it serves requests as an IHttpHandler.
    /// </summary>
    public class scanning_credentials_currentcredentials_aspx : global::Scanning_Credentials_CurrentCredentials, System.Web.IHttpHandler {
        #pragma warning disable 162

        /// <summary>
        /// One-time setup flag for this page type. It is raised only after the resource and the
        /// dependencies are both stored.
        /// </summary>
        private static bool @__initialized = false;

        /// <summary>
        /// Shared string resource that the WriteUTF8ResourceString calls write their stored markup
        /// from. It is attached per instance in FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Dependency object wrapping CurrentCredentials.aspx and its code file. It is registered
        /// on each instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_credentials_currentcredentials_aspx() {
            string[] dependencies;
            // Assigned on every construction, even when the static setup below is skipped.
            this.AppRelativeVirtualPath = "~/Scanning/Credentials/CurrentCredentials.aspx";
            // Only the first construction reads the resource and builds the dependencies; later
            // instances reuse them.
            if ((global::ASP.scanning_credentials_currentcredentials_aspx.@__initialized == false)) {
                global::ASP.scanning_credentials_currentcredentials_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/Credentials/CurrentCredentials.aspx";
                dependencies[1] = "~/Scanning/Credentials/CurrentCredentials.aspx.cs";
                global::ASP.scanning_credentials_currentcredentials_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised last, so an exception during setup leaves it false and the next instance
                // tries again.
                global::ASP.scanning_credentials_currentcredentials_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_credentials_currentcredentials_aspx @__ctrl) {
            // Culture is set up while the tree is built, before anything renders.
            this.InitializeCulture();
            // All output comes from __Render__control1 through this delegate; there are no child
            // controls to render.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the response body in a single pass: a style block, the header, the global rows,
        /// the other credential rows and the count. Reordering the writes reorders the HTML.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w,  System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<style type=\"text/css\">\r\n    ");
            
            #line 32 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            // While hasherror is false, the style rule hides every element with class
            // credentialsTablePasswordHash, header cell included. The hash column therefore
            // appears only when hasherror is true.
            if (!hasherror)
            {

            
            #line default
            #line hidden
            @__w.Write("\r\n        #CredentialsTable .credentialsTablePasswordHash {\r\n            display: none;\r\n        }\r\n    ");
            
            #line 38 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            }

            
            #line default
            #line hidden
            // Stored static markup from the shared resource. It runs from the style block up to
            // the point inside the Type header's class attribute where the sort marker goes.
            this.WriteUTF8ResourceString(@__w, 58542, 400, true);
            
            #line 120 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            // Column 2 is Type. With credentialssort=2 and credentialsorder=desc, this header's
            // class gains "sorting_desc". A given credentialssort value matches at most one
            // header.
            if (Request["credentialssort"] == "2") { 
            
            #line default
            #line hidden
            @__w.Write("sorting_");
            
            #line 120 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            // The order value is echoed from the query string and encoded, since it lands inside
            // an attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["credentialsorder"]));
            
            #line default
            #line hidden
            }
            
            #line default
            #line hidden
            @__w.Write("\"\">Type</th>\r\n            <th style=\"cursor: pointer\" class=\"credentialssort ");
            
            #line 121 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            // Column 3 is Name, with the same marker rule.
            if (Request["credentialssort"] == "3") { 
            
            #line default
            #line hidden
            @__w.Write("sorting_");
            
            #line 121 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["credentialsorder"]));
            
            #line default
            #line hidden
            }
            
            #line default
            #line hidden
            @__w.Write("\">Name</th>\r\n            <th style=\"cursor: pointer\" class=\"credentialssort ");
            
            #line 122 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            // Column 4 is Login, with the same marker rule.
            if (Request["credentialssort"] == "4") { 
            
            #line default
            #line hidden
            @__w.Write("sorting_");
            
            #line 122 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["credentialsorder"]));
            
            #line default
            #line hidden
            }
            
            #line default
            #line hidden
            @__w.Write("\">Login</th>\r\n            <th style=\"cursor: pointer; display: none;\" class=\"credentialssort ");
            
            #line 123 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            // Column 5 is the hidden header (display:none). It still receives the marker when
            // credentialssort=5.
            if (Request["credentialssort"] == "5") { 
            
            #line default
            #line hidden
            @__w.Write("sorting_");
            
            #line 123 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["credentialsorder"]));
            
            #line default
            #line hidden
            }
            
            #line default
            #line hidden
            // Stored static markup that leads into the type filter's select element.
            this.WriteUTF8ResourceString(@__w, 58942, 511, true);
            
            #line 125 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
             // Takes every CredentialType except Unknown, VMWareHost and Regadmin, ordered by
             // GetDescription text with the default string comparer. The list is therefore
             // alphabetical by label, not by numeric value, and the three excluded types cannot be
             // picked as a filter here.
             var values = Enum.GetValues(typeof(LS.Enums.CredentialType)).Cast<LS.Enums.CredentialType>().Where(x => x != LS.Enums.CredentialType.Unknown).Where(
                                 x => x != LS.Enums.CredentialType.VMWareHost).Where(x => x != LS.Enums.CredentialType.Regadmin).OrderBy(
                                     x => x.GetDescription());

            
            #line default
            #line hidden
            
            #line 130 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
             // ToList runs the query here, once. Each option is then written in label order.
             foreach (var value in values.ToList())
            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <option value=\"");
            
            #line 132 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                // The option value is the type's integer.
                @__w.Write((int)value);
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 132 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
             // Selects the option whose integer string equals credentialstypefilter. A type name,
             // or a value such as "+3", matches nothing.
             if (Request["credentialstypefilter"] == ((int)value).ToString()) { 
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 132 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                              }
            
            #line default
            #line hidden
            // The data-content attribute holds a small HTML fragment of an icon plus a label. The
            // single quotes inside it keep the surrounding double-quoted attribute intact.
            @__w.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='");
            
            #line 133 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                    // Builds the icon path as PathPrefix + "images/" + GetIcon in one string.
                    @__w.Write(LS.General.PathPrefix() + "images/" + value.GetIcon());
            
            #line default
            #line hidden
            @__w.Write("'>&nbsp;<span>");
            
            #line 133 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                          // The label is encoded inside the fragment.
                                                                                                                          @__w.Write(HttpUtility.HtmlEncode(value.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("</span>\">");
            
            #line 133 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                                                  // The same label appears again, encoded, as the
                                                                                                                                                                  // option's plain text.
                                                                                                                                                                  @__w.Write(HttpUtility.HtmlEncode(value.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                    ");
            
            #line 134 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                </select>\r\n            </th>\r\n            <th><input type=\"text\" class=\"filtercol\" id=\"credentialsnamefilter\" value=\"");
            
            #line 137 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
// The name filter is echoed, encoded, into its text box.
__w.Write(HttpUtility.HtmlEncode(Request["credentialsnamefilter"]));
            
            #line default
            #line hidden
            @__w.Write("\"></th>\r\n            <th><input type=\"text\" class=\"filtercol\" id=\"credentialsloginfilter\" value=\"");
            
            #line 138 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
// The login filter is echoed, encoded, in the same way.
__w.Write(HttpUtility.HtmlEncode(Request["credentialsloginfilter"]));
            
            #line default
            #line hidden
            @__w.Write("\"></th>\r\n            <th style=\"display: none;\"><input type=\"text\" class=\"filtercol\" id=\"credentialsapiurlfilter\" value=\"");
            
            #line 139 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
// The hidden API URL filter is echoed too, so its value is written back even though its column is
// not displayed.
__w.Write(HttpUtility.HtmlEncode(Request["credentialsapiurlfilter"]));
            
            #line default
            #line hidden
            // Writes the remaining header cells and opens the body. The hash header carries the
            // credentialsTablePasswordHash class, so the style rule hides it together with the
            // hash cells.
            @__w.Write("\"></th>\r\n            <th></th>\r\n            <th class=\"credentialsTablePasswordHash\"></th>\r\n            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n        ");
            
            #line 144 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            
                        // The license is read once from the cache and shared by both loops. Its
                        // HasAccessToFeatures result decides the shading and status icon of
                        // AnyToRead and AnyToWrite rows.
                        var license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

                        // Global rows appear only when page is absent or exactly "0". For example,
                        // page=1 or page=00 skips them, leaving only the non-global rows.
                        if (Request["page"] == null || Request["page"] == "0")
                        {
                            // Writes one row per globalcredentials row, in table order.
                            foreach (DataRow item in globalcredentials.Rows)
                            {
                                // Credtype is unboxed straight into the enum, so the cell must
                                // hold a boxed value of the enum's underlying type. Any other
                                // type, or DBNull, makes the cast throw.
                                LS.Enums.CredentialType type = (LS.Enums.CredentialType)item["Credtype"];

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n\t\t        <tr ");
            
            #line 154 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                   // Rows with an empty Username get class problemrow. DBNull's ToString is also
                   // empty, so a null username is flagged the same way.
                   if (item["Username"].ToString() == "")
                        {
                        
            #line default
            #line hidden
            @__w.Write(" class=\"problemrow\"");
            
            #line 156 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                        }
                        // Global rows always get a background colour: the darker shade when
                        // HasAccessToFeatures is false and the type is AnyToRead or AnyToWrite,
                        // the light one in every other case.
                        if (!license.HasAccessToFeatures() && (type.Equals(LS.Enums.CredentialType.AnyToRead) || type.Equals(LS.Enums.CredentialType.AnyToWrite)))
                        {
                            
            
            #line default
            #line hidden
            @__w.Write(" style=\"background-color: #B5CCD6;\" ");
            
            #line 158 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                  
                        }
                        else
                        {
                            
            
            #line default
            #line hidden
            @__w.Write(" style=\"background-color: #D1F2FF;\"  ");
            
            #line 161 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                               
                        }

            
            #line default
            #line hidden
            @__w.Write(" \r\n                    id=\"");
            
            #line 163 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
// The CredID becomes the row id; the edit link below carries no id in its URL.
__w.Write(item["CredID"]);
            
            #line default
            #line hidden
            @__w.Write("\"> \r\n\t\t\t        <td width=\"16\" class=\"credentialType lock\"><img alt=\"\" src=\"");
            
            #line 164 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 164 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                  // The type icon comes from the enum's GetIcon.
                                                                                  @__w.Write(type.GetIcon());
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n\t\t\t        <td width=\"120\" class=\"lock\">");
            
            #line 165 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                 // The type name, encoded as cell text.
                                                 @__w.Write(HttpUtility.HtmlEncode(item["typename"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t        <td width=\"120\" class=\"lock\">");
            
            #line 166 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                 // The credential name, encoded as cell text.
                                                 @__w.Write(HttpUtility.HtmlEncode(item["Credname"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t        <td class=\"login lock\">");
            
            #line 167 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                     // CheckLoginAssigned already returns finished HTML: a red "no
                                     // login assigned" span for an empty login, or the login
                                     // encoded. It is therefore written without further encoding;
                                     // for example, "a<b" arrives as "a&lt;b".
                                     @__w.Write(CheckLoginAssigned(item["Username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t            <td width=\"200\" class=\"lock\" style=\"display: none;\">");
            
            #line 168 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                             // The hidden API URL cell, encoded.
                                                             @__w.Write(HttpUtility.HtmlEncode(item["ApiURL"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t            <td width=\"80\" style=\"text-align: center\">\r\n                        ");
            
            #line 170 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                   // Status cell for global rows. The warning icon appears only when
                   // HasAccessToFeatures is false and the type is AnyToRead or AnyToWrite; every
                   // other case shows the online icon, so global rows never show "Not mapped".
                   if (!license.HasAccessToFeatures())
                        {
                            if (type.Equals(LS.Enums.CredentialType.AnyToRead) || type.Equals(LS.Enums.CredentialType.AnyToWrite))
                            {
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 173 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/Warning16.png\" style=\"margin: 0 auto;\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                        ");
            
            #line 174 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                            }
                            else
                            {
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t                    <img src=\"");
            
            #line 177 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/online.png\" style=\"margin: 0 auto;\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                        ");
            
            #line 178 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                            }
                        }
                        else
                        {
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t                    <img src=\"");
            
            #line 181 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/online.png\" style=\"margin: 0 auto;\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                        ");
            
            #line 182 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                        }

            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t            </td>\r\n\t\t\t        <td style=\"text-align: center\" class=\"lock credentialsTablePasswordHash\">");
            
            #line 184 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                               // Hash status: exactly "0" shows the online icon.
                                                                                               // Any other value, including DBNull (which prints as
                                                                                               // empty), shows the bug icon with the mismatch
                                                                                               // tooltip.
                                                                                               if (item["checkhash"].ToString() == "0")
                                                                                               {
            
            #line default
            #line hidden
            @__w.Write("<img src=\"");
            
            #line 185 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/online.png\" style=\"margin: 0 auto;\"/>");
            
            #line 185 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                        }
                                                                                               else
                                                                                               {
            
            #line default
            #line hidden
            @__w.Write("<img src=\"");
            
            #line 187 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website" +
                    " hashes don\'t match.\" alt=\"\" width=\"16\" height=\"16\"/>");
            
            #line 187 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                                 }
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t        <td style=\"text-align: center;\"><a title=\"Edit global credential\" class=\"e" +
                    "ditcred\" href=\"");
            
            #line 188 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The edit link adds global=1 for global rows and, like other edit links, no id.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=editcred&global=1\"><img a" +
                    "lt=\"edit\" src=\"");
            
            #line 188 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                          @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\"/></a></td>\r\n\t\t\t        <td>\r\n\t\t\t  " +
                    "          ");
            
            #line 190 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                           // A clear link appears only for rows whose Credname is exactly "Global
                           // SSH" (action=clearsshcred) or "Global ESXi" (action=clearvmwarecred).
                           // The match is by case-sensitive text, so every other global row gets
                           // an empty cell here.
                           if (item["Credname"].ToString() == "Global SSH")
                            {
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <a class=\"clearglob\" title=\"Clear credential\" href=\"");
            
            #line 192 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=clearsshcred\"><img src=\"");
            
            #line 192 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" /></a>\r\n                        ");
            
            #line 193 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                            }
                            else if (item["Credname"].ToString() == "Global ESXi")
                            {
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <a class=\"clearglob\" title=\"Clear credential\" href=\"");
            
            #line 195 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=clearvmwarecred\"><img src=\"" +
                    "");
            
            #line 195 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" /></a>\r\n                        ");
            
            #line 196 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                            }

            
            #line default
            #line hidden
            // Closes the row. The braces that follow end the loop and the first-page check.
            @__w.Write("\r\n\t\t\t        </td>\r\n\t\t\t    </tr>\r\n\t        ");
            
            #line 199 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
            } }

            
            #line default
            #line hidden
            
            #line 202 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
             // Walks every credentials row on every page. Rows with GlobalKey true are skipped,
             // because globals are written from globalcredentials above. GlobalKey must hold a
             // non-null bool, or the cast throws.
             foreach (DataRow row in credentials.Rows)
            {
                if (!(bool)row["GlobalKey"])
                {
                // Same unboxing rule for Credtype as in the global rows.
                LS.Enums.CredentialType type = (LS.Enums.CredentialType)row["Credtype"];

            
            #line default
            #line hidden
            @__w.Write("\r\n            <tr id=\"");
            
            #line 206 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
// The row id is the CredID.
__w.Write(row["CredID"]);
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 206 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                           // Non-global rows get a style only when HasAccessToFeatures is false
                           // and the type is AnyToRead or AnyToWrite, using the same shade as such
                           // global rows. Otherwise no style attribute is written.
                           if (!license.HasAccessToFeatures())
                            {
                                if (type.Equals(LS.Enums.CredentialType.AnyToRead) || type.Equals(LS.Enums.CredentialType.AnyToWrite))
                                {
                                
            
            #line default
            #line hidden
            @__w.Write(" style=\"background-color: #B5CCD6;\" ");
            
            #line 208 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                      
                                }
                            }
            
            #line default
            #line hidden
            @__w.Write(">\r\n                <td width=\"16\" class=\"credentialType lock\"><img alt=\"\" src=\"");
            
            #line 210 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 210 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                      // The type icon, recast from Credtype; it is the
                                                                      // same value as type.
                                                                      @__w.Write(((LS.Enums.CredentialType)row["Credtype"]).GetIcon());
            
            #line default
            #line hidden
            @__w.Write("\"/></td>\r\n                <td width=\"120\" class=\"lock\">");
            
            #line 211 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                         // The type name, encoded.
                                         @__w.Write(HttpUtility.HtmlEncode(row["typename"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                <td width=\"120\" class=\"lock\">");
            
            #line 212 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                         // The credential name, encoded.
                                         @__w.Write(HttpUtility.HtmlEncode(row["Credname"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                <td width=\"120\" class=\"lock\">");
            
            #line 213 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                         // Username is encoded directly rather than passed through
                                         // CheckLoginAssigned, so an empty login shows as a blank
                                         // cell here instead of the red notice.
                                         @__w.Write(HttpUtility.HtmlEncode(row["Username"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                <td width=\"200\" class=\"lock\" style=\"display: none;\">");
            
            #line 214 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                 // The hidden API URL cell, encoded.
                                                 @__w.Write(HttpUtility.HtmlEncode(row["ApiURL"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                <td width=\"80\" style=\"text-align: center\" class=\"lock\">\r\n     " +
                    "               ");
            
            #line 216 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                       // Status precedence: warning when HasAccessToFeatures is false and the type
                       // is AnyToRead or AnyToWrite; otherwise online when inuse is true;
                       // otherwise red "Not mapped". inuse must hold a bool, as GlobalKey must.
                       if (!license.HasAccessToFeatures() && (type.Equals(LS.Enums.CredentialType.AnyToRead) || type.Equals(LS.Enums.CredentialType.AnyToWrite)))
                        {
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <img src=\"");
            
            #line 219 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/Warning16.png\" style=\"margin: 0 auto;\" alt=\"\" width=\"16\" height=\"16\"/>\r\n " +
                    "                   ");
            
            #line 220 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                        }
                        else if ((bool)row["inuse"])
                        {
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 223 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/online.png\" style=\"margin: 0 auto;\" alt=\"\" width=\"16\" height=\"16\"/>\r\n " +
                    "                       ");
            
            #line 224 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                        }
                        else
                        {
                            
            
            #line default
            #line hidden
            // Shown for rows whose inuse is false and that did not take the warning branch.
            @__w.Write("\r\n                            <span class=\"rred\">Not mapped</span>\r\n                  " +
                    "      ");
            
            #line 227 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                        }

            
            #line default
            #line hidden
            @__w.Write("\r\n                </td>\r\n                <td style=\"text-align: center\" class=\"lo" +
                    "ck credentialsTablePasswordHash\">");
            
            #line 229 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                         // Same hash rule as in the global rows: only "0"
                                                                                         // counts as matching.
                                                                                         if (row["checkhash"].ToString() == "0")
                                                                                         {
            
            #line default
            #line hidden
            @__w.Write("<img src=\"");
            
            #line 230 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/online.png\" style=\"margin: 0 auto;\" alt=\"\" width=\"16\" height=\"16\"/>");
            
            #line 230 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                    }
                                                                                         else
                                                                                         {
            
            #line default
            #line hidden
            @__w.Write("<img src=\"");
            
            #line 232 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Credential and website " +
                    "hashes don\'t match.\" alt=\"\" width=\"16\" height=\"16\"/>");
            
            #line 232 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                             }
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                <td style=\"text-align: center;\"><a class=\"editcred\" title" +
                    "=\"Edit credential\" href=\"");
            
            #line 233 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The edit link for non-global rows, without global=1.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=editcred\"><img src=\"");
            
            #line 233 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\"/></a></td>\r\n                <td " +
                    "style=\"text-align: center;\"><a class=\"table-action-deletelink\" href=\"");
            
            #line 234 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The delete link goes to credentialsactions.aspx with action=delcred. Global rows
            // have no delete link, only the clear link for the two named ones.
            @__w.Write("Scanning/Credentials/credentialsactions.aspx?action=delcred\" title=\"Delete creden" +
                    "tial\"><img src=\"");
            
            #line 234 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                                                                                                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" alt=\"\" width=\"16\" height=\"16\"/></a></td>\r\n                </" +
                    "tr>\r\n        ");
            
            #line 236 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                }
            }

            
            #line default
            #line hidden
            @__w.Write("\r\n    </tbody>\r\n</table>\r\n<p style=\"display: none;\" id=\"countcredentials\">");
            
            #line 242 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
         // amount is written as given into the hidden countcredentials paragraph; it is not
         // counted from the rows above.
         @__w.Write(amount);
            
            #line default
            #line hidden
            @__w.Write("</p>");
            
            #line 242 "C:\Program Files (x86)\Lansweeper\Website\Scanning\Credentials\CurrentCredentials.aspx"
                           }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource is attached before the tree is built, because the delegate installed
            // there writes from it.
            this.SetStringResourcePointer(global::ASP.scanning_credentials_currentcredentials_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Registers the shared dependency object on this instance.
            this.AddWrappedFileDependencies(global::ASP.scanning_credentials_currentcredentials_aspx.@__fileDependencies);
            // Turns on request validation, so the query string reads in the render method throw
            // HttpRequestValidationException for content the validator rejects.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number for this page type.
            return -2021690811;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the request to the base page lifecycle.
            base.ProcessRequest(context);
        }
        #pragma warning restore 162
    }
}
