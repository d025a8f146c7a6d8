/*
 * Renders the shared layout of the asset pages, nested inside ~/main.master. FrameworkInitialize
 * attaches the string resource and builds the control tree, which registers two content templates,
 * HeadContent and MainContent. When main.master instantiates one of them, a __BuildControlContent
 * method creates the matching placeholder (assethead or assetdetail), fills it with the child
 * page's content and hooks a render delegate. __RenderContent1 then writes the head scripts, and
 * __RenderContent2 writes the action menu, asset header, tab bar, child content and status
 * scripts. Both read state from the base class, chiefly DsAsset.Rows[0], location, DsHost,
 * Editing, Currentpage and the current user's permissions, so that state must be loaded before
 * rendering starts.
 */
namespace ASP {
    using System;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Data;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Caching;
    using LS;
    using System.Drawing;
    using System.Web.SessionState;
    using System.Net;
    using System.Xml.Xsl;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using LS.Models.Citrix;
    using LS.Models.Powershell;
    
    
    /// <summary>
    /// Extends assetmaster with template storage and the markup for the two regions. Every data
    /// member read during rendering (DsAsset, DsHost, location, MenuItems, the counters and flags)
    /// is not declared here, so by C# rules it comes from the assetmaster base class. This class
    /// keeps only the two templates and the shared resource state.
    /// </summary>
    public class asset_master : global::assetmaster {
        /// <summary>
        /// Template supplied by the child page for the assethead placeholder. It is assigned from
        /// ContentTemplates when the placeholder is built and stays null when the child page
        /// provides no content for that name.
        /// </summary>
        private System.Web.UI.ITemplate __Template_assethead;
        
        /// <summary>
        /// Same as the assethead template, but for the assetdetail placeholder filled by
        /// __BuildControlassetdetail.
        /// </summary>
        private System.Web.UI.ITemplate __Template_assetdetail;
        
        /// <summary>
        /// Static, so one flag serves every instance in the application domain. It records that
        /// __stringResource has been read, so the constructor performs that read only while the
        /// flag is still false.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static block returned by ReadStringResource. FrameworkInitialize hands it to
        /// SetStringResourcePointer, and every WriteUTF8ResourceString call copies a byte range of
        /// it, given as offset and length, into the output.
        /// </summary>
        private static object __stringResource;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_master() {
            // Gives the page framework this master's app-relative path, which it uses to resolve
            // relative references in the master.
            this.AppRelativeVirtualPath = "~/asset.master";
            // Only the first instance reads the resource; later instances skip the read and reuse
            // the static copy.
            if ((global::ASP.asset_master.__initialized == false)) {
                global::ASP.asset_master.__stringResource = this.ReadStringResource();
                global::ASP.asset_master.__initialized = true;
            }
            // Declares the placeholder names child pages may fill. They must equal the keys looked
            // up in ContentTemplates by the two __BuildControl placeholder methods, or child
            // content under another name is never found.
            this.ContentPlaceHolders.Add("assethead");
            this.ContentPlaceHolders.Add("assetdetail");
        }
        
        /// <summary>
        /// Exposes the assethead template. TemplateInstance.Single tells the framework the template
        /// is instantiated once, so controls declared in it can be reached directly as members of
        /// the page.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_assethead {
            get {
                return this.__Template_assethead;
            }
            set {
                this.__Template_assethead = value;
            }
        }
        
        /// <summary>
        /// Counterpart of Template_assethead for the assetdetail placeholder, with the same
        /// single-instance rule.
        /// </summary>
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        public virtual System.Web.UI.ITemplate Template_assetdetail {
            get {
                return this.__Template_assetdetail;
            }
            set {
                this.__Template_assetdetail = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassethead() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.assethead = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "assethead";
            // ContentTemplates is null when no content templates were attached, so the lookup is
            // guarded. A missing key yields null and leaves the template field null.
            if ((this.ContentTemplates != null)) {
                this.__Template_assethead = ((System.Web.UI.ITemplate)(this.ContentTemplates["assethead"]));
            }
            // Instantiates the child template only when one was found. The placeholder then holds
            // the child page's head controls as its children.
            if ((this.__Template_assethead != null)) {
                this.InstantiateInContentPlaceHolder(__ctrl, this.__Template_assethead);
            }
            return __ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = this.__BuildControlassethead();
            // The region control is handed over as a plain Control; casting to IParserAccessor
            // gives AddParsedSubObject, which adds the placeholder as a child.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // From here on the region renders through __RenderContent1 instead of rendering its
            // children directly. The placeholder therefore appears exactly where that method calls
            // RenderControl on Controls[0].
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head markup. It first writes script and stylesheet includes whose URLs carry
        /// the version string, then one inline script block of click and resize handlers, then the
        /// child page's head content. Which handlers are written depends on the 'new' request
        /// value, the asset's type and row data, the current page name and the cached license.
        /// Several branches read DsAsset.Rows[0] without testing the row count, so a row must be
        /// loaded whenever those branches run.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\n        <script src=\"");
            // Every local URL in this markup starts with LS.General.PathPrefix(). New links should
            // follow the same pattern so they resolve like the others.
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/ConfigTable.js.aspx?");
            // The version string is HTML-encoded because it sits inside an attribute. Appending it
            // as a query string makes the script URL change whenever that value changes.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\n\t    <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // assetimage comes from the base class and supplies the file name under images/ that
            // completes this href.
            __w.Write(assetimage);
            // Copies a fixed run of static markup from the shared resource, given as start offset
            // and byte length. The offsets belong to that resource, so the two numbers must stay
            // together and must not be edited independently.
            this.WriteUTF8ResourceString(__w, 11991, 6837, true);
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/JSON2.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\n        <script type=\"text/javascript\">\n\n            ");
            // The QR code, add-to-location and remove-location handlers are written only when the
            // request has no 'new' value at all. Request[] searches query string, form, cookies
            // and server variables, so a 'new' value from any of those suppresses the whole block.
            if ((this.Request["new"] == null)) {
                __w.Write("\n            $(document).on('click', '#qrcode', function (e) {\n                e.preventDefault();\n                var tmprow = new Array();\n                tmprow.push('");
                // The AssetID request value is HTML-encoded and placed in a single-quoted script
                // literal pushed onto tmprow by the #qrcode click handler.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                this.WriteUTF8ResourceString(__w, 18828, 336, true);
                __w.Write(LS.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 19164, 348, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                this.WriteUTF8ResourceString(__w, 19512, 336, true);
                __w.Write(LS.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 19848, 421, true);
                // Counts type-66 assets other than this one, passing the request's assetid as a
                // SQL parameter. When the count is 0, the script writes a redirect to
                // Map.aspx?new=1 for this asset. Otherwise it opens the addtolocation dialog.
                // Example: if the only type-66 row is this asset itself, the count is 0 and the
                // redirect branch is chosen.
                if ((int.Parse(LS.DB.ExecuteScalar("SELECT count(AssetID) FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid", new System.Data.IDbDataParameter[] {
                                LS.DB.NewDBParameter("@thisid", this.Request["assetid"])}).ToString()) == 0)) {
                    // Redirect branch: the browser is sent to Map.aspx with new=1 and aid set to
                    // the Assetid of the loaded row.
                    __w.Write("\n                window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Map.aspx?new=1&aid=");
                    // Takes the ID from the loaded DsAsset row rather than from the request, so
                    // the link matches the record actually read.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetid"]));
                    __w.Write("';\n                ");
                } else {
                    // Dialog branch: StandardDialog opens AssetActions.aspx with
                    // action=addtolocation for this asset. A later fragment of the same script
                    // points the browser at location.aspx for the asset.
                    __w.Write("\n                StandardDialog('");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetid"]));
                    this.WriteUTF8ResourceString(__w, 20269, 280, true);
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("location.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetid"]));
                    __w.Write("';\n                    }\n                });\n                ");
                }
                // Starts the remove-location handler. In the URL that follows, the asset ID is
                // concatenated into the script as a bare expression after a closing quote, so it
                // must be numeric for the script to parse.
                this.WriteUTF8ResourceString(__w, 20549, 306, true);
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=removelocation&assetid=' + ");
                __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                __w.Write(",'', function() {\n                            ");
                // Only on location.aspx does the success callback send the browser to asset.aspx
                // for the same AssetID. On every page it then shows the add-to-location row again
                // and rewrites #assetlocation.
                if ((this.Currentpage == "asp.location_aspx")) {
                    __w.Write("\n                            window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                    __w.Write("';\n                            ");
                }
                // The rewritten #assetlocation cell holds the same markup the server writes for an
                // asset without a location: a report link titled 'Undefined' plus the
                // addtolocation link carrying the asset ID and its 16px type icon.
                __w.Write("\n                            $('#addtolocation').parent().parent().show();\n                            $('#assetlocation').html('<a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Undefined</a>&nbsp;<a id=\"addtolocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetid"]));
                __w.Write("&icon=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["AssetTypeIcon16"]));
                __w.Write("\"><img class=\"addlocation\" src=\"");
                __w.Write(LS.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 20855, 334, true);
            }
            __w.Write("\n\n            $('html').css({'background-color':'white'});\n\n            ");
            // The resize handler exists only in view mode, where the left menu has its own scroll
            // area. It sets the menu divs to the window height minus 71 px, or minus 61 px for
            // type 66. Example: a 900 px window gives 829 px, or 839 px for type 66. The type is
            // compared as the string "66".
            if ((this.Editing == false)) {
                if ((this.DsAsset.Rows[0]["assettype"].ToString() != "66")) {
                    __w.Write("\n            $(window).resize(function() {\n                $('#assetMenuLeft > div').css('height', $(window).height() - 71 + 'px');\n            });\n            ");
                } else {
                    __w.Write("\n\n            $(window).resize(function() {\n                $('#assetMenuLeft > div').css('height', $(window).height() - 61 + 'px');\n            });\n            ");
                }
            }
            this.WriteUTF8ResourceString(__w, 21189, 3526, true);
            // The execute-now handler is written only when an asset row exists, because it embeds
            // the asset ID. It ignores clicks on buttons carrying disabledBtn. IsShareFilledIn()
            // is written as text and lower-cased in the browser, so a .NET boolean, which prints
            // as 'True', matches 'true'. When it does not match, the handler shows a warning that
            // links to packageshares.aspx instead of opening the schedule dialog.
            if ((this.DsAsset.Rows.Count != 0)) {
                __w.Write("\n\n            $(document).on('click', '.executeNow', function(event) {\n                event.preventDefault();\n                if(!$(this).is(\".disabledBtn\")) {\n                    if (\"");
                __w.Write(LS.CF.DeploymentActions.IsShareFilledIn());
                __w.Write("\".toLowerCase() == \"true\") {\n                        StandardDialog(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=asset&AssetID=");
                // The asset ID goes into the ScheduleActions dialog URL unencoded; it is the same
                // loaded-row ID used elsewhere on the page.
                __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                this.WriteUTF8ResourceString(__w, 24715, 919, true);
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/packageshares.aspx'>here</a> to enter the details.\", \"Warning\", \"warning\");\n                    }\n                }\n            });\n\n            ");
            }
            __w.Write("\n\n\n\n            $(document).on('click', '.rescan', function (event) {\n                ");
            // Fetches the license from CacheController under the license cache key and casts it
            // directly to LS.License. The rescan handler written next depends on this object.
            LS.License license = ((LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license)));
            __w.Write("\n\n                event.preventDefault();\n                ");
            // When AboveAssetLimit reports that licensedAssets exceeds the license, the rescan
            // handler only shows an alert quoting license.Assets. Otherwise it returns askrescan's
            // result, which decides whether the click proceeds.
            if (license.AboveAssetLimit(this.licensedAssets)) {
                __w.Write("\n                CustomAlert(\"<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Ralvorix license is limited to ");
                __w.Write(license.Assets);
                this.WriteUTF8ResourceString(__w, 25634, 401, true);
            } else {
                __w.Write("\n                return askrescan($(this));\n                ");
            }
            this.WriteUTF8ResourceString(__w, 26035, 2010, true);
            __w.Write(LS.General.PathPrefix());
            // The disconnected-asset handler posts removeDisconnected for the AssetID taken from
            // the request, HTML-encoded, and reloads the page in its callback.
            __w.Write("AssetActions.aspx?action=removeDisconnected&assetid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
            __w.Write("\", function() {\n                            location.reload();\n                        });\n                    }\n                });\n            });\n\n            ");
            // The print-location handler opens the clicked link in a 1024x768 window whose name
            // includes a location name. For type 66 outside location.aspx, the name comes from
            // DsAsset itself. Otherwise it comes from the linked location row. With no location
            // row, the handler only cancels the click.
            if ((this.DsAsset.Rows.Count > 0)) {
                __w.Write("\n            $(document).on('click', '.printlocation', function(e)\n            {\n                e.preventDefault();\n                    ");
                if (((this.DsAsset.Rows[0]["assettype"].ToString() == "66") 
                            && (this.Currentpage != "asp.location_aspx"))) {
                    __w.Write("\n                window.open($(this).attr('href'), 'Location&nbsp;-&nbsp;");
                    // The name is first escaped for JavaScript, then spaces become &nbsp;, then
                    // the result is HTML-encoded. Example: 'Main Hall' becomes 'Main&nbsp;Hall'
                    // and then 'Main&amp;nbsp;Hall' in the output.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(this.DsAsset.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\n                    ");
                } else {
                    // Reached on location.aspx or for types other than 66; the window name needs
                    // the location row, so nothing is written when location is empty.
                    if ((this.location.Rows.Count > 0)) {
                        __w.Write("\n                window.open($(this).attr('href'), 'Location&nbsp;-&nbsp;");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(this.location.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                        __w.Write("', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\n                    ");
                    }
                }
                __w.Write("\n            });\n            ");
            }
            this.WriteUTF8ResourceString(__w, 28045, 1001, true);
            __w.Write(LS.General.PathPrefix());
            // The row toggle switches a button between collapse.gif (expanded) and expand.gif
            // (collapsed) and records the state in data-expanded. The image URLs are completed
            // server-side with PathPrefix.
            __w.Write("images/collapse.gif');  \n                } else {\n                    collapseableRow.hide();\n                    $(this).attr('data-expanded', '0');\n                    $(this).attr('src', '");
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 29046, 568, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 29614, 301, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 29915, 256, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 30171, 326, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 30497, 297, true);
            __w.Write(LS.General.PathPrefix());
            // The show-all handler's reset branch returns every toggle button to its collapsed
            // look: data-expanded '0', expand.gif and the label 'Show all'.
            __w.Write("images/expand.gif');\n                    });\n                    \n                    $.each(toggleButtons, function () {\n                        toggleButtons.attr('data-expanded', '0');\n                        toggleButtons.find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\n                        toggleButtons.find('span').html('Show all');                         \n                    });\n                }\n            });\n        </script>\n        ");
            // Renders the assethead placeholder after the inline script, so a child page's head
            // content comes after the functions and handlers defined above it in document order.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassetdetail() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.assetdetail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "assetdetail";
            if ((this.ContentTemplates != null)) {
                this.__Template_assetdetail = ((System.Web.UI.ITemplate)(this.ContentTemplates["assetdetail"]));
            }
            if ((this.__Template_assetdetail != null)) {
                this.InstantiateInContentPlaceHolder(__ctrl, this.__Template_assetdetail);
            }
            return __ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = this.__BuildControlassetdetail();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main body as a two-column table. #assetMenuLeft holds the action menu;
        /// #assetcontent holds the header, tab bar and the child page's detail content, followed by
        /// a scan footer and status script. In edit mode (Editing true) the menu shrinks to save
        /// and go-back links and the header block is skipped. Nearly every branch reads
        /// DsAsset.Rows[0], while location, DsHost, MenuItems and PowershellDefinitions drive the
        /// rest.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\n\n          <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\n          <tr>\n            ");
            // View mode gives the menu cell a 175 px minimum width and vertical scrolling; edit
            // mode uses 100 px and no overflow rules. The head's resize handler sets the height of
            // the divs inside this cell.
            if ((this.Editing == false)) {
                __w.Write("\n                <td id=\"assetMenuLeft\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; min-width: 175px; z-index: 55; overflow-y: auto; overflow-x: hidden;\"> \n            ");
            } else {
                __w.Write("\n                <td id=\"assetMenuLeft\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; z-index: 55;min-width: 100px;\">\n            ");
            }
            this.WriteUTF8ResourceString(__w, 30794, 394, true);
            if ((this.Editing == false)) {
                // AddAssets unlocks the create links and, when a row is loaded, an edit link. Type
                // 66 edits go to Map.aspx labelled 'Edit location', and all other types go to
                // editasset.aspx labelled 'Edit asset'.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AddAssets)) {
                    // The New asset and New Location links need only the permission, not a loaded
                    // row, so they appear even when DsAsset is empty.
                    __w.Write("\n                                <tr>\n                                    <td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\n                                </tr>\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/addloc.png\" width=\"16\" height=\"16\" alt=\"\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Map.aspx?new=1\">New Location</a></td>\n                                </tr>\n                             ");
                    // The edit link embeds the loaded asset ID, so it is written only when DsAsset
                    // has a row.
                    if (this.DsAsset.Rows.Count != 0) {
                        if ((this.DsAsset.Rows[0]["assettype"].ToString() == "66")) {
                            __w.Write("\n                                        <tr>\n                                            <td align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                            <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Map.aspx?assetid=");
                            __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                            __w.Write("\">Edit location</a></td>\n                                        </tr>\n                                    ");
                        } else {
                            __w.Write("\n                                        <tr>\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/edit.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                            <td align=\"left\" class=\"stippel\"><a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("editasset.aspx?assetid=");
                            __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                            __w.Write("\" class=\"clicklink\">Edit asset</a></td>\n                                        </tr>\n                                    ");
                        }
                    }
                }
                // The rescan entry needs RescanAssets, a loaded row and a non-empty scanserver.
                // Types other than -1 and 66 get a type=1 rescan. With an IP address, the asset
                // itself is scanned. Without one, type 71 scans its master host from DsHost, and
                // only the listed types 76, 73, 200, 206, 204, 68, 205 and 91 scan the asset
                // itself. Type -1 gets type=2, and type 66 gets no entry.
                if (((LS.User.Current().IsInRole(LS.Enums.Permission.RescanAssets) 
                            && (this.DsAsset.Rows.Count != 0))
                            && (this.DsAsset.Rows[0]["scanserver"].ToString() != ""))) {
                    // The column value is cast straight to the enum. This unboxes, so the column
                    // must hold a boxed value of the enum's underlying type or of the enum itself;
                    // any other numeric type throws InvalidCastException.
                    LS.Enums.AssetType assetType = ((LS.Enums.AssetType)(this.DsAsset.Rows[0]["assettype"]));
                    string serverToScan = this.DsAsset.Rows[0]["scanserver"].ToString();
                    // assetId stays an object because HttpUtility.HtmlEncode(object) formats it
                    // when written.
                    object assetId = this.DsAsset.Rows[0]["Assetid"];
                    if (((assetType != ((LS.Enums.AssetType)(-1))) 
                                && (assetType != ((LS.Enums.AssetType)(66))))) {
                        // A stored ipaddress makes the asset its own scan target, whatever its
                        // type among those reaching this branch.
                        if ((this.DsAsset.Rows[0]["ipaddress"].ToString() != "")) {
                            __w.Write("\n                                        <tr>\n                                        <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("rescan.aspx?type=1&amp;scantarget=");
                            // The scan target is HTML-encoded because it sits inside an href
                            // attribute, and the scan server is URL-encoded as a query value. The
                            // link targets the frame named frm.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
                            __w.Write("&amp;scanserver=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(serverToScan));
                            __w.Write("\" target=\"frm\">Rescan Asset</a></td>\n                                        </tr>\n                                    ");
                        }
                        else {
                            // Type 71 without an IP address delegates the scan to the DsHost entry
                            // flagged IsMaster. With an empty DsHost or no master flagged, no
                            // rescan link is written.
                            if (((assetType == ((LS.Enums.AssetType)(71))) 
                                        && (this.DsHost.Count != 0))) {
                                if (this.DsHost.Any(x => x.IsMaster)) {
                                    __w.Write("\n                                        <tr>\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("rescan.aspx?type=1&amp;scantarget=");
                                    // When several hosts are flagged IsMaster, the first in list
                                    // order is used as the scan target.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsHost.Where(x => x.IsMaster).ToList()[0].AssetId));
                                    __w.Write("&amp;scanserver=");
                                    __w.Write(System.Web.HttpUtility.UrlEncode(serverToScan));
                                    __w.Write("\" target=\"frm\">Rescan Asset</a></td>\n                                        </tr>\n                                    ");
                                }
                            }
                            else {
                                if (((assetType == ((LS.Enums.AssetType)(76))) 
                                                || (assetType == ((LS.Enums.AssetType)(73))) 
                                                || (assetType == ((LS.Enums.AssetType)(200))) 
                                                || (assetType == ((LS.Enums.AssetType)(206))) 
                                                || (assetType == ((LS.Enums.AssetType)(204))) 
                                                || (assetType == ((LS.Enums.AssetType)(68))) 
                                                || (assetType == ((LS.Enums.AssetType)(205))) 
                                                || (assetType == ((LS.Enums.AssetType)(91))))) {
                                    __w.Write("\n                                        <tr>\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("rescan.aspx?type=1&amp;scantarget=");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
                                    __w.Write("&amp;scanserver=");
                                    __w.Write(System.Web.HttpUtility.UrlEncode(serverToScan));
                                    __w.Write("\" target=\"frm\">Rescan Asset</a></td>\n                                        </tr>\n                                    ");
                                }
                            }
                        }
                    }
                    else {
                        // Reached only for types -1 and 66. Only -1 passes, and it gets scan type
                        // 2 whether or not it has an IP address.
                        if ((assetType != ((LS.Enums.AssetType)(66)))) {
                            __w.Write("\n                                        <tr>\n                                        <td align=\"center\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("rescan.aspx?type=2&amp;scantarget=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(assetId));
                            __w.Write("&amp;scanserver=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(serverToScan));
                            __w.Write("\" target=\"frm\">Rescan Asset</a></td>\n                                        </tr>\n                                ");
                        }
                    }
                }
                // Wake on LAN needs WakeAssets and is offered for every type except 66. The
                // onclick returns askwol's result, and a false result stops the browser from
                // following the link.
                if (((this.DsAsset.Rows[0]["assettype"].ToString() != "66") 
                            && LS.User.Current().IsInRole(LS.Enums.Permission.WakeAssets))) {
                    __w.Write("\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/action.png\" width=\"16\" height=\"16\" /></td>\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"wolcode\" class=\"clicklink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("rescan.aspx?type=5&amp;scantarget=");
                    // The link uses scan type 5 with the asset ID and the URL-encoded scan server,
                    // like the rescan links.
                    __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                    __w.Write("&amp;scanserver=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(this.DsAsset.Rows[0]["scanserver"].ToString()));
                    __w.Write("\" onclick=\"return askwol(this);\">Wake on Lan</a></td>\n                                </tr>\n                            ");
                }
                // Refresh Warranty needs a non-empty serial number, RescanAssets, and a
                // manufacturer accepted by LS.General.ValidManufacturer. The asset ID is
                // URL-encoded into the rescanwarranty action.
                if (((this.DsAsset.Rows[0]["Serialnumber"].ToString() != "") 
                            && (LS.User.Current().IsInRole(LS.Enums.Permission.RescanAssets) 
                            && LS.General.ValidManufacturer(this.DsAsset.Rows[0]["Manufacturer"].ToString())))) {
                    __w.Write("\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/warranty.png\" width=\"16\" height=\"16\" /></td>\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"rescanwarranty\" class=\"clicklink\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=rescanwarranty&id=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(this.DsAsset.Rows[0]["AssetID"].ToString()));
                    __w.Write("\">Refresh Warranty</a></td>\n                                </tr>\n                            ");
                }
                // QR code links (JPG and PDF) and the optional ticket link are offered for every
                // type except 66. The head script handles clicks on #qrcode, which needs the
                // AssetID request value.
                if ((this.DsAsset.Rows[0]["assettype"].ToString() != "66")) {
                    __w.Write("\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcode\" class=\"clicklink qrprevent\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=qrcodesingle\">QR Code (JPG)</a></td>\n                                </tr>\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcodepdf\" class=\"clicklink qrprevent\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=qrcodes\">QR Code (PDF)</a></td>\n                                </tr>\n                            ");
                    // createticket, from the base class, decides whether the new-ticket link is
                    // shown.
                    if (this.createticket) {
                        __w.Write("\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/startnew16.png\" width=\"16\" height=\"16\" /></td>\n                                    <td width=\"100%\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        // NewTicket.aspx receives tid=-10 and the asset ID as it stands in the
                        // loaded row.
                        __w.Write("helpdesk/NewTicket.aspx?tid=-10&aid=");
                        __w.Write(this.DsAsset.Rows[0]["AssetID"]);
                        __w.Write("\">Create new ticket</a></td>\n                                </tr>\n                            ");
                    }
                }
                // The package entry is only for type -1. The OSCode must not be 0 or any of the
                // four listed strings, and the user needs ExecutePackages. The Deployments tab
                // further down repeats this test and also needs a non-zero DeploymentCount.
                if (((Convert.ToInt32(this.DsAsset.Rows[0]["assettype"]) == -1) 
                            && (this.DsAsset.Rows[0]["OSCode"].ToString() != "0") 
                            && (this.DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381") 
                            && (this.DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S") 
                            && (this.DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195") 
                            && (this.DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S") 
                            && LS.User.Current().IsInRole(LS.Enums.Permission.ExecutePackages))) {
                    __w.Write("\n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 31188, 259, true);
                }
                // Type 6 gets one extra menu entry. Only its icon prefix is written here; the rest
                // comes from the resource block.
                if ((Convert.ToInt32(this.DsAsset.Rows[0]["assettype"]) == 6)) {
                    __w.Write("\n                                  \n                                <tr>\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 31447, 305, true);
                }
            }
            else {
                // Edit mode: the menu offers Save asset, an anchor with id asaveasset and href
                // '#'. A Go back link follows when the conditions below hold.
                __w.Write("\n                            <tr>\n                                <td width=\"16\" align=\"center\" valign=\"middle\">\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" /></td>\n                                <td align=\"left\" class=\"stippel\"><a href=\"#\" id=\"asaveasset\">Save asset</a></td>\n                            </tr>\n                            ");
                // With new=1 this block is skipped, so the Go back link and its Rows[0] read
                // happen only for an existing record and a user holding AddAssets.
                if (((this.Request["new"] != "1") 
                            && LS.User.Current().IsInRole(LS.Enums.Permission.AddAssets))) {
                    __w.Write("  \n                                <tr>\n                                    <td align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 31752, 345, true);
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/return.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a id=\"goback\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                    __w.Write("\">Go back</a></td>\n                                </tr>  \n                            ");
                }
            }
            __w.Write("\n                </table></td>\n                  </tr>\n                ");
            // On location.aspx the menu gains two print entries for the linked location row, full
            // and basic, the latter adding basic=1. AddAssets users also get a
            // remove-from-location link with that row's AssetID and RelationID. location.Rows[0]
            // is read directly here, so this page must have a location row.
            if ((this.Currentpage == "asp.location_aspx")) {
                this.WriteUTF8ResourceString(__w, 32097, 447, true);
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                // The print links take their ID from the location row, not from DsAsset, because
                // on this page the printed entity is the linked location.
                __w.Write(this.location.Rows[0]["AssetID"]);
                __w.Write("&type=location\">Print location</a></td>\n                                </tr>\n                                <tr>\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(this.location.Rows[0]["AssetID"]);
                __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\n                                </tr>\n                                ");
                // Only AddAssets users get the remove link and the entries that follow it from the
                // resource.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AddAssets)) {
                    __w.Write("\n                                    <tr>\n                                        <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /></td>\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" id=\"removelocation\" title=\"remove from location\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.location.Rows[0]["AssetID"]));
                    __w.Write("&rid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.location.Rows[0]["RelationID"]));
                    this.WriteUTF8ResourceString(__w, 32544, 256, true);
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 32800, 465, true);
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 33265, 476, true);
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 33741, 559, true);
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 34300, 477, true);
                    __w.Write(LS.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 34777, 340, true);
                }
                __w.Write("\n                                <tr>\n                                    <td align=\"center\" valign=\"middle\" width=\"16\">\n                                        <img src=\"");
                __w.Write(LS.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 35117, 1155, true);
            }
            // For type 66 shown on asset.aspx to a PackageWizard user in view mode, the print
            // entries point at the asset itself rather than a linked location. Currentpage is
            // compared as an exact, case-sensitive string.
            if ((((LS.User.Current().IsInRole(LS.Enums.Permission.PackageWizard) 
                        && (this.Editing == false)) 
                        && (this.DsAsset.Rows[0]["assettype"].ToString() == "66")) 
                        && (this.Currentpage == "asp.asset_aspx"))) {
                this.WriteUTF8ResourceString(__w, 36272, 431, true);
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                __w.Write("&type=location\">Print location</a></td>\n                                </tr>\n                                <tr>\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("PrintPreview.aspx?assetid=");
                __w.Write(this.DsAsset.Rows[0]["Assetid"]);
                __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\n                                </tr>\n                                <tr>\n                                    <td width=\"16\" align=\"left\">\n                                        <img src=\"");
                __w.Write(LS.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 36703, 1154, true);
            }
            if ((this.Editing == false)) {
                // The basic action list needs PackageWizard and a type other than 66; the row
                // count test is evaluated after the type test.
                if (((LS.User.Current().IsInRole(LS.Enums.Permission.PackageWizard) 
                            && (this.DsAsset.Rows[0]["assettype"].ToString() != "66")) 
                            && (this.DsAsset.Rows.Count != 0))) {
                    this.WriteUTF8ResourceString(__w, 37857, 381, true);
                    // Each DsBasic row becomes one link. Rows whose ishyperlink is false after
                    // FixDbNull call runApp in the browser with the action ID, the asset ID and
                    // the confirmation text. Rows flagged as hyperlinks get a real URL from
                    // Getaction and open in a new tab. They carry data-confirm when confirmation
                    // is true.
                    foreach (DataRow dr in this.DsBasic.Rows) {
                        __w.Write("\n                                        <tr>\n                                        <td align=\"center\" valign=\"top\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("actions/");
                        __w.Write(this.Server.HtmlEncode(dr["icon"].ToString()));
                        __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\"/></td>\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                        // The bactionlink class is added only to hyperlink actions, the same rows
                        // that take the else branch writing a real URL below.
                        if (LS.Utils.FixDbNull<bool>(dr["ishyperlink"])) {
                            __w.Write(" bactionlink");
                        }
                        __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\n                                            ");
                        if ((LS.Utils.FixDbNull<bool>(dr["ishyperlink"]) == false)) {
                            __w.Write("\n                                                javascript:runApp(1, ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ActionID"]));
                            __w.Write(", ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["assetid"]));
                            __w.Write(", '', '', ");
                            // The confirmation text passes through LS.Strings.LCase and is wrapped
                            // in single quotes. The whole quoted string is then HTML-encoded, so
                            // the quotes become &#39;. The browser decodes them inside the
                            // attribute before running the javascript: URL, so runApp receives a
                            // quoted string.
                            __w.Write(System.Web.HttpUtility.HtmlEncode("'" + LS.Strings.LCase(dr["confirmation"].ToString()) + "'"));
                            __w.Write(");\"\n                                            ");
                        }
                        else {
                            // Getaction receives the stored action text together with this asset's
                            // name, domain, user, user domain, serial, IP, FQDN, scan server, MAC,
                            // DNS name, type, Actionpath and ID. Its trimmed result becomes the
                            // link target.
                            string aca = LS.General.Getaction(dr["action"].ToString(), this.DsAsset.Rows[0]["assetname"].ToString(), this.DsAsset.Rows[0]["domain"].ToString(), this.DsAsset.Rows[0]["username"].ToString(), this.DsAsset.Rows[0]["userdomain"].ToString(), this.DsAsset.Rows[0]["serialnumber"].ToString(), this.DsAsset.Rows[0]["ip address"].ToString(), this.DsAsset.Rows[0]["fqdn"].ToString(), this.DsAsset.Rows[0]["scanserver"].ToString(), this.DsAsset.Rows[0]["mac"].ToString(), this.DsAsset.Rows[0]["dnsname"].ToString(), this.DsAsset.Rows[0]["assettype"].ToString(), this.Actionpath, this.DsAsset.Rows[0]["assetid"].ToString(), true).Trim();
                            string acaHrefLower = aca.ToLower();
                            if (acaHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any(s => acaHrefLower.StartsWith(s))) {
                                __w.Write(System.Web.HttpUtility.HtmlEncode(aca));
                                __w.Write("\" \n                                                ");
                            } else {
                                __w.Write(System.Web.HttpUtility.HtmlEncode("http://" + aca));
                                __w.Write("\" \n                                                ");
                            }
                            // data-confirm="1" is written only for true confirmations. Unlike the
                            // runApp branch, which passes the text as an argument, the hyperlink
                            // branch marks the anchor itself.
                            if (LS.Utils.FixDbNull<bool>(dr["confirmation"])) {
                                __w.Write(" data-confirm=\"1\"");
                            }
                            __w.Write(" target=\"_blank\"\n                                            ");
                        }
                        __w.Write("\n                                            > ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()));
                        __w.Write("</a>&nbsp; </td>\n                                        </tr>\n                                    ");
                    }
                    __w.Write("\n                                </table>\n                            </td>\n                        </tr>\n                    ");
                }
                // The advanced action list mirrors the basic one for DsAdvanced rows but needs
                // PowershellActions. Tel is reset to 0 before the loop.
                if (((LS.User.Current().IsInRole(LS.Enums.Permission.PowershellActions) 
                            && (this.DsAsset.Rows[0]["assettype"].ToString() != "66")) 
                            && (this.DsAsset.Rows.Count != 0))) {
                    this.WriteUTF8ResourceString(__w, 38238, 396, true);
                    this.Tel = 0;
                    foreach (DataRow dr in this.DsAdvanced.Rows) {
                        __w.Write("\n                                        <tr>\n                                        <td align=\"center\" valign=\"top\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("actions/");
                        // Here the icon file name is URL-encoded. The basic list uses
                        // Server.HtmlEncode, so a name with spaces becomes '+'-joined in this
                        // list.
                        __w.Write(System.Web.HttpUtility.UrlEncode(dr["icon"].ToString()));
                        __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\" /></td>\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                        if (LS.Utils.FixDbNull<bool>(dr["ishyperlink"])) {
                            __w.Write(" bactionlink");
                        }
                        __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\n                                        ");
                        if ((LS.Utils.FixDbNull<bool>(dr["ishyperlink"]) == false)) {
                            __w.Write("\n                                                javascript:runApp(1, ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ActionID"]));
                            __w.Write(", ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["assetid"]));
                            __w.Write(", '', '',");
                            __w.Write(System.Web.HttpUtility.HtmlEncode("'" + LS.Strings.LCase(dr["confirmation"].ToString()) + "'"));
                            __w.Write(");\"\n                                            ");
                        }
                        else {
                            string aca = LS.General.Getaction(dr["action"].ToString(), this.DsAsset.Rows[0]["assetname"].ToString(), this.DsAsset.Rows[0]["domain"].ToString(), this.DsAsset.Rows[0]["username"].ToString(), this.DsAsset.Rows[0]["userdomain"].ToString(), this.DsAsset.Rows[0]["serialnumber"].ToString(), this.DsAsset.Rows[0]["ip address"].ToString(), this.DsAsset.Rows[0]["fqdn"].ToString(), this.DsAsset.Rows[0]["scanserver"].ToString(), this.DsAsset.Rows[0]["mac"].ToString(), this.DsAsset.Rows[0]["dnsname"].ToString(), this.DsAsset.Rows[0]["assettype"].ToString(), this.Actionpath, this.DsAsset.Rows[0]["assetid"].ToString(), true).Trim();
                            string acaHrefLower = aca.ToLower();
                            if (acaHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any(s => acaHrefLower.StartsWith(s))) {
                                __w.Write(System.Web.HttpUtility.HtmlEncode(aca));
                                __w.Write("\" \n                                                ");
                            } else {
                                __w.Write(System.Web.HttpUtility.HtmlEncode("http://" + aca));
                                __w.Write("\" \n                                                ");
                            }
                            if (LS.Utils.FixDbNull<bool>(dr["confirmation"])) {
                                __w.Write(" data-confirm=\"1\"");
                            }
                            __w.Write(" target=\"_blank\"\n                                            ");
                        }
                        __w.Write("\n                                            > ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()));
                        __w.Write("</a>&nbsp; </td>\n                                        </tr>\n                                        </tr>\n                                    ");
                    }
                    __w.Write("\n                                </table>\n                            </div>\n                            </td>\n                        </tr>\n                    ");
                }
            }
            __w.Write("\n                </table>\n                ");
            // The hidden plugin embed is written only when Request.Browser.Type contains the
            // browser name checked here; other browsers get no embed.
            if (this.Request.Browser.Type.Contains("Firefox")) {
                __w.Write("\n                    <embed type=\"application/ralvorix-shellexec-plugin\" pluginspage=\"http://downloads.example/firefox/npshellexec.xpi\" width=\"0\" height=\"0\" style=\"visibility: hidden;\" />\n                ");
            }
            __w.Write("\n                \n            </td>\n            <td id=\"assetcontent\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"width: 100%;\">\n                 ");
            // The header block is written only for a loaded row and when the request's 'new' value
            // is not "1". It holds the type icon, display name, OS, addresses, exclusion notices
            // and vendor logo.
            if ((this.DsAsset.Rows.Count != 0)) {
                if ((this.Request["new"] != "1")) {
                    this.WriteUTF8ResourceString(__w, 38634, 360, true);
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    // For type -1 the icon depends on state and OS. When state is not '1' it is
                    // computerbiggr.png; when state is '1' it is computerbig.png if OS is filled
                    // in, else computerbignok.png. Other types use the HTML-encoded
                    // AssettypeIcon48 file name.
                    if ((Convert.ToInt32(this.DsAsset.Rows[0]["assettype"]) == -1)) {
                        if ((this.DsAsset.Rows[0]["state"].ToString() != "1")) {
                            __w.Write("computerbiggr.png");
                        }
                        else {
                            if ((this.DsAsset.Rows[0]["OS"].ToString() != "")) {
                                __w.Write("computerbig.png");
                            }
                            else {
                                __w.Write("computerbignok.png");
                            }
                        }
                    }
                    else {
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["AssettypeIcon48"].ToString()));
                    }
                    __w.Write("\"\n                                   alt=\"\" hspace=\"14\" ");
                    if ((Convert.ToInt32(this.DsAsset.Rows[0]["assettype"]) != -1)) {
                        __w.Write("vspace=\"3\"");
                    }
                    else {
                        __w.Write("vspace=\"2\"\n                                                                                                                    ");
                    }
                    this.WriteUTF8ResourceString(__w, 38994, 283, true);
                    // The title prefers the FQDN. The position p of the first dot from InStr
                    // splits it: Left(fqdn, p) is written normally and Mid(fqdn, p) in small grey
                    // text. When InStr returns -1 the whole FQDN is written. With no FQDN, the
                    // asset name is used.
                    if ((this.DsAsset.Rows[0]["fqdn"].ToString() != "")) {
                        int p = LS.Strings.InStr(this.DsAsset.Rows[0]["fqdn"].ToString(), ".");
                        if ((p != -1)) {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Left(this.DsAsset.Rows[0]["fqdn"].ToString(), p)));
                            __w.Write("<font color=\"#999999\" size=\"1\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Mid(this.DsAsset.Rows[0]["fqdn"].ToString(), p)));
                            __w.Write("</font>\n                                   ");
                        } else {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["fqdn"].ToString()));
                            __w.Write("\n                                   ");
                        }
                    } else {
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetname"].ToString()));
                        __w.Write("\n                                   ");
                    }
                    __w.Write("</span>");
                    // Only type -1 with an OS name shows the OS text, the bitness marker and the
                    // service pack.
                    if (((this.DsAsset.Rows[0]["Assettype"].ToString() == "-1") 
                                && (this.DsAsset.Rows[0]["OS"].ToString() != ""))) {
                        __w.Write("\n                                    - ");
                        // Trademark marks and a vendor word in two capitalisations are removed,
                        // then the result is trimmed. Example: 'Server(R) 10(TM) ' becomes 'Server
                        // 10'.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Trim(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(this.DsAsset.Rows[0]["OS"].ToString(), "(R)", ""), "(TM)", ""), "®", ""), "™", ""), "microsoft", ""), "Microsoft", ""))));
                        __w.Write("\n                                ");
                        // The first three characters of systemtype, lower-cased, must equal x64
                        // for '(64 bit)' to appear.
                        if ((LS.Strings.LCase(LS.Strings.Left(this.DsAsset.Rows[0]["systemtype"].ToString(), 3)) == "x64")) {
                            __w.Write("\n                                (64 bit)\n                                ");
                        }
                        // 'SP' and the number are written only when SP is neither '0' nor empty.
                        if (((this.DsAsset.Rows[0]["SP"].ToString() != "0") 
                                    && (this.DsAsset.Rows[0]["SP"].ToString() != ""))) {
                            __w.Write("SP");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["SP"].ToString()));
                            __w.Write("\n                                ");
                        }
                    }
                    // Any state other than '1' appends the Statename in red, for every type.
                    if ((this.DsAsset.Rows[0]["state"].ToString() != "1")) {
                        __w.Write(" - <font color=\"#FF0000\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Statename"].ToString()));
                        __w.Write("</font>\n                                ");
                    }
                    __w.Write("\n                                </td>\n                              </tr>\n                            ");
                    // The address line is omitted for type 66. Types other than 74 that have an IP
                    // address get #pingimg, which starts as neutral.png.
                    if ((this.DsAsset.Rows[0]["Assettype"].ToString() != "66")) {
                        __w.Write(" \n                            <tr>\n                              <td valign=\"middle\" >\n                              ");
                        if (((((LS.Enums.AssetType)(this.DsAsset.Rows[0]["Assettype"])) != ((LS.Enums.AssetType)(74))) 
                                    && (string.IsNullOrEmpty(this.DsAsset.Rows[0]["IP Address"].ToString()) == false))) {
                            __w.Write("\n                                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" id=\"pingimg\" title=\"Ping status\"/> \n                                ");
                        }
                        // Type -1 shows IP, domain and description; other types show IP and MAC.
                        // The ' - ' before the second item is written only when the IP address is
                        // non-empty. The separator before the description depends only on the
                        // description being non-empty.
                        if ((this.DsAsset.Rows[0]["Assettype"].ToString() != "-1")) {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["IP Address"]));
                            if ((this.DsAsset.Rows[0]["mac"].ToString() != "")) {
                                if ((this.DsAsset.Rows[0]["IP Address"].ToString() != "")) {
                                    __w.Write(" - ");
                                }
                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["mac"]));
                            }
                        }
                        else {
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["IP Address"]));
                            if ((this.DsAsset.Rows[0]["IP Address"].ToString() != "")) {
                                __w.Write(" - ");
                            }
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Domain"].ToString()));
                            __w.Write("\n                                    ");
                            if ((this.DsAsset.Rows[0]["Description"].ToString() != "")) {
                                __w.Write(" - ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Description"].ToString()));
                            }
                        }
                        // The exclusion notices are tested in a fixed order: the asset itself,
                        // then its domain, its type and finally IP ranges. Only the first that
                        // applies is shown, so an asset excluded both by name and by IP shows only
                        // the first notice.
                        int ip = 0;
                        if ((this.DsDoNotScan.Rows.Count > 0)) {
                            __w.Write("\n                                    &nbsp;<span class=\"rred\">This computer is excluded from scanning!</span>\n                                ");
                        }
                        else {
                            if ((this.DsDomainExclude.Rows.Count > 0)) {
                                __w.Write("\n                                    &nbsp;<span class=\"rred\">This asset's domain is excluded from scanning!</span>\n                                ");
                            }
                            else {
                                if ((this.DsTypeExclude.Rows.Count > 0)) {
                                    __w.Write("\n                                    &nbsp;<span class=\"rred\">This asset's type is excluded from scanning!</span>\n                                ");
                                }
                                else {
                                    if ((this.dsIPExclude.Rows.Count > 0)) {
                                        // Each exclusion row is parsed as an IPInterval and
                                        // counted when it contains the EndIP of this asset's
                                        // parsed address. When either parse yields null, that row
                                        // is skipped. The asset's address is parsed again on every
                                        // pass.
                                        foreach (DataRow dr in this.dsIPExclude.Rows) {
                                            LS.IPInterval iv = LS.IPInterval.Parse(this.DsAsset.Rows[0]["IP Address"].ToString());
                                            LS.IPInterval iv2 = LS.IPInterval.Parse(dr["IPAddress"].ToString());
                                            if (((iv2 != null) 
                                                        && ((iv != null) 
                                                        && iv2.In(iv.EndIP)))) {
                                                ip++;
                                            }
                                        }
                                        // One or more matching ranges produce a single notice; the
                                        // count itself is not shown.
                                        if ((ip > 0)) {
                                            __w.Write("&nbsp;<span class=\"rred\">This IP address is excluded from scanning!</span> ");
                                        }
                                    }
                                }
                            }
                        }
                        __w.Write("\n                                </td>\n                              </tr>\n                            ");
                    }
                    __w.Write("\n                        </table>\n                        </td>\n                        <td align=\"right\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("vendors/");
                    __w.Write(this.Server.HtmlEncode(this.DsAsset.Rows[0]["vendorlogo"].ToString()));
                    __w.Write("\" alt=\"\"  hspace=\"4\" border=\"0\" align=\"middle\" /></td>\n                    </tr>\n              </table>\n            </div>\n            ");
                }
                // The tab bar is written only in view mode. MenuItems forms a tree up to four
                // levels deep: each top item is a cell, its Items open a hidden popup table, and
                // deeper Items nest further popups. Image, link, class and title are HTML-encoded
                // at every level.
                if ((this.Editing == false)) {
                    this.WriteUTF8ResourceString(__w, 39277, 389, true);
                    foreach (LS.Models.AssetMenuItem dr in this.MenuItems) {
                        __w.Write("\n                                        <td class=\"lef2\">\n\t\t\t\t\t                        <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr.Image));
                        __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/> \n\t\t\t\t\t                        <a href=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr.Link));
                        __w.Write("\" class=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr.Classname));
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr.Title));
                        __w.Write("</a>&nbsp;\n                                            ");
                        if (dr.Items.Count > 0) {
                            __w.Write("\n                                                <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\n                                                ");
                            // Second-level entries; the loop runs only when the top item has
                            // children, so childless items get no popup table.
                            foreach (LS.Models.AssetMenuItem dr2 in dr.Items) {
                                __w.Write("\n\t\t\t\t\t\t\t                        <tr>\n\t\t\t\t\t\t\t\t                        <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr2.Image));
                                __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\n\t\t\t\t\t\t\t\t                        <td><a href=\"");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr2.Link));
                                __w.Write("\" class=\"");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr2.Classname));
                                __w.Write("\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr2.Title));
                                __w.Write("</a></td>\n                                                        ");
                                // A third level is marked by arrow_right.png and held in a hidden
                                // menupopuptbl2 table beside the entry.
                                if (dr2.Items.Count > 0) {
                                    __w.Write("\n                                                            <td style=\"position: relative;\">\n\t\t\t\t\t\t\t\t\t                            <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/arrow_right.png\" alt=\"\">\n\t\t\t\t\t\t\t\t\t                            <table class=\"menupopuptbl2\" style=\"display: none;\">\n                                                                    ");
                                    foreach (LS.Models.AssetMenuItem dr3 in dr2.Items) {
                                        __w.Write("\n                                                                        <tr> \n\t\t\t\t\t\t\t\t\t                                       <td><img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr3.Image));
                                        __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\n\t\t\t\t\t\t\t\t\t\t\t                                <td><a href=\"");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr3.Link));
                                        __w.Write("\" class=\"");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr3.Classname));
                                        __w.Write("\">");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr3.Title));
                                        __w.Write("</a></td>\n                                                                            \n                                                                            ");
                                        // Fourth-level items are wrapped in markup taken from the
                                        // resource blocks before and after the loop.
                                        if (dr3.Items.Count > 0) {
                                            this.WriteUTF8ResourceString(__w, 39666, 284, true);
                                            __w.Write(LS.General.PathPrefix());
                                            this.WriteUTF8ResourceString(__w, 39950, 257, true);
                                            foreach (LS.Models.AssetMenuItem dr4 in dr3.Items) {
                                                __w.Write("\n                                                                                            <tr>      \n                                                                                                <td><img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr4.Image));
                                                __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\n                                                                                                <td><a href=\"");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr4.Link));
                                                __w.Write("\" class=\"");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr4.Classname));
                                                __w.Write("\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dr4.Title));
                                                __w.Write("</a></td>\n                                                                                            </tr>\n                                                                                        ");
                                            }
                                            this.WriteUTF8ResourceString(__w, 40207, 256, true);
                                        }
                                        __w.Write("\n\n\t\t\t\t\t\t\t\t\t\t                                </tr>\n                                                                    ");
                                    }
                                    __w.Write("\n                                                                </table>\n                                                            </td>\n                                                        ");
                                }
                                __w.Write("\n\t\t\t\t\t\t\t                        </tr>\n                                                ");
                            }
                            __w.Write("\n                                                </table>\n                                            ");
                        }
                        __w.Write("\n\t\t\t\t                        </td>\n                                    ");
                    }
                    // The Location tab has three forms. With a linked location it goes to
                    // location.aspx. Without one, AddAssets users get the addtolocation link and
                    // other users get the report of assets without a location. All three are
                    // highlighted on location.aspx.
                    __w.Write("\n\n                                    <td class=\"lef2\">&nbsp;\n                                        <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/map16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                        ");
                    // Here the AssetID comes from the request, while the popup rows below take it
                    // from DsAsset or from the location row.
                    if ((this.location.Rows.Count > 0)) {
                        __w.Write("\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("location.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.location_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a>\n                                        ");
                    } else if (LS.User.Current().IsInRole(LS.Enums.Permission.AddAssets)) {
                        __w.Write("\n                                            <a title=\"Add to location\" id=\"addtolocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetid"]));
                        __w.Write("&icon=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["AssetTypeIcon16"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.location_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a>\n                                        ");
                    }
                    else {
                        __w.Write("\n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\" ");
                        if ((this.Currentpage == "asp.location_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a>\n                                        ");
                    }
                    __w.Write("\n                                        &nbsp;\n                                        <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\n                                            ");
                    // Popup rows classed haslocation are written only when a location row exists:
                    // open, print, basic print and, for AddAssets users, remove. They read
                    // location.Rows[0] for the print and remove targets.
                    if ((this.location.Rows.Count > 0)) {
                        __w.Write("\n                                                <tr class=\"haslocation\" ");
                        if ((this.location.Rows.Count == 0)) {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/map16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\n                                                    <td><a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("location.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.location_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Location</a></td>\n                                                </tr>\n                                                <tr class=\"haslocation\" ");
                        if ((this.location.Rows.Count == 0)) {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                                    <td><a class=\"printlocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("PrintPreview.aspx?assetid=");
                        __w.Write(this.location.Rows[0]["AssetID"]);
                        __w.Write("&type=location\">Print location</a></td>\n                                                </tr>\n                                                <tr class=\"haslocation\" ");
                        if ((this.location.Rows.Count == 0)) {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\n                                                    <td><a class=\"printlocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("PrintPreview.aspx?assetid=");
                        __w.Write(this.location.Rows[0]["AssetID"]);
                        __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\n                                                </tr>\n                                                ");
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AddAssets)) {
                            __w.Write("\n                                                    <tr class=\"haslocation\" ");
                            if ((this.location.Rows.Count == 0)) {
                                __w.Write("style=\"display: none;\"");
                            }
                            __w.Write(">\n                                                        <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\n                                                        <td><a id=\"removelocation\" title=\"remove from location\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("asset.aspx?AssetID=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.location.Rows[0]["AssetID"]));
                            __w.Write("&rid=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.location.Rows[0]["RelationID"]));
                            __w.Write("\">Remove from location</a></td>\n                                                    </tr>\n                                                ");
                        }
                    }
                    // AddAssets users always get the hasnolocation row; it is hidden with
                    // display:none whenever a location exists, so it is present in the markup
                    // either way.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.AddAssets)) {
                        __w.Write("\n                                                <tr class=\"hasnolocation\" ");
                        if ((this.location.Rows.Count > 0)) {
                            __w.Write("style=\"display: none;\"");
                        }
                        __w.Write(">\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/gpin16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\n                                                    <td><a title=\"Add to location\" id=\"addtolocation\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["Assetid"]));
                        __w.Write("&icon=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["AssetTypeIcon16"]));
                        __w.Write("\">Add to location</a> </td>\n                                                </tr> \n                                            ");
                    }
                    __w.Write("   \n                                        </table>\n                                    </td>\n                                    \n                                    ");
                    // The Powershell tab appears whenever any definitions exist. The tab links to
                    // the first category with the first definition overall, and its cfgname is
                    // that category's name. Entries in the popup use cfgname=ExtraData instead.
                    if ((this.PowershellDefinitions.Count > 0)) {
                        // Projects each definition to a PowershellCategory and keeps the first per
                        // CategoryId. GroupBy keeps first-seen order. Example: definitions A
                        // (category 2), B (1) and C (2) give categories [2, 1], and the tab links
                        // to category 2 with subdet A.
                        List<PowershellCategory> distinctCategories = this.PowershellDefinitions.Select(x => new PowershellCategory { CategoryId = x.CategoryId, Icon = x.CategoryIcon, Name = x.CategoryName }).GroupBy(x => x.CategoryId, (key, x) => x.FirstOrDefault()).ToList();
                        __w.Write("\n                                        <td class=\"lef2\">\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/powershell.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Extradata.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("&amp;maindet=");
                        // CategoryId is HTML-encoded while names are URL-encoded; both end up
                        // inside an href already using &amp; separators.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(distinctCategories[0].CategoryId));
                        __w.Write("&amp;cfgname=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(distinctCategories[0].Name));
                        __w.Write("&amp;subdet=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.PowershellDefinitions[0].Name));
                        __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.PowershellDefinitions[0].Name));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.extradata_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        this.WriteUTF8ResourceString(__w, 40463, 274, true);
                        // Each category row is highlighted when the request's maindet equals the
                        // CategoryId as text. Its flyout, whose opening markup comes from the
                        // resource, lists every definition of that category.
                        foreach (var category in distinctCategories) {
                            __w.Write("\n                                                        <tr>\n\t\t\t\t\t\t\t\t                            <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(category.Icon));
                            __w.Write("\" width=\"16\" hspace=\"2\" height=\"16\" align=\"absbottom\"></td>\n\t\t\t\t\t\t\t\t                            <td>\n\t\t\t\t\t\t\t\t                                <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Extradata.aspx?AssetID=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                            __w.Write("&amp;maindet=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(category.CategoryId));
                            __w.Write("&amp;cfgname=ExtraData&amp;subdet=");
                            // First always finds a match, because every category was built from
                            // this same definition list.
                            __w.Write(System.Web.HttpUtility.UrlEncode(this.PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name));
                            __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                            __w.Write(System.Web.HttpUtility.UrlEncode(this.PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name));
                            __w.Write("\" ");
                            if ((this.Request["maindet"] == category.CategoryId.ToString())) {
                                __w.Write("class=\"seltext\"");
                            }
                            __w.Write(">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(category.Name));
                            __w.Write("</a>\n\t\t\t\t\t\t\t\t                            </td>\n                                                            <td style=\"position: relative;\">\n\t\t\t\t\t\t\t\t\t                            <img style=\"float: right; font-size: 16px; opacity: 0.7;\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            this.WriteUTF8ResourceString(__w, 40737, 293, true);
                            // Definitions are filtered once per category. A definition is
                            // highlighted when the request's subdet equals its Name exactly, with
                            // case counted.
                            List<PowershellDefinition> categoryDefinitions = this.PowershellDefinitions.Where(x => x.CategoryId == category.CategoryId).ToList();
                            foreach (PowershellDefinition definition in categoryDefinitions) {
                                __w.Write("\n                                                                            <tr> \n\t\t\t\t\t\t\t\t\t                                            <td>\n\t\t\t\t\t\t\t\t\t                                                <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(definition.GetIcon));
                                __w.Write("\" width=\"16\" hspace=\"2\" height=\"16\" align=\"absbottom\">\n\t\t\t\t\t\t\t\t\t                                            </td>\n\t\t\t\t\t\t\t\t\t\t\t                                    <td>\n\t\t\t\t\t\t\t\t\t\t\t                                        <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Extradata.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("&amp;maindet=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(definition.CategoryId));
                                __w.Write("&amp;cfgname=ExtraData&amp;subdet=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(definition.Name));
                                __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                                __w.Write(System.Web.HttpUtility.UrlEncode(definition.Name));
                                __w.Write("\" ");
                                if ((this.Request["subdet"] == definition.Name)) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(definition.Name));
                                __w.Write("</a>\n\t\t\t\t\t\t\t\t\t\t\t                                    </td>\n                                                                            </tr>\n                                                                        ");
                            }
                            this.WriteUTF8ResourceString(__w, 41030, 331, true);
                        }
                        __w.Write("\n                                                </tbody>\n                                            </table>\n                                        </td>\n                                    ");
                    }
                    // Event log, computer report and History tabs are offered only for type -1
                    // assets with an OS name.
                    if (((this.DsAsset.Rows[0]["assettype"].ToString() == "-1") 
                                && (this.DsAsset.Rows[0]["OS"].ToString() != ""))) {
                        __w.Write("\n                                        <td class=\"lef2\">&nbsp;\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("events.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.events_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                                Event log\n                                            </a>&nbsp; </td>\n                                        <td class=\"lef2\">&nbsp;\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/report.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("comprep.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.comprep_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        this.WriteUTF8ResourceString(__w, 41361, 277, true);
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/history.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("hist.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.hist_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                                History\n                                            </a>&nbsp; \n                                        </td>\n                                    ");
                    }
                    // This repeats the package-entry test from the menu and adds DeploymentCount,
                    // which also appears in the tab label.
                    if (((Convert.ToInt32(this.DsAsset.Rows[0]["assettype"]) == -1) 
                                && (this.DsAsset.Rows[0]["OSCode"].ToString() != "0") 
                                && (this.DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381") 
                                && (this.DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S") 
                                && (this.DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195") 
                                && (this.DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S") 
                                && LS.User.Current().IsInRole(LS.Enums.Permission.ExecutePackages) 
                                && (this.DeploymentCount != 0))) {
                        __w.Write("\n                                    <td class=\"lef2\">&nbsp;\n                                        <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/package.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                        <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("assetDeployments.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.assetdeployments_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                        Deployments(");
                        __w.Write(this.DeploymentCount);
                        __w.Write(")\n                                        </a>&nbsp;\n                                    </td>\n                                    ");
                    }
                    // Scanned OIDs appears when OIDKeys has entries or SnmpOID is filled in. The
                    // label shows OIDKeys.Count, which is 0 when only SnmpOID qualified.
                    if (((this.OIDKeys.Count > 0) 
                                || (string.IsNullOrEmpty(this.DsAsset.Rows[0]["SnmpOID"].ToString()) == false))) {
                        __w.Write("\n                                        <td class=\"lef2\">&nbsp;\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/node-design.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("assetOIDs.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.assetoids_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                                Scanned OIDs&nbsp;(");
                        __w.Write(this.OIDKeys.Count);
                        __w.Write(")\n                                            </a>&nbsp;\n                                        </td>\n                                    ");
                    }
                    // Docs appears for ViewDocs users or whenever DocCount is positive. '(n)' is
                    // added only when the count is non-zero, through Response.Write rather than
                    // __w.
                    if ((LS.User.Current().IsInRole(LS.Enums.Permission.ViewDocs) 
                                || (this.DocCount > 0))) {
                        __w.Write("\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/page_attach.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetDocs.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.assetdocs_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                            <span id=\"docsTitle\">\n                                                Docs");
                        if ((this.DocCount != 0)) {
                            this.Response.Write(("(" 
                                            + (this.DocCount + ")")));
                        }
                        __w.Write("\n                                            </span>\n                                            </a>&nbsp;\n                                        </td>\n                                    ");
                    }
                    // Comments follows the same rule with ViewComments and CommentCount.
                    if ((LS.User.Current().IsInRole(LS.Enums.Permission.ViewComments) 
                                || (this.CommentCount > 0))) {
                        __w.Write("\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/comments.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetComments.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.assetcomments_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                                <span id=\"commentsTitle\">\n                                                    Comments");
                        if ((this.CommentCount != 0)) {
                            this.Response.Write(("(" 
                                            + (this.CommentCount + ")")));
                        }
                        __w.Write("\n                                                </span>\n                                            </a>&nbsp;\n                                        </td>\n                                    ");
                    }
                    // Tickets appears when tickets is positive. The number in brackets is
                    // unclosedtickets and is shown only when that is positive.
                    if ((this.tickets > 0)) {
                        __w.Write("\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetTickets.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.assettickets_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">Tickets");
                        if ((this.unclosedtickets > 0)) {
                            __w.Write("&nbsp;(");
                            __w.Write(this.unclosedtickets);
                            __w.Write(")");
                        }
                        __w.Write("</a>&nbsp;</td>\n                                    ");
                    }
                    // Scan time is offered only for type -1.
                    if ((this.DsAsset.Rows[0]["assettype"].ToString() == "-1")) {
                        __w.Write("\n                                        <td class=\"lef2\">&nbsp;\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/scantime.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                            <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetScanTime.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.assetscantime_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                                Scan time\n                                            </a> &nbsp;\n                                        </td>\n                                    ");
                    }
                    // Errors appears when HasErrors is set and uses the error cell class instead
                    // of lef2.
                    if (this.HasErrors) {
                        __w.Write("\n                                    <td class=\"error\">&nbsp;\n                                        <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/everror.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \n                                        <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("errors.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                        __w.Write("\" ");
                        if ((this.Currentpage == "asp.errors_aspx")) {
                            __w.Write("class=\"seltext\"");
                        }
                        __w.Write(">\n                                            Errors\n                                        </a>&nbsp;\n                                    </td>\n                                    ");
                    }
                    __w.Write("\n                                </tr>\n                            </table>\n                        </td>\n                    </tr>\n                </table>\n            ");
                }
            }
            // Renders the child page's assetdetail content inside #assetcontent, below the header
            // and tab bar and before the footer rows.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write(" \n    </td>\n        </tr>\n        ");
            // Everything from here to the end needs a loaded asset row.
            if ((this.DsAsset.Rows.Count != 0)) {
                // The footer row with scan details needs an existing, non-66 asset and a request
                // path containing asset.aspx. This is a substring test, so a path like
                // /editasset.aspx also passes.
                if (((this.Request["new"] != "1") 
                            && ((this.DsAsset.Rows[0]["assettype"].ToString() != "66") 
                            && System.Web.HttpContext.Current.Request.Url.AbsolutePath.Contains("asset.aspx")))) {
                    this.WriteUTF8ResourceString(__w, 41638, 265, true);
                    // The empty catch absorbs any failure while formatting the timestamp, for
                    // example a DBNull that cannot be cast to DateTime. The footer markup that
                    // follows is still written; text written before the failure stays in the
                    // output.
                    try {
                        __w.Write("\n                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" /> Scanned by ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.DsAsset.Rows[0]["scanserver"]));
                        __w.Write(" at \n                            ");
                        // Shows lastseen when lasttried is empty or equal to lastseen as text,
                        // otherwise lasttried. The format is the user's DateFormat plus '
                        // HH:mm:ss'; a DateFormat of 'dd/MM/yyyy' gives 'dd/MM/yyyy HH:mm:ss'.
                        if ((this.DsAsset.Rows[0]["lasttried"].ToString() == "")) {
                            __w.Write(((DateTime)(this.DsAsset.Rows[0]["lastseen"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                            __w.Write("\n                            ");
                        }
                        else {
                            if ((this.DsAsset.Rows[0]["lastseen"].ToString() == this.DsAsset.Rows[0]["lasttried"].ToString())) {
                                __w.Write(((DateTime)(this.DsAsset.Rows[0]["lastseen"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                                __w.Write("\n                                ");
                            }
                            else {
                                __w.Write(((DateTime)(this.DsAsset.Rows[0]["lasttried"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                                __w.Write("\n                                ");
                            }
                        }
                    }
                    catch {
                    }
                    __w.Write("\n                    </div>\n                </td>\n            </tr>\n            ");
                }
                __w.Write("\n      </table>\n      ");
                // Builds the scanstatus.aspx URL the closing script loads into #scanstatus. It
                // holds the assettype, the URL-encoded scan server and an assetunique value chosen
                // by type. Both strPath branches end with 'assetunique=' so the value chosen next
                // completes the URL.
                if (((this.Request["new"] != "1") 
                            && (this.DsAsset.Rows[0]["assettype"].ToString() != "66"))) {
                    string strPath;
                    // Type 71 is sent as assettype=11; every other type is sent as its own value.
                    if ((this.DsAsset.Rows[0]["assettype"].ToString() == "71")) {
                        strPath = (LS.General.PathPrefix() 
                                        + ("scanstatus.aspx?assettype=11&scanserver=" 
                                        + (System.Web.HttpUtility.UrlEncode(this.DsAsset.Rows[0]["scanserver"].ToString()) + "&assetunique=")));
                    }
                    else {
                        strPath = (LS.General.PathPrefix() 
                                    + ("scanstatus.aspx?assettype=" 
                                    + (this.DsAsset.Rows[0]["assettype"] 
                                    + ("&scanserver=" 
                                    + (System.Web.HttpUtility.UrlEncode(this.DsAsset.Rows[0]["scanserver"].ToString()) + "&assetunique=")))));
                    }
                    // assetunique is the asset's unique value for type -1, the first master host's
                    // address for type 71 with a master, and the IP address otherwise.
                    if ((this.DsAsset.Rows[0]["assettype"].ToString() == "-1")) {
                        strPath = (strPath + System.Web.HttpUtility.UrlEncode(this.DsAsset.Rows[0]["assetunique"].ToString()));
                    }
                    else {
                        if (((this.DsAsset.Rows[0]["assettype"].ToString() == "71") 
                                    && (this.DsHost.Count != 0) 
                                    && this.DsHost.Where(x => x.IsMaster).Any())) {
                            strPath = (strPath + System.Web.HttpUtility.UrlEncode(this.DsHost.Where(x => x.IsMaster).ToList()[0].Address));
                        }
                        else {
                            strPath = (strPath + System.Web.HttpUtility.UrlEncode(this.DsAsset.Rows[0]["ip address"].ToString()));
                        }
                    }
                    // Turns off jQuery's AJAX caching, which appends a timestamp to GET requests,
                    // so the ping and scan-status calls get fresh responses.
                    __w.Write("\n        <script type=\"text/javascript\">\n            $(document).ready(function () {\n                $.ajaxSetup(({ cache: false }));\n                ");
                    // The ping request is issued only when the asset has an IP address. The asset
                    // ID is written raw into the JSON object, so it must be numeric to give valid
                    // script.
                    if ((string.IsNullOrEmpty(this.DsAsset.Rows[0]["IP Address"].ToString()) == false)) {
                        __w.Write("\n                $.getJSON(window.pathPrefix + 'ping.aspx', { assetid: ");
                        __w.Write(this.DsAsset.Rows[0]["assetid"].ToString());
                        this.WriteUTF8ResourceString(__w, 41903, 783, true);
                    }
                    __w.Write("\n\n                var oldstatus;\n\n                $(\"#scanstatus\").load('");
                    // strPath is written unencoded because its parts were URL-encoded when it was
                    // built. It is written again after the first load, for the script that
                    // follows.
                    __w.Write(strPath);
                    this.WriteUTF8ResourceString(__w, 42686, 275, true);
                    __w.Write(strPath);
                    this.WriteUTF8ResourceString(__w, 42961, 447, true);
                }
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(asset_master __ctrl) {
            // The outer master must declare HeadContent and MainContent regions, or the templates
            // registered below have no place to render.
            __ctrl.MasterPageFile = "~/main.master";
            __ctrl.EnableViewState = false;
            // CompiledTemplateBuilder defers __BuildControlContent1 until the region is
            // instantiated, so the placeholders are created then, not here.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n      "));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(asset_master.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
