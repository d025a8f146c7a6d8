    /*
     * Renders the pop-up dialog bodies for linking this installation with a cloud site. It picks
     * one of four fragments from the action request value, and only on a non-postback request:
     * unlink confirmation, retry-initial-push confirmation, prerequisite checks, or the
     * add-configuration login flow. The first constructor call stores the file dependencies in
     * static fields, and FrameworkInitialize then builds a control tree of four forms in a fixed
     * order that the main render method reaches by index. Each form writes its body through a
     * render delegate: static markup, HTML-encoded values and embedded script that polls
     * Actions.aspx endpoints with timers. Child inputs of the add-configuration form are likewise
     * rendered by position.
     */
    #pragma warning disable 1591

    namespace ASP {
    
    
    /// <summary>
    /// configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx
    /// </summary>
    public class configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx : global::configuration_LinkWithCloudSite_LinkWithCloudSiteActions, System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState {
        
        #pragma warning disable 0414

        /// <summary>
        /// Static, so it is shared by every instance of the page in the application domain. The
        /// first constructor sets it to true after building the dependency list, and later
        /// constructors then skip that block. It starts false, which is why the very first request
        /// pays for building the list.
        /// </summary>
        private static bool __initialized = false;

        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returned in the first constructor, and
        /// FrameworkInitialize hands it back unchanged to AddWrappedFileDependencies on every
        /// request. It is typed as object because it only travels between those two base-class
        /// calls. It stays null until the first constructor's initialization block has run.
        /// </summary>
        private static object __fileDependencies;

        #pragma warning restore 0414

        /// <summary>
        /// Every instance gets the app-relative path of the markup file. Only the first instance,
        /// while the static flag is still false, builds the two-entry dependency list, which ties
        /// the page to changes in its markup file and code file. Later instances reuse the stored
        /// list, so the constructor does no further work.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx() {
            this.AppRelativeVirtualPath = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx";
            // The flag is set only at the end of the block, after the wrapped list has been
            // stored. A false flag therefore always leads to building and storing the list before
            // anything reads __fileDependencies in FrameworkInitialize.
            if ((global::ASP.configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__initialized == false)) {
                string[] dependencies;
                // Two entries: index 0 is the markup file and index 1 its code file. Both use the
                // same app-relative "~/" form as AppRelativeVirtualPath above.
                dependencies = new string [2];
                dependencies[0] = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx";
                dependencies[1] = "~/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx.cs";
                // GetWrappedFileDependencies turns the plain path array into the object that
                // AddWrappedFileDependencies expects. Storing it statically means the array is
                // built once, not once per request.
                global::ASP.configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Builds the unlink confirmation form: a post form with multipart encoding, the
        /// frmConfigPopup class and a 435 pixel width. It has no child controls, so its whole body
        /// comes from the render delegate set below. It is the first form added to the page tree,
        /// so the main render method reaches it as Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlconfirmunlinkinstallationForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Stores the new form in the page's confirmunlinkinstallationForm member before
            // configuring it, so other page code can reach the same instance that is added to the
            // tree.
            this.confirmunlinkinstallationForm = @__ctrl;

            #line default
            #line hidden
            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // The ID becomes the form element's id in the output. The page's CSS and jQuery
            // selectors refer to form ids like this one, so renaming it would detach them.
            @__ctrl.ID = "confirmunlinkinstallationForm";

            #line default
            #line hidden
            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // The hidden keepdata input written by the render delegate lives inside this form.
            // Posting with multipart encoding sends that field, with its value "0" or "1", in the
            // request body when the form is submitted.
            @__ctrl.Method = "post";

            #line default
            #line hidden
            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Enctype = "multipart/form-data";

            #line default
            #line hidden
            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            #line default
            #line hidden
            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");

            #line default
            #line hidden
            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // From here on the form calls __RenderconfirmunlinkinstallationForm to write its inner
            // content instead of rendering children on its own. The form has no children, so that
            // delegate is the only source of its markup.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderconfirmunlinkinstallationForm));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
        /// <summary>
        /// Writes two alternative prompts and one hidden field. The first span asks for
        /// confirmation. The second span starts hidden and asks whether to keep or delete the data
        /// on the cloud site; the confirmUnsyncButton click handler written by the main render
        /// swaps the two spans. The keepdata input starts at "0", and the Keep Data handler sets it
        /// to "1" before it triggers OK. Delete Data therefore submits 0 and Keep Data submits 1.
        /// </summary>
        private void @__RenderconfirmunlinkinstallationForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <span id=\"confirmUnlinkText\">Are you sure you want to ");

            
            #line 115 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // The verb-and-noun phrase comes from a constant and is HTML-encoded, so characters
            // such as < or & inside it appear as text rather than being read as markup.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteUnlinkVerbAndParticularNoun));

            
            #line default
            #line hidden
            // keepDataText is written with display none. Nothing on the server shows it; only the
            // Confirm click handler in the unlink script reveals it, at the same moment it hides
            // confirmUnlinkText.
            @__w.Write("?</span>\r\n        <span id=\"keepDataText\" style=\"display: none;\">Do you want to keep" +
                    " this installation\'s data in ");

            
            #line 116 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteAndParticularNoun));

            
            #line default
            #line hidden
            // The keepdata field is found by both id and name. Its default value of "0" is what
            // gets sent unless the Keep Data handler has changed it first.
            @__w.Write(" or delete it? Whichever option you choose, your data will remain in your local " +
                    "Ralvorix installation.</span>\r\n        <input type=\"hidden\" id=\"keepdata\" nam" +
                    "e=\"keepdata\" value=\"0\"/>\r\n    ");

        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the retry-initial-push confirmation form with the same post method, multipart
        /// encoding, popup class and 435 pixel width as the unlink form. It is added second to the
        /// page tree, so the main render reaches it as Controls[1].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlconfirmretryinitialpushForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Keeps a reference to the form in the confirmretryinitialpushForm member of the page,
            // matching how every form in this page is exposed.
            this.confirmretryinitialpushForm = @__ctrl;

            #line default
            #line hidden
            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.ID = "confirmretryinitialpushForm";

            #line default
            #line hidden
            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Method = "post";

            #line default
            #line hidden
            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Enctype = "multipart/form-data";

            #line default
            #line hidden
            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            #line default
            #line hidden
            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 435px;");

            #line default
            #line hidden
            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Sets __RenderconfirmretryinitialpushForm as the body writer. The form has no child
            // controls, so this delegate supplies its entire content.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderconfirmretryinitialpushForm));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
        /// <summary>
        /// Writes a single confirmation sentence that names the cloud platform through an encoded
        /// constant. No input elements are written, so submitting this form carries no field of its
        /// own.
        /// </summary>
        private void @__RenderconfirmretryinitialpushForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <span>Are you sure you want to retry the initial push to ");

            
            #line 129 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

            
            #line default
            #line hidden
            @__w.Write(" right now?</span>\r\n    ");

        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the prerequisite-check form, 460 pixels wide, added third and reached as
        /// Controls[2] by the main render. Unlike the other three forms it sets neither Method nor
        /// Enctype, so HtmlForm's defaults apply. Its script talks to the server through $.post
        /// calls rather than a form submit.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlCheckPrerequisitesForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

            #line 142 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Exposes the form through the page's CheckPrerequisitesForm member. The same id is
            // the prefix of almost every jQuery selector in the prerequisite script.
            this.CheckPrerequisitesForm = @__ctrl;

            #line default
            #line hidden
            
            #line 142 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.ID = "CheckPrerequisitesForm";

            #line default
            #line hidden
            
            #line 142 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            #line default
            #line hidden
            
            #line 142 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 460px;");

            #line default
            #line hidden
            
            #line 142 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Sets __RenderCheckPrerequisitesForm as the body writer. The form has no child
            // controls, so all of its markup comes from that method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderCheckPrerequisitesForm));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 142 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
        /// <summary>
        /// Writes two panes: a sync-server selector and a prerequisite table. Which pane shows
        /// first depends on the same two inputs, the changeserver request value and the number of
        /// scan servers. Example: changeserver absent with one server hides the selector,
        /// preselects that server and shows the table. changeserver "1", or two or more servers,
        /// shows the selector and hides the table until Next is pressed.
        /// </summary>
        private void @__RenderCheckPrerequisitesForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"selectSyncServerFormPart\" ");

            
            #line 147 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// Request["changeserver"] is null when the value is absent, and null != "1" is true, so an absent
// value counts as not changing server. The selector is hidden only when a first-time link has
// exactly one server, because that server is preselected below and there is nothing to choose.
// With zero servers the count test fails, so the selector stays visible.
if (Request["changeserver"] != "1" && ViewModel.ScanServers.Count == 1) {

            
            #line default
            #line hidden
            @__w.Write("style=\"display: none;\"");

            
            #line 147 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                         
            }

            
            #line default
            #line hidden
            @__w.Write(">\r\n            ");

            
            #line 148 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// A value of "1" means the sync server of an existing link is being switched, so the text talks
// about a new server taking over from the old one. Any other value, including none, gets the
// first-link wording.
if (Request["changeserver"] == "1") {

            
            #line default
            #line hidden
            @__w.Write("\r\n                <p>Which server would you like to use as your new sync server?</p>\r" +
                    "\n                <p>This server will be responsible for syncing your data with ");

            
            #line 150 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                        
  @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform)); 
            
            #line default
            #line hidden
            @__w.Write(". Your new sync server will take over the sync from the old server, from this poin" +
                    "t onward.</p>\r\n                <p style=\"font-weight: bold;\">Your new sync serv" +
                    "er</p>\r\n            ");

            
            #line 152 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
} else {

            
            #line default
            #line hidden
            @__w.Write("\r\n                <p>To ");

            
            #line 154 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                  
  @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun)); 
            
            #line default
            #line hidden
            @__w.Write(", you must choose a sync server. This server will be responsible for syncing all" +
                    " of your data with ");

            
            #line 154 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                                                                        
  @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform)); 
            
            #line default
            #line hidden
            @__w.Write(".</p>\r\n                <p style=\"font-weight: bold;\">Your sync server</p>\r\n      " +
                    "      ");

            
            #line 156 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
}

            
            #line default
            #line hidden
            // The "None selected..." option has an empty value, so the select's value is the empty
            // string until a server is picked. The change handler in the prerequisite script keeps
            // Next disabled while the value is empty.
            @__w.Write("\r\n\r\n            <select id=\"scanServerSelect\" name=\"scanServerSelect\" class=\"requir" +
                    "ed\">\r\n                <option value=\"\">None selected...</option>\r\n          " +
                    "      ");

            
            #line 160 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                 // Writes one option per scan server. ScanServers must be non-null here; an empty
                 // list writes only the placeholder option.
                 foreach (LS.Models.ScanServer scanServer in ViewModel.ScanServers) {

            
            #line default
            #line hidden
            @__w.Write("\r\n                    <option value=\"");

            
            #line 161 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                            
                        // Value and visible text are both the encoded ServerName. The name read
                        // from #scanServerSelect and posted as servername is therefore exactly the
                        // name the user sees.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));

            
            #line default
            #line hidden
            @__w.Write("\" ");

            
            #line 161 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                        
                        // Same test as the pane-hiding condition above. When the selector is
                        // hidden, its single server is marked selected, so the script's reads of
                        // #scanServerSelect return that server's name even though the user never
                        // chose it.
                        if (Request["changeserver"] != "1" && ViewModel.ScanServers.Count == 1) { 

            
            #line default
            #line hidden
            @__w.Write("selected=\"selected\"");

            
            #line 161 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                   
                        } 

            
            #line default
            #line hidden
            @__w.Write(">");

            
            #line 161 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));

            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                ");

            
            #line 162 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                    } 

            
            #line default
            #line hidden
            @__w.Write("\r\n            </select>\r\n        </div>\r\n        <div id=\"showPrerequisitesFor" +
                    "mPart\" ");

            
            #line 166 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// Nearly the inverse of the selector test, but the two differ when there are no servers. With zero
// servers and no changeserver value, neither test hides its pane, so the selector and the table
// are both visible.
if (Request["changeserver"] == "1" || ViewModel.ScanServers.Count > 1) { 

            
            #line default
            #line hidden
            @__w.Write("style=\"display: none;\"");

            
            #line 166 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                            
                            }

            
            #line default
            #line hidden
            // prerequisiteInfo, prerequisiteError and prerequisiteSuccess are three status lines.
            // Only the info line is visible at first. retryPrerequisiteChecks shows info and hides
            // error, and finishPrerequisiteChecks shows either success or error, depending on the
            // counts.
            @__w.Write(">\r\n            <p id=\"prerequisiteInfo\">Checks are being run to determine if" +
                    " your Ralvorix installation can ");

            
            #line 167 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                    
 @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun)); 
            
            #line default
            #line hidden
            @__w.Write(". Please wait. This may take a few moments.</p>\r\n            <p id=\"prerequisiteE" +
                    "rror\" style=\"color: #ff0000; font-weight: bold; display: none;\">One or more prere" +
                    "quisites for ");

            
            #line 168 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                     
@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkingAndNonParticularNoun)); 
            
            #line default
            #line hidden
            @__w.Write(" are not yet met. Please resolve the issues mentioned below and retry the prereq" +
                    "uisite checks afterward.</p>\r\n            <p id=\"prerequisiteSuccess\" style=\"col" +
                    "or: #43A047; font-weight: bold; display: none;\">All good! Your installation is read" +
                    "y to ");

            
            #line 169 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                                                                            
@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteLinkAndNonParticularNoun)); 
            
            #line default
            #line hidden
            @__w.Write(". Hit Next to proceed.</p>\r\n            <table cellspacing=\"0\" cellpadding=\"0\" s" +
                    "tyle=\"margin-left: -19px; width: 515px;\">\r\n                <tbody>\r\n              " +
                    "      ");

            
            #line 172 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                         // i drives the row striping. Because it starts at 1 and is
                         // pre-incremented, the first prerequisite sees i = 2. Example: rows 1, 2
                         // and 3 see i = 2, 3 and 4, so the first and third rows carry class "ne"
                         // and the second does not.
                         int i = 1;
                        // Each prerequisite writes two table rows: a status row with id
                        // "prerequisite" followed by its Number, and a hidden failure row right
                        // after it. The script finds status rows by that id and reaches the
                        // failure row with next(), so the pair must stay adjacent and in this
                        // order.
                        foreach (LS.Models.PrerequisiteObject prerequisiteObject in ViewModel.PrerequisitesList) {

            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr id=\"prerequisite");

            
            #line 174 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               
                        // The Number forms the row id that checkPrerequisiteResults matches
                        // against the first element of each AddedRows entry. A result whose number
                        // has no row here is counted as a success without any icon changing.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(prerequisiteObject.Number));

            
            #line default
            #line hidden
            @__w.Write("\" ");

            
            #line 174 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                              
                        // The increment sits inside the condition, so it runs exactly once per
                        // prerequisite whether or not the class attribute is written.
                        if ((++i) % 2 == 0) { 

            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");

            
            #line 174 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                            
                        } 

            
            #line default
            #line hidden
            @__w.Write(">\r\n                            <td style=\"padding: 10px 20px; width: 400px;" +
                    "\">\r\n                                <b>");

            
            #line 175 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                               
                                // The prerequisite name is HTML-encoded and shown in bold in the
                                // first cell of the status row.
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(prerequisiteObject.Name));

            
            #line default
            #line hidden
            @__w.Write("</b>\r\n                            </td>\r\n                            <td style" +
                    "=\"padding: 10px;\">\r\n                                <img alt=\"\" width=\"16\" heig" +
                    "ht=\"16\" src=\"");

            
            #line 178 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                        
                                    // Three icons share one cell: a spinner, shown while
                                    // verifying, and check and cross icons that start hidden.
                                    // setSuccess and setFailure each leave one of them visible,
                                    // while setDependencyFailure hides all three. PathPrefix is
                                    // written before each relative image path so the path resolves
                                    // from wherever the page is served.
                                    @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("img/spinner.gif\" class=\"prerequisiteVerifying\"/>\r\n                             " +
                    "   <img alt=\"\" width=\"16\" height=\"16\" src=\"");

            
            #line 179 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                        
                                    @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/check-circle.png\" class=\"prerequisiteSuccess\" style=\"display: none;\"/>\r" +
                    "\n                                <img alt=\"\" width=\"16\" height=\"16\" src=\"");

            
            #line 180 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                        
                                    @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/cross-circle.png\" class=\"prerequisiteFailure\" style=\"display: none;\"/" +
                    ">\r\n                            </td>\r\n                            <td style=" +
                    "\"padding: 10px 20px 10px 10px;\">\r\n                                <img class" +
                    "=\"infoType popup\" style=\"cursor: help;\" src=\"");

            
            #line 183 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                     
                                        @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            // The rel attribute joins a fixed marker and the encoded prerequisite Number with
            // "||", so each row's info icon carries that row's number.
            @__w.Write("images/unknown16.png\" rel=\"cloudp||");

            
            #line 183 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(prerequisiteObject.Number));

            
            #line default
            #line hidden
            @__w.Write("\" width=\"16\" height=\"16\">\r\n                            </td>\r\n                  " +
                    "      </tr>\r\n                        <tr class=\"prerequisiteFailure");

            
            #line 185 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                    
                        // Uses the i value already incremented for this prerequisite's status row,
                        // without incrementing it again. The failure row therefore gets the same "
                        // ne" stripe as the status row directly above it.
                        if (i % 2 == 0) {

            
            #line default
            #line hidden
            @__w.Write(" ne");

            
            #line 185 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                            
                        }

            
            #line default
            #line hidden
            // The failure row starts hidden. setFailure and setDependencyFailure show it, and each
            // reveals only one of the two description divs inside it.
            @__w.Write("\" style=\"display: none;\">\r\n                            <td colspan=\"3\" style" +
                    "=\"color: #ff0000; padding: 0px 20px 10px 20px; margin-top: -5px;\">\r\n              " +
                    "                  <div class=\"prerequisiteFailureDescription\">");

            
            #line 189 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                        @__w.Write(prerequisiteObject.ErrorMessage);

            
            #line default
            #line hidden
            @__w.Write("</div>\r\n                                <div class=\"dependencyFailureDescription" +
                    "\" style=\"display: none; color: #b6b6b6;\">");

            
            #line 190 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                                                                // Written once per row but shown only when a
                                                                                                                                                                                // result's status is "2", through
                                                                                                                                                                                // setDependencyFailure, in place of the
                                                                                                                                                                                // prerequisite's own error message.
                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.Cloud.ItAssetDataPlatformPrerequisite.DependencyFailureDescription));

            
            #line default
            #line hidden
            @__w.Write("</div>\r\n                            </td>\r\n                        </tr>\r\n      " +
                    "              ");

            
            #line 193 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                    }

            
            #line default
            #line hidden
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n   ");

        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the installation-name text box: required, limited to 40 characters, with the
        /// nospecialsigns class. It is the first child of the add-configuration form and is
        /// rendered there as Controls[0]. enableDisableOkButton requires its trimmed value to be
        /// non-empty before Next is enabled.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControldisplayName() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();

            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Exposes the box as the page's displayName member. Its ID is also displayName, which
            // is the id the script uses to read it.
            this.displayName = @__ctrl;

            #line default
            #line hidden
            
            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");

            #line default
            #line hidden
            
            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Name = "displayName";

            #line default
            #line hidden
            
            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.ID = "displayName";

            #line default
            #line hidden
            
            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("required", "true");

            #line default
            #line hidden
            
            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");

            #line default
            #line hidden
            
            #line 207 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // MaxLength becomes the input's maxlength attribute, so the 40-character limit is
            // applied by the browser while the user types.
            @__ctrl.MaxLength = 40;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the description text box, the second child of the add-configuration form,
        /// rendered as Controls[1]. It has no required attribute and takes up to 1000 characters.
        /// The script checks it for script tags on change and keyup, but enableDisableOkButton does
        /// not look at it, so leaving it empty still allows Next.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControldescription() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();

            #line 209 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            this.description = @__ctrl;

            #line default
            #line hidden
            
            #line 209 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");

            #line default
            #line hidden
            
            #line 209 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Name = "description";

            #line default
            #line hidden
            
            #line 209 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.ID = "description";

            #line default
            #line hidden
            
            #line 209 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");

            #line default
            #line hidden
            
            #line 209 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // The 1000-character limit is applied by the browser through the maxlength attribute,
            // as with the name box.
            @__ctrl.MaxLength = 1000;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the auto-update checkbox, the third child of the add-configuration form, rendered
        /// as Controls[2] inside the enableAutoUpdate pane.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__BuildControlenableAutoUpdateCheckbox() {
            global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputCheckBox();

            #line 301 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            this.enableAutoUpdateCheckbox = @__ctrl;

            #line default
            #line hidden
            
            #line 301 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "checkbox");

            #line default
            #line hidden
            
            #line 301 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Name = "enableAutoUpdateCheckbox";

            #line default
            #line hidden
            
            #line 301 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.ID = "enableAutoUpdateCheckbox";

            #line default
            #line hidden
            
            #line 301 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Starts checked, so auto-update stays on unless the user clears the box.
            @__ctrl.Checked = true;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the add-configuration form, 500 pixels wide, added fourth and reached as
        /// Controls[3]. It is the only form with child controls: the name box, the description box
        /// and the checkbox, attached in that order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControladdCloudConfigurationForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Exposes the form as the page's addCloudConfigurationForm member. Its id prefixes the
            // selectors that the login-flow script uses for the name, description and sites
            // fields.
            this.addCloudConfigurationForm = @__ctrl;

            #line default
            #line hidden
            
            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.ID = "addCloudConfigurationForm";

            #line default
            #line hidden
            
            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Method = "post";

            #line default
            #line hidden
            
            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            @__ctrl.Enctype = "multipart/form-data";

            #line default
            #line hidden
            
            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

            #line default
            #line hidden
            
            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 500px;");

            #line default
            #line hidden
            // The three children are attached with AddParsedSubObject in a fixed order. The render
            // delegate writes them as indexes 0, 1 and 2, so inserting or reordering one here
            // changes what each index renders.
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl1;
            @__ctrl1 = this.@__BuildControldisplayName();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl2;
            @__ctrl2 = this.@__BuildControldescription();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl3;
            @__ctrl3 = this.@__BuildControlenableAutoUpdateCheckbox();
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Even with children present, the form's body comes only from this delegate. The
            // delegate places each child at its spot in the table markup by calling RenderControl
            // on it by index.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderaddCloudConfigurationForm));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 177 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
        /// <summary>
        /// Writes the login wait pane, the hidden site fields and the hidden auto-update pane. The
        /// server-side ViewModel.Error decides the first view. When it is empty, the spinner and
        /// user-code text show. When it is non-empty, both are hidden and the error div shows the
        /// encoded message. Example: Error "Timed out" gives display none on the spinner and code
        /// div, and a visible red "Timed out".
        /// </summary>
        private void @__RenderaddCloudConfigurationForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div id=\"addCloudConfigurationData\">\r\n            <div id=\"waitForLogin" +
                    "Pane\">\r\n                <div id=\"cloudUserCodeSpinner\" style=\"margin: auto; w" +
                    "idth: 16px; margin-bottom: 5px;");

            
            #line 183 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// A non-empty Error hides the spinner, because no login is being waited for in that case.
if (!string.IsNullOrEmpty(ViewModel.Error)) { 

            
            #line default
            #line hidden
            @__w.Write("display: none;");

            
            #line 183 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                         
                        }

            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <img alt=\"\" src=\"");

            
            #line 184 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                
                                @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("img/spinner.gif\" width=\"16\" height=\"16\"/>\r\n                </div>\r\n            " +
                    "    <div id=\"cloudUserCodeDiv\" ");

            
            #line 186 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// The same Error test hides the user-code text, so a failed start shows only the error and the
// retry button.
if (!string.IsNullOrEmpty(ViewModel.Error)) { 

            
            #line default
            #line hidden
            @__w.Write("style=\"display: none;\"");

            
            #line 186 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                         
                    }

            
            #line default
            #line hidden
            @__w.Write(">\r\n                    <span>Waiting for a successful login with user code <b id=\"cloudUserCode\">");

            
            #line 187 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                             
                            // The user code is HTML-encoded into the bold element. The
                            // getverification handler later replaces this text when a new code is
                            // issued.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.UserCode));

            
            #line default
            #line hidden
            @__w.Write("</b> in another tab or window.</span><br/>\r\n                    <span>If a new tab o" +
                    "r window didn\'t open automatically, click <a href=\"");

            
            #line 188 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                            
                            // The link is LoginEndPoint followed by "/activate?user_code=" and the
                            // encoded user code. The getverification handler rewrites this href in
                            // the same way whenever a new code arrives.
                            @__w.Write(ViewModel.LoginEndPoint);

            
            #line default
            #line hidden
            @__w.Write("/activate?user_code=");

            
            #line 188 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                    
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.UserCode));

            
            #line default
            #line hidden
            @__w.Write("\" id=\"cloudUserCodeLink\" target=\"_blank\" style=\"text-decoration: underline;\">here" +
                    "</a> to open it manually.</span>\r\n                    <span>(Ensure your browse" +
                    "r allows pop-ups from this page.)</span>\r\n                </div>\r\n               " +
                    " <div id=\"cloudUserCodeErrorDiv\" style=\"color: #ff0000;");

            
            #line 191 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
 // The opposite test to the two above: the error div is hidden exactly when Error is null or
 // empty.
 if (string.IsNullOrEmpty(ViewModel.Error)) { 

            
            #line default
            #line hidden
            @__w.Write("display: none;");

            
            #line 191 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                          }

            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <center id=\"cloudUserCodeError\">");

            
            #line 192 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Error));

            
            #line default
            #line hidden
            // Two buttons sit in the same spot: the real retry link, and a disabled look-alike
            // with a small spinner. The openNewCloudLoginTab handler swaps them while a new code
            // is requested and swaps them back when the response arrives. The look-alike's click
            // handler only cancels navigation.
            @__w.Write("</center>\r\n                </div>\r\n                <br class=\"clear\"/>\r\n      " +
                    "          <center><a href=\"#\" class=\"btn\" id=\"openNewCloudLoginTab\">Retry logi" +
                    "n with a new user code</a></center>\r\n                <center><a href=\"#\" class" +
                    "=\"btn disabled\" id=\"openNewCloudLoginTabFake\" style=\"display: none;\"><img alt=" +
                    "\"\" src=\"");

            
            #line 195 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                              
                                                                        @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            // Every site-field row carries loginSucceededField and stays hidden until
            // getLoginVerification reports success. Until then only the wait pane is visible.
            @__w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\"/>&nbsp;Requesting new login attem" +
                    "pt...</a></center>\r\n            </div>\r\n            <table cellspacing=\"1\" cell" +
                    "padding=\"1\" id=\"cloudConfigTable\">\r\n                <tbody>\r\n                   " +
                    " <tr class=\"loginSucceededField\" style=\"display: none;\">\r\n                      " +
                    "  <td>\r\n                            <label for=\"displayName\">Installation: </lab" +
                    "el>\r\n                        </td>\r\n                        <td>\r\n               " +
                    "             ");

            
            #line 206 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                           // Controls[0] of this form is the name box from
                                           // __BuildControldisplayName; this call places it inside
                                           // the table cell.
                                           parameterContainer.Controls[0].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                        <td>\r\n              " +
                    "              <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

            
            #line 210 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                        
                                        @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This name will be used to i" +
                    "dentify this installation in ");

            
            #line 210 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

            
            #line default
            #line hidden
            @__w.Write(".\" />\r\n                        </td>\r\n                        <td></td>\r\n    " +
                    "                </tr>\r\n                    <tr class=\"loginSucceededField\" s" +
                    "tyle=\"display: none;\">\r\n                        <td>\r\n                           " +
                    " <label for=\"description\">Description: </label>\r\n                        </td>" +
                    "\r\n                        <td>\r\n                            ");

            
            #line 219 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                             // Controls[1] is the description box from
                                             // __BuildControldescription, placed in its cell here.
                                             parameterContainer.Controls[1].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                        <td>\r\n                 " +
                    "           <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

            
            #line 223 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                        
                                        @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This description will be use" +
                    "d to identify this installation in ");

            
            #line 223 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

            
            #line default
            #line hidden
            // The sites select is written empty, and applySitesFound fills it. More than one site
            // adds an empty "None selected..." option first. Exactly one site is preselected. Zero
            // sites turns the list red, adds an empty "No Valid Sites Available" option and shows
            // the refresh and create links. Example: one site yields a non-empty value, so a
            // filled name box enables Next at once.
            @__w.Write(".\" />\r\n                        </td>\r\n                        <td></td>\r\n     " +
                    "               </tr>\r\n                    <tr class=\"loginSucceededField\" s" +
                    "tyle=\"display: none;\">\r\n                        <td>\r\n                           " +
                    " <label for=\"sites\">Site: </label>\r\n                        </td>\r\n              " +
                    "          <td>\r\n                            <select title=\"sites\" id=\"sites\" n" +
                    "ame=\"sites\" class=\"required\"></select>\r\n                        </td>\r\n         " +
                    "               <td>\r\n                            <img class=\"infoImageBalloon\" st" +
                    "yle=\"cursor: help;\" src=\"");

            
            #line 232 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                       
                                        @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This is the ");

            
            #line 232 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSite));

            
            #line default
            #line hidden
            @__w.Write(" this installation will sync with. Your installation can sync with an empty site or" +
                    " a site that has other installations in it.\" />\r\n                        </td>\r\n" +
                    "                        <td>\r\n                            <img id=\"refreshSiteL" +
                    "ist\" style=\"cursor: pointer; margin-left: 5px;\" src=\"");

            
            #line 235 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                             
                                             @__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            // The refresh image and the Create Site link start visible. applySitesFound hides both
            // once at least one site is found and shows them again when none are.
            @__w.Write("images/refresh.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n              " +
                    "              <span id=\"infoSpacing\">&nbsp;</span><a id=\"createSiteLink\" href=" +
                    "\"");

            
            #line 236 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                         
                                                                // The Create Site link is LecWebsite followed by
                                                                // "/create-site" and opens in a new tab. After
                                                                // creating a site there, the user can press refresh
                                                                // to repost getsites.
                                                                @__w.Write(ViewModel.LecWebsite);

            
            #line default
            #line hidden
            // The auto-update pane starts hidden. The nextToAutoUpdateButton handler shows it
            // after hiding the configuration data, but only when that button lacks the
            // ui-state-disabled class. The handler also retitles the dialog and shows and enables
            // the OK button.
            @__w.Write("/create-site\" target=\"_blank\" style=\"width: 95px; cursor: pointer;\">Create Site<" +
                    "/a>\r\n                        </td>\r\n                    </tr>\r\n                " +
                    "</tbody>\r\n            </table>\r\n        </div>\r\n        <div id=\"enableAutoUpd" +
                    "ate\" style=\"display:none;\">\r\n            <p>Would you like to enable auto-update?" +
                    " This feature keeps your Ralvorix installation compatible with ");

            
            #line 241 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                             
@__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform)); 
            
            #line default
            #line hidden
            @__w.Write(".</p>\r\n            <p>It is strongly recommended to enable auto-update to prevent s" +
                    "ync issues.</p>\r\n            <table>\r\n                <tr>\r\n     " +
                    "               <td>    \r\n                        ");

            
            #line 245 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                   // Controls[2] is the auto-update checkbox, written into the
                                   // first cell of the pane's table.
                                   parameterContainer.Controls[2].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                    <td>\r\n                    " +
                    "    <label for=\"enableAutoUpdateCheckbox\">Automatically keep my scan servers up-" +
                    "to-date. <a href=\"https://www.ralvorix.com/knowledgebase/ralvorix-auto-update/" +
                    "\" target=\"_blank\">Learn more</a></label>\r\n                    </td>\r\n            " +
                    "    </tr>\r\n            </table>\r\n        </div>\r\n    ");

        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the page's own tree. It switches off view state, calls InitializeCulture, and
        /// adds the four forms in order, so Controls[0] to Controls[3] in the render method are the
        /// unlink, retry-push, prerequisite and add-configuration forms. It then hands page
        /// rendering to __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx @__ctrl) {

            #line 67 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            
	
	// With view state off, the controls' state is not carried in a hidden field between requests.
	// The dialogs pass their data through posted fields and $.post calls instead.
	this.EnableViewState = false;
	// InitializeCulture runs here as the first step of building the tree, before any form exists.
	this.InitializeCulture();

            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlconfirmunlinkinstallationForm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Each form is attached to the page in build order. The index each one gets here is
            // the index the render method uses, so this sequence and the Controls[n] calls must
            // change together.
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlconfirmretryinitialpushForm();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlCheckPrerequisitesForm();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.@__BuildControladdCloudConfigurationForm();
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line 67 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // The page body is written by __Render__control1, which renders at most one of the
            // four forms. The others stay in the tree but are never written.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));

            #line default
            #line hidden
        }
        
        #line 81 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
        /// <summary>
        /// Chooses one fragment from Request["action"] and writes its styles, its script and the
        /// matching form. Every branch also requires a non-postback request. On a postback, or with
        /// an action that is missing or matches none of the four, no branch runs and the page body
        /// is empty. The comparisons are case-sensitive and tested in order, so at most one
        /// fragment is written.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 81 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                    
        
            // Unlink branch. Its script hides the dialog's OK button, relabels it Delete Data and
            // inserts a Confirm button. Confirm swaps the prompt text, removes Cancel, shows OK
            // again and adds a Keep Data button. Keep Data sets keepdata to "1", then triggers OK.
            // Clicking OK marks both OK and Keep Data as disabled.
            if (Request["action"] == "confirmunlinkinstallation" && !IsPostBack) { 

            
            #line default
            #line hidden
            // Each handler is bound through $(document).on, right after an off call with the same
            // event and selector. When this fragment is loaded into the same document again, the
            // off call removes the earlier delegated handler, so one click does not run the
            // handler twice.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n    " +
                    "        color: #ffffff;\r\n            background: #0571A6;\r\n            border" +
                    ": solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius" +
                    ": 3px 3px 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35" +
                    ";\r\n            font-weight: 700;\r\n        }\r\n        #confirmUnsyncButton {\r\n" +
                    "            width: 73px;\r\n        }\r\n        #keepButton {\r\n            width: " +
                    "90px;\r\n        }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n        " +
                    "$(document).ready(function () {\r\n            $(\'.ui-dialog #dialogOK > span\').t" +
                    "ext(\"Delete Data\");\r\n            $(\'.ui-dialog #dialogOK\').hide();\r\n            $" +
                    "(\'.ui-dialog #dialogOK\').after(\'<a id=\"confirmUnsyncButton\" class=\"ui-button ui" +
                    "-widget ui-state-default ui-corner-all ui-button-text-only customDialogButton\"><sp" +
                    "an class=\"ui-button-text\">Confirm</span></a>\');\r\n        });\r\n\r\n        $(docum" +
                    "ent).off(\'click\', \'#confirmUnsyncButton\');\r\n        $(document).on(\'click\', \'#co" +
                    "nfirmUnsyncButton\', function(e) {\r\n            e.preventDefault();\r\n            $" +
                    "(\'#confirmUnlinkText\').hide();\r\n            $(\'#keepDataText\').show();\r\n           " +
                    " $(\'#confirmUnsyncButton\').remove();\r\n            $(\'.ui-dialog #dialogCancel\').rem" +
                    "ove();\r\n            $(\'.ui-dialog #dialogOK\').show().after(\'<a id=\"keepButton\" c" +
                    "lass=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only custom" +
                    "DialogButton\"><span class=\"ui-button-text\">Keep Data</span></a>\');\r\n        });\r" +
                    "\n\r\n        $(document).off(\'click\', \'#keepButton\');\r\n        $(document).on(\'cl" +
                    "ick\', \'#keepButton\', function (e) {\r\n            e.preventDefault();\r\n          " +
                    "  $(\'#keepdata\').val(\'1\');\r\n            $(this).attr(\'disabled\', \'disabled\').addClas" +
                    "s(\'ui-state-disabled\');\r\n            $(\'.ui-dialog #dialogOK\').trigger(\'click\');\r\n" +
                    "            $(\'.ui-dialog #dialogOK\').attr(\'disabled\', \'disabled\').addClass(\'ui-stat" +
                    "e-disabled\');\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui-dialog #dialo" +
                    "gOK\');\r\n        $(document).on(\'click\', \'.ui-dialog #dialogOK\', function (e) {\r\n    " +
                    "        $(this).attr(\'disabled\', \'disabled\').addClass(\'ui-state-disabled\');\r\n        " +
                    "    $(\'#keepButton\').attr(\'disabled\', \'disabled\').addClass(\'ui-state-disabled\');\r\n   " +
                    "     });\r\n    </script>\r\n\r\n    ");

            
            #line 114 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            // Controls[0] is the unlink form, written after its styles and script.
            parameterContainer.Controls[0].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n");

            
            #line 158 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
} else if (Request["action"] == "confirmretryinitialpush" && !IsPostBack) { 

            
            #line default
            #line hidden
            // Retry-push branch. Its script only makes the dialog's OK button mark itself disabled
            // when clicked, then Controls[1] is written below.
            @__w.Write("\r\n    \r\n    <script type=\"text/javascript\">\r\n        $(document).off(\'click" +
                    "\', \'.ui-dialog #dialogOK\');\r\n        $(document).on(\'click\', \'.ui-dialog #dialog" +
                    "OK\', function (e) {\r\n            $(this).attr(\'disabled\', \'disabled\').addClass(\'" +
                    "ui-state-disabled\');\r\n        });\r\n    </script>\r\n\r\n    ");

            
            #line 128 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
        // Controls[1] is the retry-push confirmation form.
        parameterContainer.Controls[1].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n");

            
            #line 140 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
} else if (!IsPostBack && Request["action"] == "checkprerequisites") { 

            
            #line default
            #line hidden
            // Prerequisite branch. StartPrerequisiteChecks calls retryPrerequisiteChecks, which
            // posts retryprerequisitechecks and, on success, polls checkPrerequisiteResults after
            // one second. Each result row is then marked with a staggered delay.
            // finishPrerequisiteChecks then either enables OK, shows Retry, or polls again after
            // five seconds.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        #DialogLoader {\r\n            overflow" +
                    "-x: hidden;\r\n        }\r\n        .ui-dialog .customDialogButton {\r\n            col" +
                    "or: #ffffff;\r\n            background: #0571A6;\r\n            border: solid 1px #0" +
                    "45A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3px 3px 3px 3px;" +
                    "\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n          " +
                    "  font-weight: 700;\r\n        }\r\n        .ui-dialog .ui-dialog-buttonset {\r\n      " +
                    "      float: left;\r\n            width: 500px;\r\n        }\r\n        .ui-dialog .ui" +
                    "-dialog-buttonset #dialogCancel {\r\n            margin-left: 15px;\r\n        }\r\n    " +
                    "    .ui-dialog .ui-dialog-buttonset #nextButton {\r\n            float: right;\r\n   " +
                    "     }\r\n        .ui-dialog .ui-dialog-buttonset #dialogOK, .ui-dialog .ui-dialog-" +
                    "buttonset #dialogRetry {\r\n            float: right;\r\n        }\r\n        .ui-dia" +
                    "log .ui-dialog-buttonset #dialogRetry {\r\n            margin-left: 15px;\r\n       " +
                    "     background-color: rgb(245, 245, 245);\r\n            color: #333333 !importan" +
                    "t;\r\n            border-color: #CCCCCC #CCCCCC #BBBBBB;\r\n        }\r\n        #Check" +
                    "PrerequisitesForm table a {\r\n            color: #ff0000;\r\n            text-decora" +
                    "tion: underline;\r\n        }\r\n    </style>\r\n\r\n    <script type=\"text/javascript" +
                    "\">\r\n        var checkPrerequisiteResultsTimeout;\r\n        $(document).ready(funct" +
                    "ion () {\r\n            ");

            
            #line 176 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
             // Uses the same test as the table pane's visibility. When the selector is shown, OK
             // is hidden and a disabled Next button is inserted in its place. Otherwise checks
             // start on document ready with the select's current value, which is the preselected
             // server or, with zero servers, the empty string.
             if (Request["changeserver"] == "1" || ViewModel.ScanServers.Count > 1) { 

            
            #line default
            #line hidden
            @__w.Write("\r\n                $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').hide();\r\n       " +
                    "         $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').after(\'<a id=\"nextButton\" c" +
                    "lass=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only ui-sta" +
                    "te-disabled customDialogButton\" disabled=\"disabled\"><span class=\"ui-button-text\">N" +
                    "ext</span></a>\');\r\n            ");

            
            #line 179 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            } else { 

            
            #line default
            #line hidden
            // Starts the checks immediately, because the server is already decided in this case.
            @__w.Write("\r\n                StartPrerequisiteChecks();\r\n            ");

            
            #line 182 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            } 

            
            #line default
            #line hidden
            // The change handler enables Next only for a non-empty selection, and the Next handler
            // tests the value again before switching panes and starting checks.
            // StartPrerequisiteChecks adds a hidden Retry button after OK and marks OK disabled.
            // It also schedules a results poll after five seconds and stores that timer in
            // checkPrerequisiteResultsTimeout.
            @__w.Write("\r\n        });\r\n\r\n        $(document).off(\'change\', \'#CheckPrerequisitesForm " +
                    "#scanServerSelect\');\r\n        $(document).on(\'change\', \'#CheckPrerequisitesForm" +
                    " #scanServerSelect\', function () {\r\n            if ($(this).val() === \'\') {\r\n   " +
                    "             $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').addClass(\'ui-state-d" +
                    "isabled\');\r\n                $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').attr" +
                    "(\'disabled\', \'disabled\');\r\n            }\r\n            else {\r\n               " +
                    " $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').removeClass(\'ui-state-disabled\')" +
                    ";\r\n                $(\'.ui-dialog .ui-dialog-buttonset #nextButton\').removeAttr(\'d" +
                    "isabled\');\r\n            }\r\n        });\r\n\r\n        $(document).off(\'click\', \'.ui" +
                    "-dialog .ui-dialog-buttonset #nextButton\');\r\n        $(document).on(\'click\', \'." +
                    "ui-dialog .ui-dialog-buttonset #nextButton\', function(e) {\r\n            e.prevent" +
                    "Default();\r\n            if ($(\'#scanServerSelect\').val() !== \'\') {\r\n            " +
                    "    $(\'#selectSyncServerFormPart\').hide();\r\n                $(\'#showPrerequisites" +
                    "FormPart\').show();\r\n                $(this).hide();\r\n                StartPrerequi" +
                    "siteChecks();\r\n            }\r\n        });\r\n\r\n        function StartPrerequisiteCh" +
                    "ecks() {\r\n            retryPrerequisiteChecks();\r\n\r\n            $(\'.ui-dialog-tit" +
                    "le\').text(\'Sync service prerequisite checks\');\r\n\r\n            $(\'.ui-dialog .ui-dialog-bu" +
                    "ttonset #dialogOK\').addClass(\'ui-state-disabled\');\r\n            $(\'.ui-dialog .ui-di" +
                    "alog-buttonset #dialogOK\').prop(\'disabled\', true);\r\n            $(\'.ui-dialog .ui-d" +
                    "ialog-buttonset #dialogOK\').show();\r\n\r\n            var retryButton = $(\'<button typ" +
                    "e=\"button\" id=\"dialogRetry\" class=\"ui-button ui-widget ui-state-default ui-corner-a" +
                    "ll ui-button-text-only\" role=\"button\" aria-disabled=\"false\" style=\"display: none;\">" +
                    "<span class=\"ui-button-text\">Retry</span></button>\');\r\n            $(\'.ui-dialog .u" +
                    "i-dialog-buttonset #dialogOK\').after(retryButton);\r\n\r\n            checkPrerequisit" +
                    "eResultsTimeout = setTimeout(function () { checkPrerequisiteResults(); }, 5000);\r\n " +
                    "       }\r\n\r\n        function checkPrerequisiteResults() {\r\n            var curre" +
                    "ntServerName = $(\'#CheckPrerequisitesForm #scanServerSelect\').val();\r\n            $" +
                    ".post(\'");

            
            #line 227 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
               // Every $.post URL is built the same way: PathPrefix, then "configuration/", then
               // the encoded CloudPlatformPage constant, a slash, the constant again, and
               // "Actions.aspx". Changing that constant moves all the endpoints together.
               @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            @__w.Write("configuration/");

            
            #line 227 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            @__w.Write("/");

            
            #line 227 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            // Reads each AddedRows entry as [number, status]. Status "-1" is skipped and not
            // counted. For a row found by number, "0" counts as a success, "2" as a dependency
            // failure, and anything else as a failure. A number with no row counts as a success.
            // Found rows are marked 800 ms apart, and finishing is scheduled at the last delay.
            // Example: three entries with statuses "0", "1" and "-1" give success 1 and failure 1,
            // with marks at 800 and 1600 ms. 1 + 1 is not 3, so polling continues.
            @__w.Write("Actions.aspx?action=checkprerequisiteresults\', { servername: $(\'#CheckPrerequisit" +
                    "esForm #scanServerSelect\').val() }, function (data) {\r\n                data = JSO" +
                    "N.parse(data);\r\n                if (!data.Error) {\r\n                    $(\'#CheckP" +
                    "rerequisitesForm .ServerName\').text($(\'#CheckPrerequisitesForm #scanServerSelect" +
                    "\').val());\r\n                    if (data.ReturnValues.LicenseError !== undefine" +
                    "d && data.ReturnValues.LicenseError !== \'\') $(\'#CheckPrerequisitesForm #LicenseErr" +
                    "or\').html(data.ReturnValues.LicenseError);\r\n                    if (data.ReturnV" +
                    "alues.MinVersion !== undefined && data.ReturnValues.MinVersion !== \'\') $(\'#CheckPr" +
                    "erequisitesForm #MinVersion\').text(data.ReturnValues.MinVersion);\r\n               " +
                    "     if (data.ReturnValues.ServerVersion !== undefined && data.ReturnValues.Serv" +
                    "erVersion !== \'\') $(\'#CheckPrerequisitesForm #ServerVersion\').text(data.ReturnValu" +
                    "es.ServerVersion);\r\n                    if (data.ReturnValues.AvailableSpace !== u" +
                    "ndefined && data.ReturnValues.AvailableSpace !== \'\')  $(\'#CheckPrerequisitesForm #" +
                    "AvailableSpace\').text(data.ReturnValues.AvailableSpace);\r\n                    if " +
                    "(data.ReturnValues.RequiredSpace !== undefined && data.ReturnValues.RequiredSpace " +
                    "!== \'\') $(\'#CheckPrerequisitesForm #RequiredSpace\').text(data.ReturnValues.Required" +
                    "Space);\r\n                    if (data.ReturnValues.DatabaseErrorMessage !== undef" +
                    "ined && data.ReturnValues.DatabaseErrorMessage !== \'\') $(\'#CheckPrerequisitesForm" +
                    " #DatabaseErrorMessage\').html(data.ReturnValues.DatabaseErrorMessage);\r\n\r\n       " +
                    "             var success = 0;\r\n                    var failure = 0;\r\n              " +
                    "      var startTimeout = 0;\r\n                    for (var i = 0; i < data.AddedRo" +
                    "ws.length; i++) {\r\n                        if (data.AddedRows[i][1] !== \'-1\') {" +
                    "\r\n                            var tableRow = $(\'#CheckPrerequisitesForm table tr#pr" +
                    "erequisite\' + data.AddedRows[i][0]);\r\n                            if (tableRow.len" +
                    "gth > 0) {\r\n                                startTimeout += 800;\r\n                 " +
                    "               if (data.AddedRows[i][1] === \'0\') {\r\n                               " +
                    "     setTimeout(setSuccess, startTimeout, tableRow, currentServerName);\r\n          " +
                    "                          success++;\r\n                                }\r\n         " +
                    "                       else if (data.AddedRows[i][1] === \'2\') {\r\n                    " +
                    "                setTimeout(setDependencyFailure, startTimeout, tableRow, currentSe" +
                    "rverName);\r\n                                    failure++;\r\n                        " +
                    "        }\r\n                                else {\r\n                                 " +
                    "   setTimeout(setFailure, startTimeout, tableRow, currentServerName);\r\n            " +
                    "                        failure++;\r\n                                }\r\n             " +
                    "               }\r\n                            else {\r\n                             " +
                    "   success++;\r\n                            }\r\n                        }\r\n        " +
                    "            }\r\n\r\n                    checkPrerequisiteResultsTimeout = setTimeo" +
                    "ut(finishPrerequisiteChecks, startTimeout, success, failure, data.AddedRows.length" +
                    ", currentServerName);\r\n                }\r\n            });\r\n        }\r\n\r\n        $(" +
                    "document).off(\'click\', \'#dialogRetry\');\r\n        $(document).on(\'click\', \'#dialo" +
                    "gRetry\', function (e) {\r\n            e.preventDefault();\r\n            retryPrereq" +
                    "uisiteChecks();\r\n        });\r\n\r\n        function retryPrerequisiteChecks() {\r\n   " +
                    "         clearTimeout(checkPrerequisiteResultsTimeout);\r\n            var prerequis" +
                    "itesTable = $(\'#CheckPrerequisitesForm table\');\r\n            prerequisitesTable.fin" +
                    "d(\'.prerequisiteFailure\').hide();\r\n            prerequisitesTable.find(\'.prerequisi" +
                    "teSuccess\').hide();\r\n            prerequisitesTable.find(\'.prerequisiteVerifying\')" +
                    ".show();\r\n            $(\'#CheckPrerequisitesForm #prerequisiteError\').hide();\r\n     " +
                    "       $(\'#dialogRetry\').hide();\r\n            $(\'#CheckPrerequisitesForm #prerequi" +
                    "siteInfo\').show();\r\n            $.post(\'");

            
            #line 304 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
               @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            @__w.Write("configuration/");

            
            #line 304 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            @__w.Write("/");

            
            #line 304 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            // Sends the selected server name, plus switchingsyncer taken from the changeserver
            // value of this page's own request, so the endpoint knows whether a sync server is
            // being switched.
            @__w.Write("Actions.aspx?action=retryprerequisitechecks\', { servername: $(\'#CheckPrerequisit" +
                    "esForm #scanServerSelect\').val(), switchingsyncer: \'");

            
            #line 304 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                                                                                           // HttpUtility.UrlEncode returns null for a null
                                                                                                                                                                           // input, and writing null adds nothing. An absent
                                                                                                                                                                           // changeserver value therefore sends switchingsyncer
                                                                                                                                                                           // as an empty string.
                                                                                                                                                                           @__w.Write(System.Web.HttpUtility.UrlEncode(Request["changeserver"]));

            
            #line default
            #line hidden
            // retryPrerequisiteChecks first clears the stored timer and resets every row to the
            // spinner. On an error response it shows an alert and schedules no poll. Otherwise it
            // polls after one second. setSuccess compares the server name captured when the poll
            // began with the current selection, and does nothing if they differ, so late results
            // for an earlier server are dropped.
            @__w.Write("\' }, function (data) {\r\n                if (data.Error) {\r\n                   " +
                    " CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                }\r\n                else" +
                    " {\r\n                    checkPrerequisiteResultsTimeout = setTimeout(function ()" +
                    " { checkPrerequisiteResults(); }, 1000);\r\n                }\r\n            });\r\n   " +
                    "     }\r\n\r\n        function setSuccess(tableRow, serverName) {\r\n            if (ser" +
                    "verName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val()) {\r\n               " +
                    " tableRow.find(\'.prerequisiteSuccess\').show();\r\n                tableRow.find(\'.pre" +
                    "requisiteFailure\').hide();\r\n                tableRow.find(\'.prerequisiteVerifying\')" +
                    ".hide();");
            // setFailure and setDependencyFailure use the same server-name guard.
            // finishPrerequisiteChecks compares its counts with the total length. Example with
            // four entries: success 4 hides info and shows success, then enables OK. Success 2
            // with failure 2 shows the error line and Retry. Success 2 with failure 1, where one
            // entry was "-1", polls again after five seconds.
            @__w.Write("\r\n            }\r\n        }\r\n\r\n        function setFailure(tableRow, serverName) {\r" +
                    "\n            if (serverName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val" +
                    "()) {\r\n                tableRow.find(\'.prerequisiteSuccess\').hide();\r\n            " +
                    "    tableRow.find(\'.prerequisiteFailure\').show();\r\n                tableRow.find(\'." +
                    "prerequisiteVerifying\').hide();\r\n                tableRow.next().find(\'.dependency" +
                    "FailureDescription\').hide();\r\n                tableRow.next().find(\'.prerequisiteF" +
                    "ailureDescription\').show();\r\n                tableRow.next().show();\r\n            }" +
                    "\r\n        }\r\n\r\n        function setDependencyFailure(tableRow, serverName) {\r\n  " +
                    "          if (serverName === $(\'#CheckPrerequisitesForm #scanServerSelect\').val()) " +
                    "{\r\n                tableRow.find(\'.prerequisiteSuccess\').hide();\r\n                t" +
                    "ableRow.find(\'.prerequisiteFailure\').hide();\r\n                tableRow.find(\'.prere" +
                    "quisiteVerifying\').hide();\r\n                tableRow.next().find(\'.prerequisiteFail" +
                    "ureDescription\').hide();\r\n                tableRow.next().find(\'.dependencyFailureD" +
                    "escription\').show();\r\n                tableRow.next().show();\r\n            }\r\n       " +
                    " }\r\n\r\n        function finishPrerequisiteChecks(success, failure, length, serverNa" +
                    "me) {\r\n            if (serverName === $(\'#CheckPrerequisitesForm #scanServerSelect\'" +
                    ").val()) {\r\n                if (success === length) {\r\n                    $(\'#Chec" +
                    "kPrerequisitesForm #prerequisiteError\').hide();\r\n                    $(\'#CheckPrere" +
                    "quisitesForm #prerequisiteSuccess\').show();\r\n                    $(\'.ui-dialog .ui" +
                    "-dialog-buttonset #dialogOK\').removeClass(\'ui-state-disabled\');\r\n                 " +
                    "   $(\'.ui-dialog .ui-dialog-buttonset #dialogOK\').prop(\'disabled\', false);\r\n        " +
                    "            $(\'#CheckPrerequisitesForm #prerequisiteInfo\').hide();\r\n              " +
                    "  }\r\n                else if (failure + success === length) {\r\n                   " +
                    " $(\'#CheckPrerequisitesForm #prerequisiteSuccess\').hide();\r\n                    $(\'" +
                    "#CheckPrerequisitesForm #prerequisiteError\').show();\r\n                    $(\'.ui-di" +
                    "alog .ui-dialog-buttonset #dialogRetry\').show();\r\n                    $(\'#CheckPrere" +
                    "quisitesForm #prerequisiteInfo\').hide();\r\n                }\r\n                else {" +
                    "\r\n                    setTimeout(function () { checkPrerequisiteResults(); }, 5000);" +
                    "\r\n                }\r\n            }\r\n        }\r\n    </script>\r\n\r\n    ");

            
            #line 400 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// Controls[2] is the prerequisite form, written after its styles and script.
parameterContainer.Controls[2].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n");

            
            #line 353 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
} else if (Request["action"] == "addcloudconfiguration" && !IsPostBack) {

            
            #line 391 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);


System.Text.Encoding enc = System.Text.Encoding.UTF8;
byte[] bytes = enc.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]);
string base64 = System.Convert.ToBase64String(bytes);

            
            #line default
            #line hidden
            // Add-configuration branch. On document ready it hides the dialog's .dialogOK button.
            // The server's Error value then decides whether the login window opens and polling
            // starts. getLoginVerificationTimeout holds the single pending poll timer, which the
            // verification functions clear and reset.
            @__w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        .ui-dialog .customDialogButton {\r\n   " +
                    "         color: #ffffff;\r\n            background: #0571A6;\r\n            border:" +
                    " solid 1px #045A8B;\r\n            color: #FFFFFF;\r\n            border-radius: 3p" +
                    "x 3px 3px 3px;\r\n            font-size: 12px;\r\n            line-height: 1.35;\r\n " +
                    "           font-weight: 700;\r\n        }\r\n        #addCloudConfigurationData tabl" +
                    "e tr td:first-child {\r\n            width: 80px;\r\n        }\r\n        #addCloudCo" +
                    "nfigurationData table input, #addCloudConfigurationData table select {\r\n           " +
                    " width: 250px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n  " +
                    "      var getLoginVerificationTimeout;\r\n\r\n        $(document).ready(function () {" +
                    "\r\n            $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').hide();\r\n            ");

            
            #line 428 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
             // An empty Error means a user code is ready, so the script opens the activation page
             // and starts polling. A non-empty Error writes neither step, leaving only the retry
             // link to request a new code.
             if (string.IsNullOrEmpty(ViewModel.Error)) { 

            
            #line default
            #line hidden
            @__w.Write("\r\n                window.open(\'");

            
            #line 430 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                       @__w.Write(ViewModel.LoginEndPoint);

            
            #line default
            #line hidden
            @__w.Write("/activate?user_code=");

            
            #line 430 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                   // The user code is HTML-encoded inside a
                                                                   // single-quoted script string, and the whole URL is
                                                                   // opened in a new window.
                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.UserCode));

            
            #line default
            #line hidden
            @__w.Write("\', \'_blank\');\r\n                getLoginVerificationTimeout = setTimeout(funct" +
                    "ion () { getLoginVerification(); }, 5000);\r\n            ");

            
            #line 432 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
            } 

            
            #line default
            #line hidden
            // The password toggle swaps an input by creating a new element of the other type after
            // it, removing the old one and copying the value across. event.target.rel names the
            // input's id. A type other than password or text shows an error alert. The login
            // button and the refresh image share a handler that re-evaluates Next and posts
            // getsites.
            @__w.Write("\r\n        });\r\n\r\n        //Show Hide password\r\n        $(document).off(\'clic" +
                    "k\', \'#addCloudConfigurationForm #toggleCloudPassword\');\r\n        $(document).on(" +
                    "\'click\', \'#addCloudConfigurationForm #toggleCloudPassword\', function (event) {\r\n   " +
                    "         event.preventDefault();\r\n            if ($(\'#\' + event.target.rel).attr" +
                    "(\'type\') === \'password\') {\r\n                var text = $(\'#\' + event.target.rel)" +
                    ".val();\r\n                $(\"#\" + event.target.rel).after(\'<input type=\"text\" id=\"" +
                    "\' + event.target.rel + \'\" value=\"\" name=\"\' + event.target.rel + \'\"/>\');\r\n        " +
                    "        $(\'#\' + event.target.rel).remove();\r\n                $(\'#\' + event.targe" +
                    "t.rel).val(text);\r\n                $(\'#\' + event.target.id).html(\'Hide Password" +
                    "\');\r\n            }\r\n            else if ($(\'#\' + event.target.rel).attr(\'type\')" +
                    " === \'text\') {\r\n                var text = $(\'#\' + event.target.rel).val();\r\n    " +
                    "            $(\'#\' + event.target.rel).after(\'<input type=\"password\" id=\"\' + event.t" +
                    "arget.rel + \'\" value=\"\" name=\"\' + event.target.rel + \'\" autocomplete=\"off\"/>\');\r" +
                    "\n                $(\'#\' + event.target.rel).remove();\r\n                $(\'#\' + e" +
                    "vent.target.rel).val(text);\r\n                $(\'#\' + event.target.id).html(\"Show P" +
                    "assword\");\r\n            }\r\n            else {\r\n                CustomAlert(\"error " +
                    "showing/hiding password\", \"Error\", \"error\");\r\n            }\r\n        });\r\n\r\n " +
                    "       $(document).off(\'click\', \'.ui-dialog .ui-dialog-buttonset #loginButton, #ad" +
                    "dCloudConfigurationForm #refreshSiteList\');\r\n        $(document).on(\'click\', \'.ui" +
                    "-dialog .ui-dialog-buttonset #loginButton, #addCloudConfigurationForm #refreshSite" +
                    "List\', function (e) {\r\n            e.preventDefault();\r\n            enableDisableO" +
                    "kButton();\r\n            $.post(\'");

            
            #line 456 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
               @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            @__w.Write("configuration/");

            
            #line 456 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            @__w.Write("/");

            
            #line 456 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            // enableDisableOkButton runs before the post, against the current site list. The
            // getsites response either shows its Emsg in an alert or passes ReturnValues.Sites to
            // applySitesFound, which re-evaluates Next again after refilling the list.
            @__w.Write("Actions.aspx?action=getsites\', function (data) {\r\n                data = JSON.pars" +
                    "e(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data" +
                    ".Emsg, \'Error\', \'error\');\r\n                }\r\n                else {\r\n           " +
                    "         applySitesFound(data.ReturnValues.Sites);\r\n                }\r\n            " +
                    "});\r\n\r\n        });\r\n\r\n        $(document).off(\'click\', \'#openNewCloudLoginTab\');\r" +
                    "\n        $(document).on(\'click\', \'#openNewCloudLoginTab\', function (e) {\r\n         " +
                    "   e.preventDefault();\r\n            $(this).hide();\r\n            $(\'#openNewCloudL" +
                    "oginTabFake\').show();\r\n            $.post(\'");

            
            #line 477 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
               @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            @__w.Write("configuration/");

            
            #line 477 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            @__w.Write("/");

            
            #line 477 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            // A successful getverification response writes the new code into the text and the
            // link, restores the waiting view and opens the activation page. It then restarts the
            // five-second poll from zero. An error response shows its message instead. In both
            // cases the real retry button returns and the look-alike is hidden.
            @__w.Write("Actions.aspx?action=getverification\', function (data) {\r\n                data =" +
                    " JSON.parse(data);\r\n                if (data.Error) {\r\n                    setLogi" +
                    "nVerificationError(data.Emsg);\r\n                }\r\n                else {\r\n      " +
                    "              $(\'#cloudUserCode\').text(data.ReturnValues.UserCode);\r\n              " +
                    "      $(\'#cloudUserCodeLink\').attr(\'href\', \'");

            
            #line 484 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                             @__w.Write(ViewModel.LoginEndPoint);

            
            #line default
            #line hidden
            @__w.Write("/activate?user_code=\' + data.ReturnValues.UserCode);\r\n                    setLogi" +
                    "nVerificationContinue();\r\n                    window.open(\'");

            
            #line 486 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                           @__w.Write(ViewModel.LoginEndPoint);

            
            #line default
            #line hidden
            @__w.Write("/activate?user_code=\' + data.ReturnValues.UserCode, \'_blank\');\r\n                " +
                    "    clearTimeout(getLoginVerificationTimeout);\r\n                    getLoginVerif" +
                    "icationTimeout = setTimeout(function () { getLoginVerification(); }, 5000);\r\n      " +
                    "          }\r\n\r\n                $(\'#openNewCloudLoginTab\').show();\r\n             " +
                    "   $(\'#openNewCloudLoginTabFake\').hide();\r\n            });\r\n        });\r\n\r\n      " +
                    "  $(document).off(\'click\', \'#openNewCloudLoginTabFake\');\r\n        $(document).on" +
                    "(\'click\', \'#openNewCloudLoginTabFake\', function (e) { e.preventDefault() });\r\n\r\n  " +
                    "      function getLoginVerification() {\r\n            clearTimeout(getLoginVerific" +
                    "ationTimeout);\r\n            $.post(\'");

            
            #line 498 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
               @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            @__w.Write("configuration/");

            
            #line 498 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            @__w.Write("/");

            
            #line 498 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));

            
            #line default
            #line hidden
            // getLoginVerification clears its own timer first, so only one poll is pending. On
            // error it shows Emsg only when non-empty and always polls again after five seconds,
            // so an empty Emsg means keep waiting quietly. On success it schedules nothing
            // further: it hides the wait pane, inserts Next before Cancel, shows the site rows and
            // fills the sites list.
            @__w.Write("Actions.aspx?action=getloginverification\', function (data) {\r\n                d" +
                    "ata = JSON.parse(data);\r\n                if (data.Error) {\r\n                   " +
                    " if (data.Emsg !== \'\') {\r\n                        setLoginVerificationError(data" +
                    ".Emsg);\r\n                    }\r\n                    getLoginVerificationTimeout =" +
                    " setTimeout(function () { getLoginVerification(); }, 5000);\r\n                }\r\n " +
                    "               else {\r\n                    setLoginVerificationContinue();\r\n   " +
                    "                 $(\'#waitForLoginPane\').hide();\r\n                    $(\'.ui-dia" +
                    "log .ui-dialog-buttonset .dialogCancel\').before(\'<a id=\"nextToAutoUpdateButton\" c" +
                    "lass=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only custom" +
                    "DialogButton\"><span class=\"ui-button-text\">Next</span></a>\');\r\n                    $" +
                    "(\'.loginSucceededField\').show();\r\n                    applySitesFound(data.ReturnV" +
                    "alues.Sites);\r\n                }\r\n            });\r\n        }\r\n\r\n        function " +
                    "setLoginVerificationError(verificationError) {\r\n            $(\'#cloudUserCodeError" +
                    "\').text(verificationError);\r\n            $(\'#cloudUserCodeErrorDiv\').show();\r\n     " +
                    "       $(\'#cloudUserCodeSpinner\').hide();\r\n            $(\'#cloudUserCodeDiv\').hide(" +
                    ");\r\n        }\r\n\r\n        function setLoginVerificationContinue() {\r\n            $(" +
                    "\'#cloudUserCodeDiv\').show();\r\n            $(\'#cloudUserCodeSpinner\').show();\r\n     " +
                    "       $(\'#cloudUserCodeErrorDiv\').hide();\r\n        }\r\n\r\n        function applySite" +
                    "sFound(sites) {\r\n            var sitesList = $(\'#addCloudConfigurationForm #sites" +
                    "\');\r\n            sitesList.find(\'option\').remove();\r\n            if (sites.len" +
                    "gth > 1) {\r\n                sitesList.append(\'<option value=\"\">None selected...</op" +
                    "tion>\');\r\n            }\r\n            $.each(sites, function (index, value) {\r\n   " +
                    "             sitesList.append($(\'<option></option>\').val(value.Id).text(value.Name)" +
                    ");\r\n            });\r\n            if (sites.length === 1) {\r\n            " +
                    "    $(\'#addCloudConfigurationForm #sites option:first-child\').attr(\'selected\', \'sele" +
                    "cted\');\r\n            }\r\n\r\n            if (sites.length > 0) {\r\n                site" +
                    "sList.css(\'color\', \'inherit\');\r\n                $(\'#refreshSiteList\').hide();\r\n    " +
                    "            $(\'#createSiteLink\').hide();\r\n            }\r\n            else {\r\n       " +
                    "         sitesList.css(\'color\', \'#ff0000\');\r\n                sitesList.append(\'<" +
                    "option value=\"\">No Valid Sites Available</option>\');\r\n                $(\'#refres" +
                    "hSiteList\').show();\r\n                $(\'#createSiteLink\').show();\r\n            }\r\n\r\n" +
                    "            enableDisableOkButton();\r\n        }\r\n\r\n        $(document).off(\'click" +
                    "\', \'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\');\r\n        $(document" +
                    ").on(\'click\', \'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\', function (e" +
                    ") {\r\n            if (!$(this).hasClass(\'ui-state-disabled\')) {\r\n                $(\'#" +
                    "addCloudConfigurationData\').hide();\r\n                $(\'.ui-dialog .ui-dialog-buttons" +
                    "et #nextToAutoUpdateButton\').hide();\r\n                $(\'.ui-dialog .ui-dialog-title" +
                    "bar .ui-dialog-title\').text(\'Auto-update scan servers\');\r\n                $(\'#enable" +
                    "AutoUpdate\').show();\r\n                $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\')" +
                    ".show();\r\n                $(\'.ui-dialog .ui-dialog-buttonset .dialogOK\').prop(\'disa" +
                    "bled\', false);\r\n            }\r\n        });\r\n\r\n        $(document).off(\'click\', \'.u" +
                    "i-dialog .ui-dialog-buttonset .dialogOK\');\r\n        $(document).on(\'click\', \'.ui-d" +
                    "ialog .ui-dialog-buttonset .dialogOK\', function (e) {\r\n            $(\'.ui-dialog .u" +
                    "i-dialog-buttonset .dialogOK\').addClass(\'ui-state-disabled\');\r\n            $(\'.ui-d" +
                    "ialog .ui-dialog-buttonset .dialogOK\').prop(\'disabled\', true);\r\n            $(\'.ui-dia" +
                    "log .ui-dialog-buttonset .dialogCancel\').addClass(\'ui-state-disabled\');\r\n           " +
                    " $(\'.ui-dialog .ui-dialog-buttonset .dialogCancel\').prop(\'disabled\', false);\r\n      " +
                    "  });\r\n        \r\n        function enableDisableOkButton() {\r\n            if ($(\'#" +
                    "addCloudConfigurationForm #displayName\').val().trim() !== \'\' && $(\'#addCloudConfigu" +
                    "rationForm #sites\').val().trim() !== \'\') {\r\n                enableOkButton();\r\n   " +
                    "         }\r\n            else {\r\n                disableOkButton();\r\n            }" +
                    "\r\n        }\r\n\r\n        function enableOkButton() {\r\n            $(\'.ui-dialog .ui-" +
                    "dialog-buttonset #nextToAutoUpdateButton\').removeClass(\'ui-state-disabled\');\r\n       " +
                    "     $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\').removeAttr(\'disable" +
                    "d\');\r\n        }\r\n\r\n        function disableOkButton() {\r\n            $(\'.ui-dialog " +
                    ".ui-dialog-buttonset #nextToAutoUpdateButton\').addClass(\'ui-state-disabled\');\r\n       " +
                    "     $(\'.ui-dialog .ui-dialog-buttonset #nextToAutoUpdateButton\').attr(\'disabled\', \'" +
                    "disabled\');\r\n        }\r\n\r\n        function verifyIfTextfieldContainsScriptElement() {" +
                    "\r\n\r\n            if (($(\"#addCloudConfigurationForm #displayName\").val().indexOf(\'<" +
                    "script>\') >= 0 && $(\"#addCloudConfigurationForm #displayName\").val().indexOf(\'<\\/s" +
                    "cript>\') >= 0)\r\n                || ($(\"#addCloudConfigurationForm #description\").val" +
                    "().indexOf(\'<script>\') >= 0 && $(\"#addCloudConfigurationForm #description\").val().i" +
                    "ndexOf(\'<\\/script>\') >= 0)) {\r\n                CustomAlert(\"");

            
            #line 575 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
                       // The NoScriptError text is HTML-encoded into a double-quoted script string
                       // and shown through CustomAlert. The same function disables Next when the
                       // name or description contains both an opening and a closing script tag.
                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.NoScriptError));

            
            #line default
            #line hidden
            // Change and keyup on the name and description, and change on sites, all run the
            // script-tag check. Without a match, that check falls through to
            // enableDisableOkButton, so Next is re-evaluated on every keystroke. Pressing Enter,
            // key code 13, in the password field clicks the login button, but only while that
            // button is displayed.
            @__w.Write("\");\r\n                disableOkButton();\r\n            } else {\r\n                en" +
                    "ableDisableOkButton();\r\n            }\r\n        }\r\n\r\n        $(document).off(\'cha" +
                    "nge\', \'#addCloudConfigurationForm #displayName\');\r\n        $(document).on(\'chang" +
                    "e\', \'#addCloudConfigurationForm #displayName\', function () {\r\n            verifyIf" +
                    "TextfieldContainsScriptElement();\r\n        });\r\n\r\n        $(document).off(\'change\'" +
                    ", \'#addCloudConfigurationForm #description\');\r\n        $(document).on(\'change\', \'#" +
                    "addCloudConfigurationForm #description\', function () {\r\n            verifyIfTextfie" +
                    "ldContainsScriptElement();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#add" +
                    "CloudConfigurationForm #sites\');\r\n        $(document).on(\'change\', \'#addCloudConfig" +
                    "urationForm #sites\', function () {\r\n            verifyIfTextfieldContainsScriptElem" +
                    "ent();\r\n        });\r\n\r\n        $(document).off(\'keyup\', \'#addCloudConfigurationForm" +
                    " #displayName\');\r\n        $(document).on(\'keyup\', \'#addCloudConfigurationForm #displ" +
                    "ayName\', function () {\r\n            verifyIfTextfieldContainsScriptElement();\r\n       " +
                    " });\r\n\r\n        $(document).off(\'keyup\', \'#addCloudConfigurationForm #description\');" +
                    "\r\n        $(document).on(\'keyup\', \'#addCloudConfigurationForm #description\', functio" +
                    "n () {\r\n            verifyIfTextfieldContainsScriptElement();\r\n        });\r\n\r\n       " +
                    " $(document).off(\'keyup\', \'#addCloudConfigurationForm #password\');\r\n        $(docum" +
                    "ent).on(\'keyup\', \'#addCloudConfigurationForm #password\', function (e) {\r\n         " +
                    "   if (e.which == 13 && $(\'.ui-dialog .ui-dialog-buttonset #loginButton\').css(\'displ" +
                    "ay\') !== \'none\') {\r\n                $(\'.ui-dialog .ui-dialog-buttonset #loginButton" +
                    "\').trigger(\'click\');\r\n            }\r\n        });\r\n    </script>\r\n    \r\n    ");

            
            #line 614 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
// Controls[3] is the add-configuration form with its three child inputs.
parameterContainer.Controls[3].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n");

            
            #line 616 "..\..\configuration\LinkWithCloudSite\LinkWithCloudSiteActions.aspx"
}
            
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the control tree right after the base initialization, then registers the
        /// dependency list stored by the first constructor. Every request therefore gets the same
        /// four forms in the same order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_linkwithcloudsite_linkwithcloudsiteactions_aspx.__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value, so every instance of this page type reports the same hash code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1265932354;
        }

        /// <summary>
        /// Passes the request to the base page, which runs the page life cycle and, through the
        /// render delegates, writes the fragment chosen by the action value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
