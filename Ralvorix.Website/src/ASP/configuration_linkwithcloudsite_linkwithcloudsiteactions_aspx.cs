/*
 * Serves the bodies of several popup dialogs used to link this installation with a cloud site:
 * confirming an unlink, confirming a retry of the initial push, checking prerequisites after
 * choosing a sync server, and logging in to pick a site, review similar installations and opt into
 * auto-update. FrameworkInitialize builds a control tree of four forms in a fixed order, and the
 * page-level render delegate then picks one form by the "action" request value. For that form it
 * writes inline CSS and jQuery, then renders the form at the matching index of the page's Controls
 * collection. The emitted scripts post back to this same page with further action values and
 * reshape the dialog from the JSON they receive. A static list of file dependencies is computed
 * once in the constructor and attached to every instance in FrameworkInitialize.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    
    /// <summary>
    /// Page class that inherits the code-behind type. That type must declare the form and input
    /// fields assigned by the builders below, as well as ViewModel, which supplies scan servers,
    /// prerequisites, the user code, the login endpoint and any error. Implementing IHttpHandler
    /// lets the page serve requests directly through ProcessRequest.
    /// </summary>
    public class configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx : global::configuration_LinkWithCloudSite_LinkWithCloudSiteActions, System.Web.IHttpHandler {

        // Fields
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped dependency list built once by the first constructor call.
        /// __initialized guards it, and each instance later registers it in FrameworkInitialize.
        /// Both fields are static, so every instance in the application domain shares them.
        /// </summary>
        private static object __fileDependencies;

        // Methods
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx() {
            // The app-relative path is set before anything else, so the page reports the markup
            // location it was built from whichever instance handles the request.
            this.AppRelativeVirtualPath = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx";
            // Only the first construction builds the dependency list. Later instances skip it
            // because the static flag is already true and reuse the shared value.
            if ((configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__initialized == false)) {
                // The two entries are the markup file and its code-behind file, so a change to
                // either one can invalidate the page.
                string[] dependencies = new string[] {
                        "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx",
                        "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx.cs"};
                // The plain path array is converted into the wrapped form that
                // AddWrappedFileDependencies in FrameworkInitialize expects.
                configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the dependency list is stored, so no later
                // constructor ever sees the flag without the list.
                configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the form for the unlink confirmation. It stores the form in the inherited field,
        /// sets its ID and post settings, and hands rendering to
        /// __RenderconfirmunlinkinstallationForm. The form has no child controls, so all of its
        /// content comes from that render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlconfirmunlinkinstallationForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            // Storing the instance in the inherited field lets code-behind logic reach this form
            // by name after the tree is built.
            this.confirmunlinkinstallationForm = @__ctrl;

            @__ctrl.ID = "confirmunlinkinstallationForm";
            
            // A post with multipart encoding means the hidden keepdata input travels as a
            // multipart form field when the dialog's OK action submits this form.
            @__ctrl.Method = "post";

            @__ctrl.Enctype = "multipart/form-data";

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");
            
            // The render delegate replaces default child rendering, so the markup written by
            // __RenderconfirmunlinkinstallationForm becomes the form's whole body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderconfirmunlinkinstallationForm));
            
            return @__ctrl;
        }

        /// <summary>
        /// Writes two alternative prompts. The confirm question is visible first and the
        /// keep-or-delete question starts hidden; the unlink script in __Render__control1 swaps
        /// them after Confirm is clicked. The hidden keepdata field starts at "0" and is set to "1"
        /// only through the Keep Data button, so a plain OK submit posts "0".
        /// </summary>
        private void __RenderconfirmunlinkinstallationForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            __w.Write("\r\n        <span id=\"confirmUnlinkText\">Are you sure you want to ");

            // These constants are HTML-encoded because they are inserted into element text. Any
            // markup characters in them would otherwise become tags.
            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteUnlinkVerbAndParticularNoun));

            __w.Write("?</span>\r\n        <span id=\"keepDataText\" style=\"display: none;\">Do you want to keep this installation\'s data in ");

            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteAndParticularNoun));

            // This closing text states that the local data remains whichever choice is made; only
            // the keepdata value differs between the two submits.
            __w.Write(" or delete it? Whichever option you choose, your data will remain in your local Ralvorix installation.</" +
                    "span>\r\n        <input type=\"hidden\" id=\"keepdata\" name=\"keepdata\" value=\"0\"/>\r\n    ");

        }
        
        /// <summary>
        /// Builds the retry-initial-push confirmation form in the same way as the unlink form: it
        /// stores the inherited field, uses post with multipart encoding, and renders through a
        /// delegate that supplies all of its content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlconfirmretryinitialpushForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.confirmretryinitialpushForm = @__ctrl;

            @__ctrl.ID = "confirmretryinitialpushForm";
            
            @__ctrl.Method = "post";

            @__ctrl.Enctype = "multipart/form-data";

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");
            
            // All text inside this form comes from __RenderconfirmretryinitialpushForm, because
            // the form has no parsed child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderconfirmretryinitialpushForm));
            
            return @__ctrl;
        }

        /// <summary>
        /// Writes only a single confirmation sentence. The matching branch of __Render__control1
        /// adds the script that disables OK once it is clicked.
        /// </summary>
        private void __RenderconfirmretryinitialpushForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            __w.Write("\r\n        <span>Are you sure you want to retry the initial push to ");

            // The literal is passed through HtmlEncode like the other inserted nouns; it contains
            // no characters that encoding would change.
            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(" right now?</span>\r\n    ");

        }
        
        /// <summary>
        /// Builds the prerequisite-check form. Unlike the other three forms, it sets no Method or
        /// Enctype, so those are left at the HtmlForm defaults. Its content is produced entirely by
        /// __RenderCheckPrerequisitesForm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlCheckPrerequisitesForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            // The inherited field lets code-behind logic reach this form. The client scripts
            // address it by its ID, CheckPrerequisitesForm, which they use in every selector.
            this.CheckPrerequisitesForm = @__ctrl;

            @__ctrl.ID = "CheckPrerequisitesForm";
            
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 460px;");
            
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderCheckPrerequisitesForm));
            
            return @__ctrl;
        }

        /// <summary>
        /// Writes two panes, a sync-server chooser and a prerequisite results table, and chooses
        /// which one starts visible from the "changeserver" request value and the number of scan
        /// servers. It then writes one result row and one hidden failure row for every entry in
        /// ViewModel.PrerequisitesList. The client script later shows or hides the icons in those
        /// rows.
        /// </summary>
        private void __RenderCheckPrerequisitesForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            __w.Write("\r\n        <div id=\"selectSyncServerFormPart\" ");

            // The chooser is hidden only when no server change was requested and exactly one scan
            // server exists. With a single server "S1" there is nothing to choose, so the
            // prerequisite pane shows instead.
            if (Request["changeserver"] != "1" && ViewModel.ScanServers.Count == 1) {
            __w.Write("style=\"display: none;\"");
            }

            __w.Write(">\r\n            ");

            // With changeserver set to "1", the wording asks for a new sync server that takes over
            // from the old one. Otherwise it explains that a sync server is needed before linking.
            if (Request["changeserver"] == "1") {
            __w.Write("\r\n                <p>Which server would you like to use as your new sync server?</p>\r\n  " +
                    "              <p>This server will be responsible for syncing your data with ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(". Your new sync server will take over the sync from the old server, from this point onwa" +
                    "rd.</p>\r\n                <p style=\"font-weight: bold;\">Your new sync server</p>\r\n  " +
                    "          ");

            } else {
            __w.Write("\r\n                <p>To ");

            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun));

            __w.Write(", you must choose a sync server. This server will be responsible for syncing all " +
                    "of your data with ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(".</p>\r\n                <p style=\"font-weight: bold;\">Your sync server</p>\r\n   " +
                    "         ");

            }

            // The empty-valued "None selected..." option is listed first. The change handler in
            // the page script disables Next while the select's value is empty.
            __w.Write("\r\n\r\n            <select id=\"scanServerSelect\" name=\"scanServerSelect\" class=\"required" +
                    "\">\r\n                <option value=\"\">None selected...</option>\r\n                " +
                    "");

            // Each scan server becomes one option, and its ServerName is used, encoded, as both
            // the value and the label. That name is what the scripts post as "servername".
            foreach (LS.Models.ScanServer scanServer in ViewModel.ScanServers) {
            __w.Write("\r\n                    <option value=\"");

            __w.Write(HttpUtility.HtmlEncode(scanServer.ServerName));

            __w.Write("\" ");

            // This uses the same test as the pane-hiding condition above, so the single server is
            // preselected exactly when its chooser is hidden. The posted server name is therefore
            // never empty in that case.
            if (Request["changeserver"] != "1" && ViewModel.ScanServers.Count == 1) {
            __w.Write("selected=\"selected\"");
            }

            __w.Write(">");

            __w.Write(HttpUtility.HtmlEncode(scanServer.ServerName));

            __w.Write("</option>\r\n                ");

            }

            __w.Write("\r\n            </select>\r\n        </div>\r\n        <div id=\"showPrerequisitesForm" +
                    "Part\" ");

            // This is the complement of the chooser test when at least one server exists. With
            // zero servers and no change request, neither test holds, so both panes render visible
            // and the select has only the empty option.
            if (Request["changeserver"] == "1" || ViewModel.ScanServers.Count > 1) {
            __w.Write("style=\"display: none;\"");
            }

            // The info, error and success paragraphs are all written here, and the script switches
            // between them: the info paragraph shows while checks run, and
            // finishPrerequisiteChecks replaces it with the success or error paragraph.
            __w.Write(">\r\n            <p id=\"prerequisiteInfo\">Checks are being run to determine if y" +
                    "our Ralvorix installation can ");

            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun));

            __w.Write(". Please wait. This may take a few moments.</p>\r\n            <p id=\"prerequisiteE" +
                    "rror\" style=\"color: #ff0000; font-weight: bold; display: none;\">One or more prer" +
                    "equisites for ");

            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkingAndNonParticularNoun));

            __w.Write(" are not yet met. Please resolve the issues mentioned below and retry the prereq" +
                    "uisite checks afterward.</p>\r\n            <p id=\"prerequisiteSuccess\" style=\"color" +
                    ": #43A047; font-weight: bold; display: none;\">All good! Your installation is re" +
                    "ady to ");

            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun));

            __w.Write(". Hit Next to proceed.</p>\r\n            <table cellspacing=\"0\" cellpadding=\"0\" " +
                    "style=\"margin-left: -19px; width: 515px;\">\r\n                <tbody>\r\n             " +
                    "       ");

            // The counter starts at 1 and is pre-incremented before the parity test. The first
            // prerequisite therefore gets 2 and the "ne" class, the second gets 3 and none, the
            // third gets 4 and "ne", and so on.
            int iPrerequisite = 1;
            foreach (LS.Models.PrerequisiteObject prerequisite in ViewModel.PrerequisitesList) {

            __w.Write("\r\n                        <tr id=\"prerequisite");

            // The row ID is "prerequisite" followed by the encoded Number. The results handler
            // finds a row by appending AddedRows[i][0] to that prefix, so these numbers must match
            // what the results action returns.
            __w.Write(HttpUtility.HtmlEncode(prerequisite.Number));

            __w.Write("\" ");

            // The increment happens here, inside the condition, so it runs exactly once per
            // prerequisite even though the counter is tested again for the failure row.
            if ((++iPrerequisite % 2) == 0) {
            __w.Write("class=\"ne\"");
            }

            __w.Write(">\r\n                            <td style=\"padding: 10px 20px; width: 400px;\">" +
                    "\r\n                                <b>");

            // The name is encoded and written in bold. It is the only text of the row that is
            // visible before a result arrives.
            __w.Write(HttpUtility.HtmlEncode(prerequisite.Name));

            __w.Write("</b>\r\n                            </td>\r\n                 " +
                    "           <td style=\"padding: 10px;\">\r\n                                <im" +
                    "g alt=\"\" width=\"16\" height=\"16\" src=\"");

            // All three status icons use the PathPrefix() result, so images resolve relative to
            // the application's base path and not the current folder.
            __w.Write(LS.General.PathPrefix());

            // The spinner has no inline display style, so it is the only icon visible initially.
            // The success and failure icons start hidden until setSuccess, setFailure or
            // setDependencyFailure toggles them.
            __w.Write("img/spinner.gif\" class=\"prerequisiteVerifying\"/>\r\n                              " +
                    "  <img alt=\"\" width=\"16\" height=\"16\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/check-circle.png\" class=\"prerequisiteSuccess\" style=\"display: none;\"/>\r" +
                    "\n                                <img alt=\"\" width=\"16\" height=\"16\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/cross-circle.png\" class=\"prerequisiteFailure\" style=\"display: none;\"/>\r\n" +
                    "                            </td>\r\n                            <td style=\"pad" +
                    "ding: 10px 20px 10px 10px;\">\r\n                                <img class=\"" +
                    "infoType popup\" style=\"cursor: help;\" src=\"");

            __w.Write(LS.General.PathPrefix());

            // The rel value joins "cloudp||" with the prerequisite number. The info popup reads it
            // from the element's rel attribute to look up its help text.
            __w.Write("images/unknown16.png\" rel=\"cloudp||");

            __w.Write(HttpUtility.HtmlEncode(prerequisite.Number));

            __w.Write("\" width=\"16\" height=\"16\">\r\n                            </td>\r\n               " +
                    "         </tr>\r\n                        <tr class=\"prerequisiteFailure");

            // No increment here, so the failure row tests the same counter value as the row above
            // it and gets the same "ne" striping. For example, the first prerequisite's failure
            // row also sees 2.
            if ((iPrerequisite % 2) == 0) {
            __w.Write(" ne");
            }

            // The failure row spans all three columns and starts hidden. setFailure shows it with
            // the specific message, and setDependencyFailure shows it with the shared dependency
            // text instead.
            __w.Write("\" style=\"display: none;\">\r\n                            <td colspan=\"3\" style=\"col" +
                    "or: #ff0000; padding: 0px 20px 10px 20px; margin-top: -5px;\">\r\n                 " +
                    "               <div class=\"prerequisiteFailureDescription\">");

            __w.Write(prerequisite.ErrorMessage);

            __w.Write("</div>\r\n                                <div class=\"dependencyFailureDescript" +
                    "ion\" style=\"display: none; color: #b6b6b6;\">");

            // This text is the same for every prerequisite. It is shown in place of the specific
            // message when a result reports status '2'.
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Cloud.ItAssetDataPlatformPrerequisite.DependencyFailureDescription));

            __w.Write("</div>\r\n                            </td>\r\n                        </tr>\r\n      " +
                    "              ");

            }

            __w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n   ");

        }
        
        /// <summary>
        /// Builds the installation name input. It is marked required, limited to 40 characters and
        /// given the "nospecialsigns" class. The form's script enables Next only while this box and
        /// the site select are both non-empty after trimming.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControldisplayName() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            
            this.displayName = @__ctrl;

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");

            // Name and ID are both "displayName". The label's "for" attribute and the script
            // selectors address it by that ID, and the post uses the name.
            @__ctrl.Name = "displayName";

            @__ctrl.ID = "displayName";

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("required", "true");

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");

            // MaxLength only limits typing in the browser; it renders as an attribute and is not
            // enforced on the server by this method.
            @__ctrl.MaxLength = 40;
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the optional description input. It has the same "nospecialsigns" class as the
        /// name field but is not required and allows up to 1000 characters. The script still checks
        /// it for a script element on change and on keyup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControldescription() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            
            this.description = @__ctrl;

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");

            @__ctrl.Name = "description";

            @__ctrl.ID = "description";

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");

            @__ctrl.MaxLength = 1000;
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the hidden field that carries the duplicate installations chosen for deletion.
        /// getSelectedDuplicateInstallationsToRemove fills it when the auto-update step is reached;
        /// otherwise it posts empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputHidden __BuildControlselectedDuplicateSiteKeys() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            
            this.selectedDuplicateSiteKeys = @__ctrl;

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");

            // The script locates this field with the selector
            // input[name=selectedDuplicateSiteKeys], so Name must stay equal to that string.
            @__ctrl.Name = "selectedDuplicateSiteKeys";

            @__ctrl.ID = "selectedDuplicateSiteKeys";
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the auto-update checkbox, checked by default, so a user who does not touch it
        /// opts in.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputCheckBox __BuildControlenableAutoUpdateCheckbox() {
            System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputCheckBox();
            
            this.enableAutoUpdateCheckbox = @__ctrl;

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "checkbox");

            @__ctrl.Name = "enableAutoUpdateCheckbox";

            @__ctrl.ID = "enableAutoUpdateCheckbox";

            // Checked is set on the server before rendering, so the checkbox renders with the
            // checked attribute already present.
            @__ctrl.Checked = true;
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the cloud configuration form and attaches four child controls in a fixed order:
        /// the name input, the description input, the hidden duplicate-keys field and the
        /// auto-update checkbox. __RenderaddCloudConfigurationForm places them by index, from 0 to
        /// 3, among its hand-written markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdCloudConfigurationForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.addCloudConfigurationForm = @__ctrl;

            @__ctrl.ID = "addCloudConfigurationForm";
            
            @__ctrl.Method = "post";

            @__ctrl.Enctype = "multipart/form-data";

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 580px;");
            
            // The name input becomes child 0. The render method writes Controls[0] inside the
            // "Installation" row.
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl1;
            @__ctrl1 = this.__BuildControldisplayName();
            System.Web.UI.IParserAccessor @__parser1;
            @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            // AddParsedSubObject appends to the form's Controls collection, so the call order
            // below fixes each child's index.
            @__parser1.AddParsedSubObject(@__ctrl1);
            
            // The description input becomes child 1 and is rendered in the "Description" row.
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl2;
            @__ctrl2 = this.__BuildControldescription();
            System.Web.UI.IParserAccessor @__parser2;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser2.AddParsedSubObject(@__ctrl2);
            
            // The hidden duplicate-keys field becomes child 2 and is rendered inside the duplicate
            // warning pane.
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl3;
            @__ctrl3 = this.__BuildControlselectedDuplicateSiteKeys();
            System.Web.UI.IParserAccessor @__parser3;
            @__parser3 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser3.AddParsedSubObject(@__ctrl3);
            
            // The auto-update checkbox becomes child 3 and is rendered in the auto-update pane.
            // Adding a child before it, or reordering these calls, would put controls in the wrong
            // places.
            System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl4;
            @__ctrl4 = this.__BuildControlenableAutoUpdateCheckbox();
            System.Web.UI.IParserAccessor @__parser4;
            @__parser4 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser4.AddParsedSubObject(@__ctrl4);
            
            // The delegate is set after the children are added because the render method reads
            // them through parameterContainer.Controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderaddCloudConfigurationForm));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes three panes that the script shows one at a time: the login wait pane with the
        /// site fields, the duplicate installations warning, and the auto-update choice.
        /// ViewModel.Error decides the first state. An empty error shows the spinner and the user
        /// code, and a non-empty error shows only the error text.
        /// </summary>
        private void __RenderaddCloudConfigurationForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            __w.Write("\r\n        <div id=\"addCloudConfigurationData\">\r\n            <div id=\"waitForLogin" +
                    "Pane\">\r\n                <div id=\"cloudUserCodeSpinner\" style=\"margin: auto; w" +
                    "idth: 16px; margin-bottom: 5px;");

            // Each of these three conditions depends only on whether ViewModel.Error is null or
            // empty. The spinner and the user-code block are hidden exactly when the error block
            // is shown.
            if (!(string.IsNullOrEmpty(ViewModel.Error))) {
            __w.Write("display: none;");
            }

            __w.Write("\">\r\n                    <img alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("img/spinner.gif\" width=\"16\" height=\"16\"/>\r\n                </div>\r\n           " +
                    "     <div id=\"cloudUserCodeDiv\" ");

            if (!(string.IsNullOrEmpty(ViewModel.Error))) {
            __w.Write("style=\"display: none;\"");
            }

            __w.Write(">\r\n                    <span>Waiting for a successful login with user code <b id=" +
                    "\"cloudUserCode\">");

            // The user code is encoded both as visible text and as the query value of the manual
            // link. setLoginVerificationContinue's caller replaces both when a new code is
            // requested.
            __w.Write(HttpUtility.HtmlEncode(ViewModel.UserCode));

            __w.Write("</b> in another tab or window.</span><br/>\r\n                    <span>If a new tab " +
                    "or window didn\'t open automatically, click <a href=\"");

            // The link target is the login endpoint followed by "/activate?user_code=" and the
            // code. For example, endpoint E and code ABCD give E/activate?user_code=ABCD.
            __w.Write(ViewModel.LoginEndPoint);

            __w.Write("/activate?user_code=");

            __w.Write(HttpUtility.HtmlEncode(ViewModel.UserCode));

            __w.Write("\" id=\"cloudUserCodeLink\" target=\"_blank\" style=\"text-decoration: underline;\">h" +
                    "ere</a> to open it manually.</span>\r\n                    <span>(Ensure your b" +
                    "rowser allows pop-ups from this page.)</span>\r\n                </div>\r\n         " +
                    "       <div id=\"cloudUserCodeErrorDiv\" style=\"color: #ff0000;");

            if (string.IsNullOrEmpty(ViewModel.Error)) {
            __w.Write("display: none;");
            }

            __w.Write("\">\r\n                    <center id=\"cloudUserCodeError\">");

            __w.Write(HttpUtility.HtmlEncode(ViewModel.Error));

            // The "Retry login" button and its disabled look-alike occupy the same spot. The
            // script swaps them while a new user code is being requested, so the retry action
            // cannot be started twice at once.
            __w.Write("</center>\r\n                </div>\r\n                <br class=\"clear\"/>\r\n    " +
                    "            <center><a href=\"#\" class=\"btn\" id=\"openNewCloudLoginTab\">Retry login" +
                    " with a new user code</a></center>\r\n                <center><a href=\"#\" class=" +
                    "\"btn disabled\" id=\"openNewCloudLoginTabFake\" style=\"display: none;\"><img alt=" +
                    "\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            // The rows with class loginSucceededField render hidden, and getLoginVerification
            // shows them once the login is confirmed.
            __w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\"/>&nbsp;Requesting new login attempt" +
                    "...</a></center>\r\n            </div>\r\n            <table cellspacing=\"1\" cellpa" +
                    "dding=\"1\" id=\"cloudConfigTable\">\r\n                <tbody>\r\n                   " +
                    " <tr class=\"loginSucceededField\" style=\"display: none;\">\r\n                     " +
                    "   <td>\r\n                            <label for=\"displayName\">Installation: " +
                    "</label>\r\n                        </td>\r\n                        <td>\r\n         " +
                    "                   ");

            // This renders child 0, the name input, at this position in the table.
            parameterContainer.Controls[0].RenderControl(__w);

            __w.Write("\r\n                        </td>\r\n                        <td>\r\n                 " +
                    "           <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

            __w.Write(LS.General.PathPrefix());

            // The rel value starts with "1", followed by the help text, and the infoImageBalloon
            // popup reads it from this attribute.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This name will be used to " +
                    "identify this installation in ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(".\" />\r\n                        </td>\r\n                        <td></td>\r\n    " +
                    "                </tr>\r\n                    <tr class=\"loginSucceededField\" sty" +
                    "le=\"display: none;\">\r\n                        <td>\r\n                            <l" +
                    "abel for=\"description\">Description: </label>\r\n                        </td>\r\n" +
                    "                        <td>\r\n                            ");

            // This renders child 1, the description input.
            parameterContainer.Controls[1].RenderControl(__w);

            __w.Write("\r\n                        </td>\r\n                        <td>\r\n                 " +
                    "           <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This description will be use" +
                    "d to identify this installation in ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            // The site select renders empty. applySitesFound fills it from the getsites and
            // getloginverification responses.
            __w.Write(".\" />\r\n                        </td>\r\n                        <td></td>\r\n    " +
                    "                </tr>\r\n                    <tr class=\"loginSucceededField\" sty" +
                    "le=\"display: none;\">\r\n                        <td>\r\n                            <l" +
                    "abel for=\"sites\">Site: </label>\r\n                        </td>\r\n                 " +
                    "       <td>\r\n                            <select title=\"sites\" id=\"sites\" name" +
                    "=\"sites\" class=\"required\"></select>\r\n                        </td>\r\n            " +
                    "            <td>\r\n                            <img class=\"infoImageBalloon\" styl" +
                    "e=\"cursor: help;\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This is the ");

            __w.Write(HttpUtility.HtmlEncode("Cloud site"));

            __w.Write(" this installation will sync with. Your installation can sync with an empty site o" +
                    "r a site that has other installations in it.\" />\r\n                        </td>" +
                    "\r\n                        <td>\r\n                            <img id=\"refreshS" +
                    "iteList\" style=\"cursor: pointer; margin-left: 5px;\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/refresh.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n            " +
                    "                <span id=\"infoSpacing\">&nbsp;</span><a id=\"createSiteLink\" hre" +
                    "f=\"");

            // The Create Site link is built from ViewModel.LecWebsite plus "/create-site". The
            // script shows it only when no valid sites were returned.
            __w.Write(ViewModel.LecWebsite);

            __w.Write("/create-site\" target=\"_blank\" style=\"width: 95px; cursor: pointer;\">Create Site<" +
                    "/a>\r\n                        </td>\r\n                    </tr>\r\n              " +
                    "  </tbody>\r\n            </table>\r\n        </div>\r\n        <div id=\"duplicateC" +
                    "loudDataWarning\" style=\"display: none;\">\r\n               <p>There <span id=\"inst" +
                    "allationOrInstallationsPresentSpan\"></span> present in ");

            // The empty spans in this warning are filled by getDuplicateInstallations. They
            // receive singular or plural wording and the selected site's name.
            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(" site <span class=\"selectedSiteSpan\"></span>\r\n                   that seems similar to th" +
                    "e installation you are currently linking. Linking the same installation multiple" +
                    " times can lead to duplicate data in ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(". <br/><br/>\r\n                   Are you sure you want to link your installation with " +
                    "");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(" site <span class=\"selectedSiteSpan\"></span>? Optionally, you can delete the data o" +
                    "f the existing duplicate <span id=\"installationOrInstallationsSpan\"></span> in ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(" by selecting <span id=\"itOrThemSpan\"></span> below.\r\n               </p>\r\n     " +
                    "       <br/>\r\n            ");

            // This renders child 2, the hidden selectedDuplicateSiteKeys field, inside the
            // duplicate pane so that it is posted with the form.
            parameterContainer.Controls[2].RenderControl(__w);

            // The duplicate table's tbody renders empty. applyDuplicateInstallationsFound inserts
            // one row per installation, each with a checkbox whose value is the install key and
            // whose name is the installation name.
            __w.Write("\r\n            <div id=\"duplicateInstallationTableContainer\" >\r\n                <" +
                    "table id=\"duplicateInstallationTable\" class=\"configtable\">\r\n                 " +
                    "   <thead>\r\n                    <tr>\r\n                        <th></th>\r\n    " +
                    "                    <th title=\"Installation name\">Installation name</th>\r\n       " +
                    "                 <th title=\"Description\">Description</th>\r\n                        " +
                    "<th title=\"Sync server\">Sync server</th>\r\n                        <th title=\"Stat" +
                    "us\">Status</th>\r\n                        <th title=\"Version\">Version</th>\r\n      " +
                    "                  <th title=\"Assets\">Assets</th>\r\n                        <th t" +
                    "itle=\"Date\">Date</th>\r\n                    </tr>\r\n                    </thea" +
                    "d>\r\n                    <tbody></tbody>\r\n                </table>\r\n            " +
                    "</div>\r\n            <div id=\"checkboxCheckedMessage\" style=\"display:none; color:" +
                    " #ff0000\">Data of <span id=\"checkboxCheckedCount\"></span> installations will b" +
                    "e deleted in Cloud.</div>\r\n        </div>\r\n        <div id=\"enableAutoUpdate\" s" +
                    "tyle=\"display:none;\">\r\n            <p>Would you like to enable auto-update? This f" +
                    "eature keeps your Ralvorix installation compatible with ");

            __w.Write(HttpUtility.HtmlEncode("Cloud"));

            __w.Write(".</p>\r\n            <p>It is strongly recommended to enable auto-update to prevent s" +
                    "ync issues.</p>\r\n            <table>\r\n                <tr>\r\n                   " +
                    " <td>    \r\n                        ");

            // This renders child 3, the auto-update checkbox, in the pane that
            // nextToAutoUpdateButtonEvent shows last.
            parameterContainer.Controls[3].RenderControl(__w);

            __w.Write("\r\n                    </td>\r\n                    <td>\r\n                       " +
                    " <label for=\"enableAutoUpdateCheckbox\">Automatically keep my scan servers up-to-d" +
                    "ate. <a href=\"https://www.inventory-vendor.example/knowledgebase/auto-update/\" ta" +
                    "rget=\"_blank\">Learn more</a></label>\r\n                    </td>\r\n               " +
                    " </tr>\r\n            </table>\r\n        </div>\r\n    ");

        }

        /// <summary>
        /// Builds the page's control tree. View state is disabled first, then culture is
        /// initialized, then the four forms are added in a fixed order: unlink at index 0, retry
        /// push at 1, prerequisites at 2 and cloud configuration at 3. __Render__control1 renders
        /// them by those indexes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx __ctrl) {

            // With view state disabled, none of these controls keeps state across posts, so every
            // value the dialogs need must be posted or come from ViewModel.
            __ctrl.EnableViewState = false;

            // Culture is initialized before any form is built, so culture-dependent work in the
            // builders already sees the request's culture.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.__BuildControlconfirmunlinkinstallationForm();
            System.Web.UI.IParserAccessor @__parser1;
            @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            // Each AddParsedSubObject call appends one form to the page's Controls collection, so
            // the order of these four blocks defines the indexes used by the render method.
            @__parser1.AddParsedSubObject(@__ctrl1);
            
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.__BuildControlconfirmretryinitialpushForm();
            System.Web.UI.IParserAccessor @__parser2;
            @__parser2 = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            @__parser2.AddParsedSubObject(@__ctrl2);
            
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.__BuildControlCheckPrerequisitesForm();
            System.Web.UI.IParserAccessor @__parser3;
            @__parser3 = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            @__parser3.AddParsedSubObject(@__ctrl3);
            
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.__BuildControladdCloudConfigurationForm();
            System.Web.UI.IParserAccessor @__parser4;
            @__parser4 = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            @__parser4.AddParsedSubObject(@__ctrl4);
            
            // This delegate replaces default page rendering. Only the single form that
            // __Render__control1 chooses is ever written.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Checks the "action" request value in order and handles only a first request, never a
        /// post-back. The first match writes that dialog's style and script, renders one form by
        /// index, and returns. Any other action value, and every post-back, writes nothing from
        /// this method.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

    // The unlink dialog runs in two steps. Confirm replaces OK at first; after it is clicked, the
    // question changes to keep-or-delete, OK reappears relabelled "Delete Data" and a Keep Data
    // button is added. Keep Data sets keepdata to "1" and triggers the OK click, so both choices
    // submit through the same OK handler.
    if ((Request["action"] == "confirmunlinkinstallation") && !IsPostBack)
    {

            // Every handler is first removed with off and then bound with on. Because the handlers
            // are bound on document, loading this dialog content again would otherwise attach a
            // second copy and run each click twice.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n  " +
                    "          color: #ffffff;\r\n            background: #0571A6;\r\n            borde" +
                    "r: solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3" +
                    "px 3px 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n  " +
                    "          font-weight: 700;\r\n        }\r\n        #confirmUnsyncButton {\r\n         " +
                    "   width: 73px;\r\n        }\r\n        #keepButton {\r\n            width: 90px;\r" +
                    "\n        }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        $(do" +
                    "cument).ready(function () {\r\n            $(\'.ui-dialog #dialogOK > span\').text(" +
                    "\"Delete Data\");\r\n            $(\'.ui-dialog #dialogOK\').hide();\r\n            $(" +
                    "\'.ui-dialog #dialogOK\').after(\'<a id=\"confirmUnsyncButton\" class=\"ui-button ui-w" +
                    "idget ui-state-default ui-corner-all ui-button-text-only customDialogButton\"><spa" +
                    "n class=\"ui-button-text\">Confirm</span></a>\');\r\n        });\r\n\r\n        $(docume" +
                    "nt).off(\'click\', \'#confirmUnsyncButton\');\r\n        $(document).on(\'click\', \'#co" +
                    "nfirmUnsyncButton\', function(e) {\r\n            e.preventDefault();\r\n            $" +
                    "(\'#confirmUnlinkText\').hide();\r\n            $(\'#keepDataText\').show();\r\n         " +
                    "   $(\'#confirmUnsyncButton\').remove();\r\n            $(\'.ui-dialog #dialogCancel\').r" +
                    "emove();\r\n            $(\'.ui-dialog #dialogOK\').show().after(\'<a id=\"keepButton\" c" +
                    "lass=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only custom" +
                    "DialogButton\"><span class=\"ui-button-text\">Keep Data</span></a>\');\r\n        });\r" +
                    "\n\r\n        $(document).off(\'click\', \'#keepButton\');\r\n        $(document).on(\'clic" +
                    "k\', \'#keepButton\', function (e) {\r\n            e.preventDefault();\r\n            $(" +
                    "\'#keepdata\').val(\'1\');\r\n            $(this).attr(\'disabled\', \'disabled\').addClass" +
                    "(\'ui-state-disabled\');\r\n            $(\'.ui-dialog #dialogOK\').trigger(\'click\');\r\n   " +
                    "         $(\'.ui-dialog #dialogOK\').attr(\'disabled\', \'disabled\').addClass(\'ui-state-d" +
                    "isabled\');\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog #dialogOK\')" +
                    ";\r\n        $(document).on(\'click\', \'.ui-dialog #dialogOK\', function (e) {\r\n        " +
                    "    $(this).attr(\'disabled\', \'disabled\').addClass(\'ui-state-disabled\');\r\n           " +
                    " $(\'#keepButton\').attr(\'disabled\', \'disabled\').addClass(\'ui-state-disabled\');\r\n    " +
                    "    });\r\n    </script>\r\n\r\n    ");

            // Index 0 is the unlink form, as fixed by the add order in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            
            __w.Write("\r\n");

        return;
    }
    // The retry push dialog only needs to disable OK once clicked, so a second click cannot send
    // another request while the first is in progress.
    if ((Request["action"] == "confirmretryinitialpush") && !IsPostBack)
    {
        
            __w.Write("\r\n    \r\n    <script type=\"text/javascript\">\r\n        $(document).off(\'click\', \'.ui-d" +
                    "ialog #dialogOK\');\r\n        $(document).on(\'click\', \'.ui-dialog #dialogOK\', functio" +
                    "n (e) {\r\n            $(this).attr(\'disabled\', \'disabled\').addClass(\'ui-state-disab" +
                    "led\');\r\n        });\r\n    </script>\r\n\r\n    ");

            // Index 1 is the retry push form.
            parameterContainer.Controls[1].RenderControl(__w);
            
            __w.Write("\r\n");

        return;
    }
    // The prerequisite dialog either waits for a server choice behind a disabled Next button or,
    // when the chooser is hidden, starts the checks as soon as the page is ready. The check flow
    // posts retryprerequisitechecks, then polls checkprerequisiteresults and updates each table
    // row from the returned AddedRows.
    if (!IsPostBack && (Request["action"] == "checkprerequisites"))
    {
        
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #DialogLoader {\r\n            overflow-" +
                    "x: hidden;\r\n        }\r\n        .ui-dialog .customDialogButton {\r\n            col" +
                    "or: #ffffff;\r\n            background: #0571A6;\r\n            border: solid 1px #045" +
                    "A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3px 3px 3px 3px;\r\n  " +
                    "          font-size: 12px;\r\n            line-height: 1.35;\r\n            font-weig" +
                    "ht: 700;\r\n        }\r\n        .ui-dialog .ui-dialog-buttonset {\r\n            floa" +
                    "t: left;\r\n            width: 500px;\r\n        }\r\n        .ui-dialog .ui-dialog-bu" +
                    "ttonset #dialogCancel {\r\n            margin-left: 15px;\r\n        }\r\n        .ui-dia" +
                    "log .ui-dialog-buttonset #nextButton {\r\n            float: right;\r\n        }\r\n   " +
                    "     .ui-dialog .ui-dialog-buttonset #dialogOK, .ui-dialog .ui-dialog-buttonset #d" +
                    "ialogRetry {\r\n            float: right;\r\n        }\r\n        .ui-dialog .ui-dialog" +
                    "-buttonset #dialogRetry {\r\n            margin-left: 15px;\r\n            background-co" +
                    "lor: rgb(245, 245, 245);\r\n            color: #333333 !important;\r\n            borde" +
                    "r-color: #CCCCCC #CCCCCC #BBBBBB;\r\n        }\r\n        #CheckPrerequisitesForm table" +
                    " a {\r\n            color: #ff0000;\r\n            text-decoration: underline;\r\n      " +
                    "  }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        var checkPrer" +
                    "equisiteResultsTimeout;\r\n        $(document).ready(function () {\r\n            ");

            // This repeats the chooser-visibility test from __RenderCheckPrerequisitesForm. When
            // the chooser is shown, OK is hidden behind a disabled Next button; when it is hidden,
            // the checks start without a click.
            if (Request["changeserver"] == "1" || ViewModel.ScanServers.Count > 1)
            {
                
            __w.Write("\r\n                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').hide();\r\n         " +
                    "       $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').after(\'<a id=\"nextButton\" cl" +
                    "ass=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only ui-stat" +
                    "e-disabled customDialogButton\" disabled=\"disabled\"><span class=\"ui-button-text\">Ne" +
                    "xt</span></a>\');\r\n            ");

            }
            else
            {
                
            __w.Write("\r\n                StartPrerequisiteChecks();\r\n            ");

            }
        
            // Next becomes enabled only while the select holds a non-empty value. Clicking it
            // re-checks the value, swaps the panes and starts the checks, so an empty server name
            // is never posted from this path.
            __w.Write("\r\n        });\r\n\r\n        $(document).off(\'change\', \'#CheckPrerequisitesForm #scan" +
                    "ServerSelect\');\r\n        $(document).on(\'change\', \'#CheckPrerequisitesForm #scan" +
                    "ServerSelect\', function () {\r\n            if ($(this).val() === \'\') {\r\n         " +
                    "       $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').addClass(\'ui-state-disabled" +
                    "\');\r\n                $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').attr(\'disab" +
                    "led\', \'disabled\');\r\n            }\r\n            else {\r\n                $(\'.ui-d" +
                    "ialog .ui-dialog-buttonset #nextButton\').removeClass(\'ui-state-disabled\');\r\n       " +
                    "         $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').removeAttr(\'disabled\');\r\n " +
                    "           }\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog .ui-di" +
                    "alog-buttonset #nextButton\');\r\n        $(document).on(\'click\', \'.ui-dialog .ui-dia" +
                    "log-buttonset #nextButton\', function(e) {\r\n            e.preventDefault();\r\n     " +
                    "       if ($(\'#scanServerSelect\').val() !== \'\') {\r\n                $(\'#selectSyn" +
                    "cServerFormPart\').hide();\r\n                $(\'#showPrerequisitesFormPart\').show();\r\n" +
                    "                $(this).hide();\r\n                StartPrerequisiteChecks();\r\n      " +
                    "      }\r\n        });\r\n\r\n        function StartPrerequisiteChecks() {\r\n            " +
                    "retryPrerequisiteChecks();\r\n\r\n            $(\'.ui-dialog-title\').text(\'Sync service" +
                    " prerequisite checks\');\r\n\r\n            $(\'.ui-dialog .ui-dialog-buttonset #dialogOK" +
                    "\').addClass(\'ui-state-disabled\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset #d" +
                    "ialogOK\').prop(\'disabled\', true);\r\n            $(\'.ui-dialog .ui-dialog-buttonset #" +
                    "dialogOK\').show();\r\n\r\n            var retryButton = $(\'<button type=\"button\" id=\"" +
                    "dialogRetry\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-t" +
                    "ext-only\" role=\"button\" aria-disabled=\"false\" style=\"display: none;\">Retry</button" +
                    ">\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').after(retryButton)" +
                    ";\r\n\r\n            checkPrerequisiteResultsTimeout = setTimeout(function () { checkP" +
                    "rerequisiteResults(); }, 5000);\r\n        }\r\n\r\n        function checkPrerequisiteRe" +
                    "sults() {\r\n            var currentServerName = $(\'#CheckPrerequisitesForm #scanS" +
                    "erverSelect\').val();\r\n            $.post(\'");

            // The post URL is the PathPrefix() result followed by
            // "configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=checkprerequisiteresults",
            // so the script calls back into this same page.
            __w.Write(LS.General.PathPrefix());

            __w.Write("configuration/");

            // HtmlEncode leaves this literal unchanged because it contains no characters that need
            // escaping; the same holds for every repeated folder name below.
            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            __w.Write("/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            // Each AddedRows entry is read as [number, status]. Status '-1' is skipped, '0' counts
            // as success, '2' as a dependency failure, and any other value as a failure; a number
            // with no table row counts as success. Each row update is staggered 800 ms after the
            // previous one, and the finish runs at the last offset. For example, three rows update
            // at 800, 1600 and 2400 ms, and the finish also runs at 2400 ms.
            __w.Write("Actions.aspx?action=checkprerequisiteresults\', { servername: $(\'#CheckPrerequisitesForm #scanServerSelect\').val() }, function (data) {\r\n" +
                    "                data = JSON.parse(data);\r\n" +
                    "                if (!data.Error) {\r\n" +
                    "                    $(\'#CheckPrerequisitesForm .ServerName\').text($(\'#CheckPrerequisitesForm #scanServerSelect\').val());\r\n" +
                    "                    if (data.ReturnValues.LicenseError !== undefined && data.ReturnValues.LicenseError !== \'\') $(\'#CheckPrerequisitesForm #LicenseError\').html(data.ReturnValues.LicenseError);\r\n" +
                    "                    if (data.ReturnValues.MinVersion !== undefined && data.ReturnValues.MinVersion !== \'\') $(\'#CheckPrerequisitesForm #MinVersion\').text(data.ReturnValues.MinVersion);\r\n" +
                    "                    if (data.ReturnValues.ServerVersion !== undefined && data.ReturnValues.ServerVersion !== \'\') $(\'#CheckPrerequisitesForm #ServerVersion\').text(data.ReturnValues.ServerVersion);\r\n" +
                    "                    if (data.ReturnValues.AvailableSpace !== undefined && data.ReturnValues.AvailableSpace !== \'\')  $(\'#CheckPrerequisitesForm #AvailableSpace\').text(data.ReturnValues.AvailableSpace);\r\n" +
                    "                    if (data.ReturnValues.RequiredSpace !== undefined && data.ReturnValues.RequiredSpace !== \'\') $(\'#CheckPrerequisitesForm #RequiredSpace\').text(data.ReturnValues.RequiredSpace);\r\n" +
                    "                    if (data.ReturnValues.DatabaseErrorMessage !== undefined && data.ReturnValues.DatabaseErrorMessage !== \'\') $(\'#CheckPrerequisitesForm #DatabaseErrorMessage\').html(data.ReturnValues.DatabaseErrorMessage);\r\n" +
                    "\r\n" +
                    "                    var success = 0;\r\n" +
                    "                    var failure = 0;\r\n" +
                    "                    var startTimeout = 0;\r\n" +
                    "                    for (var i = 0; i < data.AddedRows.length; i++) {\r\n" +
                    "                        if (data.AddedRows[i][1] !== \'-1\') {\r\n" +
                    "                            var tableRow = $(\'#CheckPrerequisitesForm table tr#prerequisite\' + data.AddedRows[i][0]);\r\n" +
                    "                            if (tableRow.length > 0) {\r\n" +
                    "                                startTimeout += 800;\r\n" +
                    "                                if (data.AddedRows[i][1] === \'0\') {\r\n" +
                    "                                    setTimeout(setSuccess, startTimeout, tableRow, currentServerName);\r\n" +
                    "                                    success++;\r\n" +
                    "                                }\r\n" +
                    "                                else if (data.AddedRows[i][1] === \'2\') {\r\n" +
                    "                                    setTimeout(setDependencyFailure, startTimeout, tableRow, currentServerName);\r\n" +
                    "                                    failure++;\r\n" +
                    "                                }\r\n" +
                    "                                else {\r\n" +
                    "                                    setTimeout(setFailure, startTimeout, tableRow, currentServerName);\r\n" +
                    "                                    failure++;\r\n" +
                    "                                }\r\n" +
                    "                            }\r\n" +
                    "                            else {\r\n" +
                    "                                success++;\r\n" +
                    "                            }\r\n" +
                    "                        }\r\n" +
                    "                    }\r\n" +
                    "\r\n" +
                    "                    checkPrerequisiteResultsTimeout = setTimeout(finishPrerequisiteChecks, startTimeout, success, failure, data.AddedRows.length, currentServerName);\r\n" +
                    "                }\r\n" +
                    "            });\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "        $(document).off(\'click\', \'#dialogRetry\');\r\n" +
                    "        $(document).on(\'click\', \'#dialogRetry\', function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "            retryPrerequisiteChecks();\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        function retryPrerequisiteChecks() {\r\n" +
                    "            clearTimeout(checkPrerequisiteResultsTimeout);\r\n" +
                    "            var prerequisitesTable = $(\'#CheckPrerequisitesForm table\');\r\n" +
                    "            prerequisitesTable.find(\'.prerequisiteFailure\').hide();\r\n" +
                    "            prerequisitesTable.find(\'.prerequisiteSuccess\').hide();\r\n" +
                    "            prerequisitesTable.find(\'.prerequisiteVerifying\').show();\r\n" +
                    "            $(\'#CheckPrerequisitesForm #prerequisiteError\').hide();\r\n" +
                    "            $(\'#dialogRetry\').hide();\r\n" +
                    "            $(\'#CheckPrerequisitesForm #prerequisiteInfo\').show();\r\n" +
                    "            $.post(\'");

            // This post goes to the same page with action=retryprerequisitechecks. The server name
            // and the changeserver value are sent in the post body.
            __w.Write(LS.General.PathPrefix());

            __w.Write("configuration/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            __w.Write("/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            // After a successful retry post, results are first polled 1000 ms later.
            // retryPrerequisiteChecks clears any pending poll first and resets every row to its
            // spinner.
            __w.Write("Actions.aspx?action=retryprerequisitechecks\', { servername: $(\'#CheckPrerequisitesF" +
                    "orm #scanServerSelect\').val(), switchingsyncer: \'");

            // UrlEncode makes the changeserver value safe to place inside this single-quoted
            // script string as the switchingsyncer parameter.
            __w.Write(HttpUtility.UrlEncode(Request["changeserver"]));

            // setSuccess, setFailure and setDependencyFailure act only if the server name captured
            // at post time still equals the select's current value. A result that arrives after
            // the user picks another server is ignored.
            __w.Write("\' }, function (data) {\r\n                if (data.Error) {\r\n                    " +
                    "CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                }\r\n                els" +
                    "e {\r\n                    checkPrerequisiteResultsTimeout = setTimeout(function () " +
                    "{ checkPrerequisiteResults(); }, 1000);\r\n                }\r\n            });\r\n    " +
                    "    }\r\n\r\n        function setSuccess(tableRow, serverName) {\r\n            if (ser" +
                    "verName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val()) {\r\n              " +
                    "  tableRow.find(\'.prerequisiteSuccess\').show();\r\n                tableRow.find(\'." +
                    "prerequisiteFailure\').hide();\r\n                tableRow.find(\'.prerequisiteVerifyi" +
                    "ng\').hide();\r\n            }\r\n        }\r\n\r\n        function setFailure(tableRow," +
                    " serverName) {\r\n            if (serverName === $(\'#CheckPrerequisitesForm #scanSe" +
                    "rverSelect\').val()) {\r\n                tableRow.find(\'.prerequisiteSuccess\').hide()" +
                    ";\r\n                tableRow.find(\'.prerequisiteFailure\').show();\r\n                t" +
                    "ableRow.find(\'.prerequisiteVerifying\').hide();\r\n                tableRow.next().fin" +
                    "d(\'.dependencyFailureDescription\').hide();\r\n                tableRow.next().find(" +
                    "\'.prerequisiteFailureDescription\').show();\r\n                tableRow.next().show" +
                    "();\r\n            }\r\n        }\r\n\r\n        function setDependencyFailure(tableRow, s" +
                    "erverName) {\r\n            if (serverName === $(\'#CheckPrerequisitesForm #scanServe" +
                    "rSelect\').val()) {\r\n                tableRow.find(\'.prerequisiteSuccess\').hide();" +
                    "\r\n                tableRow.find(\'.prerequisiteFailure\').hide();\r\n                ta" +
                    "bleRow.find(\'.prerequisiteVerifying\').hide();\r\n                tableRow.next().find" +
                    "(\'.prerequisiteFailureDescription\').hide();\r\n                tableRow.next().find(\'" +
                    ".dependencyFailureDescription\').show();\r\n                tableRow.next().show();\r\n" +
                    "            }\r\n        }\r\n\r\n        function finishPrerequisiteChecks(success, fa" +
                    "ilure, length, serverName) {\r\n            if (serverName === $(\'#CheckPrerequisit" +
                    "esForm #scanServerSelect\').val()) {\r\n                if (success === length) {\r\n ");

            // With all rows counted as successful, OK is enabled. With every row counted but some
            // failed, the error text and Retry are shown. Otherwise another poll follows after
            // 5000 ms. For example, four rows with one still at '-1' give 3 counted against a
            // length of 4, so polling continues.
            __w.Write("                   $(\'#CheckPrerequisitesForm #prerequisiteError\').hide();\r\n   " +
                    "                 $(\'#CheckPrerequisitesForm #prerequisiteSuccess\').show();\r\n   " +
                    "                 $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').removeClass(\'ui-s" +
                    "tate-disabled\');\r\n                    $(\'.ui-dialog .ui-dialog-buttonset #dialogO" +
                    "K\').prop(\'disabled\', false);\r\n                    $(\'#CheckPrerequisitesForm #pre" +
                    "requisiteInfo\').hide();\r\n                }\r\n                else if (failure + su" +
                    "ccess === length) {\r\n                    $(\'#CheckPrerequisitesForm #prerequisite" +
                    "Success\').hide();\r\n                    $(\'#CheckPrerequisitesForm #prerequisiteError" +
                    "\').show();\r\n                    $(\'.ui-dialog .ui-dialog-buttonset #dialogRetry\')" +
                    ".show();\r\n                    $(\'#CheckPrerequisitesForm #prerequisiteInfo\').hide" +
                    "();\r\n                }\r\n                else {\r\n                    setTimeout(" +
                    "function () { checkPrerequisiteResults(); }, 5000);\r\n                }\r\n        " +
                    "    }\r\n        }\r\n    </script>\r\n\r\n    ");

            // Index 2 is the prerequisite form.
            parameterContainer.Controls[2].RenderControl(__w);
                
            __w.Write("\r\n");

        return;
    }
    // Handles the cloud login, site selection, duplicate review and auto-update flow. It reads
    // license data and writes the script for all steps, then renders form index 3. This branch has
    // no return because it is the last one.
    if (((Request["action"] == "addcloudconfiguration") && !IsPostBack))
    {
        // The license comes from the cache and is cast directly. If the item is missing, the
        // following line throws when it reads the license's properties.
        LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        // The string joins pid, email, licensetype, assetlimit and assetcount as name=value pairs
        // with "&" between them. The asset count is read from the current user's session
        // dictionary, so a missing "assetcount" key throws KeyNotFoundException.
        string data = string.Concat("pid=", license.OrderReference, "&email=", license.Orderedby, "&licensetype=", license.Edition, "&assetlimit=", license.Assets, "&assetcount=", ((System.Collections.Generic.Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"]);
        Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data));
        
            __w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n  " +
                    "          color: #ffffff;\r\n            background: #0571A6;\r\n            borde" +
                    "r: solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3" +
                    "px 3px 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n  " +
                    "          font-weight: 700;\r\n        }\r\n        #addCloudConfigurationData table " +
                    "tr td:first-child {\r\n            width: 80px;\r\n        }\r\n        #addCloudConfigura" +
                    "tionData table input, #addCloudConfigurationData table select {\r\n            wid" +
                    "th: 250px;\r\n        }\r\n        #duplicateInstallationTable tbody tr:nth-child(2n)" +
                    "{\r\n            background: #f0f0f0 none repeat scroll 0 0;\r\n        }\r\n        #du" +
                    "plicateInstallationTableContainer {\r\n            overflow-x: hidden;\r\n            " +
                    "overflow-y: auto;\r\n            height: 110px;\r\n        }\r\n        .duplicateCell " +
                    "{\r\n            width: 62px;\r\n            overflow: hidden;\r\n            white-spac" +
                    "e: nowrap;\r\n            text-overflow: ellipsis;\r\n        }\r\n        #checkboxChec" +
                    "kedMessage {\r\n            color: #ff0000;\r\n            text-align: right;\r\n       " +
                    "     display: block;\r\n            margin-top: 10px;\r\n        }\r\n\r\n    </style>\r\n  " +
                    "  <script type=\"text/javascript\">\r\n        var getLoginVerificationTimeout;\r\n\r\n  " +
                    "      $(document).ready(function () {\r\n            $(\'.ui-dialog .ui-dialog-buttons" +
                    "et .dialogOK\').hide();\r\n            ");

            // Only when ViewModel.Error is empty does the page open the activation URL in a new
            // tab and schedule the first login check in 5000 ms. With an error, the dialog waits
            // for the user to request a new code.
            if ((string.IsNullOrEmpty(ViewModel.Error) == true))
            {
                
            __w.Write("\r\n                window.open(\'");

            __w.Write(ViewModel.LoginEndPoint);

            __w.Write("/activate?user_code=");

            __w.Write(HttpUtility.HtmlEncode(ViewModel.UserCode));

            __w.Write("\', \'_blank\');\r\n                getLoginVerificationTimeout = setTimeout(funct" +
                    "ion () { getLoginVerification(); }, 5000);\r\n            ");

            }
            
            // The loginButton and refreshSiteList clicks both post action=getsites and pass the
            // returned site list to applySitesFound. The OK state is re-evaluated before the post.
            __w.Write("\r\n        });\r\n\r\n        //Show Hide password\r\n" +
                    "        $(document).off(\'click\', \'#addCloudConfigurationForm #toggleCloudPassword\');\r\n" +
                    "        $(document).on(\'click\', \'#addCloudConfigurationForm #toggleCloudPassword\', function (event) {\r\n" +
                    "            event.preventDefault();\r\n" +
                    "            if ($(\'#\' + event.target.rel).attr(\'type\') === \'password\') {\r\n" +
                    "                var text = $(\'#\' + event.target.rel).val();\r\n" +
                    "                $(\"#\" + event.target.rel).after(\'<input type=\"text\" id=\"\' + event.target.rel + \'\" value=\"\" name=\"\' + event.target.rel + \'\"/>\');\r\n" +
                    "                $(\'#\' + event.target.rel).remove();\r\n" +
                    "                $(\'#\' + event.target.rel).val(text);\r\n" +
                    "                $(\'#\' + event.target.id).html(\'Hide Password\');\r\n" +
                    "            }\r\n" +
                    "            else if ($(\'#\' + event.target.rel).attr(\'type\') === \'text\') {\r\n" +
                    "                var text = $(\'#\' + event.target.rel).val();\r\n" +
                    "                $(\'#\' + event.target.rel).after(\'<input type=\"password\" id=\"\' + event.target.rel + \'\" value=\"\" name=\"\' + event.target.rel + \'\" autocomplete=\"off\"/>\');\r\n" +
                    "                $(\'#\' + event.target.rel).remove();\r\n" +
                    "                $(\'#\' + event.target.rel).val(text);\r\n" +
                    "                $(\'#\' + event.target.id).html(\"Show Password\");\r\n" +
                    "            }\r\n" +
                    "            else {\r\n" +
                    "                CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).off(\'click\', \'.ui-dialog .ui-dialog-buttonset #loginButton, #addCloudConfigurationForm #refreshSiteList\');\r\n" +
                    "        $(document).on(\'click\', \'.ui-dialog .ui-dialog-buttonset #loginButton, #addCloudConfigurationForm #refreshSiteList\', function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "            enableDisableOkButton();\r\n" +
                    "            $.post(\'");

            __w.Write(LS.General.PathPrefix());

            __w.Write("configuration/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            __w.Write("/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            // A retry click hides the real button and shows the disabled copy while
            // action=getverification runs. On success, the code text and link are updated, a new
            // tab opens and polling restarts from 5000 ms; both buttons are restored whatever the
            // outcome.
            __w.Write("Actions.aspx?action=getsites\', function (data) {\r\n                data = JSON.pars" +
                    "e(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data" +
                    ".Emsg, \'Error\', \'error\');\r\n                }\r\n                else {\r\n         " +
                    "           applySitesFound(data.ReturnValues.Sites);\r\n                }\r\n          " +
                    "  });\r\n\r\n        });\r\n\r\n        $(document).off(\'click\', \'#openNewCloudLoginTab" +
                    "\');\r\n        $(document).on(\'click\', \'#openNewCloudLoginTab\', function (e) {\r\n   " +
                    "         e.preventDefault();\r\n            $(this).hide();\r\n            $(\'#openNew" +
                    "CloudLoginTabFake\').show();\r\n            $.post(\'");

            __w.Write(LS.General.PathPrefix());

            __w.Write("configuration/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            __w.Write("/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            // The new user code from the response replaces the link's code, so the manual link and
            // the opened tab always point to the latest code.
            __w.Write("Actions.aspx?action=getverification\', function (data) {\r\n                data = JSO" +
                    "N.parse(data);\r\n                if (data.Error) {\r\n                    setLoginVe" +
                    "rificationError(data.Emsg);\r\n                }\r\n                else {\r\n         " +
                    "           $(\'#cloudUserCode\').text(data.ReturnValues.UserCode);\r\n                 " +
                    "   $(\'#cloudUserCodeLink\').attr(\'href\', \'");

            __w.Write(ViewModel.LoginEndPoint);

            __w.Write("/activate?user_code=\' + data.ReturnValues.UserCode);\r\n                    setLoginV" +
                    "erificationContinue();\r\n                    window.open(\'");

            __w.Write(ViewModel.LoginEndPoint);

            __w.Write("/activate?user_code=\' + data.ReturnValues.UserCode, \'_blank\');\r\n                 " +
                    "   clearTimeout(getLoginVerificationTimeout);\r\n                    getLoginVerific" +
                    "ationTimeout = setTimeout(function () { getLoginVerification(); }, 5000);\r\n       " +
                    "         }\r\n\r\n                $(\'#openNewCloudLoginTab\').show();\r\n             " +
                    "   $(\'#openNewCloudLoginTabFake\').hide();\r\n            });\r\n        });\r\n\r\n        " +
                    "$(document).off(\'click\', \'#openNewCloudLoginTabFake\');\r\n        $(document).on(\'c" +
                    "lick\', \'#openNewCloudLoginTabFake\', function (e) { e.preventDefault() });\r\n\r\n       " +
                    " function getLoginVerification() {\r\n            clearTimeout(getLoginVerificationTim" +
                    "eout);\r\n            $.post(\'");

            __w.Write(LS.General.PathPrefix());

            __w.Write("configuration/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            __w.Write("/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            // getloginverification polls every 5000 ms while it returns an error, and shows the
            // message only when it is non-empty. On success it stops polling, shows the site
            // fields and OK, and fills the sites. With more than one site a "None selected..."
            // option comes first; exactly one site is preselected; zero sites show a red "No Valid
            // Sites Available" with the refresh and create links.
            __w.Write("Actions.aspx?action=getloginverification\', function (data) {\r\n                da" +
                    "ta = JSON.parse(data);\r\n                if (data.Error) {\r\n                    " +
                    "if (data.Emsg !== \'\') {\r\n                        setLoginVerificationError(data.Emsg" +
                    ");\r\n                    }\r\n                    getLoginVerificationTimeout = setTi" +
                    "meout(function () { getLoginVerification(); }, 5000);\r\n                }\r\n          " +
                    "      else {\r\n                    setLoginVerificationContinue();\r\n                " +
                    "    $(\'#waitForLoginPane\').hide();\r\n                    \r\n                    //$(" +
                    "\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').before(\'<a id=\"nextToDuplicateData" +
                    "Warning\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-onl" +
                    "y customDialogButton\"><span class=\"ui-button-text\">Next</span></a>\');\r\n            " +
                    "        $(\'.loginSucceededField\').show();\r\n                    \r\n                " +
                    "    $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').show();\r\n                    $(\'." +
                    "ui-dialog .ui-dialog-buttonset .dialogOK\').prop(\'disabled\', false);\r\n                " +
                    "    applySitesFound(data.ReturnValues.Sites);\r\n                }\r\n            });\r\n " +
                    "       }\r\n\r\n        function setLoginVerificationError(verificationError) {\r\n   " +
                    "         $(\'#cloudUserCodeError\').text(verificationError);\r\n            $(\'#cloud" +
                    "UserCodeErrorDiv\').show();\r\n            $(\'#cloudUserCodeSpinner\').hide();\r\n      " +
                    "      $(\'#cloudUserCodeDiv\').hide();\r\n        }\r\n\r\n        function setLoginVerifi" +
                    "cationContinue() {\r\n            $(\'#cloudUserCodeDiv\').show();\r\n            $(\'#c" +
                    "loudUserCodeSpinner\').show();\r\n            $(\'#cloudUserCodeErrorDiv\').hide();\r\n    " +
                    "    }\r\n\r\n        function applySitesFound(sites) {\r\n            var sitesList = $(" +
                    "\'#addCloudConfigurationForm #sites\');\r\n            sitesList.find(\'option\').remove()" +
                    ";\r\n            if (sites.length > 1) {\r\n                sitesList.append(\'<option val" +
                    "ue=\"\">None selected...</option>\');\r\n            }\r\n            $.each(sites, funct" +
                    "ion(index, value) {\r\n                sitesList.append($(\'<option/>\').attr(\'name\', value.Name" +
                    ").attr(\'value\', value.Id).text(value.Name));\r\n            });\r\n " +
                    "           if (sites.length === 1) {\r\n                $(\'#addCloudConfigurationFor" +
                    "m #sites option:first-child\').attr(\'selected\', \'selected\');\r\n            }\r\n\r\n         " +
                    "   if (sites.length > 0) {\r\n                sitesList.css(\'color\', \'inherit\');\r\n    " +
                    "            $(\'#refreshSiteList\').hide();\r\n                $(\'#createSiteLink\').hide(" +
                    ");\r\n            }\r\n            else {\r\n                sitesList.css(\'color\', \'#ff00" +
                    "00\');\r\n                sitesList.append(\'<option value=\"\">No Valid Sites Available<" +
                    "/option>\');\r\n                $(\'#refreshSiteList\').show();\r\n                $(\'#cre" +
                    "ateSiteLink\').show();\r\n            }\r\n\r\n            enableDisableOkButton();\r\n        }" +
                    "\r\n\r\n        $(document).off(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextToAutoUpd" +
                    "ateButton\');\r\n        $(document).on(\'click\', \'.ui-dialog .ui-dialog-buttonset #nex" +
                    "tToAutoUpdateButton\', function() {\r\n            if (!$(this).hasClass(\'ui-state-disab" +
                    "led\')) {\r\n                nextToAutoUpdateButtonEvent();\r\n                getSelecte" +
                    "dDuplicateInstallationsToRemove();\r\n            }\r\n        });\r\n\r\n        $(document" +
                    ").off(\'click\', \'.ui-dialog .ui-dialog-buttonset .dialogOK\');\r\n        $(document)" +
                    ".on(\'click\', \'.ui-dialog .ui-dialog-buttonset .dialogOK\', function() {\r\n            $" +
                    "(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').addClass(\'ui-state-disabled\');\r\n        " +
                    "    $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').prop(\'disabled\', true);\r\n        " +
                    "    $(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').addClass(\'ui-state-disabled\');" +
                    "\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').prop(\'disabled\', fal" +
                    "se);\r\n        });\r\n\r\n        function enableDisableOkButton() {\r\n            if ($(" +
                    "\'#addCloudConfigurationForm #displayName\').val().trim() !== \'\' && $(\'#addCloudConfi" +
                    "gurationForm #sites\').val().trim() !== \'\') {\r\n                enableOkButton();\r\n  " +
                    "          }\r\n            else {\r\n                disableOkButton();\r\n            }\r\n " +
                    "       }\r\n\r\n        function enableOkButton() {\r\n            $(\'.ui-dialog .ui-dia" +
                    "log-buttonset #nextToDuplicateDataWarning\').removeClass(\'ui-state-disabled\');\r\n    " +
                    "        $(\'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').removeAttr(" +
                    "\'disabled\');\r\n        }\r\n\r\n        function disableOkButton() {\r\n            $(\'." +
                    "ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').addClass(\'ui-state-dis" +
                    "abled\');\r\n            $(\'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarnin" +
                    "g\').attr(\'disabled\', \'disabled\');\r\n        }\r\n\r\n        function verifyIfTextfield" +
                    "ContainsScriptElement() {\r\n\r\n            if (($(\"#addCloudConfigurationForm #displ" +
                    "ayName\").val().indexOf(\'<script>\') >= 0 && $(\"#addCloudConfigurationForm #displayN" +
                    "ame\").val().indexOf(\'<\\/script>\') >= 0)\r\n                || ($(\"#addCloudConfiguratio" +
                    "nForm #description\").val().indexOf(\'<script>\') >= 0 && $(\"#addCloudConfigurationFor" +
                    "m #description\").val().indexOf(\'<\\/script>\') >= 0)) {\r\n                CustomAlert(\"");

            // The message is HTML-encoded before being placed inside a double-quoted script
            // string, so quotes in it become entities and cannot end that string.
            __w.Write(HttpUtility.HtmlEncode("The use of a SCRIPT element is not allowed."));

            // A field counts as containing a script element only if both the opening and the
            // closing tag appear in it. In that case OK is disabled; otherwise the usual check, a
            // non-empty name and site, decides.
            __w.Write("\");\r\n                disableOkButton();\r\n            } else {\r\n                en" +
                    "ableDisableOkButton();\r\n            }\r\n        }\r\n\r\n        $(document).off(\'cha" +
                    "nge\', \'#addCloudConfigurationForm #displayName\');\r\n        $(document).on(\'change" +
                    "\', \'#addCloudConfigurationForm #displayName\', function () {\r\n            verifyIfT" +
                    "extfieldContainsScriptElement();\r\n        });\r\n\r\n        $(document).off(\'change\'" +
                    ", \'#addCloudConfigurationForm #description\');\r\n        $(document).on(\'change\', \'#" +
                    "addCloudConfigurationForm #description\', function () {\r\n            verifyIfTextfie" +
                    "ldContainsScriptElement();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#add" +
                    "CloudConfigurationForm #sites\');\r\n        $(document).on(\'change\', \'#addCloudConfigu" +
                    "rationForm #sites\', function () {\r\n            verifyIfTextfieldContainsScriptElemen" +
                    "t();\r\n        });\r\n\r\n        $(document).off(\'keyup\', \'#addCloudConfigurationForm #" +
                    "displayName\');\r\n        $(document).on(\'keyup\', \'#addCloudConfigurationForm #display" +
                    "Name\', function () {\r\n            verifyIfTextfieldContainsScriptElement();\r\n        }" +
                    ");\r\n\r\n        $(document).off(\'keyup\', \'#addCloudConfigurationForm #description\');\r" +
                    "\n        $(document).on(\'keyup\', \'#addCloudConfigurationForm #description\', functio" +
                    "n () {\r\n            verifyIfTextfieldContainsScriptElement();\r\n        });\r\n\r\n       " +
                    " $(document).off(\'keyup\', \'#addCloudConfigurationForm #password\');\r\n        $(docum" +
                    "ent).on(\'keyup\', \'#addCloudConfigurationForm #password\', function (e) {\r\n          " +
                    "  if (e.which == 13 && $(\'.ui-dialog .ui-dialog-buttonset #loginButton\').css(\'display" +
                    "\') !== \'none\') {\r\n                $(\'.ui-dialog .ui-dialog-buttonset #loginButton\')." +
                    "trigger(\'click\');\r\n            }\r\n        });\r\n\r\n        $(document).off(\'click\'" +
                    ", \'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\');\r\n        $(document" +
                    ").on(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\', functio" +
                    "n (e) {\r\n            if (!$(this).hasClass(\'ui-state-disabled\')) {\r\n                g" +
                    "etDuplicateInstallations();\r\n            }\r\n        });\r\n\r\n        function getDupl" +
                    "icateInstallations() {\r\n            var siteId = $(\'#sites option:selected\').attr(\'v" +
                    "alue\');\r\n            var siteName = $(\'#sites option:selected\').attr(\'name\');\r\n    " +
                    "        var duplicateCount = 0;\r\n            $.post(\'");

            // getDuplicateInstallations posts the selected option's value as siteId and its name
            // attribute as siteName, each passed through encodeURIComponent.
            __w.Write(LS.General.PathPrefix());

            __w.Write("configuration/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            __w.Write("/");

            __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));

            // With one or more duplicates, the warning replaces the site pane and the text is
            // pluralised: one gives "is an installation", two or more give "are installations".
            // With none, the dialog goes straight to the auto-update step. Checked rows are sent
            // as name + "[stop]" + install key, joined with commas by Array.toString; for example
            // "A[stop]k1,B[stop]k2".
            __w.Write("Actions.aspx?action=getduplicateinstallations\',\r\n" +
                    "                { siteId: encodeURIComponent(siteId), siteName: encodeURIComponent(siteName) },\r\n" +
                    "                function (data) {\r\n" +
                    "                    data = JSON.parse(data);\r\n" +
                    "                    if (data.Error) {\r\n" +
                    "                        if (data.Emsg !== \'\') {\r\n" +
                    "                            setDuplicateInstallationError(data.Emsg);\r\n" +
                    "                        }\r\n" +
                    "                    } else {\r\n" +
                    "                        var duplicateCount = data.ReturnValues.Duplicates.length;\r\n" +
                    "                        applyDuplicateInstallationsFound(data.ReturnValues.Duplicates);\r\n" +
                    "                        if (duplicateCount > 0) {\r\n" +
                    "                            $(\'#loginSucceededField\').hide();\r\n" +
                    "                            $(\'#addCloudConfigurationData\').hide();\r\n" +
                    "                            $(\'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').hide();\r\n" +
                    "                            $(\'.ui-dialog .ui-dialog-titlebar .ui-dialog-title\').text(\'Similar installations in Cloud site\');\r\n" +
                    "                            $(\'#duplicateCloudDataWarning\').show();\r\n" +
                    "                            \r\n" +
                    "                            //$(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').before(\'<a id=\"nextToAutoUpdateButton\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only customDialogButton\"><span class=\"ui-button-text\">Yes</span></a>\');\r\n" +
                    "                            $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\').hide();\r\n" +
                    "                            \r\n" +
                    "                            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').show(); // was .hide()\r\n" +
                    "                            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').prop(\'disabled\', false);\r\n" +
                    "                            if (duplicateCount > 1) {\r\n" +
                    "                                $(\'#installationOrInstallationsPresentSpan\').html(\"are installations \");\r\n" +
                    "                                $(\'#installationOrInstallationsSpan\').html(\"installations \");\r\n" +
                    "                                $(\'#itOrThemSpan\').html(\"them \");\r\n" +
                    "                            } else {\r\n" +
                    "                                $(\'#installationOrInstallationsPresentSpan\').html(\"is an installation \");\r\n" +
                    "                                $(\'#installationOrInstallationsSpan\').html(\"installation \");\r\n" +
                    "                                $(\'#itOrThemSpan\').html(\"it \");\r\n" +
                    "                            }\r\n" +
                    "                            $(\'.selectedSiteSpan\').text(siteName);\r\n" +
                    "                        } else {\r\n" +
                    "                            nextToAutoUpdateButtonEvent();\r\n" +
                    "                        }\r\n" +
                    "                    }\r\n" +
                    "                });\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "        function getSelectedDuplicateInstallationsToRemove() {\r\n" +
                    "            var selected = new Array();\r\n" +
                    "            $(\'#duplicateInstallationTable input[type=\"checkbox\"]:checked\').each(function() {\r\n" +
                    "                var installationToDelete = $(this).attr(\'name\') + \'[stop]\' + $(this).attr(\'value\');\r\n" +
                    "                selected.push(installationToDelete);\r\n" +
                    "            });\r\n" +
                    "            $(\'input[name=selectedDuplicateSiteKeys]\').val(selected.toString());\r\n" +
                    "        }\r\n" +
                    "        function nextToAutoUpdateButtonEvent() {\r\n" +
                    "            $(\'#addCloudConfigurationData\').hide();\r\n" +
                    "            $(\'#duplicateCloudDataWarning\').hide();\r\n" +
                    "            $(\'#enableAutoUpdate\').show();\r\n" +
                    "            $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\').hide();\r\n" +
                    "            $(\'.ui-dialog .ui-dialog-buttonset #nextToDuplicateDataWarning\').hide();\r\n" +
                    "            $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\').hide();\r\n" +
                    "            $(\'.ui-dialog .ui-dialog-titlebar .ui-dialog-title\').text(\'Auto-update scan servers\');\r\n" +
                    "            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').show();\r\n" +
                    "            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').prop(\'disabled\', false);\r\n" +
                    "        }\r\n" +
                    "        function setDuplicateInstallationError(verificationError) {\r\n" +
                    "            $(\'#cloudUserCodeError\').text(verificationError);\r\n" +
                    "            $(\'#cloudUserCodeErrorDiv\').show();\r\n" +
                    "            $(\'#cloudUserCodeSpinner\').hide();\r\n" +
                    "            $(\'#cloudUserCodeDiv\').hide();\r\n" +
                    "        }\r\n" +
                    "        function applyDuplicateInstallationsFound(installations) {\r\n" +
                    "            var table = document.getElementById(\'duplicateInstallationTable\');\r\n" +
                    "            var tbody = table.getElementsByTagName(\'tbody\')[0];\r\n" +
                    "            $.each(installations, function(index, value) {\r\n" +
                    "                var row = tbody.insertRow(0);\r\n" +
                    "                var checkboxCell = row.insertCell(0);\r\n" +
                    "                var installationNameCell = row.insertCell(1);\r\n" +
                    "                var descriptionCell = row.insertCell(2);\r\n" +
                    "                var syncServerCell = row.insertCell(3);\r\n" +
                    "                var statusCell = row.insertCell(4);\r\n" +
                    "                var versionCell = row.insertCell(5);\r\n" +
                    "                var assetCountCell = row.insertCell(6);\r\n" +
                    "                var linkDateCell = row.insertCell(7);\r\n" +
                    "                checkboxCell.id = \'checkboxCell\';\r\n" +
                    "                $(checkboxCell).append($(\'<input type=\"checkbox\"/>\').attr(\'value\', value.InstallKey).attr(\'name\', value.InstallationName));\r\n" +
                    "                $(installationNameCell).append($(\'<div class=\"duplicateCell\"></div>\').text(value.InstallationName));\r\n" +
                    "                installationNameCell.title = value.InstallationName;\r\n" +
                    "                $(descriptionCell).append($(\'<div class=\"duplicateCell\"></div>\').text(value.Description));\r\n" +
                    "                descriptionCell.title = value.Description;\r\n" +
                    "                $(syncServerCell).append($(\'<div class=\"duplicateCell\"></div>\').text(value.SyncServer.ServerName));\r\n" +
                    "                syncServerCell.title = value.SyncServer.ServerName;\r\n" +
                    "                $(statusCell).append($(\'<div class=\"duplicateCell\"></div>\').text(value.Status));\r\n" +
                    "                statusCell.title = value.Status;\r\n" +
                    "                $(versionCell).text(value.SyncServer.Version);\r\n" +
                    "                versionCell.title = value.SyncServer.Version;\r\n" +
                    "                $(assetCountCell).text(value.AssetCount);\r\n" +
                    "                assetCountCell.title = value.AssetCount;\r\n" +
                    "                $(linkDateCell).text(value.LinkDateInUserFormat);\r\n" +
                    "                linkDateCell.title = value.LinkDateInUserFormat;\r\n" +
                    "            });\r\n" +
                    "\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "        function setCheckboxCheckedMessage() {\r\n" +
                    "            var checkboxes = $(\'#duplicateInstallationTable input[type=\"checkbox\"]:checked\');\r\n" +
                    "            if (checkboxes.length === 0) {\r\n" +
                    "                $(\'#checkboxCheckedMessage\').hide();\r\n" +
                    "            } else {\r\n" +
                    "                $(\'#checkboxCheckedCount\').text(checkboxes.length.toString());\r\n" +
                    "                $(\'#checkboxCheckedMessage\').show();\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "\r\n" +
                    "        $(document).off(\'change\', \'#duplicateInstallationTable input[type=\"checkbox\"]\');\r\n" +
                    "        $(document).on(\'change\', \'#duplicateInstallationTable input[type=\"checkbox\"]\', function() {\r\n" +
                    "            var checkboxes = $(\'#duplicateInstallationTable input[type=\"checkbox\"]\');\r\n" +
                    "            for (var i = 0; i < checkboxes.length; i++) {\r\n" +
                    "                checkboxes[i].addEventListener(\'change\', setCheckboxCheckedMessage, false);\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "    </script>\r\n" +
                    "    \r\n" +
                    "    ");

            // Index 3 is the cloud configuration form. Its four children are rendered through that
            // form's own delegate.
            parameterContainer.Controls[3].RenderControl(__w);
                
            __w.Write("\r\n");

    }

        }
        
        /// <summary>
        /// The base initialization runs first, then the control tree is built, and then the shared
        /// dependency list from the constructor is registered. The tree must exist before
        /// rendering, which uses fixed child indexes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value that identifies this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1984022927;
        }
        
        /// <summary>
        /// Passes the request straight to the base Page pipeline, which runs FrameworkInitialize
        /// and later rendering through the delegates set above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
