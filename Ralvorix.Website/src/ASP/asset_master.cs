/*
 * Renders the shared frame around each per-asset page. The head block carries scripts, styles and
 * client-side click handlers. The body carries a left menu of asset actions, a header with the
 * asset's name and status, a tab bar, the child page's own content, and a footer that polls scan
 * and ping status. FrameworkInitialize builds the control tree, which hands two template builders
 * to the outer master for its HeadContent and MainContent areas; each builder creates a
 * ContentPlaceHolder for the child page and installs a render delegate that writes markup around
 * it. The render delegates read asset data held by the base class (mostly the first row of
 * DsAsset, plus location, menu, action and count members) together with request values, so that
 * data must be loaded before rendering. The layout has two forms, navigation frames when UI
 * modernization is on and plain tables otherwise, and each form splits again on Editing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Models.Powershell;
using LS.Models.Citrix;
using System.Collections.Generic;
using LS.CustomControls;
using LS.Enums;
using LS.Utility;
using LS.Models;
using LS.WS;
using LS.Controllers;
using LS.Models.Assets;
using System.Web.Util;



namespace ASP {
    using System.Linq;


    /// <summary>
    /// Master page that nests inside ~/main.master and exposes the placeholders "assethead" and
    /// "assetdetail" to child pages. Every asset value it writes comes from members inherited from
    /// assetmaster. Its own members only wire templates and write output. Many render branches
    /// index DsAsset.Rows[0] without checking the row count, so the pages using this master need at
    /// least one asset row on those paths.
    /// </summary>
    public class asset_master : global::assetmaster {

        /// <summary>
        /// Template for the "assethead" placeholder. It can be set through Template_assethead, and
        /// it is replaced from ContentTemplates whenever __BuildControlassethead finds that
        /// collection non-null.
        /// </summary>
        private System.Web.UI.ITemplate __Template_assethead;

        /// <summary>
        /// Template for the "assetdetail" placeholder. It is filled the same way as the head
        /// template, by __BuildControlassetdetail from the "assetdetail" key of ContentTemplates.
        /// </summary>
        private System.Web.UI.ITemplate __Template_assetdetail;

        /// <summary>
        /// Process-wide flag set on the first construction of this class. Because it is private and
        /// static, the constructor check is its only reader, and no other setup hangs on it here.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_master() {
            // Ties the instance to the markup path it renders for, which ASP.NET uses when it
            // resolves relative references made by this master.
            this.AppRelativeVirtualPath = "~/asset.master";
            if ((global::ASP.asset_master.__initialized == false)) {
                global::ASP.asset_master.__initialized = true;
            }
            // Registers the placeholder names that content pages may fill. The strings must match
            // the keys read from ContentTemplates in the two build methods, or a page's content
            // would never be found.
            this.ContentPlaceHolders.Add("assethead");
            this.ContentPlaceHolders.Add("assetdetail");
        }

        /// <summary>
        /// Template property for the head placeholder. TemplateInstance.Single means its controls
        /// are instantiated once per page, and TemplateContainer records that they live under a
        /// MasterPage.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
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
        /// Template property for the detail placeholder. It carries the same attributes as the head
        /// property and the same single-instance rule.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_assetdetail {
            get {
                return this.__Template_assetdetail;
            }
            set {
                this.__Template_assetdetail = value;
            }
        }

        /// <summary>
        /// Creates the "assethead" placeholder, stores it in the inherited assethead field and sets
        /// TemplateControl so its children resolve against this master. It then fills the
        /// placeholder from the child page's template if one exists. When no template is found, the
        /// placeholder is returned empty and renders nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassethead() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.assethead = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assethead";
            // ContentTemplates is only consulted when present. Otherwise the value already held in
            // __Template_assethead, possibly set through the property, is used unchanged.
            if ((this.ContentTemplates != null)) {
                this.__Template_assethead = ((System.Web.UI.ITemplate)(this.ContentTemplates["assethead"]));
            }
            if ((this.__Template_assethead != null)) {
                // Copies the template's controls into the placeholder, so the child page's head
                // content becomes the placeholder's children.
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_assethead);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Builder passed to the outer master for HeadContent. It adds the head placeholder to the
        /// supplied container, then swaps normal child rendering for __RenderContent1. From then on
        /// that delegate alone decides where the placeholder appears in the output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlassethead();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // This is the container's first and only parsed child, so it sits at Controls[0].
            // __RenderContent1 relies on that index when it renders the child page's head content.
            @__parser.AddParsedSubObject(@__ctrl1);
            // With a render delegate installed, the container no longer renders its children by
            // itself. The placeholder appears only where __RenderContent1 explicitly calls
            // RenderControl.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        /// <summary>
        /// Writes the whole head block in one pass. In order, it emits a config script, the favicon
        /// link, an optional navigation stylesheet, the inline style sheet, a JSON helper script,
        /// and one script element whose event handlers serve the menus and links written by
        /// __RenderContent2. Handlers are attached with $(document).on, so they also match elements
        /// inserted later. The child page's head content is rendered last, after all of this.
        /// </summary>
        private void __RenderContent1(HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <script src=\"");
            // Every relative URL in this master is built as PathPrefix plus a path, so the site
            // can run under a virtual directory without any URL changes here.
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/ConfigTable.js.aspx?");
            // The web version is appended as a query string and HTML-encoded because it sits
            // inside an attribute value. The script URL therefore changes whenever that version
            // value changes.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n\t    <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The favicon file name comes from the inherited assetimage member and is written as
            // is, under the images folder.
            __w.Write(assetimage);
            __w.Write("\" rel=\"icon\" type=\"image/png\" />\r\n        ");
            // The navigation stylesheet is only linked in the modernized layout, the same
            // condition that makes __RenderContent2 emit the navigation-frame markup this
            // stylesheet styles.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
                __w.Write("\r\n            <link rel=\"stylesheet\" type=\"text/css\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/Navigation.css.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" />\r\n        ");
            }
            // Inline styles for the spinner, the popup menu tables, the location map pins and the
            // header rows. The menupopuptbl, menupopuptbl2 and menupopuptbl3 classes stack with
            // z-index 100, 101 and 101 and match the nested tab-bar tables written later, so
            // renaming a class here means renaming it there and in the hover handlers below. The
            // #assetDescription rule cuts the header description at 420px with an ellipsis.
            __w.Write("\r\n        <style  type=\"text/css\">\r\n            body \r\n            {\r\n                background-color:#ffffff;\r\n            }\r\n            .ui-spinner {\r\n                display: inline-block;\r\n                overflow: hidden;\r\n                padding: 0;\r\n                position: relative;\r\n                vertical-align: middle;\r\n            }\r\n            .ui-spinner-input {\r\n                background: none repeat scroll 0 0 transparent;\r\n                border: medium none;\r\n                margin: 0.2em 22px 0.2em 0.4em;\r\n                padding: 0;\r\n                vertical-align: middle;\r\n            }\r\n            .ui-spinner-button {\r\n                cursor: default;\r\n                display: block;\r\n                font-size: 0.5em;\r\n                height: 50%;\r\n                margin: 0;\r\n                overflow: hidden;\r\n                padding: 0;\r\n                position: absolute;\r\n                right: 0;\r\n                text-align: center;\r\n                width: 16px;\r\n                z-index: 100;\r\n            }\r\n            .ui-spinner a.ui-spinner-button {\r\n                border-bottom: medium none;\r\n                border-right: medium none;\r\n                border-top: medium none;\r\n            }\r\n            .ui-spinner .ui-icon {\r\n                left: 0;\r\n                margin-top: -8px;\r\n                position: absolute;\r\n                top: 50%;\r\n            }\r\n            .ui-spinner-up {\r\n                top: 0;\r\n            }\r\n            .ui-spinner-down {\r\n                bottom: 0;\r\n            }\r\n            span.ui-spinner {\r\n                background: none repeat scroll 0 0 transparent;\r\n                background: white;\r\n            }\r\n            .ui-spinner .ui-icon-triangle-1-s {\r\n                background-position: -65px -16px;\r\n            }\r\n            .lef2 {\r\n                position: relative;\r\n            }\r\n            .menupopuptbl {\r\n                position: absolute;\r\n                left: -1px;\r\n                top: 24px;\r\n                background-color: #FDFDFC;\r\n                box-shadow: 2px 2px 3px #ccc;\r\n                border: solid 1px #ccc;\r\n                padding: 2px 3px 3px 3px;\r\n                z-index: 100;\r\n            }\r\n                .menupopuptbl tr td {\r\n                    border-bottom: 1px dotted #e1e1e1;\r\n                }\r\n\r\n            .menupopuptbl2 {\r\n                position: absolute;\r\n                left: 25px;\r\n                top: -3px;\r\n                background-color: #FDFDFC;\r\n                box-shadow: 2px 2px 3px #ccc;\r\n                border: solid 1px #ccc;\r\n                padding: 2px 3px 3px 3px;\r\n                z-index: 101;\r\n            }\r\n\r\n            .menupopuptbl3 {\r\n                position: absolute;\r\n                left: 23px;\r\n                top: -3px;\r\n                background-color: #FDFDFC;\r\n                box-shadow: 2px 2px 3px #ccc;\r\n                border: solid 1px #ccc;\r\n                padding: 2px 3px 3px 3px;\r\n                z-index: 101;\r\n            }\r\n\r\n            .menupopuptbl .popup:hover {\r\n                color: #ff6600 !important;\r\n            }\r\n\r\n            /* moved from asset page */\r\n\r\n            #userRelationsTable p \r\n            {\r\n                margin-top: 3px;\r\n                margin-bottom: 1px;\r\n            }\r\n            #hiddendiv {\r\n                z-index: 1100;\r\n                background-color: white;\r\n                padding: 7px;\r\n            }\r\n\r\n            .hidden {\r\n                display: none;\r\n            }\r\n\r\n            .last-child {\r\n                border-bottom: 1px solid grey;\r\n            }\r\n            #map\r\n            {\r\n                float: left;\r\n                position: relative;\r\n                width: 100%;\r\n            }\r\n            #map > div\r\n            {\r\n                    height: auto;\r\n                    margin: 2px;\r\n                    padding: 3px;\r\n                    z-index: 10;\r\n                    background:#121212;\r\n                    background:-webkit-gradient(linear, 0 0, 0 100%, from(#666666), to(#121212));\r\n                    background:-moz-linear-gradient(#666666, #121212);\r\n                    background:-o-linear-gradient(#666666, #121212);\r\n                    background:linear-gradient(#666666, #121212);\r\n                    border: 1px solid #555555;\r\n                }\r\n                    #map > div span, #map > div img\r\n                    {\r\n                        margin-right: 2px;\r\n                    }\r\n                #map a\r\n                {\r\n                    color: #ffffff;\r\n                }\r\n            .draggable\r\n            {\r\n                box-shadow: 7px 6px 8px #777777;\r\n                border-radius: 5px;\r\n            }\r\n                .draggable img\r\n                {\r\n                    cursor: pointer;\r\n                }\r\n            div.assetpin:after {\r\n                content:\"\";\r\n                position:absolute;\r\n                bottom:-15px; /* value = - border-top-width - border-bottom-width */\r\n                left:2px; /* controls horizontal position */\r\n                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n                border-style:solid;\r\n                border-color: #121212 transparent;\r\n                display:block;\r\n                width:0;\r\n            }\r\n            #userRelationsTable thead td\r\n            {\r\n                color: #333333;\r\n            }\r\n            #map > div.positionedasset:after\r\n            {\r\n                content:\"\";\r\n                position:absolute;\r\n                bottom:-14px; /* value = - border-top-width - border-bottom-width */\r\n                left:2px; /* controls horizontal position */\r\n                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n                border-style:solid;\r\n                border-color: #00333E transparent;\r\n                display:block;\r\n                width:0;\r\n            }\r\n            #map > div.positionedasset\r\n            {\r\n                height: auto;\r\n                margin: 2px;\r\n                padding: 3px;\r\n                z-index: 10;\r\n                background:#00333E;\r\n                background:-webkit-gradient(linear, 0 0, 0 100%, from(#0077ff), to(#00333E));\r\n                background:-moz-linear-gradient(#0077ff, #00333E);\r\n                background:-o-linear-gradient(#0077ff, #00333E);\r\n                background:linear-gradient(#0077ff, #00333E);\r\n                border: none;\r\n            }\r\n            .hiddenpin {\r\n                font-size:0px;\r\n                line-height:0;\r\n                margin:0;\r\n                padding:0;\r\n                height:0;\r\n            }\r\n\r\n            .dragimg {\r\n                vertical-align: middle;\r\n            }\r\n\r\n            #assetMenuLeft > div {\r\n                overflow-x: hidden;\r\n                overflow-y: auto;\r\n            }\r\n\r\n            #assetDescription {\r\n                color: #999999;\r\n                overflow: hidden;\r\n                text-overflow: ellipsis;\r\n                width: 420px;\r\n                display: inline-block;\r\n                white-space: nowrap;\r\n                word-break: break-all;\r\n            }\r\n            tr.assetsummaryrow td:first-child {\r\n                white-space: nowrap;\r\n                min-width:120px;\r\n            }\r\n            tr.assetsummaryrow td:nth-child(2) {\r\n                white-space: normal;\r\n                max-width:450px;\r\n                word-break: break-all\r\n            }\r\n            tr.assetsummaryrow td:nth-child(2) a {\r\n                max-width: 430px;\r\n                display: inline-block;\r\n                word-wrap: break-word;\r\n                white-space: pre-wrap;\r\n            }\r\n            tr.assetsummaryrow td:nth-child(2) img:first-child {\r\n                vertical-align: top;\r\n            }\r\n        </style>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            // Loads the JSON helper script with the same version query string, ahead of the inline
            // script that calls JSON.parse.
            __w.Write("js/JSON2.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script type=\"text/javascript\">\r\n\r\n            ");
            // The indexer searches the query string, form, cookies and server variables, and any
            // present "new" value, even "0", suppresses the QR-code and location handlers below.
            // Those handlers read DsAsset.Rows[0], so they are also the part of the head block
            // that needs an asset row.
            if ((this.Request["new"] == null)) {
                __w.Write("\r\n            $(document).on('click', '#qrcode', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push('");
                // The request's AssetID is HTML-encoded and placed inside a single-quoted
                // JavaScript string. It becomes the only element of tmprow, which is handed to
                // StandardDialog along with the link's href.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                __w.Write("');\r\n                StandardDialog(this.href, \"Generate QR code (JPG)\", function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location.href = '");
                __w.Write(LS.General.PathPrefix());
                // On success the dialog data is an array whose first four entries become type,
                // color, size and showname in the single-code request. For example, dat = [a, b,
                // c, d] yields QRCodes.aspx?single=1&type=a&color=b&size=c&showname=d.
                __w.Write("QRCodes.aspx?single=1&type=' + dat[0] + '&color=' + dat[1] + '&size=' + dat[2] + '&showname=' + dat[3];\r\n                    }\r\n                }, \"Ok\", tmprow);\r\n            });\r\n            $(document).on('click', '#qrcodepdf', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push('");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                __w.Write("');\r\n                StandardDialog(this.href, 'Generate QR code (PDF)', function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location.href = '");
                __w.Write(LS.General.PathPrefix());
                // The PDF variant reads eight positional entries, dat[0] through dat[7], as type,
                // orientation, document, color, papertype, url, textalign and titleposition.
                // Changing the dialog's field order would shift these mappings.
                __w.Write("QRCodes.aspx?type=' + dat[0] + '&orientation=' + dat[1] + '&document=' + dat[2] +\r\n                            '&color=' + dat[3] + '&papertype=' + dat[4] + '&url=' + dat[5] + '&textalign=' + dat[6] + '&titleposition=' + dat[7];\r\n                    }\r\n                }, \"Ok\", tmprow);\r\n            });\r\n\r\n            $(document).on('click', '#addtolocation', function(e) {\r\n                e.preventDefault();\r\n                ");
                // Counts the other assets that can act as locations. The result picks which
                // add-to-location script is written: a direct jump to create a new location, or a
                // dialog that offers the existing ones.
                int locationsFoundCount = 0;
                // Any failure in the query or the parse is swallowed and leaves the count at 0,
                // which selects the create-new-location script.
                try {
                    if ((this.Request["assetid"] != null)) {
                        // The parameterized query counts rows with Assettype 66 whose AssetID
                        // differs from the request's assetid. The current asset is excluded, so a
                        // type-66 asset viewing itself never counts toward the choice.
                        string result = DB.ExecuteScalar("SELECT count(AssetID) FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid", DB.NewDBParameter("@thisid", this.Request["assetid"])).ToString();
                        if ((result != null)) {
                            // int.Parse turns the string form of the count into the number used
                            // below. A value that does not parse throws, and the empty catch
                            // leaves the count at 0.
                            locationsFoundCount = int.Parse(result);
                        }
                    }
                }
                catch (Exception) {
                }
                // With no other type-66 assets, the click goes straight to Map.aspx to create one.
                // For asset 12, the script would set window.location to the prefix plus
                // Map.aspx?new=1&aid=12.
                if ((locationsFoundCount == 0)) {
                    __w.Write("                window.location = \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Map.aspx?new=1&aid=");
                    // The asset id is taken from DsAsset.Rows[0], not from the request, and is
                    // HTML-encoded inside the JavaScript string.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                    __w.Write("\';\r\n                ");
                }
                else {
                    // When candidate locations exist, the add-to-location action opens a dialog on
                    // AssetActions.aspx. After a successful choice, the page moves to
                    // location.aspx for this asset.
                    __w.Write("\r\n                StandardDialog(\'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                    __w.Write("\', \'Add to location\', function(data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        window.location = \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("location.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                    __w.Write("\';\r\n                    }\r\n                });\r\n                ");
                }
                // The remove-from-location handler asks for confirmation, then posts to
                // AssetActions.aspx with action=removelocation. Its success callback is assembled
                // from the pieces below.
                __w.Write("\r\n            });\r\n\r\n            $(document).on(\'click\', \'#removelocation\', function(e) {\r\n                e.preventDefault();\r\n                CustomConfirmdialog(\'Are you sure you want to remove this asset from its location?\', function (data) {\r\n                    if (data) {\r\n                        $.post(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=removelocation&assetid=\' + ");
                __w.Write(DsAsset.Rows[0]["Assetid"]);
                __w.Write(",\'\', function() {\r\n                            ");
                // Only on the location page does a successful removal navigate back to asset.aspx
                // for the request's AssetID. On other pages the callback patches the visible
                // location markup in place instead.
                if ((Currentpage == "asp.location_aspx")) {
                    __w.Write("\r\n                            window.location = \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                    __w.Write("\';\r\n                            ");
                }
                // The in-place patch shows the add link's row and rewrites #assetlocation as an
                // "Undefined" report link plus a fresh add-to-location icon link. It then hides
                // every .haslocation row and shows every .hasnolocation row, the same classes that
                // __RenderContent2 puts on the Location popup rows.
                __w.Write("\r\n                            $(\'#addtolocation\').parent().parent().show();\r\n                            $(\'#assetlocation\').html(\'<a href=\"");
                __w.Write(LS.General.PathPrefix());
                // The report link lists assets without a location and uses the same det and title
                // query values as the Location tab's fallback link in __RenderContent2.
                __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Undefined</a>&nbsp;<a id=\"addtolocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                __w.Write("&icon=");
                // The add link carries the asset type's 16px icon name, HTML-encoded, as the icon
                // query value, matching the add-to-location links written in the tab bar.
                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
                __w.Write("\"><img class=\"addlocation\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/gpin16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\"/></a>\');\r\n                            $(\'.haslocation\').hide();\r\n                            $(\'.hasnolocation\').show();\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });\r\n            ");
            }
            // Forces a white background on the html element on the client, in addition to the body
            // rule in the style sheet.
            __w.Write("\r\n\r\n            $(\'html\').css({\'background-color\':\'white\'});\r\n\r\n            ");
            // In the modernized layout, resizing the window sets the left navigation height to
            // window height minus menu height minus 16px. For example, a 900px window with a 100px
            // menu gives 784px.
            if ((LS.Utility.ApplicationProperties.IsUiModernizationEnabled() == true)) {
                __w.Write("\r\n                $(window).resize(function () {\r\n                    $(\'#navigationLeft\').css(\'height\', parseInt($(window).height()) - parseInt(\'");
                // The menu height is written into a quoted JavaScript string and read back with
                // parseInt on the client, so it must start with digits to give a number.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
                __w.Write("\') - 16 + \'px\');\r\n                });\r\n            ");
            }
            else if ((Editing == false)) {
                // In the classic layout, a resize handler is written only when not editing, and it
                // sizes the div inside #assetMenuLeft. Type-66 assets lose an extra 10px: with a
                // 900px window and a 100px menu, the height is 800px for other types and 790px for
                // type 66. This branch reads DsAsset.Rows[0] directly.
                if ((DsAsset.Rows[0]["assettype"].ToString() != "66")) {
                    __w.Write("\r\n                $(window).resize(function() {\r\n                    $(\'#assetMenuLeft > div\').css(\'height\', $(window).height() - parseInt(\'");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
                    __w.Write("\') + \'px\');\r\n                });\r\n                ");
                }
                else {
                    __w.Write("\r\n\r\n                $(window).resize(function() {\r\n                    $(\'#assetMenuLeft > div\').css(\'height\', $(window).height() - parseInt(\'");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
                    __w.Write("\') - 10 + \'px\');\r\n                });\r\n                ");
                }
            }
            // A fixed script part with five pieces. The #goback handler steps back in history when
            // its href is "#" and otherwise follows the href. The slider runs from 25 to 200 and
            // is set to 100 on ready; each wheel step over #mapparent moves it by 2, so 100
            // becomes 102 or 98, and calls doSliderSlide. #restslider returns the map to scale 1
            // and 100%. #rescanwarranty posts its href and shows an error or info alert.
            __w.Write("\r\n\r\n            //$(window).resize(function() {\r\n            //    if(!(/msie/.test(navigator.userAgent.toLowerCase()) && $.browser.version <= 7)) {\r\n            //        $(\'#assetcontent\').css(\'width\', \'100%\');\r\n            //        $(\'#assetcontent\').css(\'width\', $(window).width() - $(\'#assetMenuLeft\').width() - 1 - ($.browser.version == 8 ? 3 : 0) + \'px\');\r\n            //        var maxwidth = \'849\';\r\n            //        $(\'td.compmenu\').each(function() {\r\n            //            if($(this).width() > maxwidth) maxwidth = $(this).width();\r\n            //        });\r\n            //        if($(\'#assetcontent\').width() > maxwidth) maxwidth = $(\'#assetcontent\').width();\r\n            //        $(\'#assetcontent\').css(\'width\', maxwidth);\r\n            //    }\r\n            //});\r\n\r\n            $(document).on(\'click\', \'#goback\', function(e) {\r\n                e.preventDefault();\r\n                if($(this).attr(\'href\') == \'#\') parent.history.back();\r\n                else window.location = $(this).attr(\'href\');\r\n            });\r\n\r\n            $(document).ready(function() {\r\n                $(\"#slider-range\").slider({\r\n                    range: \"min\",\r\n                    min: 25,\r\n                    max: 200,\r\n                    start: 100,\r\n                    values: 0,\r\n                    slide: function (event, ui) {\r\n                        doSliderSlide(ui.value);\r\n                    }\r\n                });\r\n                $(\"#slider-range\").slider(\'value\', 100);\r\n                $(window).resize();\r\n            });\r\n\r\n            $(document).on(\'mousewheel DOMMouseScroll\', \'#mapparent\', function(e) {\r\n                var o = e.originalEvent;\r\n                var delta = o && (o.wheelDelta || (o.detail && -o.detail));\r\n                if (delta > 0) $(\"#slider-range\").slider(\'value\', $(\"#slider-range\").slider(\'value\') + 2);\r\n                else $(\"#slider-range\").slider(\'value\', $(\"#slider-range\").slider(\'value\') - 2);\r\n                doSliderSlide($(\"#slider-range\").slider(\'value\'));\r\n                e.stopPropagation();\r\n                e.preventDefault();\r\n            });\r\n\r\n            $(document).on(\'click\', \'#restslider\', function(e) {\r\n                e.preventDefault();\r\n                $(\"#slider-range\").slider(\"value\", $(\"#slider-range\").slider(\"option\", \"start\") );\r\n                imgpercent = 100;\r\n                var scale = \'scale(1)\';\r\n                $(\'#map\').css({ \'zoom\': 1, \'-moz-transform\': scale, \'-webkit-transform\': scale});\r\n                $(\'#map\').attr(\'data-zoom\', 1);\r\n                $(\'#sliderdata\').html(\'100%\');\r\n                $(window).resize();\r\n            });\r\n\r\n            $(document).on(\'click\', \'#rescanwarranty\', function(e) {\r\n                e.preventDefault();\r\n                $.post(this.href, function(data) {\r\n                    if(JSON.parse(data).error) CustomAlert(\'An error occurred while trying to add this to the warranty scanning queue.\', \'Error\', \'error\');\r\n                    else {\r\n                        CustomAlert(\'Asset has been added to the warranty scanning queue.\', \'Info\', \'info\');\r\n                    }\r\n                });\r\n            });\r\n            ");
            // The deploy handler is only written when the asset row exists, because it embeds that
            // row's AssetID in the dialog URL.
            if ((DsAsset.Rows.Count != 0)) {
                __w.Write("\r\n\r\n            $(document).on(\'click\', \'.executeNow\', function(event) {\r\n                event.preventDefault();\r\n                if(!$(this).is(\".disabledBtn\")) {\r\n                    if (\"");
                // A .NET bool writes as "True" or "False", so the client lowercases it before
                // comparing with "true". The comparison happens in the browser, but the value was
                // fixed when the page rendered.
                __w.Write(LS.CF.DeploymentActions.IsShareFilledIn());
                // With a share configured, the deploy dialog opens ScheduleActions.aspx for this
                // asset. On an error result it shows the message in the dialog's button pane and
                // returns false; on success it returns true.
                __w.Write("\".toLowerCase() == \"true\") {\r\n                        StandardDialog(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=asset&AssetID=");
                // The asset id is written as is into the dialog URL inside a double-quoted
                // JavaScript string.
                __w.Write(DsAsset.Rows[0]["Assetid"]);
                // Without a configured share, the click only shows a warning alert that links to
                // the package share settings page.
                __w.Write("\", \"Deploy\", function (data) {\r\n                            var r = $.parseJSON(data);\r\n                            if (r.Error) {\r\n                                $(\".ui-dialog-buttonpane .verror\").remove();\r\n                                $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n                                return false;\r\n                            } else {\r\n                                return true;\r\n                            }\r\n                        },undefined, undefined, \"Are you sure you want to deploy this package?\");\r\n                    } else {\r\n                        CustomAlert(\"Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\", \"Warning\", \"warning\");\r\n                    }\r\n                }\r\n            });\r\n\r\n            ");
            }
            // The .rescan handler's body is decided at render time from the cached license. It is
            // either a limit alert or a call to askrescan, so a license change only shows after
            // the page is rendered again.
            __w.Write("\r\n\r\n\r\n\r\n            $(document).on(\'click\', \'.rescan\', function (event) {\r\n                ");
            // Reads the license record from the application cache under the LicenseRecord key and
            // casts it to LS.License.
            LS.License license = ((LS.License)(CacheController.GetFromCache(LS.Enums.CacheItem.LicenseRecord)));
            __w.Write("\r\n\r\n                event.preventDefault();\r\n                ");
            // AboveAssetLimit is given the inherited licensedAssets count. When it returns true,
            // the rescan click only shows the limit alert and never calls askrescan.
            if (license.AboveAssetLimit(licensedAssets)) {
                __w.Write("\r\n                CustomAlert(\"<div style=\'display:block;float:right;\'>This installation\'s licensed asset limit has been reached. Your Ralvorix license is limited to ");
                // The licensed asset count from the license record is written into the alert text.
                __w.Write(license.Assets);
                __w.Write(" assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\\\'http://www.vendor.example/purchase.aspx\'>this page</a> or contact our sales team directly via <a href=\'https://www.vendor.example/contact-sales/\' target = \'_blank\' >sales</a><br>We advise you to select \'\'I want to add assets or helpdesk agents to my license\'\' in the \'\'How can we help you today\'\' section.</div>\", \'Licensed asset limit reached\', \'\');\r\n                ");
            }
            else {
                // The handler returns askrescan's result for the clicked element.
                __w.Write("\r\n                return askrescan($(this));\r\n                ");
            }
            // Three levels of hover menus share one pattern. Mouseover hides the sibling popups at
            // that level, sets that level's flag and shows this element's popup; mouseout clears
            // the flag and hides the popup after 500ms unless the flag was set again. For example,
            // leaving a tab and re-entering it within 500ms keeps its popup open. The last handler
            // here confirms and posts removeDisconnected for the request's AssetID, then reloads.
            __w.Write("\r\n\r\n            });\r\n\r\n            var menuelementm = false;\r\n            $(document).on(\'mouseover\', \'.lef2\', function(e) {\r\n                $(\'.lef2 > table\').hide();\r\n                menuelementm = true;\r\n                $(this).find(\'> table\').show();\r\n            });\r\n            $(document).on(\'mouseout\', \'.lef2\', function(e) {\r\n                var currmenuelement = $(this).find(\'> table\');\r\n                menuelementm = false;\r\n                setTimeout(function() { if(!menuelementm) currmenuelement.hide(); }, 500);\r\n            });\r\n\r\n            var menuelementm2 = false;\r\n            $(document).on(\'mouseover\', \'.menupopuptbl tr\', function(e) {\r\n                $(\'.menupopuptbl2\').hide();\r\n                menuelementm2 = true;\r\n                $(this).find(\'.menupopuptbl2\').show();\r\n            });\r\n            $(document).on(\'mouseout\', \'.menupopuptbl tr\', function(e) {\r\n                var currmenuelement2 = $(this).find(\'.menupopuptbl2\');\r\n                menuelementm2 = false;\r\n                setTimeout(function() { if(!menuelementm2) {currmenuelement2.hide();} }, 500);\r\n            });\r\n\r\n            var menuelementm3 = false;\r\n            $(document).on(\'mouseover\', \'.menupopuptbl2 tr\', function (e) {\r\n                $(\'.menupopuptbl3\').hide();\r\n                menuelementm3 = true;\r\n                $(this).find(\'table\').show();\r\n            });\r\n            $(document).on(\'mouseout\', \'.menupopuptbl2 tr\', function (e) {\r\n                var currmenuelement3 = $(this).find(\'.menupopuptbl3\');\r\n                menuelementm3 = false;\r\n                setTimeout(function () { if (!menuelementm3) { currmenuelement3.hide(); } }, 500);\r\n            });\r\n\r\n            $(document).on(\"click\", \"#removeDisconnected\", function(e) {\r\n                e.preventDefault();\r\n                CustomConfirmdialog(\'All assets which were disconnected during last scan will be removed from the switch. <br> Are you sure you want to proceed?\', function (data) {\r\n                    if (data) {\r\n                        $.post(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=removeDisconnected&assetid=");
            // The request's AssetID is HTML-encoded into the post URL for the remove-disconnected
            // action.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
            __w.Write("\", function() {\r\n                            location.reload();\r\n                        });\r\n                    }\r\n                });\r\n            });\r\n\r\n            ");
            // The print-location handler opens the link in a 1024x768 window whose title names the
            // location. A type-66 asset outside the location page uses its own name. Otherwise the
            // first location row's name is used when one exists, and if neither applies the click
            // is only cancelled.
            if ((DsAsset.Rows.Count > 0)) {
                __w.Write("\r\n            $(document).on(\'click\', \'.printlocation\', function(e)\r\n            {\r\n                e.preventDefault();\r\n                    ");
                // Type 66 is compared as a string, so the column's string form must be exactly
                // "66".
                if ((DsAsset.Rows[0]["assettype"].ToString() == "66") 
                            && (Currentpage != "asp.location_aspx")) {
                    __w.Write("\r\n                window.open($(this).attr(\'href\'), \'Location&nbsp;-&nbsp;");
                    // The name is JavaScript-escaped first and then HTML-encoded, because it lands
                    // inside a JavaScript string within an inline script. Spaces become &nbsp; to
                    // match the rest of the title.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(DsAsset.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("\', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
                }
                else if ((location.Rows.Count > 0)) {
                    // Same encoding chain as the branch above, but the name comes from the first
                    // row of the inherited location table rather than from the asset itself.
                    __w.Write("\r\n                window.open($(this).attr(\'href\'), \'Location&nbsp;-&nbsp;");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(location.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("\', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
                }
                __w.Write("\r\n            });\r\n            ");
            }
            __w.Write("\r\n\r\n            $(document).on(\'click\', \'.bactionlink\', function(e) {\r\n                e.preventDefault();\r\n                var element = $(this);\r\n                var confirmMessage = element.attr(\'data-confirm\') === \'1\' ? (\'Do you want to follow this link: \\\' \' + element.attr(\'href\') + \'\\\'?\') : \'\';\r\n                CustomConfirmdialog(confirmMessage, function (data) {\r\n                    if (data) {\r\n                        var link = $.trim(element.attr(\'href\'));\r\n                        if(link.substring(0, 3) === \'www\') link = \'http://\' + link;\r\n                        window.open(link, \'_blank\');\r\n                    }\r\n                });\r\n            });\r\n\r\n            $(document).on(\'click\', \'.toggleBtn\', function () {\r\n                var collapseableRow = $(this).parents(\'tr\').first().next();\r\n                if($(this).attr(\'data-expanded\') === \'0\') {\r\n                    collapseableRow.show();\r\n                    $(this).attr(\'data-expanded\', \'1\');\r\n                    $(this).attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif\');  \r\n                } else {\r\n                    collapseableRow.hide();\r\n                    $(this).attr(\'data-expanded\', \'0\');\r\n                    $(this).attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            // The .toggleAllBtn handler works on the nearest enclosing table. It shows or hides
            // the row after every .collapsableRow, then sets each .toggleBtn and each
            // .toggleAllBtn in that table to the same state, icon and "Hide all" or "Show all"
            // label, so all buttons agree afterwards.
            __w.Write("images/expand.gif\');\r\n                }\r\n            });\r\n\r\n            $(document).on(\'click\', \'.toggleAllBtn\', function(e) {\r\n                e.preventDefault();\r\n                var collapsableRows = $(this).parents(\"table\").first().find(\".collapsableRow\");\r\n                var toggleButtons = $(this).parents(\"table\").first().find(\".toggleAllBtn\");\r\n\r\n                if($(this).attr(\'data-expanded\') === \'0\') {\r\n                    collapsableRows.next().show();\r\n                    $(this).attr(\'data-expanded\', \'1\');\r\n                    $(this).find(\'img\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif\');\r\n                    $(this).find(\'span\').html(\'Hide all\');  \r\n\r\n                    $.each(collapsableRows, function() {\r\n                        collapsableRows.find(\'.toggleBtn\').attr(\'data-expanded\', \'1\');\r\n                        collapsableRows.find(\'.toggleBtn\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif\');                       \r\n                    });\r\n\r\n                    $.each(toggleButtons, function () {\r\n                        toggleButtons.attr(\'data-expanded\', \'1\');\r\n                        toggleButtons.find(\'img\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif\');\r\n                        toggleButtons.find(\'span\').html(\'Hide all\');                         \r\n                    });\r\n                } else {\r\n                    collapsableRows.next().hide();\r\n                    $(this).attr(\'data-expanded\', \'0\');\r\n                    $(this).find(\'img\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif\');\r\n                    $(this).find(\'span\').html(\'Show all\');\r\n\r\n                    $.each(collapsableRows, function() {\r\n                        collapsableRows.find(\'.toggleBtn\').attr(\'data-expanded\', \'0\');\r\n                        collapsableRows.find(\'.toggleBtn\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif\');\r\n                    });\r\n                    \r\n                    $.each(toggleButtons, function () {\r\n                        toggleButtons.attr(\'data-expanded\', \'0\');\r\n                        toggleButtons.find(\'img\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            // The .exportlink handler first asks Export.aspx whether exporting is allowed. Only
            // when ReturnValues.IsAllowed is true does it follow the href of the clicked element's
            // parent; otherwise it shows the error or the returned message.
            __w.Write("images/expand.gif\');\r\n                        toggleButtons.find(\'span\').html(\'Show all\');                         \r\n                    });\r\n                }\r\n            });\r\n\r\n            $(document).on(\'click\', \'.exportlink\', function (e) {\r\n               e.preventDefault();\r\n\r\n               $.post(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Export.aspx?action=checkIsAllowed\', function (data) {\r\n                   data = JSON.parse(data);\r\n                   if (data.Error) {\r\n                       CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                   }\r\n                   else {\r\n                       if (!data.ReturnValues.IsAllowed) {\r\n                           CustomAlert(data.ReturnValues.Message, \'Exporting not allowed\', \'warning\');\r\n                       }\r\n                       else {\r\n                           \r\n                           window.location = e.target.parentElement.href;\r\n                       }\r\n                   }\r\n               });\r\n           });\r\n        </script>\r\n        ");
            // Renders the head placeholder added in __BuildControlContent1 after all of the above.
            // The child page's head content therefore comes after these scripts and can use the
            // functions and handlers they define.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
        }

        /// <summary>
        /// Creates the "assetdetail" placeholder the same way as the head one. It stores the
        /// placeholder in the inherited assetdetail field and fills it from the child page's
        /// "assetdetail" template when one is found.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlassetdetail() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.assetdetail = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assetdetail";
            if ((this.ContentTemplates != null)) {
                this.__Template_assetdetail = ((System.Web.UI.ITemplate)(this.ContentTemplates["assetdetail"]));
            }
            if ((this.__Template_assetdetail != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_assetdetail);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Builder passed to the outer master for MainContent. It adds the detail placeholder as
        /// Controls[0] of the container and routes rendering to __RenderContent2, which renders the
        /// placeholder inside the content cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlassetdetail();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the body as one table row with two cells. The left cell holds the menus, either
        /// as navigation frames or as classic tables. The right cell holds the asset header, the
        /// tab bar and the child page's content. A footer row, and in most cases a status-polling
        /// script, follow the row. Most branches index DsAsset.Rows[0], some of them before any
        /// count check, so rendering expects the asset row to be present.
        /// </summary>
        private void __RenderContent2(HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n            <tr>\r\n        ");
            // The modernized layout writes NavigationFrameControl objects straight to the writer.
            // Their markup is whatever those objects produce when converted to text.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled() == true) {
                __w.Write("\r\n            <td style=\"vertical-align: top;\">\r\n                <div id=\"navigationLeft\">\r\n                    ");
                // When not editing, the rescan link is built first because it is used twice: as
                // the link target and, through SpecialRequirements, as the condition for showing
                // the rescan entry at all.
                if ((Editing == false)) {
                    // FixDbNull reads the integer id, type and host columns. The asset type is
                    // cast to the AssetType enum before it is passed, together with the IP
                    // address, scan server and DsHost, to MakeRescanLink.
                    string rescanLink = LS.WS.AssetMaster.MakeRescanLink(LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["Assetid"]), DsAsset.Rows[0]["ipaddress"].ToString(), (LS.Enums.AssetType)LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]), DsAsset.Rows[0]["scanserver"].ToString(), DsHost, (int)LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["hostAssetIdFromCurrentGuest"]));
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Asset options",
                                Links = new LS.CustomControls.NavigationLinkControl[] {
                                        new LS.CustomControls.NavigationLinkControl() {
                                                // Each entry pairs a Permission with a
                                                // SpecialRequirements flag computed here from the
                                                // asset row. For example, Edit location requires
                                                // type 66 and Edit asset requires any other type, so
                                                // exactly one of the two has its flag set for a
                                                // given asset, and Deploy package also requires type
                                                // -1 and an OS code outside NonDeployableOsCodes.
                                                CssClass = "rescan",
                                                Image = "scanning-sm-w.png",
                                                Text = "Rescan asset",
                                                Link = rescanLink,
                                                IsButton = true,
                                                Permission = LS.Enums.Permission.ScanAssets,
                                                SpecialRequirements = !string.IsNullOrEmpty(rescanLink)},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = "addtab.png",
                                                Text = "New asset",
                                                Link = LS.General.PathPrefix() + "editasset.aspx?new=1",
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = "addloc.png",
                                                Text = "New location",
                                                Link = LS.General.PathPrefix() + "Map.aspx?new=1",
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = "edit.png",
                                                Text = "Edit location",
                                                Link = LS.General.PathPrefix() + "Map.aspx?assetid=" + DsAsset.Rows[0]["Assetid"].ToString(),
                                                Permission = LS.Enums.Permission.Editing,
                                                SpecialRequirements = DsAsset.Rows.Count != 0 && LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) == 66},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = "edit.png",
                                                Text = "Edit asset",
                                                Link = LS.General.PathPrefix() + "editasset.aspx?assetid=" + DsAsset.Rows[0]["Assetid"].ToString(),
                                                Permission = LS.Enums.Permission.Editing,
                                                SpecialRequirements = DsAsset.Rows.Count != 0 && LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) != 66},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "wolcode",
                                                CssClass = "clicklink",
                                                Image = "action.png",
                                                Text = "Wake on LAN",
                                                Link = LS.General.PathPrefix() + "rescan.aspx?type=5&scantarget=" + DsAsset.Rows[0]["Assetid"] + "&scanserver=" + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()),
                                                Permission = LS.Enums.Permission.WakeOnLan,
                                                SpecialRequirements = LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) != 66,
                                                ExtraAttributes = new System.Collections.Generic.Dictionary<string, string>() {
                                                        {"onclick", "return askwol(this);"}}},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "rescanwarranty",
                                                CssClass = "clicklink",
                                                Image = "warranty.png",
                                                Text = "Refresh warranty",
                                                Link = LS.General.PathPrefix() + "AssetActions.aspx?action=rescanwarranty&id=" + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["AssetID"].ToString()),
                                                Permission = LS.Enums.Permission.ScanAssets,
                                                SpecialRequirements = DsAsset.Rows[0]["Serialnumber"].ToString() != "" && LS.General.ValidManufacturer(DsAsset.Rows[0]["Manufacturer"].ToString())},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "qrcode",
                                                CssClass = "clicklink qrprevent",
                                                Image = "qrcode.png",
                                                Text = "QR code (JPG)",
                                                Link = LS.General.PathPrefix() + "AssetActions.aspx?action=qrcodesingle",
                                                SpecialRequirements = LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) != 66},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "qrcodepdf",
                                                CssClass = "clicklink qrprevent",
                                                Image = "qrcode.png",
                                                Text = "QR code (PDF)",
                                                Link = LS.General.PathPrefix() + "AssetActions.aspx?action=qrcodes",
                                                SpecialRequirements = LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) != 66},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = "startnew16.png",
                                                Text = "Create new ticket",
                                                Link = LS.General.PathPrefix() + "helpdesk/NewTicket.aspx?tid=-10&aid=" + DsAsset.Rows[0]["AssetID"].ToString(),
                                                SpecialRequirements = LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) != 66 && createticket},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink executeNow",
                                                Image = "package.png",
                                                Text = "Deploy package",
                                                Link = "#",
                                                Permission = LS.Enums.Permission.DirectDeploy,
                                                SpecialRequirements = LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) == -1 && global::assetmaster.NonDeployableOsCodes.All(x => !string.Equals(x, DsAsset.Rows[0]["OSCode"].ToString()))},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "removeDisconnected",
                                                CssClass = "clicklink",
                                                Image = "clean.png",
                                                Text = "Remove disconnected devices",
                                                Link = "#",
                                                SpecialRequirements = LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) == 6}}}); //end of navigation links
                    // Closes the options frame written for the viewing state.
                    __w.Write("\r\n                    ");
                }
                else {
                    // While editing, the options frame has Save, Delete and Go back entries.
                    // Delete and Go back are flagged off when the request's "new" value is "1", so
                    // a new asset only offers Save.
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Asset options",
                                Links = new LS.CustomControls.NavigationLinkControl[] {
                                        new LS.CustomControls.NavigationLinkControl() {
                                                // The Save, Delete and Go back entries carry ids
                                                // that are hooked by script: #goback by the head
                                                // block's handler, the others by code not in this
                                                // master. Go back falls back to an empty AssetID
                                                // when DsAsset has no rows; it is the only entry in
                                                // this frame that checks the count.
                                                ID = "asaveasset",
                                                Image = "save.png",
                                                Text = "Save asset",
                                                Link = "#"},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "deleteasset",
                                                Image = "delete16.png",
                                                Text = "Delete asset",
                                                Link = "#",
                                                Permission = LS.Enums.Permission.Editing,
                                                SpecialRequirements = this.Request["new"] != "1"},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "goback",
                                                Image = "return.png",
                                                Text = "Go back",
                                                Link = LS.General.PathPrefix() + "asset.aspx?AssetID=" + (DsAsset.Rows.Count > 0 ? DsAsset.Rows[0]["Assetid"].ToString() : ""),
                                                Permission = LS.Enums.Permission.Editing,
                                                SpecialRequirements = this.Request["new"] != "1"}}}); // end of navigation links
                    // Closes the frame written for the editing state.
                    __w.Write("\r\n                    ");
                }
                // The location page gets its own action frame. Every link in it reads
                // location.Rows[0], so that page needs at least one location row. The save entry
                // and the "Location saved!" entry start hidden.
                if ((Currentpage == "asp.location_aspx")) {
                    // The Remove entry points at asset.aspx with the location's AssetID and its
                    // RelationID as rid. Its id, removelocation, is what the head script's
                    // confirm-and-post handler binds to.
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Location actions",
                                Links = new LS.CustomControls.NavigationLinkControl[] {
                                        new LS.CustomControls.NavigationLinkControl() {
                                                // Both print entries carry the printlocation class,
                                                // which the head script uses to open them in a named
                                                // window. They differ only by the basic=1 query
                                                // value.
                                                CssClass = "clicklink printlocation",
                                                Image = "printers.png",
                                                Text = "Print location",
                                                Link = LS.General.PathPrefix() + "PrintPreview.aspx?assetid=" + location.Rows[0]["AssetID"].ToString() + "&type=location"},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink printlocation",
                                                Image = "printers.png",
                                                Text = "Print location (basic)",
                                                Link = LS.General.PathPrefix() + "PrintPreview.aspx?assetid=" + location.Rows[0]["AssetID"].ToString() + "&type=location&basic=1"},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "removelocation",
                                                CssClass = "clicklink",
                                                Image = "delete16.png",
                                                Text = "Remove from location",
                                                Link = LS.General.PathPrefix() + "asset.aspx?AssetID=" + location.Rows[0]["AssetID"].ToString() + "&rid=" + location.Rows[0]["RelationID"].ToString(),
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "imgUpload",
                                                CssClass = "clicklink",
                                                Image = "image.png",
                                                Text = "Change image",
                                                Link = "#",
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "addassets",
                                                CssClass = "clicklink",
                                                Image = "plusbl.png",
                                                Text = "Add assets to location",
                                                Link = "#",
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "resetassets",
                                                CssClass = "clicklink",
                                                Image = "reset.png",
                                                Text = "Set to default position",
                                                Link = "#",
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "locationsaveinfo",
                                                Image = "tick.png",
                                                Text = "Location saved!",
                                                Link = String.Empty,
                                                DefaultHidden = true,
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "savemap",
                                                CssClass = "clicklink",
                                                Image = "save.png",
                                                Text = "Save location",
                                                Link = "#",
                                                DefaultHidden = true,
                                                Permission = LS.Enums.Permission.Editing},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "showallnames",
                                                CssClass = "clicklink",
                                                Image = "eye-red.png",
                                                Text = "Toggle asset names",
                                                Link = "#"}}}); // end of navigation links
                    // Closes the location actions frame.
                    __w.Write("\r\n                    ");
                }
                // A type-66 asset viewed on asset.aspx gets a short Basic actions frame, gated by
                // ExecuteApp, with print links for itself and the name toggle. Non-66 assets get
                // the data-driven frames further down instead.
                if (!Editing
                           && (LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) == 66)
                           && (Currentpage == "asp.asset_aspx")) {
                    // This frame reuses the "Basic actions" title, but its links are fixed and
                    // point at the asset's own id instead of a location row.
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Basic actions",
                                Permission = LS.Enums.Permission.ExecuteApp,
                                Links = new LS.CustomControls.NavigationLinkControl[] {
                                        new LS.CustomControls.NavigationLinkControl() {
                                                // These print links use the class the head script
                                                // watches. With type 66 and a page other than the
                                                // location page, that script titles the window with
                                                // this asset's own name.
                                                CssClass = "clicklink printlocation",
                                                Image = "printers.png",
                                                Text = "Print location",
                                                Link = LS.General.PathPrefix() + "PrintPreview.aspx?assetid=" + DsAsset.Rows[0]["AssetID"].ToString() + "&type=location"},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink printlocation",
                                                Image = "printers.png",
                                                Text = "Print location (basic)",
                                                Link = LS.General.PathPrefix() + "PrintPreview.aspx?assetid=" + DsAsset.Rows[0]["AssetID"].ToString() + "&type=location&basic=1"},
                                        new LS.CustomControls.NavigationLinkControl() {
                                                ID = "showallnames",
                                                CssClass = "clicklink",
                                                Image = "eye-red.png",
                                                Text = "Toggle asset names",
                                                Link = "#"}}}); // end of navigation links
                    // Closes the type-66 Basic actions frame.
                    __w.Write("\r\n                    ");
                }
                // The zoom control appears in the same two cases that show a location map: the
                // location page, and a type-66 asset on asset.aspx while not editing.
                if ((Currentpage == "asp.location_aspx" 
                       || (!Editing && (LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) == 66)
                            && (Currentpage == "asp.asset_aspx")))) {
                    // The zoom frame holds a single NavigationZoomControl in place of a list of
                    // links.
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Location map",
                                Links = new LS.CustomControls.NavigationZoomControl[] {
                                            new NavigationZoomControl()}}); // end of navigation links
                    // Closes the zoom frame.
                    __w.Write("\r\n                    ");
                }
                // Only the location page gets this hint panel about adding assets and dragging
                // them into position.
                if (Currentpage == "asp.location_aspx") {
                    __w.Write("\r\n                        <div class=\"navigation-frame\" style=\"width: 200px; margin-top: 16px; line-height: 125%;\">\r\n                            <table style=\"margin-left: 8px;\">\r\n                                <tr>\r\n                                    <td valign=\"top\">");
                    // The icon is written through LsIconControl with the hand-raised image, a
                    // small top margin and the value 12.
                    __w.Write(new LS.CustomControls.LsIconControl("hand-raised-sm.png", "margin-top: 1px;", 12));
                    __w.Write("</td>\r\n                                    <td valign=\"top\">Add assets and drag them to the appropriate location.</td>\r\n                                </tr>\r\n                            </table>\r\n                        </div>\r\n                    ");
                }
                // For non-66 assets while not editing, the Basic and Advanced action frames are
                // built from the rows of DsBasic and DsAdvanced. MakeAssetAction builds each link
                // from the action row, Actionpath and the asset row. The frames are gated by
                // ExecuteApp and RunScripts respectively.
                if (!Editing
                            && (LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) != 66)) {
                    // Each row's nullable flags are read first as bool? and only then as bool, so
                    // a DBNull confirmation or ishyperlink never reaches Field<bool>. A null or
                    // false confirmation gives an empty data-confirm; true gives "1". The same
                    // rule sets target to "_blank" only for true ishyperlink.
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Basic actions",
                                Permission = LS.Enums.Permission.ExecuteApp,
                                Links = DsBasic.AsEnumerable().Select(x => new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = x.Field<string>("icon"),
                                                ImageLocation = "actions",
                                                Text = x.Field<string>("Description"),
                                                Link = LS.WS.AssetMaster.MakeAssetAction(x, Actionpath, DsAsset.Rows[0]),
                                                ExtraAttributes = new Dictionary<string, string>() {
                                                            {"data-confirm", x.Field<bool?>("confirmation").HasValue && x.Field<bool>("confirmation") ? "1" : ""},
                                                            {"target", x.Field<bool?>("ishyperlink").HasValue && x.Field<bool>("ishyperlink") ? "_blank" : String.Empty},
                                                            {"title", x.Field<string>("Description")}}}).ToArray()});
                    // Separates the basic and advanced frames in the output.
                    __w.Write("\r\n\r\n                        ");
                    // The advanced frame uses the same row-to-link mapping as the basic one, with
                    // DsAdvanced as the source and RunScripts as the permission.
                    __w.Write(new LS.CustomControls.NavigationFrameControl() {
                                Text = "Advanced actions",
                                Permission = LS.Enums.Permission.RunScripts,
                                Links = DsAdvanced.AsEnumerable().Select(x => new LS.CustomControls.NavigationLinkControl() {
                                                CssClass = "clicklink",
                                                Image = x.Field<string>("icon"),
                                                ImageLocation = "actions",
                                                Text = x.Field<string>("Description"),
                                                Link = LS.WS.AssetMaster.MakeAssetAction(x, Actionpath, DsAsset.Rows[0]),
                                                ExtraAttributes = new Dictionary<string, string>() {
                                                            {"data-confirm", x.Field<bool?>("confirmation").HasValue && x.Field<bool>("confirmation") ? "1" : ""}, 
                                                            {"target", x.Field<bool?>("ishyperlink").HasValue && x.Field<bool>("ishyperlink") ? "_blank" : String.Empty},
                                                            {"title", x.Field<string>("Description")}}}).ToArray()}); // end of navigation links
                    // Closes the non-66 action frames block.
                    __w.Write("\r\n                    ");
                }
                // Closes the navigation div and the left cell of the modernized layout.
                __w.Write(" \r\n                </div>\r\n            </td>\r\n        ");
            }
            else {
                // Classic layout: the left cell is at least 175px wide and scrolls vertically
                // while viewing, and at least 100px wide while editing.
                if ((Editing == false)) {
                    __w.Write("\r\n                <td id=\"assetMenuLeft\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; min-width: 175px; z-index: 55; overflow-y: auto; overflow-x: hidden;\"> \r\n            ");
                }
                else {
                    __w.Write("\r\n                <td id=\"assetMenuLeft\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"border-right:1px solid #b6b6b6; height: 100%; z-index: 55;min-width: 100px;\">\r\n            ");
                }
                // Opens the "Asset options" table of the classic layout.
                __w.Write("\r\n                <div>\r\n                <table  border=\"0\" cellspacing=\"0\" cellpadding=\"1\" style=\"width: 100%\">\r\n                  <tr>\r\n                    <td class=\"tabheader\">Asset options</td>\r\n                  </tr>\r\n         \r\n                  <tr>\r\n                    <td align=\"left\" bgcolor=\"#FFFFFF\" ><table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                        ");
                if ((Editing == false)) {
                    // Same rescan link as in the modernized layout, except that the asset type is
                    // cast straight from the row value to the enum rather than read through
                    // FixDbNull.
                    string rescanLink = LS.WS.AssetMaster.MakeRescanLink(LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["Assetid"]), DsAsset.Rows[0]["ipaddress"].ToString(), (LS.Enums.AssetType)DsAsset.Rows[0]["assettype"], DsAsset.Rows[0]["scanserver"].ToString(), DsHost, (int)LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["hostAssetIdFromCurrentGuest"]));
                    // MakeRescanButtonHtml turns the link into the rescan row's markup.
                    __w.Write(LS.WS.AssetMaster.MakeRescanButtonHtml(rescanLink));
                    __w.Write("\r\n\r\n                            ");
                    // New asset and New location rows are shown only to users holding the Editing
                    // permission.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Editing)) {
                        __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/addloc.png\" width=\"16\" height=\"16\" alt=\"\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Map.aspx?new=1\">New Location</a></td>\r\n                                </tr>\r\n                             ");
                        // The edit row sends type 66 to the Map.aspx editor and every other type
                        // to editasset.aspx.
                        if (DsAsset.Rows.Count != 0) {
                            if ((DsAsset.Rows[0]["assettype"].ToString() == "66")) {
                                __w.Write("\r\n                                        <tr>\r\n                                            <td align=\"center\" valign=\"middle\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/edit.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Map.aspx?assetid=");
                                __w.Write(DsAsset.Rows[0]["Assetid"]);
                                __w.Write("\">Edit location</a></td>\r\n                                        </tr>\r\n                                    ");
                            }
                            else {
                                __w.Write("\r\n                                        <tr>\r\n                                            <td  width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("actions/edit.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td align=\"left\" class=\"stippel\"><a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("editasset.aspx?assetid=");
                                __w.Write(DsAsset.Rows[0]["Assetid"]);
                                __w.Write("\" class=\"clicklink\">Edit asset</a></td>\r\n                                        </tr>\r\n                                    ");
                            }
                        }
                    }
                    // Wake on LAN applies to non-66 assets for users with WakeOnLan. The link's
                    // onclick returns askwol's result. The scan server is URL-encoded, and the &
                    // separators are written as &amp; because they sit in an attribute.
                    if (((DsAsset.Rows[0]["assettype"].ToString() != "66") 
                                && LS.User.Current().IsInRole(LS.Enums.Permission.WakeOnLan))) {
                        __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/action.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"wolcode\" class=\"clicklink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("rescan.aspx?type=5&amp;scantarget=");
                        __w.Write(DsAsset.Rows[0]["Assetid"]);
                        __w.Write("&amp;scanserver=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()));
                        __w.Write("\" onclick=\"return askwol(this);\">Wake on Lan</a></td>\r\n                                </tr>\r\n                            ");
                    }
                    // Warranty refresh needs three things: a non-empty serial number, the
                    // ScanAssets permission, and a manufacturer accepted by ValidManufacturer. The
                    // link id rescanwarranty is what the head script's post handler binds to.
                    if (((DsAsset.Rows[0]["Serialnumber"].ToString() != "") 
                                && (LS.User.Current().IsInRole(LS.Enums.Permission.ScanAssets) && 
                                LS.General.ValidManufacturer(DsAsset.Rows[0]["Manufacturer"].ToString())))) {
                        __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/warranty.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"rescanwarranty\" class=\"clicklink\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=rescanwarranty&id=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["AssetID"].ToString()));
                        __w.Write("\">Refresh Warranty</a></td>\r\n                                </tr>\r\n                            ");
                    }
                    // QR-code rows exist only for non-66 assets. Their ids, qrcode and qrcodepdf,
                    // are the ones the head script binds to, and it only binds them when the
                    // request has no "new" value.
                    if ((DsAsset.Rows[0]["assettype"].ToString() != "66")) {
                        __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcode\" class=\"clicklink qrprevent\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=qrcodesingle\">QR Code (JPG)</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"qrcodepdf\" class=\"clicklink qrprevent\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("AssetActions.aspx?action=qrcodes\">QR Code (PDF)</a></td>\r\n                                </tr>\r\n                            ");
                        // The create-ticket row also depends on the inherited createticket flag,
                        // and it passes tid=-10 with the asset id.
                        if (createticket) {
                            __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/startnew16.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("helpdesk/NewTicket.aspx?tid=-10&aid=");
                            __w.Write(DsAsset.Rows[0]["AssetID"]);
                            __w.Write("\">Create new ticket</a></td>\r\n                                </tr>\r\n                            ");
                        }
                    }
                    // The deploy row needs type -1, an OSCode outside the five listed values, and
                    // the DirectDeploy permission. The modernized layout checks
                    // NonDeployableOsCodes for the same purpose; because this list is written
                    // inline, editing one list does not change the other.
                    if (((LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"]) == -1)
                                && ((DsAsset.Rows[0]["OSCode"].ToString() != "0") 
                                && (DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381") 
                                && (DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S") 
                                && (DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195") 
                                && (DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S")) 
                                && LS.User.Current().IsInRole(LS.Enums.Permission.DirectDeploy))) {
                        // The deploy row carries the executeNow class that the head script's
                        // deploy handler binds to; that handler is only written when an asset row
                        // exists.
                        __w.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/package.png\" width=\"16\" height=\"16\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"A1\" class=\"clicklink executeNow\" href=\"#\">Deploy package</a></td>\r\n                                </tr>\r\n                            ");
                    }
                    // Type 6 assets get the remove-disconnected row, whose id matches the head
                    // script's confirm-and-post handler.
                    if (((LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["assettype"])==6))) {
                        __w.Write("\r\n                                  \r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/clean.png\" width=\"14\" height=\"14\" /></td>\r\n                                    <td width=\"100%\" class=\"stippel\"><a id=\"removeDisconnected\" class=\"clicklink\" href=\"#\" style=\"white-space: normal\">Remove Disconnected Devices</a></td>\r\n                                </tr>\r\n                              ");
                    }
                }
                else {
                    // While editing, Save is always offered. Delete and Go back need the request's
                    // "new" value to be other than "1" and the Editing permission.
                    __w.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"center\" valign=\"middle\">\r\n                                    <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" /></td>\r\n                                <td align=\"left\" class=\"stippel\"><a href=\"#\" id=\"asaveasset\">Save asset</a></td>\r\n                            </tr>\r\n                            ");
                    if (((this.Request["new"] != "1") 
                                && LS.User.Current().IsInRole(LS.Enums.Permission.Editing))) {
                        __w.Write("  \r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/delete16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a href=\"#\" id=\"deleteasset\">Delete asset</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/return.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a id=\"goback\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("asset.aspx?AssetID=");
                        __w.Write(DsAsset.Rows[0]["Assetid"]);
                        __w.Write("\">Go back</a></td>\r\n                                </tr>  \r\n                            ");
                    }
                }
                // Closes the options table.
                __w.Write("\r\n                </table></td>\r\n                  </tr>\r\n                ");
                // On the location page the classic menu adds location actions and an image zoom
                // section. The #slider-range and #sliderdata elements here are the ones the head
                // script's slider code drives, and the rows read location.Rows[0].
                if ((Currentpage == "asp.location_aspx")) {
                    __w.Write("\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Location actions</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td align=\"left\">\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("PrintPreview.aspx?assetid=");
                    __w.Write(location.Rows[0]["AssetID"]);
                    __w.Write("&type=location\">Print location</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("PrintPreview.aspx?assetid=");
                    __w.Write(location.Rows[0]["AssetID"]);
                    __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                </tr>\r\n                                ");
                    // Editing rows for the location: remove, change image, add assets and reset
                    // positions. The "Location saved!" row and the save row start with display:
                    // none.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Editing)) {
                        __w.Write("\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /></td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" id=\"removelocation\" title=\"remove from location\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("asset.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["AssetID"]));
                        __w.Write("&rid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["RelationID"]));
                        __w.Write("\">Remove from location</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/image.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" id=\"imgUpload\" href=\"#\">Change image</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/plusbl.png\" width=\"12\" height=\"12\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"addassets\">Add assets to location</a></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/reset.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"resetassets\">Set to default position</a></td>\r\n                                    </tr>\r\n                                    <tr style=\"height: 18px; display: none;\" id=\"locationsaveinfo\">\r\n                                        <td width=\"16\" align=\"center\" valign=\"middle\" style=\"padding: 1px;\">\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tick.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\">Location saved!</td>\r\n                                    </tr>\r\n                                    <tr style=\"height: 18px; display: none;\">\r\n                                        <td width=\"16\" align=\"center\" valign=\"middle\" style=\"padding: 1px;\">\r\n                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/save.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                        </td>\r\n                                        <td align=\"left\" class=\"stippel\"><a href=\"#\" class=\"clicklink\" id=\"savemap\" style=\"font-weight: bold;\">Save location</a></td>\r\n                                    </tr>\r\n                                ");
                    }
                    __w.Write("\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\">\r\n                                        <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/eye-red.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                    </td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"showallnames\">Toggle asset names</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Image zoom&nbsp; <a style=\"font-size: 10px;\" href=\"#\" id=\"restslider\">reset</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"90%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\"><div id=\"slider-range\"></div></td>\r\n                                </tr>\r\n                                <tr><td><center><div style=\"margin-top: 5px;\" id=\"sliderdata\">100%</div></center></td></tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                // A type-66 asset on asset.aspx, while not editing and for users with ExecuteApp,
                // gets print links for its own id, the name toggle and a zoom slider. This mirrors
                // the modernized frames for the same case.
                if (((LS.User.Current().IsInRole(LS.Enums.Permission.ExecuteApp) 
                            && (!Editing 
                            && ((DsAsset.Rows[0]["assettype"].ToString() == "66") 
                            && (Currentpage == "asp.asset_aspx")))))) {
                    __w.Write("\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Basic actions</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("PrintPreview.aspx?assetid=");
                    __w.Write(DsAsset.Rows[0]["Assetid"]);
                    __w.Write("&type=location\">Print location</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td align=\"center\" valign=\"middle\" width=\"16\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink printlocation\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("PrintPreview.aspx?assetid=");
                    __w.Write(DsAsset.Rows[0]["Assetid"]);
                    __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/eye-red.png\" width=\"16\" height=\"16\" hspace=\"1\" />\r\n                                    </td>\r\n                                    <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"#\" id=\"showallnames\">Toggle asset names</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Image zoom&nbsp; <a style=\"font-size: 10px;\" href=\"#\" id=\"restslider\">reset</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td align=\"left\" class=\"stippel\"><div id=\"slider-range\"></div></td>\r\n                                </tr>\r\n                                <tr><td><center><div style=\"margin-top: 5px;\" id=\"sliderdata\">100%</div></center></td></tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                // Classic action lists are written only while viewing. Basic actions need
                // ExecuteApp and Advanced actions need RunScripts, and both are limited to non-66
                // assets.
                if ((Editing == false)) {
                    if ((LS.User.Current().IsInRole(LS.Enums.Permission.ExecuteApp) 
                                && ((DsAsset.Rows[0]["assettype"].ToString() != "66") 
                                && (DsAsset.Rows.Count != 0)))) {
                        __w.Write("\r\n                        <tr>\r\n                            <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Basic actions</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td bgcolor=\"#FFFFFF\" >\r\n                                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                    ");
                        // Each DsBasic row becomes one link row. Its icon is taken from the
                        // actions folder, and hyperlink rows get the extra bactionlink class,
                        // which ties them to the head script's confirm-then-open handler.
                        foreach (DataRow HyperLink__loopId__ in DsBasic.Rows) {
                            __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"top\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/");
                            __w.Write(this.Server.HtmlEncode(HyperLink__loopId__["icon"].ToString()));
                            __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\"/></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                            if (LS.Utils.FixDbNull<bool>(HyperLink__loopId__["ishyperlink"])) {
                                __w.Write(" bactionlink");
                            }
                            __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\r\n                                            ");
                            // A non-hyperlink action becomes a javascript:runApp call with 1, the
                            // action id, the asset id, two empty strings and the lowercased
                            // confirmation text in quotes. For a true flag that last argument is
                            // 'true'. HTML-encoding turns the quotes into entities, which the
                            // browser decodes back inside the attribute.
                            if ((LS.Utils.FixDbNull<bool>(HyperLink__loopId__["ishyperlink"]) == false)) {
                                __w.Write("\r\n                                                javascript:runApp(1, ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(HyperLink__loopId__["ActionID"]));
                                __w.Write(", ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["assetid"]));
                                __w.Write(", \'\', \'\', ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode("\'" + LS.Strings.LCase(HyperLink__loopId__["confirmation"].ToString()) + "\'"));
                                __w.Write(");\"\r\n                                            ");
                            }
                            else {
                                // A hyperlink action's target is built by Getaction from the
                                // action text, many asset columns and Actionpath, then trimmed.
                                string acaHref = LS.General.Getaction(HyperLink__loopId__["action"].ToString(), DsAsset.Rows[0]["assetname"].ToString(), DsAsset.Rows[0]["domain"].ToString(), DsAsset.Rows[0]["username"].ToString(), DsAsset.Rows[0]["userdomain"].ToString(), DsAsset.Rows[0]["serialnumber"].ToString(), DsAsset.Rows[0]["ip address"].ToString(), DsAsset.Rows[0]["fqdn"].ToString(), DsAsset.Rows[0]["scanserver"].ToString(), DsAsset.Rows[0]["mac"].ToString(), DsAsset.Rows[0]["dnsname"].ToString(), DsAsset.Rows[0]["assettype"].ToString(), Actionpath, DsAsset.Rows[0]["assetid"].ToString(), true).Trim();
                                string acaHrefLower = acaHref.ToLower();
                                if (acaHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any((s => acaHrefLower.StartsWith(s)))) {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(acaHref));
                                    __w.Write("\" \r\n                                                ");
                                }
                                else {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode("http://" + acaHref));
                                    __w.Write("\" \r\n                                                ");
                                }
                                // data-confirm="1" is written only for a true confirmation flag.
                                // The bactionlink handler reads exactly that value to decide
                                // whether to show a question.
                                if (LS.Utils.FixDbNull<bool>(HyperLink__loopId__["confirmation"])) {
                                    __w.Write(" data-confirm=\"1\"");
                                }
                                // Hyperlink actions also get target="_blank" in the markup, while
                                // the click handler opens the link in a new tab itself.
                                __w.Write(" target=\"_blank\"\r\n                                            ");
                            }
                            __w.Write("\r\n                                            > ");
                            // The link text is the HTML-encoded action description.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(HyperLink__loopId__["Description"].ToString()));
                            __w.Write("</a>&nbsp; </td>\r\n                                        </tr>\r\n                                    ");
                        }
                        __w.Write("\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
                    }
                    // The advanced list repeats the basic-list row logic over DsAdvanced, with
                    // RunScripts as the permission. Tel is reset to 0 first.
                    if (((LS.User.Current().IsInRole(LS.Enums.Permission.RunScripts) 
                                && ((DsAsset.Rows[0]["assettype"].ToString() != "66") 
                                && (DsAsset.Rows.Count != 0))))) {
                        __w.Write("\r\n                        <tr>\r\n                            <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Advanced actions</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td valign=\"top\" bgcolor=\"#FFFFFF\">\r\n                                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                    ");
                        Tel = 0;
                        foreach (DataRow HyperLink__loopId__ in DsAdvanced.Rows) {
                            __w.Write("\r\n                                        <tr>\r\n                                        <td align=\"center\" valign=\"top\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("actions/");
                            // The advanced icon name is URL-encoded into the image path, where the
                            // basic list HTML-encodes it.
                            __w.Write(System.Web.HttpUtility.UrlEncode(HyperLink__loopId__["icon"].ToString()));
                            __w.Write("\" hspace=\"1\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                        <td width=\"100%\" align=\"left\" class=\"stippel\" style=\"white-space: normal;\"><a class=\"clicklink");
                            if (LS.Utils.FixDbNull<bool>(HyperLink__loopId__["ishyperlink"])) {
                                __w.Write(" bactionlink");
                            }
                            __w.Write("\" style=\"white-space: normal;word-break: break-word;\" href=\"\r\n                                        ");
                            if (LS.Utils.FixDbNull<bool>(HyperLink__loopId__["ishyperlink"]) == false) {
                                __w.Write("\r\n                                                javascript:runApp(1, ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(HyperLink__loopId__["ActionID"]));
                                __w.Write(", ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["assetid"]));
                                __w.Write(", \'\', \'\',");
                                __w.Write(System.Web.HttpUtility.HtmlEncode("\'" + LS.Strings.LCase(HyperLink__loopId__["confirmation"].ToString()) + "\'"));
                                __w.Write(");\"\r\n                                            ");
                            }
                            else {
                                string acaHref = LS.General.Getaction(HyperLink__loopId__["action"].ToString(), DsAsset.Rows[0]["assetname"].ToString(), DsAsset.Rows[0]["domain"].ToString(), DsAsset.Rows[0]["username"].ToString(), DsAsset.Rows[0]["userdomain"].ToString(), DsAsset.Rows[0]["serialnumber"].ToString(), DsAsset.Rows[0]["ip address"].ToString(), DsAsset.Rows[0]["fqdn"].ToString(), DsAsset.Rows[0]["scanserver"].ToString(), DsAsset.Rows[0]["mac"].ToString(), DsAsset.Rows[0]["dnsname"].ToString(), DsAsset.Rows[0]["assettype"].ToString(), Actionpath, DsAsset.Rows[0]["assetid"].ToString(), true).Trim();
                                string acaHrefLower = acaHref.ToLower();
                                if (acaHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any((s => acaHrefLower.StartsWith(s)))) {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(acaHref));
                                    __w.Write("\" \r\n                                                ");
                                }
                                else {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode("http://" + acaHref));
                                    __w.Write("\" \r\n                                                ");
                                }
                                if (LS.Utils.FixDbNull<bool>(HyperLink__loopId__["confirmation"])) {
                                    __w.Write(" data-confirm=\"1\"");
                                }
                                __w.Write(" target=\"_blank\"\r\n                                            ");
                            }
                            __w.Write("\r\n                                            > ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(HyperLink__loopId__["Description"].ToString()));
                            __w.Write("</a>&nbsp; </td>\r\n                                        </tr>\r\n                                        </tr>\r\n                                    ");
                        }
                        __w.Write("\r\n                                </table>\r\n                            </div>\r\n                            </td>\r\n                        </tr>\r\n                    ");
                    }
                }
                // Closes the classic menu table.
                __w.Write("\r\n                </table>\r\n            ");
            }
            // When the browser type contains the name checked here, a hidden zero-size embed
            // element for a plugin is written at the end of the left cell.
            if (this.Request.Browser.Type.Contains("Firefox")) {
                __w.Write("\r\n                    <embed type=\"application/ralvorix-shellexec-plugin\" pluginspage=\"http://www.vendor.example/firefox/shellexec-plugin.xpi\" width=\"0\" height=\"0\" style=\"visibility: hidden;\" />\r\n                ");
            }
            // The content cell takes the full width. In the modernized layout it is padded by the
            // navigation width plus 11px, so a 200px navigation gives "padding-left: 211px;".
            __w.Write("\r\n                \r\n            </td>\r\n            <td id=\"assetcontent\" valign=\"top\" bgcolor=\"#FFFFFF\" style=\"width: 100%; ");
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled() == true) {
                __w.Write("padding-left: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth()+11));
                __w.Write("px;");
            }
            __w.Write("\">\r\n                ");
            {
                {
                    // The asset header is written only when an asset row exists and the request's
                    // "new" value is not "1".
                    if ((DsAsset.Rows.Count != 0)) {
                        if ((this.Request["new"] != "1")) {
                            __w.Write("\r\n                        <div class=\"compback\" style=\"border-bottom: 1px solid #B6B6B6; width: 100%;\">\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n                                <tr>\r\n                                  <td width=\"52\" >\r\n                                      <img width=\"48\" height=\"48\" style=\"margin-top: 5px; margin-bottom: 5px;\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            // The inherited HeaderIcon names a 48px image under the images folder.
                            __w.Write(HeaderIcon);
                            __w.Write("\" alt=\"\" hspace=\"14\" ");
                            // Every type other than -1 gets vspace 3 on the header icon.
                            // Convert.ToInt32 needs the assettype value to be convertible.
                            if ((System.Convert.ToInt32(DsAsset.Rows[0]["assettype"]) != -1)) {
                                __w.Write("vspace=\"3\"");
                            }
                            __w.Write("/>\r\n                                  </td>\r\n                                  <td>\r\n                                      <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                        <tr>\r\n                                            <td>\r\n                                                <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"min-width: 300px;\">\r\n                                                    <tr>\r\n                                                        <td class=\"lijntje\" style=\"white-space: nowrap;\">\r\n                                                            <span class=\"bigt\" >\r\n                                                                ");
                            // The FQDN is preferred over the asset name. When InStr finds a dot,
                            // Left and Mid split the FQDN at that position: the first part goes in
                            // the large title and the remainder in small grey text. Without a dot,
                            // the whole FQDN is shown.
                            if ((DsAsset.Rows[0]["fqdn"].ToString() != "")) {
                                int pos = LS.Strings.InStr(DsAsset.Rows[0]["fqdn"].ToString(), ".");
                                if ((pos != -1)) {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Left(DsAsset.Rows[0]["fqdn"].ToString(), pos)));
                                    __w.Write("<font color=\"#999999\" size=\"1\">");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Mid(DsAsset.Rows[0]["fqdn"].ToString(), pos)));
                                    __w.Write("</font>\r\n                                                                    ");
                                }
                                else {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["fqdn"].ToString()));
                                    __w.Write("\r\n                                                                    ");
                                }
                            }
                            else {
                                // With an empty FQDN, the asset name is shown instead,
                                // HTML-encoded.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetname"].ToString()));
                                __w.Write("\r\n                                                                ");
                            }
                            __w.Write("\r\n                                                            </span>\r\n                                                            ");
                            // For type -1 with an OS name, the header appends the OS name with
                            // several marker substrings removed and trimmed. It then adds "(64
                            // bit)" when systemtype starts with x64 in any case, and a service
                            // pack suffix.
                            if (((DsAsset.Rows[0]["Assettype"].ToString() == "-1") 
                                        && !string.IsNullOrEmpty(DsAsset.Rows[0]["OS"].ToString()))) {
                                __w.Write("\r\n                                                                - ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Trim(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(DsAsset.Rows[0]["OS"].ToString(), "(R)", ""), "(TM)", ""), "Â®", ""), "â„¢", ""), "microsoft", ""), "Microsoft", ""))));
                                __w.Write("\r\n                                                                ");
                                if ((LS.Strings.LCase(LS.Strings.Left(DsAsset.Rows[0]["systemtype"].ToString(), 3)) == "x64")) {
                                    __w.Write("\r\n                                                                    (64 bit)\r\n                                                                ");
                                }
                                // The service pack shows unless it is "0" or empty. A value of "2"
                                // prints as SP2.
                                if (((DsAsset.Rows[0]["SP"].ToString() != "0") 
                                            && !string.IsNullOrEmpty(DsAsset.Rows[0]["SP"].ToString()))) {
                                    __w.Write("\r\n                                                                    SP");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["SP"].ToString()));
                                    __w.Write("\r\n                                                                ");
                                }
                            }
                            // Any state other than "1" appends the state name in red.
                            if ((DsAsset.Rows[0]["state"].ToString() != "1")) {
                                __w.Write("\r\n                                                                - <span style=\"color: red\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Statename"].ToString()));
                                __w.Write("</span>\r\n                                                            ");
                            }
                            // A null IsEnabled reads as an empty string and is skipped. Only an
                            // actual false value adds the "Disabled in AD" label.
                            if ((!string.IsNullOrEmpty(DsAsset.Rows[0]["IsEnabled"].ToString()) 
                                        && (LS.Utils.FixDbNull<bool>(DsAsset.Rows[0]["IsEnabled"]) == false))) {
                                __w.Write("\r\n                                                                - <span style=\"color: red\">Disabled in AD</span>\r\n                                                            ");
                            }
                            __w.Write("\r\n                                                        </td>\r\n                                                        <td>&nbsp;</td>\r\n                                                    </tr>\r\n                                                </table>\r\n                                            </td>\r\n                                            <td>\r\n                                                <div style=\"width: 30px;\">&nbsp;</div>\r\n                                            </td>\r\n                                            ");
                            // Non-66 assets with a scan server show it as a link to a report of
                            // that server's assets. The name is HTML-encoded into the title part
                            // and into the @scanserver query value.
                            if (((LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["Assettype"]) != 66) 
                                        && !string.IsNullOrEmpty(DsAsset.Rows[0]["scanserver"].ToString()))) {
                                __w.Write("\r\n                                                <td valign=\"middle\" class=\"lijntje\" style=\"white-space: nowrap;\">\r\n                                                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                                        <tr>\r\n                                                            <td>\r\n                                                                <strong>Scan server:</strong>\r\n                                                                <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=web50serverassets&title=Assets%20linked%20to%20Scanserver%20");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["scanserver"]));
                                __w.Write("&@scanserver=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["scanserver"]));
                                __w.Write("\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["scanserver"]));
                                __w.Write("</a>\r\n                                                                &nbsp;\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                </td>\r\n                                            ");
                            }
                            else {
                                __w.Write("\r\n                                                <td>&nbsp;</td>\r\n                                            ");
                            }
                            __w.Write("\r\n                                        </tr>\r\n                                        ");
                            // Non-66 assets get two more header rows: address details with the
                            // last scan attempt, then the description with any do-not-scan
                            // warning.
                            if ((LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["Assettype"]) != 66)) {
                                __w.Write("\r\n                                            <tr>\r\n                                                <td valign=\"middle\" style=\"white-space: nowrap;\">\r\n                                                    ");
                                // The ping image is written for non-74 types that have an IP
                                // address. Its id pingimg is what the footer's ping script
                                // updates, and that script also runs only when an IP address
                                // exists.
                                if ((LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["Assettype"]) != 74 && !string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString()))) {
                                    __w.Write("\r\n                                                        <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" id=\"pingimg\" title=\"Ping status\"/> \r\n                                                    ");
                                }
                                // Types other than -1 show the IP address and the MAC, with " - "
                                // between them only when both are present. A MAC alone prints
                                // without a separator.
                                if ((LS.Utils.FixDbNull<int>(DsAsset.Rows[0]["Assettype"]) != -1)) {
                                    // The IP address is HTML-encoded, like the MAC
                                    // next to it.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["IP Address"]));
                                    __w.Write("\r\n                                                        ");
                                    if ((DsAsset.Rows[0]["mac"].ToString() != "")) {
                                        if ((DsAsset.Rows[0]["IP Address"].ToString() != "")) {
                                            __w.Write(" - ");
                                        }
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["mac"]));
                                        __w.Write("\r\n                                                        ");
                                    }
                                }
                                else {
                                    // Type -1 shows IP, domain and uptime, inserting " - " only
                                    // when there is text on the left of it. For example, an empty
                                    // IP with a domain prints just the domain.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["IP Address"]));
                                    __w.Write("\r\n                                                        ");
                                    if (((!string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString()) 
                                                && !string.IsNullOrEmpty(DsAsset.Rows[0]["Domain"].ToString())))) {
                                        __w.Write(" - ");
                                    }
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Domain"].ToString()));
                                    __w.Write("\r\n                                                        ");
                                    if (!string.IsNullOrEmpty(DsAsset.Rows[0]["uptime"].ToString())) {
                                        if (((!string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString()) 
                                                    || !string.IsNullOrEmpty(DsAsset.Rows[0]["Domain"].ToString())))) {
                                            __w.Write(" - ");
                                        }
                                        __w.Write("\r\n                                                            <span>\r\n                                                                <strong>Uptime:</strong>\r\n                                                                ");
                                        // Uptime is stored as seconds and converted through
                                        // TimeSpan. For example, 90061 seconds prints as 1 day(s)
                                        // 1 h 1 m.
                                        TimeSpan t = new TimeSpan(0, 0, 0, (int)(System.Convert.ToInt64(DsAsset.Rows[0]["uptime"])));
                                        __w.Write(t.Days);
                                        __w.Write(" day(s) ");
                                        __w.Write(t.Hours);
                                        __w.Write(" h ");
                                        __w.Write(t.Minutes);
                                        __w.Write(" m\r\n                                                            </span>\r\n                                                        ");
                                    }
                                }
                                __w.Write("\r\n                                                    &nbsp;\r\n                                                </td>\r\n                                                <td>\r\n                                                    <div style=\"width: 30px;\">&nbsp;</div>\r\n                                                </td>\r\n                                                <td valign=\"middle\" style=\"white-space: nowrap;\">\r\n                                                    ");
                                // The last scan attempt is cast to DateTime and formatted with the
                                // user's DateFormat followed by HH:mm:ss. When ErrorCount is above
                                // 0, a warning icon next to it refers to the Scan Issues tab.
                                if (!string.IsNullOrEmpty(DsAsset.Rows[0]["Lasttried"].ToString())) {
                                    __w.Write("\r\n                                                        <strong>Last scan attempt:</strong>\r\n                                                        <img class=\"infoImageBalloon\" style=\"cursor: help; margin: 1px 0px;\" align=\"absbottom\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This value represents the last time Ralvorix was trying to scan this asset.\">\r\n                                                        ");
                                    __w.Write(((DateTime)(DsAsset.Rows[0]["Lasttried"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                                    __w.Write("\r\n                                                        ");
                                    if (ErrorCount > 0) {
                                        __w.Write("\r\n                                                            &nbsp;\r\n                                                            <img class=\"infoImageBalloon\" style=\"cursor: help; margin: 1px 0px;\" align=\"absbottom\" src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/warning-orange16.png\" width=\"16\" height=\"16\" rel=\'1Scan issue found, please check the \"Scan Issues\" tab for the details.\'> \r\n                                                        ");
                                    }
                                }
                                __w.Write("\r\n                                                    &nbsp;\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td valign=\"middle\" style=\"white-space: nowrap;\">\r\n                                                    ");
                                // The description is written twice: once in the title attribute
                                // for the full text, once as content that the #assetDescription
                                // style cuts at 420px with an ellipsis.
                                if (!string.IsNullOrEmpty(DsAsset.Rows[0]["Description"].ToString())) {
                                    __w.Write("\r\n                                                        <div id=\"assetDescription\" title=\"");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
                                    __w.Write("\">\r\n                                                            ");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Description"].ToString()));
                                    __w.Write("\r\n                                                        </div>\r\n                                                    ");
                                }
                                __w.Write("\r\n                                                    &nbsp;\r\n                                                </td>\r\n                                                <td>\r\n                                                    <div style=\"width: 30px;\">&nbsp;</div>\r\n                                                </td>\r\n                                                <td valign=\"middle\" style=\"white-space: nowrap;\">\r\n                                                    ");
                                // Any do-not-scan warning from the base class is shown in red,
                                // HTML-encoded.
                                if (!string.IsNullOrEmpty(DoNotScanWarning)) {
                                    __w.Write("\r\n                                                        <span class=\"rred\">");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DoNotScanWarning));
                                    __w.Write("</span>\r\n                                                    ");
                                }
                                __w.Write("\r\n                                                    &nbsp;\r\n                                                </td>\r\n                                            </tr>\r\n                                        ");
                            }
                            __w.Write("\r\n                                    </table>\r\n                                </td>\r\n                                <td align=\"right\"><img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("vendors/");
                            // The vendor logo file name is HTML-encoded into a path under the
                            // vendors folder.
                            __w.Write(this.Server.HtmlEncode(DsAsset.Rows[0]["vendorlogo"].ToString()));
                            __w.Write("\" alt=\"\"  hspace=\"4\" border=\"0\" align=\"middle\" /></td>\r\n                            </tr>\r\n                      </table>\r\n                    </div>\r\n            ");
                        }
                        // While viewing, the tab bar is built from MenuItems down to four levels.
                        // Each level with children becomes a hidden nested table (menupopuptbl,
                        // then menupopuptbl2, then menupopuptbl3) that the head script's hover
                        // handlers show. Children below the fourth level are not written. Image,
                        // Link and Classname are written as is, and only Title is HTML-encoded.
                        if ((Editing == false)) {
                            __w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;padding-left: 0\" data-cy=\"main-asset-menu\">\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"4\" cellspacing=\"0\" style=\"white-space: nowrap;\">\r\n                                <tr>\r\n                                    ");
                            foreach (AssetMenuItem item in MenuItems) {
                                __w.Write("\r\n                                        <td class=\"lef2\">\r\n\t\t\t\t\t                        <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(item.Image);
                                __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/> \r\n\t\t\t\t\t                        <a href=\"");
                                __w.Write(item.Link);
                                __w.Write("\" class=\"");
                                __w.Write(item.Classname);
                                __w.Write("\">");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(item.Title));
                                __w.Write("</a>&nbsp;\r\n                                            ");
                                // A popup table is written only when Items has entries, so each
                                // item needs a non-null Items list.
                                if ((item.Items.Count > 0)) {
                                    __w.Write("\r\n                                                <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\r\n                                                ");
                                    foreach (AssetMenuItem item2 in item.Items) {
                                        __w.Write("\r\n\t\t\t\t\t\t\t                        <tr>\r\n\t\t\t\t\t\t\t\t                        <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        __w.Write(item2.Image);
                                        __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n\t\t\t\t\t\t\t\t                        <td><a href=\"");
                                        __w.Write(item2.Link);
                                        __w.Write("\" class=\"");
                                        __w.Write(item2.Classname);
                                        __w.Write("\">");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(item2.Title));
                                        __w.Write("</a></td>\r\n                                                        ");
                                        // A second-level item with children gets an arrow image
                                        // and a menupopuptbl2 table positioned relative to its own
                                        // cell.
                                        if ((item2.Items.Count > 0)) {
                                            __w.Write("\r\n                                                            <td style=\"position: relative;\">\r\n\t\t\t\t\t\t\t\t\t                            <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/arrow_right.png\" alt=\"\">\r\n\t\t\t\t\t\t\t\t\t                            <table class=\"menupopuptbl2\" style=\"display: none;\">\r\n                                                                    ");
                                            foreach (AssetMenuItem item3 in item2.Items) {
                                                __w.Write("\r\n                                                                        <tr> \r\n\t\t\t\t\t\t\t\t\t                                       <td><img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/");
                                                __w.Write(item3.Image);
                                                __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n\t\t\t\t\t\t\t\t\t\t\t                                <td><a href=\"");
                                                __w.Write(item3.Link);
                                                __w.Write("\" class=\"");
                                                __w.Write(item3.Classname);
                                                __w.Write("\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(item3.Title));
                                                __w.Write("</a></td>\r\n                                                                            \r\n                                                                            ");
                                                // A third-level item with children gets the same
                                                // arrow plus a menupopuptbl3 table holding the
                                                // fourth-level items.
                                                if (item3.Items.Count > 0) {
                                                    __w.Write("\r\n                                                                                <td style=\"position: relative;\">\r\n                                                                                    <img style=\"float: right; font-size: 16px; opacity: 0.7;\" width=\"16\" height=\"16\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/arrow_right.png\" alt=\"\">\r\n                                                                                    <table class=\"menupopuptbl3\" style=\"display: none;\">\r\n                                                                                        ");
                                                    foreach (AssetMenuItem item4 in item3.Items) {
                                                        __w.Write("\r\n                                                                                            <tr>      \r\n                                                                                                <td><img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/");
                                                        __w.Write(item4.Image);
                                                        __w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                                                                <td><a href=\"");
                                                        __w.Write(item4.Link);
                                                        __w.Write("\" class=\"");
                                                        __w.Write(item4.Classname);
                                                        __w.Write("\">");
                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(item4.Title));
                                                        __w.Write("</a></td>\r\n                                                                                            </tr>\r\n                                                                                        ");
                                                    }
                                                    __w.Write("\r\n                                                                                    </table>\r\n                                                                                </td>\r\n                                                                            ");
                                                }
                                                __w.Write("\r\n\r\n\t\t\t\t\t\t\t\t\t\t                                </tr>\r\n                                                                    ");
                                            }
                                            __w.Write("\r\n                                                                </table>\r\n                                                            </td>\r\n                                                        ");
                                        }
                                        __w.Write("\r\n\t\t\t\t\t\t\t                        </tr>\r\n                                                ");
                                    }
                                    __w.Write("\r\n                                                </table>\r\n                                            ");
                                }
                                __w.Write("\r\n\t\t\t\t                        </td>\r\n                                    ");
                            }
                            // The Location tab link has three forms. With a location row it links
                            // to location.aspx. Without one, editors get the addtolocation link
                            // that the head script intercepts. Everyone else gets the report of
                            // assets without a location. Each form is marked seltext on the
                            // location page.
                            __w.Write("\r\n\r\n                                    <td class=\"lef2\">&nbsp;\r\n                                        <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/map16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        ");
                            if (location.Rows.Count > 0) {
                                __w.Write("\r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("location.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.location_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">Location</a>\r\n                                        ");
                            }
                            else if (LS.User.Current().IsInRole(LS.Enums.Permission.Editing)) {
                                __w.Write("\r\n                                            <a title=\"Add to location\" id=\"addtolocation\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                                __w.Write("&icon=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.location_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">Location</a>\r\n                                        ");
                            }
                            else {
                                __w.Write("\r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\" ");
                                if ((Currentpage == "asp.location_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">Location</a>\r\n                                        ");
                            }
                            // The Location tab's popup has two groups. .haslocation rows are
                            // written only when a location exists. The .hasnolocation add row is
                            // written for editors and hidden when a location exists. The head
                            // script's removal callback swaps the two groups by these classes.
                            __w.Write("\r\n                                        &nbsp;\r\n                                        <table border=\"0\" cellpadding=\"3\" cellspacing=\"0\" class=\"menupopuptbl\" style=\"display: none;\">\r\n                                            ");
                            if ((location.Rows.Count > 0)) {
                                __w.Write("\r\n                                                <tr class=\"haslocation\" ");
                                if ((location.Rows.Count == 0)) {
                                    __w.Write("style=\"display: none;\"");
                                }
                                __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/map16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("location.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.location_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">Location</a></td>\r\n                                                </tr>\r\n                                                <tr class=\"haslocation\" ");
                                if ((location.Rows.Count == 0)) {
                                    __w.Write("style=\"display: none;\"");
                                }
                                __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                                    <td><a class=\"printlocation\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("PrintPreview.aspx?assetid=");
                                // Print links in the popup use the location row's AssetID, as do
                                // the location page's own print links.
                                __w.Write(location.Rows[0]["AssetID"]);
                                __w.Write("&type=location\">Print location</a></td>\r\n                                                </tr>\r\n                                                <tr class=\"haslocation\" ");
                                if ((location.Rows.Count == 0)) {
                                    __w.Write("style=\"display: none;\"");
                                }
                                __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                                    <td><a class=\"printlocation\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("PrintPreview.aspx?assetid=");
                                __w.Write(location.Rows[0]["AssetID"]);
                                __w.Write("&type=location&basic=1\">Print location (basic)</a></td>\r\n                                                </tr>\r\n                                                ");
                                if (LS.User.Current().IsInRole(LS.Enums.Permission.Editing)) {
                                    __w.Write("\r\n                                                    <tr class=\"haslocation\" ");
                                    if ((location.Rows.Count == 0)) {
                                        __w.Write("style=\"display: none;\"");
                                    }
                                    __w.Write(">\r\n                                                        <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                        <td><a id=\"removelocation\" title=\"remove from location\" href=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("asset.aspx?AssetID=");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["AssetID"]));
                                    __w.Write("&rid=");
                                    // Remove uses the location's AssetID and RelationID, and it
                                    // has the id the head script's remove handler binds to.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(location.Rows[0]["RelationID"]));
                                    __w.Write("\">Remove from location</a></td>\r\n                                                    </tr>\r\n                                                ");
                                }
                            }
                            if (LS.User.Current().IsInRole(LS.Enums.Permission.Editing)) {
                                __w.Write("\r\n                                                <tr class=\"hasnolocation\" ");
                                if ((location.Rows.Count > 0)) {
                                    __w.Write("style=\"display: none;\"");
                                }
                                __w.Write(">\r\n                                                    <td align=\"left\" valign=\"middle\" style=\"padding-left: 5px;\"><img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/gpin16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></td>\r\n                                                    <td><a title=\"Add to location\" id=\"addtolocation\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["Assetid"]));
                                __w.Write("&icon=");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["AssetTypeIcon16"]));
                                __w.Write("\">Add to location</a> </td>\r\n                                                </tr> \r\n                                            ");
                            }
                            __w.Write("   \r\n                                        </table>\r\n                                    </td>\r\n                                    \r\n                                    ");
                            // The PowerShell tab derives its categories from the definitions by
                            // projecting each definition and keeping the first entry per
                            // CategoryId. Categories therefore keep the order in which they first
                            // appear. categories[0] is always the category of
                            // PowershellDefinitions[0], so the tab's main link pairs the first
                            // category with the first definition.
                            if ((PowershellDefinitions.Count > 0)) {
                                List<PowershellCategory> categories = PowershellDefinitions.Select(x => new PowershellCategory() {
                                            CategoryId = x.CategoryId,
                                            Icon = x.CategoryIcon,
                                            Name = x.CategoryName}).GroupBy(x => x.CategoryId, (key , x) => x.FirstOrDefault()).ToList();
                                __w.Write("\r\n                                        <td class=\"lef2\">\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/powershell.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Extradata.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("&amp;maindet=");
                                // The main link passes the category name as cfgname, while the
                                // category and definition links below pass the fixed text
                                // ExtraData.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(categories[0].CategoryId));
                                __w.Write("&amp;cfgname=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(categories[0].Name));
                                __w.Write("&amp;subdet=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions[0].Name));
                                __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                                __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions[0].Name));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.extradata_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">Powershell data</a>&nbsp;\r\n                                            <table class=\"menupopuptbl\" style=\"display: none;\" cellspacing=\"0\" cellpadding=\"3\" border=\"0\">\r\n                                                <tbody>\r\n                                                    ");
                                foreach (PowershellCategory category in categories) {
                                    __w.Write("\r\n                                                        <tr>\r\n\t\t\t\t\t\t\t\t                            <td style=\"padding-left: 5px;\" valign=\"middle\"><img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/");
                                    __w.Write(category.Icon);
                                    __w.Write("\" width=\"16\" hspace=\"2\" height=\"16\" align=\"absbottom\"></td>\r\n\t\t\t\t\t\t\t\t                            <td>\r\n\t\t\t\t\t\t\t\t                                <a href=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("Extradata.aspx?AssetID=");
                                    __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                    __w.Write("&amp;maindet=");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(category.CategoryId));
                                    __w.Write("&amp;cfgname=ExtraData&amp;subdet=");
                                    // Each category link opens the first definition belonging to
                                    // that category, found with First over the full definition
                                    // list.
                                    __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name));
                                    __w.Write("&amp;long=1&amp;Title=Extra%20data:%20");
                                    __w.Write(System.Web.HttpUtility.UrlEncode(PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name));
                                    __w.Write("\" ");
                                    // A category is highlighted when the request's maindet equals
                                    // its id as a string.
                                    if (((this.Request["maindet"] == category.CategoryId.ToString()))) {
                                        __w.Write("class=\"seltext\"");
                                    }
                                    __w.Write(">");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(category.Name));
                                    __w.Write("</a>\r\n\t\t\t\t\t\t\t\t                            </td>\r\n                                                            <td style=\"position: relative;\">\r\n\t\t\t\t\t\t\t\t\t                            <img style=\"float: right; font-size: 16px; opacity: 0.7;\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/arrow_right.png\" alt=\"\" width=\"16\" height=\"16\">\r\n\t\t\t\t\t\t\t\t\t                            <table class=\"menupopuptbl2\" style=\"display: none;\">\r\n                                                                    <tbody>\r\n                                                                        ");
                                    // Inside each category's second-level table, every definition
                                    // of that category gets its own link, in list order.
                                    foreach (PowershellDefinition definition in PowershellDefinitions.Where(x => x.CategoryId == category.CategoryId).ToList()) {
                                        __w.Write("\r\n                                                                            <tr> \r\n\t\t\t\t\t\t\t\t\t                                            <td>\r\n\t\t\t\t\t\t\t\t\t                                                <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        __w.Write(definition.GetIcon);
                                        __w.Write("\" width=\"16\" hspace=\"2\" height=\"16\" align=\"absbottom\">\r\n\t\t\t\t\t\t\t\t\t                                            </td>\r\n\t\t\t\t\t\t\t\t\t\t\t                                    <td>\r\n\t\t\t\t\t\t\t\t\t\t\t                                        <a href=\"");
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
                                        // A definition is highlighted when the request's subdet
                                        // matches its name exactly.
                                        if (((this.Request["subdet"] == definition.Name))) {
                                            __w.Write("class=\"seltext\"");
                                        }
                                        __w.Write(">");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(definition.Name));
                                        __w.Write("</a>\r\n\t\t\t\t\t\t\t\t\t\t\t                                    </td>\r\n                                                                            </tr>\r\n                                                                        ");
                                    }
                                    __w.Write("\r\n                                                                    </tbody>\r\n                                                                </table>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    ");
                                }
                                __w.Write("\r\n                                                </tbody>\r\n                                            </table>\r\n                                        </td>\r\n                                    ");
                            }
                            // Type -1 assets with an OS name get the Event log, Report and History
                            // tabs.
                            if (((DsAsset.Rows[0]["assettype"].ToString() == "-1") 
                                        && (DsAsset.Rows[0]["OS"].ToString() != ""))) {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("events.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.events_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                Event log\r\n                                            </a>&nbsp; </td>\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/report.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("comprep.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.comprep_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                Report\r\n                                            </a>&nbsp; \r\n                                        </td>\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/history.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("hist.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.hist_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                History\r\n                                            </a>&nbsp; \r\n                                        </td>\r\n                                    ");
                            }
                            // The Deployments tab uses the same OS code exclusions and
                            // DirectDeploy permission as the classic deploy row, and it also needs
                            // a non-zero DeploymentCount. The count is shown in the label, for
                            // example Deployments(3).
                            if (((DsAsset.Rows[0]["assettype"].ToString() == "-1") 
                                        && ((DsAsset.Rows[0]["OSCode"].ToString() != "0") 
                                        && (DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381") 
                                        && (DsAsset.Rows[0]["OSCode"].ToString() != "4.0.1381S") 
                                        && (DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195") 
                                        && (DsAsset.Rows[0]["OSCode"].ToString() != "5.0.2195S")) 
                                        && (LS.User.Current().IsInRole(LS.Enums.Permission.DirectDeploy) && (DeploymentCount != 0)))) {
                                __w.Write("\r\n                                    <td class=\"lef2\">&nbsp;\r\n                                        <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/package.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                        <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("assetDeployments.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.assetdeployments_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                        Deployments(");
                                __w.Write(DeploymentCount);
                                __w.Write(")\r\n                                        </a>&nbsp;\r\n                                    </td>\r\n                                    ");
                            }
                            // The OIDs tab appears when OIDKeys has entries or SnmpOID is filled.
                            // With only SnmpOID set, it reads "Scanned OIDs (0)".
                            if ((OIDKeys.Count > 0 
                                        || !string.IsNullOrEmpty(DsAsset.Rows[0]["SnmpOID"].ToString()))) {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/node-design.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("assetOIDs.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.assetoids_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                Scanned OIDs&nbsp;(");
                                __w.Write(OIDKeys.Count);
                                __w.Write(")\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                            }
                            // The Docs tab appears for users who can manage documentation or
                            // whenever documents exist. The count is added in parentheses only
                            // when it is non-zero.
                            if (((LS.User.Current().IsInRole(LS.Enums.Permission.ManageDocumentation) 
                                        || (DocCount > 0)))) {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/page_attach.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("AssetDocs.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.assetdocs_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                            <span id=\"docsTitle\">\r\n                                                Docs");
                                if ((DocCount != 0)) {
                                    this.Response.Write("(" + DocCount + ")");
                                }
                                __w.Write("\r\n                                            </span>\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                            }
                            // The Comments tab follows the same rule as Docs, using ManageComments
                            // and CommentCount.
                            if (((LS.User.Current().IsInRole(LS.Enums.Permission.ManageComments) 
                                        || (CommentCount > 0)))) {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/comments.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("AssetComments.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.assetcomments_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                <span id=\"commentsTitle\">\r\n                                                    Comments");
                                if ((CommentCount != 0)) {
                                    this.Response.Write("(" + CommentCount + ")");
                                }
                                __w.Write("\r\n                                                </span>\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                            }
                            // The Tickets tab needs at least one ticket and shows only the
                            // unclosed count. For example, 3 tickets with 0 unclosed print as
                            // "Tickets" with no number.
                            if ((tickets > 0)) {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;<img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("AssetTickets.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.assettickets_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">Tickets");
                                if ((unclosedtickets > 0)) {
                                    __w.Write("&nbsp;(");
                                    __w.Write(unclosedtickets);
                                    __w.Write(")");
                                }
                                __w.Write("</a>&nbsp;</td>\r\n                                    ");
                            }
                            // The Scan time tab is written for type -1 only.
                            if (DsAsset.Rows[0]["assettype"].ToString() == "-1") {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/scantime.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Asset/AssetScanTime.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.asset_assetscantime_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                Scan time\r\n                                            </a> &nbsp;\r\n                                        </td>\r\n                                    ");
                            }
                            // The Scan issues tab uses the warningTab class instead of lef2, so
                            // the hover popup handlers do not apply to it.
                            if ((ErrorCount > 0)) {
                                __w.Write("\r\n                                        <td class=\"warningTab\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/warning-orange16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Asset/errors.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.errors_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                Scan issues (");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(ErrorCount));
                                __w.Write(")\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                            }
                            // A configured custom asset page adds a tab whose icon and title come
                            // from CustomAssetPage, both HTML-encoded.
                            if (CustomAssetPage != null) {
                                __w.Write("\r\n                                        <td class=\"lef2\">&nbsp;\r\n                                            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(CustomAssetPage.Icon));
                                __w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n                                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("CustomAssetPage.aspx?AssetID=");
                                __w.Write(System.Web.HttpUtility.UrlEncode(this.Request["AssetID"]));
                                __w.Write("\" ");
                                if ((Currentpage == "asp.customassetpage_aspx")) {
                                    __w.Write("class=\"seltext\"");
                                }
                                __w.Write(">\r\n                                                ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(CustomAssetPage.Title));
                                __w.Write("\r\n                                            </a>&nbsp;\r\n                                        </td>\r\n                                    ");
                            }
                            __w.Write("\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            ");
                        }
                    }
                    // The child page's detail content is rendered here, after the header and tab
                    // bar. It sits outside the row-count checks, so it renders even when DsAsset
                    // is empty.
                    parameterContainer.Controls[0].RenderControl(__w);
                    __w.Write(" \r\n    </td>\r\n        </tr>\r\n        ");
                    {
                        // The footer row needs an asset row, a "new" value other than "1", a type
                        // other than 66, and an absolute path containing "asset.aspx". Because
                        // Contains is a substring test, any path with that text passes.
                        if ((DsAsset.Rows.Count != 0)) {
                            if (((this.Request["new"] != "1") 
                                        && ((DsAsset.Rows[0]["assettype"].ToString() != "66") 
                                        && System.Web.HttpContext.Current.Request.Url.AbsolutePath.Contains("asset.aspx")))) {
                                __w.Write("\r\n              <tr class=\"compmenu sml\" style=\"width: 100%;\">\r\n                <td colspan=\"2\" align=\"right\" style=\"width: 100%; border-top:1px solid #CCCCCC;color:#727272;\">\r\n                    <div style=\"float: right; margin-right: 5px;\">\r\n                        ");
                                // Errors while formatting the scan time are swallowed, leaving the
                                // text written so far in the footer.
                                try {
                                    __w.Write("\r\n                            <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" /> Scanned by ");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(DsAsset.Rows[0]["scanserver"]));
                                    __w.Write(" at \r\n                            ");
                                    // The footer shows lastseen when lasttried is empty or its
                                    // string form equals lastseen, and lasttried otherwise. In
                                    // practice it shows lasttried whenever that value is present,
                                    // and each shown value is cast to DateTime.
                                    if ((DsAsset.Rows[0]["lasttried"].ToString() == "")) {
                                        __w.Write(((DateTime)(DsAsset.Rows[0]["lastseen"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                                        __w.Write("\r\n                            ");
                                    }
                                    else if ((DsAsset.Rows[0]["lastseen"].ToString() == DsAsset.Rows[0]["lasttried"].ToString())) {
                                        __w.Write(((DateTime)(DsAsset.Rows[0]["lastseen"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                                        __w.Write("\r\n                                ");
                                    }
                                    else {
                                        __w.Write(((DateTime)(DsAsset.Rows[0]["lasttried"])).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                                        __w.Write("\r\n                                ");
                                    }
                                }
                                catch {
                                }
                                __w.Write("\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            ");
                            }
                            // Closes the outer table opened at the start of this method.
                            __w.Write("\r\n      </table>\r\n      ");
                            // The status-polling script is written for existing non-66 assets.
                            // strScanStatus is the URL of scanstatus.aspx for this asset's type,
                            // scan server and unique key.
                            if (((this.Request["new"] != "1") 
                                        && (DsAsset.Rows[0]["assettype"].ToString() != "66"))) {
                                string strScanStatus;

                                // Type 71 requests status with assettype=11, and every other type
                                // passes its own type value.
                                if ((DsAsset.Rows[0]["assettype"].ToString() == "71")) {
                                    strScanStatus = LS.General.PathPrefix() + "scanstatus.aspx?assettype=11&scanserver=" + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()) + "&assetunique=";
                                }
                                else {
                                    strScanStatus = LS.General.PathPrefix() + "scanstatus.aspx?assettype=" + DsAsset.Rows[0]["assettype"] + "&scanserver=" + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["scanserver"].ToString()) + "&assetunique=";
                                }
                                // The unique key is the assetunique column for type -1. For type
                                // 71 with a master host in DsHost, it is the first master's
                                // Address. Otherwise it is the IP address, and each choice is
                                // URL-encoded.
                                if ((DsAsset.Rows[0]["assettype"].ToString() == "-1")) {
                                    strScanStatus = strScanStatus + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["assetunique"].ToString());
                                }
                                else {
                                    if (((DsAsset.Rows[0]["assettype"].ToString() == "71") 
                                                && DsHost.Count != 0
                                                && DsHost.Where((x => x.IsMaster)).Any())) {
                                        strScanStatus = strScanStatus + System.Web.HttpUtility.UrlEncode(DsHost.Where((x => x.IsMaster)).ToList()[0].Address);
                                    }
                                    else {
                                        strScanStatus = strScanStatus + System.Web.HttpUtility.UrlEncode(DsAsset.Rows[0]["ip address"].ToString());
                                    }
                                }
                                __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                $.ajaxSetup(({ cache: false }));\r\n                ");
                                // The ping request is made only when an IP address exists. Status
                                // 1, 2 and 3 set the ok, nok and orange images on #pingimg, and
                                // any other status sets the neutral one.
                                if (!string.IsNullOrEmpty(DsAsset.Rows[0]["IP Address"].ToString())) {
                                    __w.Write("\r\n                $.getJSON(window.pathPrefix + \'ping.aspx\', { assetid: ");
                                    __w.Write(DsAsset.Rows[0]["assetid"].ToString());
                                    __w.Write(" }, function(data) {\r\n                    switch (data.Status) {\r\n                        case 1: //online\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/ok.png\");\r\n                            break;\r\n                        case 2: //offline\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/nok.png\");\r\n                            break;\r\n                        case 3: //vproAMT\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/orange.png\");\r\n                            break;\r\n                        default: //neutral response\r\n                            $('#pingimg').attr(\"src\", window.pathPrefix + \"images/neutral.png\");\r\n                    }\r\n\r\n                });\r\n                ");
                                }
                                // #scanstatus is loaded once and then every 10000ms. When the rel
                                // attribute of #scanimage goes from 1 on one load to 0 on the
                                // next, the page reloads, so a finished scan refreshes the data
                                // shown.
                                __w.Write("\r\n\r\n                var oldstatus;\r\n\r\n                $(\"#scanstatus\").load(\'");
                                __w.Write(strScanStatus);
                                __w.Write("\', function() {\r\n                    oldstatus = $(\"#scanimage\").attr(\"rel\");\r\n                });\r\n\r\n                oldstatus = $(\"#scanimage\").attr(\"rel\");\r\n                var newstatus = 1;\r\n\r\n                setInterval(function() {\r\n                    $(\"#scanstatus\").load(\'");
                                __w.Write(strScanStatus);
                                __w.Write("\', function() {\r\n                        //$(\"#frm\").attr(\"src\",\"rescan.aspx\");\t\r\n                        newstatus = $(\"#scanimage\").attr(\"rel\");\r\n                        if (newstatus == 0 && oldstatus == 1)\r\n                        {\r\n                            location.reload();\r\n                        }\r\n                        oldstatus = newstatus;\r\n                    });\r\n                }, 10000);\r\n\r\n            });\r\n        </script>\r\n        ");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds this master's control tree. It nests the master in ~/main.master, turns view
        /// state off, and registers the two content builders under HeadContent and MainContent,
        /// which must match placeholder names in the outer master. The builders run later, when the
        /// outer master instantiates those templates.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(asset_master __ctrl) {
            this.MasterPageFile = "~/main.master";
            // View state is off for this master and, unless a child turns it back on, for the
            // controls under it.
            this.EnableViewState = false;
            AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // Only whitespace literals are added directly; all visible output comes from the two
            // render delegates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
