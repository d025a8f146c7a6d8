/*
 * Builds the server-side controls and literal HTML for a page of scanning settings. It holds an
 * upload form for .csv or .txt files, a small form with a NetBIOS-name and comment exclusion, a
 * CSV import form that posts into a hidden iframe, and an add-exclusion form. It also creates
 * separate text boxes and radio pairs for domain, workgroup, target and cloud-credential input.
 * Each control builder creates a control, stores it in the matching page field, applies the
 * stylesheet skin, sets its ID and attributes, and returns it. Form builders call these builders
 * and add the results as parsed children. The two forms with render delegates find their children
 * by index, so the order of adding them matters.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using Newtonsoft.Json;
    
    
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of the page class. It stays false until the first
        /// constructor call has computed and stored the file dependencies, so that work runs once
        /// per application domain.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the value from GetWrappedFileDependencies for the .aspx file and its .cs file. It
        /// is static, so every later instance reuses the object built by the first one.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_scanningmethods_scanningserveractions_aspx() {
            // Allocated only on the first construction, when the dependency list still has to be
            // built.
            string[] dependencies;
            // Set on every instance, not only the first, because each request's page object needs
            // its own virtual path.
            this.AppRelativeVirtualPath = "~/Scanning/ScanningMethods/ScanningServerActions.aspx";
            // Only the first instance builds the dependency array. Later instances skip the whole
            // block, because the static flag is then true.
            if ((ASP.scanning_scanningmethods_scanningserveractions_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/ScanningMethods/ScanningServerActions.aspx";
                dependencies[1] = "~/Scanning/ScanningMethods/ScanningServerActions.aspx.cs";
                // Both paths are wrapped together, so the .aspx markup and its .cs file form a
                // single dependency set.
                ASP.scanning_scanningmethods_scanningserveractions_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set after the dependencies are stored, so a true flag always means
                // __fileDependencies has been filled.
                ASP.scanning_scanningmethods_scanningserveractions_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.FileUpload __BuildControlFileText() {
            System.Web.UI.WebControls.FileUpload __ctrl;
            __ctrl = new System.Web.UI.WebControls.FileUpload();
            // The page field is assigned before configuration, so the field and the child added to
            // the form are the same instance.
            this.FileText = __ctrl;
            // The skin is applied before ID and attributes are set, so the values set explicitly
            // afterwards win over any skin values for the same properties.
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "FileText";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("size", "35");
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("name", "FileText");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlbtnOK() {
            System.Web.UI.WebControls.Button __ctrl;
            __ctrl = new System.Web.UI.WebControls.Button();
            this.btnOK = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "btnOK";
            __ctrl.Text = "Upload";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "btn");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmUploadScanningText() {
            System.Web.UI.HtmlControls.HtmlForm __ctrl;
            
            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.frmUploadScanningText = __ctrl;
            
            __ctrl.ID = "frmUploadScanningText";
            
            __ctrl.Method = "post";
            
            __ctrl.Name = "frmUploadScanningText";
            
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            // Multipart encoding is needed for the browser to send the selected file's contents
            // with the post; with the default encoding only the file name would be sent.
            __ctrl.Enctype = "multipart/form-data";
            
            System.Web.UI.WebControls.FileUpload __ctrl1;
            // The file picker must be added before the button, because the render delegate reads
            // Controls[0] as the picker and Controls[1] as the button.
            __ctrl1 = this.__BuildControlFileText();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Button __ctrl2;
            __ctrl2 = this.__BuildControlbtnOK();
            __parser.AddParsedSubObject(__ctrl2);
            
            // With a render delegate set, the form renders its children only where
            // __RenderfrmUploadScanningText explicitly calls RenderControl, not in default child
            // order.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmUploadScanningText));
            
            return __ctrl;
        }
        
        /// <summary>
        /// Writes the upload form body in this order: the accepted-extensions note, a table with
        /// the file picker in the right-hand cell, a red span for any error text, the button inside
        /// a hidden div, and a hidden loading block with an image and a processing message. It
        /// relies on the child order set up in __BuildControlfrmUploadScanningText.
        /// </summary>
        private void __RenderfrmUploadScanningText(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>Accepted file extensions: .csv and .txt" +
                    "</td>\r\n            </tr>\r\n        </table>\r\n        <table width=\"100%\">\r\n " +
                    "            <tr>\r\n                 <td>File location: </td>\r\n                 <" +
                    "td style=\"text-align: right\">");
            
            // Index 0 is FileText, the first child added in the form builder.
            parameterContainer.Controls[0].RenderControl(__w);
            
            __w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span" +
                    " style=\"color: red;\">");
            
            // Writes the request's "error" value HTML-encoded into the red span. When the request
            // carries no such value, nothing is written and the span stays empty.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Server.HtmlEncode(Request["error"])));
            
            __w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
            
            // Index 1 is btnOK. It sits in a div styled visibility:hidden, which hides it but
            // still reserves its space in the layout.
            parameterContainer.Controls[1].RenderControl(__w);
            
            __w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; ve" +
                    "rtical-align: central\" id=\"loading\" >\r\n            <img src=\"");
            
            // The image path is LS.General.PathPrefix() followed by images/loading.gif, encoded
            // before output.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/loading.gif\" />\r\n            <br class=\"clear\"/>\r\n            <span>Pr" +
                    "ocessing File ...</span>\r\n        </div>\r\n    ");
            
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlexclude() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.exclude = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "exclude";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("name", "exclude");
            __ctrl.CssClass = "required netbios";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 200px");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm4() {
            System.Web.UI.HtmlControls.HtmlForm __ctrl;
            
            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.Form4 = __ctrl;
            
            __ctrl.ID = "Form4";
            
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Literal markup opens the table and label row; the exclude text box is inserted
            // between this literal and the next one.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n      \r\n    <table>\r\n        <tr>\r\n            <td><label for=\"" +
                        "exclude\">Computer Netbios Name :</label></td>\r\n            <td>"));
            System.Web.UI.WebControls.TextBox __ctrl1;
            __ctrl1 = this.__BuildControlexclude();
            __parser.AddParsedSubObject(__ctrl1);
            // The isGlobal checkbox is rendered with the checked attribute, so unless it is
            // cleared the form posts isGlobal=true.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"comment\">Comment" +
                        " :</label></td>\r\n            <td><textarea id=\"comment\" name=\"comment\" rows=\"3" +
                        "\" cols=\"17\" style=\"width: 200px\"></textarea></td>\r\n        </tr>\r\n        <t" +
                        "r>\r\n            <td><label for=\"comment\">Add to all scanservers</label></td>\r\n" +
                        "            <td><input type=\"checkbox\" name=\"isGlobal\" value=\"true\" checked></" +
                        "td>\r\n        </tr>\r\n    </table>\r\n\r\n  "));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.FileUpload __BuildControlFileUpload() {
            System.Web.UI.WebControls.FileUpload __ctrl;
            __ctrl = new System.Web.UI.WebControls.FileUpload();
            this.FileUpload = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "FileUpload";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("size", "35");
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("accept", ".csv");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlimportForm() {
            System.Web.UI.HtmlControls.HtmlForm __ctrl;
            
            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.importForm = __ctrl;
            
            __ctrl.ID = "importForm";
            
            __ctrl.Method = "post";
            
            __ctrl.Enctype = "multipart/form-data";
            
            // Must match the iframe's name attribute in the literal below. If the two differ, the
            // browser opens the response in a new window or tab.
            __ctrl.Target = "upload_target";
            
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       <div>\r\n           <table>\r\n               <tr>\r\n                   <t" +
                        "d style=\"padding-right:10px;\"><label>Import File (CSV) </label></td>\r\n        " +
                        "           <td>"));
            System.Web.UI.WebControls.FileUpload __ctrl1;
            __ctrl1 = this.__BuildControlFileUpload();
            __parser.AddParsedSubObject(__ctrl1);
            // The iframe is written with width and height 0 and no visible border, so the upload
            // response never shows to the user.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n               </tr>\r\n               <iframe id=\"upload_target\" name=\"upl" +
                        "oad_target\" style=\"width:0;height:0;border:0px solid #fff;\"></iframe>\r\n         " +
                        "  </table>\r\n       </div>  \r\n   "));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlexcludewindows() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.excludewindows = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "excludewindows";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("name", "excludewindows");
            // Adds the targetadd class to the required and netbios classes that the simpler
            // exclude box also carries.
            __ctrl.CssClass = "required targetadd netbios";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdscanningexclusionfrm() {
            System.Web.UI.HtmlControls.HtmlForm __ctrl;
            
            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.addscanningexclusionfrm = __ctrl;
            
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            __ctrl.ID = "addscanningexclusionfrm";
            
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "min-height: 175px;");
            
            System.Web.UI.WebControls.TextBox __ctrl1;
            __ctrl1 = this.__BuildControlexcludewindows();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // This is the only parsed child, so the render delegate's Controls[0] always refers to
            // excludewindows.
            __parser.AddParsedSubObject(__ctrl1);
            
            // The delegate controls where excludewindows appears, inside the WindowsExclusions
            // table row.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddscanningexclusionfrm));
            
            return __ctrl;
        }
        
        /// <summary>
        /// Renders the add-exclusion form. It queries the scan servers and the event log while
        /// rendering, then writes the exclusion-type select, the asset exclusion reasons, and the
        /// hidden input rows for each exclusion kind. After that come the asset-type checkboxes,
        /// the event table and the edit inputs. Last is either a scan-server chooser or one hidden
        /// server input. The number of servers decides both the border on the first table and which
        /// of those two server blocks is written.
        /// </summary>
        private void __Renderaddscanningexclusionfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            __w.Write("\r\n    ");
            
            // Runs on every render of this form, so the server list always matches the database at
            // request time. Only Servername is read, in name order.
            DataTable Servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            
            __w.Write("    \r\n    <table style=\"margin-top: 10px; margin-left: 10px; float: left; margin-r" +
                    "ight: 15px; padding-right: 10px; ");
            
            // A right border separates the two tables only when a second table, the server
            // chooser, will be written beside it; that happens with two or more servers.
            if (Servers.Rows.Count > 1){
            
            __w.Write("border-right: solid 1px #dddddd;");
            
            }
            
            // Option values are 3 Asset Type, 4 IP Address or Range, 1 Windows Computer, 5 Windows
            // Event and 2 Workgroup or Domain. The list is in display order, not numeric order,
            // and the number is what gets posted as ExclusionType.
            __w.Write("\" id=\"ExclusionTypesTable\">\r\n        <tr>\r\n            <td style=\"vertical-align: top" +
                    ";\"><label>Exclusion type</label></td>\r\n            <td>\r\n                <select" +
                    " name=\"ExclusionType\" id=\"ExclusionType\" style=\"width: 250px;\" class=\"selectp\">\r\n" +
                    "                    <option value=\"3\" data-content=\"<img width=\'16\' height=\'16\' ali" +
                    "gn=\'absbottom\' src=\'");
            
            // Each option's data-content attribute holds an image tag whose src is PathPrefix()
            // plus an image file name. It is built by repeating this prefix write before each
            // option.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/mapping.png\'>&nbsp;<span>Asset Type</span>\">Asset Type</option>\r\n            " +
                    "        <option value=\"4\" data-content=\"<img width=\'16\' height=\'16\' align=\'absbott" +
                    "om\' src=\'");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/network.gif\'>&nbsp;<span>IP Address or Range</span>\">IP Address or Range</o" +
                    "ption>\r\n                    <option value=\"1\" data-content=\"<img width=\'16\' height" +
                    "=\'16\' align=\'absbottom\' src=\'");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/cok.png\'>&nbsp;<span>Windows Computer</span>\">Windows Computer</option>\r\n   " +
                    "                 <option value=\"5\" data-content=\"<img width=\'16\' height=\'16\' align=" +
                    "\'absbottom\' src=\'");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/event.png\'>&nbsp;<span>Windows Event</span>\">Windows Event</option>\r\n        " +
                    "            <option value=\"2\" data-content=\"<img width=\'16\' height=\'16\' align=\'absbo" +
                    "ttom\' src=\'");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/domain.gif\'>&nbsp;<span>Workgroup or Domain</span>\">Workgroup or Domain</o" +
                    "ption> \r\n                </select>                \r\n            </td>\r\n        <" +
                    "/tr>\r\n            <tr><td></td></tr>\r\n        \r\n            <tr id=\"AssetExcl" +
                    "usionReasons\">\r\n                <td><label for=\"AssetExclusionReason\">Exclusion" +
                    " reason</label></td>\r\n                <td>\r\n                    <select name=\"Ass" +
                    "etExclusionReason\" id=\"AssetExclusionReason\" style=\"width: 250px;\" class=\"requir" +
                    "ed assetexclusionreason\" >\r\n                        <option value=\"0\" >(None" +
                    " selected)</option>\r\n                        ");
            
            // Writes one option per row of AssetExclusionReason. The id column becomes the value
            // and the text column the label. The loop sits between the fixed "(None selected)"
            // option with value 0 and the "Other" option with value -1.
            foreach(DataRow row in AssetExclusionReason.Rows){
            
            __w.Write("\r\n                        <option value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetExclusionReasonId"]));
            
            __w.Write("\" >");
            
            // The reason text is HTML-encoded before output; ToString is called first, so a DBNull
            // value writes as empty text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Server.HtmlEncode(row["AssetExclusionReasonText"].ToString())));
            
            __w.Write("\r\n                        </option>\r\n                        ");
            
            }
            
            // Closes the reason select with "Other" (-1). The comment, domain, IP and Windows rows
            // that follow are written with display:none and start hidden.
            __w.Write(" \r\n                        <option value=\"-1\">Other</option>\r\n                " +
                    "    </select>   \r\n                </td>\r\n            </tr>\r\n            <t" +
                    "r id=\"AssetExclusionReasonComment\" style=\"display:none\">\r\n                <td " +
                    "valign=\"top\"><label id=\"AssetExclusionReasonCommentLabel\">Comment</label></td>\r\n " +
                    "               <td><textarea id=\"comment\" name=\"comment\" rows=\"3\" cols=\"17\" styl" +
                    "e=\"width: 250px\" class=\"nospecialsigns required\"></textarea></td>\r\n            <" +
                    "/tr>\r\n\r\n        <tr id=\"DomainExclusions\" style=\"display:none\">\r\n            <t" +
                    "d>Domain Name</td>\r\n            <td colspan=\"4\">\r\n                <input type=\"tex" +
                    "t\" class=\"netbios required\" name=\"domainName\" id=\"domainNameTxt\" style=\"width: 25" +
                    "0px\"/>\r\n            </td>\r\n        </tr>\r\n        \r\n\r\n        <tr id=\"IpAddre" +
                    "ssExclusions\" style=\"display:none\">\r\n            <td>Ip Address / Range <img alig" +
                    "n=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            // Prefix for the help icon next to the IP field. Its rel attribute holds
            // already-escaped HTML showing a single address and a dash-separated range as example
            // input.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1&lt;b&gt;Possible input value" +
                    "s are IP addresses &amp; IP ranges.&lt;/b&gt;&lt;br/&gt;&lt;b&gt;Example:&lt;/b&gt;&lt;" +
                    "br/&gt; 192.168.1.1-192.168.1.25&lt;br/&gt;192.168.1.30\"/></td>\r\n            <td c" +
                    "olspan=\"4\">\r\n                <input type=\"text\" name=\"IpAddress\" id=\"IPaddress\" " +
                    "style=\"width: 250px\" class=\"required ipv4orrange\" />\r\n            </td>\r\n      " +
                    "  </tr>\r\n        \r\n\r\n        <tr id=\"WindowsExclusions\" style=\"display:none\"" +
                    ">\r\n            <td><label for=\"excludewindows\">Computer Netbios Name </label></td>" +
                    "\r\n            <td>");
            
            // Controls[0] is excludewindows, the single child added in
            // __BuildControladdscanningexclusionfrm.
            parameterContainer.Controls[0].RenderControl(__w);
            
            __w.Write("</td>\r\n        </tr>\r\n        \r\n        <tr id=\"TypeExclusions\">\r\n            <t" +
                    "d style=\"vertical-align: top;\"><label>Asset Types</label></td>\r\n            <td s" +
                    "tyle=\"vertical-align: top;\">\r\n                <div style=\"height: 210px; width:24" +
                    "9px;overflow-y: scroll; border:1px solid #DFDFDF;\">\r\n                    <table id=" +
                    "\"tblTypeExclusion\">\r\n                        ");
            
            // Writes one checkbox row per asset type. The checkbox value is the AssetType column,
            // and the label shows the type's 16px icon and name.
            foreach(DataRow r2 in AssetTypes.Rows){
            
            // The test compares the string form, so the row is skipped whether the column holds
            // the number -1 or the text "-1". For example, integer -1 becomes "-1" and is skipped,
            // while 0 becomes "0" and is kept.
            if(!r2["AssetType"].ToString().Equals("-1")){
            
            __w.Write("\r\n                                <tr>\r\n                                    <td s" +
                    "tyle=\"background: #ffffff;\">\r\n                                        <label><" +
                    "input type=\"checkbox\" class=\"chkbxTypeExclusion\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(r2["AssetType"]));
            
            __w.Write("\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" alig" +
                    "n=\"absbottom\" src=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/");
            
            // The icon file name from AssetTypeIcon16 follows PathPrefix() and "images/", giving a
            // path such as prefix + images/ + that file name.
            __w.Write(System.Web.HttpUtility.HtmlEncode(r2["AssetTypeIcon16"]));
            
            __w.Write("\"/>&nbsp;");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(r2["AssetTypename"]));
            
            // Each asset-type row also carries a hidden excludedTypes input whose value starts
            // empty.
            __w.Write("</label>\r\n                                    </td>\r\n                           " +
                    "         <td><input type=\"hidden\" id=\"excludedTypes\" name=\"excludedTypes\" value=" +
                    "\"\"></td>\r\n                                </tr>\r\n                            ");
            
            }
            }
            
            __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n  " +
                    "      </tr>\r\n        <tr>\r\n            <td colspan=\"2\">\r\n                \r\n" +
                    "                  <div id=\"eventignoreExclusions\">\r\n      \r\n                <d" +
                    "iv id=\"lsteventlogalertslist\" style=\"position: relative;\">\r\n                  <di" +
                    "v id=\"tblheader\" style=\"border-bottom: 1px solid grey; background-color: white; tex" +
                    "t-align: right;width: 100%\">\r\n                    <span id=\"sortevent\" style=\"width" +
                    ": 300px; float: left; text-align: left; padding-left: 30px;\">Event</span>\r\n          " +
                    "          <span id=\"sorteventid\" style=\"width: 100px; height: 25px;padding-right: 30" +
                    "px;\">EventID</span>\r\n                    <span id=\"sorteventtotal\" style=\"width: 100" +
                    "px; height: 25px; padding-right: 20px;\">Total</span>\r\n                </div>\r\n    " +
                    "            <div style=\"max-height: 166px; overflow-y: auto; width: 510px;\">\r\n      " +
                    "             <table class=\"selecttable sortable\" id=\"tbleventlogalert\">\r\n        " +
                    "                              <colgroup>\r\n                                    <col" +
                    " width=\"16\"/>\r\n                                    <col width=\"250\"/>\r\n         " +
                    "                           <col width=\"50\"/>\r\n                                    <" +
                    "col width=\"50\"/>\r\n                                    <col class=\"dummy\" width=\"0\"" +
                    "/>\r\n                                </colgroup>\r\n                       <thead>\r\n" +
                    " \r\n                                <tr>\r\n                                    <th>" +
                    "</th>\r\n                                    <th style=\"text-align: left;\">Event</th>" +
                    "\r\n                                    <th>EventID</th>\r\n                              " +
                    "      <th>Total</th>\r\n                                    <th class=\"dummy sorttable" +
                    "_nosort\"></th>\r\n                                </tr>\r\n\r\n                        </" +
                    "thead>\r\n                            <tbody>\r\n                    \r\n             " +
                    "   ");
            
            {
            // Groups event log entries by source id, source name, event type and event code. It
            // counts the log entries in each group as total and sorts groups from most to least
            // frequent. The enclosing braces limit res and r to this block.
            System.Data.DataTable res = DB.ExecuteDataset("SELECT DISTINCT tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename,tblNtlog.Eventtype, tblNtlog.Eventcode ORDER BY total DESC");
            foreach (System.Data.DataRow r in res.Rows){
            
            // Each event row gets the source name as its tooltip and the event code as its element
            // id.
            __w.Write("\r\n    \r\n                    <tr title=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["Sourcename"]));
            
            __w.Write("\" id=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["Eventcode"]));
            
            __w.Write("\">\r\n                        <td><img src=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            __w.Write("images/");
            
            // The icon file name comes from LS.General.getEventIcon for the row's Eventtype and is
            // placed after PathPrefix() and images/.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getEventIcon(r["Eventtype"])));
            
            __w.Write("\" /></td>\r\n                        <td>");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["Sourcename"]));
            
            __w.Write("</td>\r\n                        <td>");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["Eventcode"]));
            
            __w.Write("</td>\r\n                        <td style=\"text-align:right\">");
            
            // The per-group count from the query, right-aligned in the Total column.
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["total"]));
            
            __w.Write("</td>\r\n                        <td class=\"dummy\">");
            
            // The source id goes into the dummy column. That column's col element has width 0 and
            // its header is marked sorttable_nosort, so the id travels with the row but takes no
            // visible space and is not a sort target.
            __w.Write(System.Web.HttpUtility.HtmlEncode(r["SourcenameID"]));
            
            __w.Write("</td>\r\n                    </tr>\r\n    \r\n\r\n  \r\n                ");
            
            }
            }
            
            // Ends the event table and writes the Sourcename and EventID inputs. EventID has
            // maxlength 9 and the number and required classes.
            __w.Write("\r\n    \r\n\r\n                     </tbody>     \r\n                    </table>\r\n" +
                    "                </div>\r\n                </div>\r\n                      </div>\r\n   " +
                    "             <br class=\"clear\"/>\r\n                <br/>   \r\n                <div id" +
                    "=\"editevents\">\r\n                    <label for=\"sourceEdit\"></label><input type=\"t" +
                    "ext\" style=\"width:300px;margin-left:20px;\" id=\"Sourcename\" name=\"Sourcename\" class" +
                    "=\"nospecialsigns required\"/><input type=\"text\" id=\"EventID\" style=\"width:65px;marg" +
                    "in-left:45px;\" name=\"EventID\" class=\"number required\" maxlength=\"9\"/>\r\n            " +
                    "    </div>\r\n                <div id=\"dialogpart\"></div>\r\n            </td>\r\n   " +
                    "     </tr>\r\n    </table>\r\n\r\n    \r\n    ");
            
            // With two or more servers, this writes a chooser with an unchecked "All" isGlobal
            // checkbox and one checkbox per server. With zero or one server, it writes a single
            // hidden input instead. Either way, the posted field names have the form "server"
            // followed by a server name.
            if (Servers.Rows.Count > 1){
            
            __w.Write("\r\n        <table style=\"float: left; margin-top: 10px; margin-right: 15px; border-" +
                    "collapse: collapse;\" id=\"chooseScanningServers\">\r\n            <tr>\r\n            " +
                    "    <td style=\"vertical-align: top;\"><label>Scanservers</label></td>\r\n          " +
                    "      <td style=\"vertical-align: top;\">\r\n                    <table>\r\n            " +
                    "            <tr>\r\n                            <td style=\"vertical-align: top;\"><input" +
                    " type=\"checkbox\" name=\"isGlobal\" id=\"isGlobal\" style=\"margin-top: 2px;\"></td>\r\n     " +
                    "                       <td style=\"vertical-align: top;\"><label for=\"isGlobal\">All</" +
                    "label></td>\r\n                        </tr>\r\n                    </table>\r\n         " +
                    "           <div style=\"max-height: 220px; overflow-y: auto; overflow-x: hidden; width" +
                    ": 210px; border:1px solid #DFDFDF;\">\r\n                        <table style=\"margin-" +
                    "left: 10px; border-collapse: collapse;\">\r\n                            ");
            
            // For servers A and B with request Servername=B, both rows are written, but only B's
            // row is highlighted light blue and only B's checkbox is checked.
            foreach (DataRow row in Servers.Rows) {
            
            __w.Write(" \r\n                                <tr ");
            
            // String == compares ordinally and is case-sensitive, so "SRV1" does not match "srv1".
            // When the request has no Servername, the null never equals a row's text and no row is
            // highlighted.
            if (row["Servername"].ToString() == Request["Servername"]) {
            
            __w.Write("style=\"background: lightblue;\"");
            
            }
            
            __w.Write(">\r\n                                    <td style=\"vertical-align: top;\">\r\n        " +
                    "                                <input type=\"checkbox\" name=\"server");
            
            // Name and id are both "server" plus the encoded server name, and the label's for
            // attribute repeats the same id.
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["Servername"]));
            
            __w.Write("\" id=\"server");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["Servername"]));
            
            __w.Write("\" style=\"margin-top: 2px;\" ");
            
            // Same test as the highlight above; the server from the request starts checked, and
            // all others start unchecked.
            if (row["Servername"].ToString() == Request["Servername"]) {
            
            __w.Write("checked=\"checked\"");
            
            }
            
            __w.Write("/>\r\n                                    </td>\r\n                               " +
                    "     <td style=\"vertical-align: top;\"><label for=\"server");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["Servername"]));
            
            __w.Write("\">");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(row["Servername"]));
            
            __w.Write("</label></td>\r\n                                </tr>\r\n                       " +
                    "     ");
            
            }
            
            __w.Write("\r\n                        </table>\r\n                    </div>\r\n                " +
                    "</td>\r\n            </tr>\r\n        </table>\r\n    ");
            
            }
            else{
            
            // This hidden input posts the value "on", which is also what a browser sends for a
            // checked checkbox with no value attribute. The server then receives the same field as
            // if that server had been ticked in the chooser.
            __w.Write("\r\n        <input type=\"hidden\" value=\"on\" name=\"server");
            
            // The name comes from the request's Servername, not from the server table. When
            // Servername is absent, nothing is written here and the field name is just "server".
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["Servername"]));
            
            __w.Write("\" id=\"server");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["Servername"]));
            
            __w.Write("\"/>\r\n    ");
            
            }
            
        }
  
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlDomDNS() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.DomDNS = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.CssClass = "required dns";
            __ctrl.ID = "DomDNS";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlAdsi() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.Adsi = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.CssClass = "required adsi";
            __ctrl.ID = "Adsi";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlDomNetbios() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.DomNetbios = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.CssClass = "required netbios";
            __ctrl.ID = "DomNetbios";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlWorkgroupTxt() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.WorkgroupTxt = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.CssClass = "required";
            __ctrl.ID = "WorkgroupTxt";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButton __BuildControlexistingAwsCredential() {
            System.Web.UI.WebControls.RadioButton __ctrl;
            __ctrl = new System.Web.UI.WebControls.RadioButton();
            this.existingAwsCredential = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "existingAwsCredential";
            __ctrl.Text = "";
            // The shared GroupName makes this button and newAwsCredential one radio group, so
            // selecting one clears the other.
            __ctrl.GroupName = "awsCredentials";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "margin-left: 15px;");
            __ctrl.Checked = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButton __BuildControlnewAwsCredential() {
            System.Web.UI.WebControls.RadioButton __ctrl;
            __ctrl = new System.Web.UI.WebControls.RadioButton();
            this.newAwsCredential = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "newAwsCredential";
            __ctrl.Text = "";
            __ctrl.GroupName = "awsCredentials";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "margin-left: 15px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlTarget() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.Target = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("data-cy", "txt-target-name");
            __ctrl.ID = "Target";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButton __BuildControlexistingMicrosoftCloudServiceCredential() {
            System.Web.UI.WebControls.RadioButton __ctrl;
            __ctrl = new System.Web.UI.WebControls.RadioButton();
            this.existingMicrosoftCloudServiceCredential = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "existingMicrosoftCloudServiceCredential";
            __ctrl.Text = "";
            __ctrl.GroupName = "microsoftCloudServiceCredentials";
            __ctrl.Checked = true;
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButton __BuildControlnewMicrosoftCloudServiceCredential() {
            System.Web.UI.WebControls.RadioButton __ctrl;
            __ctrl = new System.Web.UI.WebControls.RadioButton();
            this.newMicrosoftCloudServiceCredential = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "newMicrosoftCloudServiceCredential";
            __ctrl.Text = "";
            __ctrl.GroupName = "microsoftCloudServiceCredentials";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("data-cy", "chk-newMicrosoftCloudServiceCredential");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlmicrosoftcloudservicecredentialname() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.microsoftcloudservicecredentialname = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("data-cy", "input-cred-name");
            __ctrl.ID = "microsoftcloudservicecredentialname";
            __ctrl.CssClass = "microsoftCloudServiceCredRequiredField";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlmicrosoftcloudserviceapplicationid() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.microsoftcloudserviceapplicationid = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("data-cy", "input-cred-application-id");
            __ctrl.ID = "microsoftcloudserviceapplicationid";
            __ctrl.CssClass = "microsoftCloudServiceCredRequiredField";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox __BuildControlmicrosoftcloudservicedirectoryid() {
            System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new System.Web.UI.WebControls.TextBox();
            this.microsoftcloudservicedirectoryid = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("data-cy", "input-cred-login");
            __ctrl.ID = "microsoftcloudservicedirectoryid";
            __ctrl.CssClass = "microsoftCloudServiceCredRequiredField";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "width: 250px;");
            return __ctrl;
        }
    }
}
