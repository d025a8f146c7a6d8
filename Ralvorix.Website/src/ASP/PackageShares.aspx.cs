/*
 * Serves the deployment settings page, built on a master page, where users see and change the
 * default run mode, the default package share and its account, and a table of IP range locations
 * with per-range shares. The constructor records the page and master files the page depends on
 * once per process, and FrameworkInitialize builds the control tree and registers those
 * dependencies. The head placeholder receives a fixed title, while the main placeholder is written
 * directly by a render delegate that reads settings, share data, IP range rows and the current
 * user's permissions at render time. The emitted script wires edit dialogs and the run mode radios
 * to separate action pages.
 */
namespace ASP
{
    using LS;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Page handler for the package share settings; IRequiresSessionState gives the request
    /// read/write session access, and the base class supplies Settings, PackageShare,
    /// IprangeLocations and hasherror used during rendering.
    /// </summary>
    public class deployment_packageshares_aspx : deployment_PackageShares, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Process-wide flag, shared by every instance, that makes the constructor compute the
        /// dependency list only on the first construction.
        /// </summary>
        private static bool __intialized;
        /// <summary>
        /// Wrapped dependency list built once in the constructor and handed to
        /// AddWrappedFileDependencies on every request in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [DebuggerNonUserCode]
        public deployment_packageshares_aspx()
        {
            // Set on every instance, before the static check, so each page object knows its own
            // app-relative path.
            base.AppRelativeVirtualPath = "~/deployment/PackageShares.aspx";
            if (!__intialized)
            {
                // Six dependency paths: this page and its code file, the Deployment master and its
                // code file, and the main master and its code file, so a change to any of them is
                // tracked.
                string[] virtualPaths = new string[0x6];
                virtualPaths[0] = "~/deployment/PackageShares.aspx";
                virtualPaths[1] = "~/deployment/PackageShares.aspx.cs";
                virtualPaths[2] = "~/deployment/Deployment.master";
                virtualPaths[3] = "~/deployment/Deployment.master.cs";
                virtualPaths[4] = "~/main.master";
                virtualPaths[5] = "~/main.master.cs";
                __fileDependencies = base.GetWrappedFileDependencies(virtualPaths);
                __intialized = true;
            }
        }

        [DebuggerNonUserCode]
        private void __BuildControlContent1(Control __ctrl)
        {
            // Head placeholder content is a single literal holding the page title; nothing in it
            // varies per request.
            IParserAccessor accessor = __ctrl;
            accessor.AddParsedSubObject(new LiteralControl("\r\n    <title>Deployment | PackageShares</title>\r\n"));
        }

        [DebuggerNonUserCode]
        private void __BuildControlContent2(Control __ctrl)
        {
            // Rather than adding child controls, the main placeholder is rendered by
            // __RenderContent2, so every permission check and data read below happens at render
            // time.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the main placeholder's markup and script straight to the writer, branching on
        /// base.hasherror, the action request value, two user permissions and whether a default
        /// share is filled in.
        /// </summary>
        private void __RenderContent2(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n    <style type=\"text/css\">\r\n        ");
            // When base.hasherror is false, a CSS rule hides every element with class
            // iprangelocationsPasswordHash, which is the password hash header and the matching
            // cell of each row, so that column only shows when hasherror is true.
            if (!base.hasherror)
            {
                __w.Write("\r\n             #iprangelocations .iprangelocationsPasswordHash {\r\n                display: none;\r\n             } \r\n        ");
            }
            __w.Write("\r\n    </style>\r\n    ");
            // HttpRequest's indexer looks in query string, form, cookies and server variables; if
            // any of them has an "action" value, only the style block above is written and the
            // rest of the page is empty.
            if (base.Request["action"] == null)
            {
                // Script turns every .configtableGO table into a configurable table posting to the
                // asset group actions page, and renders column index 7 (the eighth, the blank
                // 16-pixel column after the password hash) as an edit icon with id editLocation.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        var timout;\r\n        \r\n        window.tables = new Array();\r\n        $(document).ready(function () {\r\n            window.tables = MakeConfigtablesArray(\".configtableGO\", \"../configuration/Assetgroups/AssetgroupsActions.aspx\", {\"aoColumnDefs\": [{\"fnRender\": function() {\r\n                            var temp = $(\"<div/>\");\r\n                            var link = $(\"<a/>\", { href: '#'}).attr('id', 'editLocation');\r\n                            var img = $(\"<img />\", { src: '");
                // General.PathPrefix is placed before app-relative paths wherever an image or
                // action URL is emitted in this method.
                __w.Write(General.PathPrefix());
                // In the click handler, parents().eq(1) is the table row (eq(0) is the cell), so
                // children eq(2) and eq(3) are the IP-range start and end cells of that row.
                __w.Write("images/edit.png'}).addClass(\"left icon2\");\r\n                            img.appendTo(link);\r\n                            link.appendTo(temp);\r\n                            return temp.html();\r\n                        },\"aTargets\": [7]}\r\n            ]});\r\n            $(\"#sharesLink\").addClass(\"active\");\r\n            \r\n            $(document).on('click','#editLocation', function (event) {\r\n                event.preventDefault();\r\n                var startIP = $(this).parents().eq(1).children().eq(2).text();\r\n                var endIP = $(this).parents().eq(1).children().eq(3).text();\r\n\r\n                ");
                // Users with SecuritySettingsControl get the full IP location edit dialog keyed by
                // start and end IP; those with only ConfigCredentialsRead get the share-only
                // dialog keyed by location id; users with neither get a handler that only cancels
                // the link.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                {
                    __w.Write("\r\n                        StandardDialog(\"");
                    __w.Write(General.PathPrefix());
                    // On an error reply the message is put in the dialog's button pane and the
                    // callback returns false; on success the row whose start and end equal
                    // AddedRows[0][5] and [6] (the old range) is found and its cells replaced from
                    // items 0 to 4, and item 7 equal to '1' puts the online icon in
                    // td:nth-child(7), the 1-based seventh cell, which is the password hash
                    // column.
                    __w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=editIPLocation&startIP=\"+startIP+\"&endIP=\"+ endIP ,\"Edit IP range location\", function (data) {\r\n                        var r = $.parseJSON(data);\r\n\r\n                        if (r.Error) {\r\n                            $(\".ui-dialog-buttonpane .verror\").remove();\r\n                            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n                            return false;\r\n                        }else{\r\n                            var row = $(\"#iprangelocations tbody\").children().filter(function() {\r\n                                if($(this).find(\"td[axis='Realstart']\").html()== r.AddedRows[0][5] && $(this).find(\"td[axis='Realend']\").html()== r.AddedRows[0][6]) {\r\n                                    return true;\r\n                                } else {\r\n                                    return false;\r\n                                }\r\n                            });\r\n                            row.find(\"td[axis='IPLocation']\").html(r.AddedRows[0][0]);\r\n                            row.find(\"td[axis='Realstart']\").html(r.AddedRows[0][1]);\r\n                            row.find(\"td[axis='Realend']\").html(r.AddedRows[0][2]);\r\n                            row.find(\"td[axis='PackageShare']\").html(r.AddedRows[0][3]);\r\n                            row.find(\"td[axis='ShareUsername']\").html(r.AddedRows[0][4]);\r\n                            if(r.AddedRows[0][7] == '1') row.find(\"td:nth-child(7)\").html('<img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/>');\r\n                        }\r\n                    \r\n                        return true;\r\n                    });\r\n                ");
                }
                else if (LS.User.Current().IsInRole(LS.Enums.Permission.ConfigCredentialsRead))
                {
                    // Reads the row's data-locationid, which is the data-locationId attribute
                    // written per row, since HTML attribute names are lowercased in the DOM.
                    __w.Write("\r\n                    var locationId = $(this).parents().eq(1).data('locationid');\r\n\r\n                        StandardDialog(\"");
                    __w.Write(General.PathPrefix());
                    // Success matches the row by location id from AddedRows[0][3] and updates only
                    // the share and username cells; item 2 equal to '1' sets the password hash
                    // icon.
                    __w.Write("deployment/PackageShareActions.aspx?action=editShareLocation&locationId=\" + locationId, \"Edit IP range location\", function (data) {\r\n                        var r = $.parseJSON(data);\r\n\r\n                        if (r.Error) {\r\n                            $(\".ui-dialog-buttonpane .verror\").remove();\r\n                            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n                            return false;\r\n                        } else {\r\n                            var row = $(\"#iprangelocations tbody\").children().filter(function () {\r\n                                if ($(this).data('locationid') == r.AddedRows[0][3]) {\r\n                                    return true;\r\n                                } else {\r\n                                    return false;\r\n                                }\r\n                            });\r\n                            row.find(\"td[axis='PackageShare']\").html(r.AddedRows[0][0]);\r\n                            row.find(\"td[axis='ShareUsername']\").html(r.AddedRows[0][1]);\r\n                            if (r.AddedRows[0][2] == '1') row.find(\"td:nth-child(7)\").html('<img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/online.png\" style=\"margin: 0 auto;\"/>');\r\n                        }\r\n\r\n                        return true;\r\n                    });\r\n                ");
                }
                // Changing a run mode radio posts changeRunMode with the chosen value 1, 2 or 3 to
                // the deployment actions page; the response is not read, so the page does not show
                // whether the save succeeded.
                __w.Write("\r\n            });\r\n            \r\n            $(document).on(\"change\",\"[name='defaultRunType']\", function () {\r\n                var value = $(this).val();\r\n                $.post(\"");
                __w.Write(General.PathPrefix());
                __w.Write("deployment/DeploymentActions.aspx\",{action:'changeRunMode',runMode:value});\r\n            });\r\n\r\n            $(\".info\").tooltip();\r\n\r\n        });\r\n        \r\n        $(document).on(\"click\", \"#editDefaultShare\",function(event) {\r\n            event.preventDefault();\r\n            StandardDialog(\"");
                __w.Write(General.PathPrefix());
                // After a successful default share edit the labels are refreshed in place;
                // #passhashlbl only exists when the hash mismatch row was rendered, otherwise that
                // jQuery selection is empty and the icon update does nothing.
                __w.Write("deployment/PackageShareActions.aspx?action=editshare\" ,\"Edit\", function (data) {\r\n                    var r = $.parseJSON(data);\r\n                    if (r.Error) {\r\n                        $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n                        return false;\r\n                    }else{\r\n                        var share = r.AddedRows[0][0];\r\n                        var name = r.AddedRows[0][1];\r\n                        if (r.AddedRows[0][2] == '1') $('#passhashlbl').html('<img src=\"");
                __w.Write(General.PathPrefix());
                // Submitting #serverform is always cancelled, so the dialogs send their data
                // through their own callbacks instead of a full page post.
                __w.Write("images/online.png\" style=\"margin: 0 auto;\"/>');\r\n                        $(\"#shareLbl\").html(share);\r\n                        $(\"#usernameLbl\").html(name);\r\n                        $(\".shareWarning\").html(\"For security reasons it is best to provide a user with only read-execute rights on the shared folder.<br/>Keep in mind that using an administrator account is a severe security risk! This password will be accessible to all users.\");\r\n                    }\r\n                    return true;\r\n                });\r\n        });\r\n\r\n        $(document).on(\"submit\", \"#serverform\",function (event) {\r\n            event.preventDefault();\r\n        });\r\n    </script>\r\n    <div class=\"configbartop\">Settings</div>\r\n    <div class=\"content\">\r\n        <strong style=\"margin-left: 10px\">Default run mode</strong>\r\n        <input type=\"radio\" name=\"defaultRunType\" id=\"localRbtn\" value=\"1\" style=\"margin-left: 10px\" ");
                // System account is checked when the stored run mode is "1" or DBNull;
                // DBNull.ToString() is an empty string, so a missing setting falls through to the
                // DBNull test and defaults to this option.
                __w.Write(HttpUtility.HtmlEncode((base.Settings["DeploymentRunMode"].ToString() == "1") || (base.Settings["DeploymentRunMode"] == DBNull.Value) ? "checked" : ""));
                __w.Write("/>\r\n        <label for=\"localRbtn\">System account</label>\r\n        <input type=\"radio\" name=\"defaultRunType\" id=\"systemRbtn\" value=\"2\" style=\"margin-left: 10px\" ");
                // Each radio compares the same setting to its own value, so at most one of "1",
                // "2" and "3" is marked checked.
                __w.Write(HttpUtility.HtmlEncode((base.Settings["DeploymentRunMode"].ToString() == "2") ? "checked" : ""));
                __w.Write("/>\r\n        <label for=\"systemRbtn\">Scanning credentials</label>\r\n        <input type=\"radio\" name=\"defaultRunType\" id=\"loggedOnRbtn\" value=\"3\" style=\"margin-left: 10px\" ");
                __w.Write(HttpUtility.HtmlEncode((base.Settings["DeploymentRunMode"].ToString() == "3") ? "checked" : ""));
                __w.Write("/>\r\n        <label for=\"loggedOnRbtn\">Currently logged on</label>\r\n        <img class=\"info\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/unknown16.png\" style=\"cursor: help; margin-left:10px;\" title=\"To deploy a package on an asset, the deploying server will need access to the selected asset(s). The server can either schedule the task to be deployed under the Windows system account, with a predefined Windows scanning credential or with the currently logged on user.\"/>\r\n    </div>\r\n    <div class=\"configbar\">Default package share <a href=\"http://www.ralvorix.com/kb/107/deployment-requirements.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\r\n    <div class=\"content\">\r\n        ");
                // Both branches write a span with the same id and the shareWarning heading class,
                // differing only in text, so the dialog callback can replace that text in either
                // case.
                if (!LS.CF.DeploymentActions.IsShareFilledIn())
                {
                    __w.Write("\r\n            <span id=\"emptyShareWarning\" style=\"border: 1px solid rgb(196, 196, 196);display: inline-block;border-radius: 3px;padding: 7px;margin-bottom: 10px;\">\r\n                <img src=\"");
                    __w.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                    __w.Write("images/warning.gif\" style=\"vertical-align: top\"><h3 style=\"color: red; display: inline-block; margin: 0px 0px 5px 0px;\" class=\"shareWarning\">Provide an account with read-execute rights only on the shared folder. Using an administrator account is a severe security risk! This password will be accessible to all users.</h3>\r\n            </span>\r\n        ");
                }
                else
                {
                    __w.Write("\r\n            <span id=\"emptyShareWarning\" style=\"border: 1px solid rgb(196, 196, 196);display: inline-block;border-radius: 3px;padding: 7px;margin-bottom: 10px;\">\r\n                <img src=\"");
                    __w.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                    __w.Write("images/warning.gif\" style=\"vertical-align: top\"><h3 style=\"color: red; display: inline-block; margin: 0px 0px 5px 0px;\" class=\"shareWarning\">For security reasons it is best to provide a user with only read-execute rights on the shared folder. <br/>Keep in mind that using an administrator account is a severe security risk! This password will be accessible to all users.</h3>\r\n            </span>     \r\n        ");
                }
                __w.Write("\r\n        <table id=\"defaultShareTbl\" cellspacing=\"0\">\r\n            <tr>\r\n                <td><label>Default package share</label></td>\r\n                <td style=\"text-align: right\"><label id=\"shareLbl\">");
                // Share path and username come from the PackageShare record and are HTML-encoded
                // before being written into the labels the edit callback later overwrites.
                __w.Write(HttpUtility.HtmlEncode(base.PackageShare["DefaultPackageShare"]));
                __w.Write("</label></td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>Share username</label></td>\r\n                <td style=\"text-align: right\"><label id=\"usernameLbl\">");
                __w.Write(HttpUtility.HtmlEncode(base.PackageShare["DefaultShareUsername"]));
                __w.Write("</label></td>\r\n            </tr>\r\n            ");
                // The password hash row appears only when a default share password is stored and
                // its key hash differs from the credentialEncryptionHash of the
                // CredentialEncryption object held in application state, which is shared by all
                // requests.
                if (((base.PackageShare["DefaultSharePassword"].ToString() != "") && (base.PackageShare["DefaultShareKeyHash"].ToString() != ((CredentialEncryption) base.Application["CredentialEncryption"]).credentialEncryptionHash.ToString())) && (base.PackageShare["DefaultShareKeyHash"].ToString() != ((CredentialEncryption) base.Application["CredentialEncryption"]).credentialEncryptionHash.ToString()))
                {
                    __w.Write("\r\n                <tr>\r\n                    <td><label>Password Hash</label></td>\r\n                    <td style=\"text-align: right\">\r\n                        <label id=\"passhashlbl\">\r\n                            <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Packet share password and website hashes don't match.\"/>  \r\n                        </label>\r\n                    </td>\r\n                </tr>\r\n            ");
                }
                __w.Write("\r\n            <tr>\r\n                <td></td>\r\n                <td style=\"text-align: right\"><a href=\"#\" id=\"editDefaultShare\" class=\"btn\" data-cy=\"deployments-securityoptions-defaultpackageshare-edit\"><img src=\"");
                __w.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                __w.Write("images/edit.png\" width=\"16\" height=\"16\" style=\"margin-top: -2px;\"/>&nbsp;Edit</a>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <div class=\"configbar\">IP address range locations</div>\r\n    <div class=\"content\">\r\n        ");
                // Only users with SecuritySettingsControl see the hint and the button that opens
                // the add IP range location form, whose rel attribute names the iprangelocations
                // table.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                {
                    __w.Write("\r\n            <div style=\"border: 1px solid rgb(196, 196, 196);display: inline-block;border-radius: 3px;padding: 7px;margin-bottom: 10px;\">\r\n            <img src=\"");
                    __w.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                    __w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n            <span style=\"color: #3300FF\">IP Locations can be used to give your IP ranges and VLANs a unique name in reports and widgets.</span><br class=\"clear\" />\r\n            </div>\r\n            <br />\r\n            <a href=\"");
                    __w.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                    __w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation\"\r\n                class=\"btn AddForm\" title=\"Add IP range location\" rel=\"iprangelocations\" data-cy=\"deployments-securityoptions-addiprangelocation\">\r\n                <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;Add IP range location</a><br />\r\n            <br />\r\n        ");
                }
                __w.Write("\r\n        <table id=\"iprangelocations\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable configtableGO\" style=\"float: inherit;\" data-cy=\"deployments-securityoptions-iprangelocations\">\r\n            <thead>\r\n                <tr>\r\n                    <th></th>\r\n                    <th>Location name</th>\r\n                    <th>IP-range start</th>\r\n                    <th>IP-range end</th>\r\n                    <th>Package share</th>\r\n                    <th>Share username</th>\r\n                    <th class=\"iprangelocationsPasswordHash\">Password hash</th>\r\n                    <th width=\"16\"></th>\r\n                    ");
                // The extra header cell is added under the same permission that adds a delete cell
                // to each row, so with the permission the table has 9 columns and without it 8, in
                // head and body alike.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                {
                    __w.Write("\r\n                        <th width=\"16\"></th>\r\n                    ");
                }
                __w.Write("\r\n                   </tr>\r\n                   </thead>\r\n                   <tbody>\r\n                   ");
                // One row per IP range location record; every value is turned into text with
                // ToString and HTML-encoded before output.
                foreach (DataRow row in base.IprangeLocations.Rows)
                {
                    __w.Write("\r\n                <tr data-locationId=\"");
                    __w.Write(HttpUtility.HtmlEncode(row["LocationID"].ToString()));
                    __w.Write("\">\r\n                    <td><img src=\"");
                    __w.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                    __w.Write("images/network.gif\" width=\"16\" height=\"16\" /></td>\r\n                    <td axis=\"IPLocation\" ");
                    // Without SecuritySettingsControl the location name cell also gets the lock
                    // class, like the IP, share and username cells that are always locked.
                    if (!LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                    {
                        __w.Write(" class=\"lock\" ");
                    }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(row["IPLocation"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"Realstart\" class=\"ipv4 required startip lock\">");
                    __w.Write(HttpUtility.HtmlEncode(row["Realstart"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"Realend\" class=\"ipv4 required endip lock\">");
                    __w.Write(HttpUtility.HtmlEncode(row["Realend"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"PackageShare\" class=\"lock\">");
                    __w.Write(HttpUtility.HtmlEncode(row["PackageShare"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"ShareUsername\" class=\"lock\">");
                    __w.Write(HttpUtility.HtmlEncode(row["ShareUsername"].ToString()));
                    __w.Write("</td>\r\n                    <td class=\"lock iprangelocationsPasswordHash\" style=\"text-align: center\">");
                    // An empty SharePassword shows the online icon; any non-empty value shows the
                    // bug icon with the hash mismatch tooltip.
                    if (row["SharePassword"].ToString() == "")
                    {
                        __w.Write("<img src=\"");
                        __w.Write(General.PathPrefix());
                        __w.Write("images/online.png\" style=\"margin: 0 auto;\"/>");
                    }
                    else
                    {
                        __w.Write("<img src=\"");
                        __w.Write(General.PathPrefix());
                        __w.Write("images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Packet share password and website hashes don't match.\"/>");
                    }
                    __w.Write("</td>\r\n                    <td style=\"text-align: center;\" class=\"lock\"></td>\r\n                    ");
                    // Delete link per row, rel deliplocation, written only for users with
                    // SecuritySettingsControl so the row's cell count matches the header.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                    {
                        __w.Write("\r\n                    <td style=\"text-align: center;\" class=\"lock\"><a href=\"#\" rel=\"deliplocation\" class=\"table-action-deletelink\"><img src=\"");
                        __w.Write(General.PathPrefix());
                        __w.Write("images/delete16.png\" /></a></td>\r\n                    ");
                    }
                    __w.Write("\r\n                </tr>\r\n                ");
                }
                // A trailing row with class dummy repeats the data row layout with empty cells,
                // including the lock rules and the permission-dependent delete cell, so its column
                // count matches the header too.
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/network.gif\" width=\"16\" height=\"16\" /></td>\r\n                    <td axis=\"IPLocation\" ");
                if (!LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                {
                    __w.Write(" class=\"lock\" ");
                }
                __w.Write("></td>\r\n                    <td axis=\"Realstart\" class=\"ipv4 required lock \"></td>\r\n                    <td axis=\"Realend\" class=\"ipv4 required lock\"></td>\r\n                    <td axis=\"PackageShare\" class=\"lock\"></td>\r\n                    <td axis=\"ShareUsername\" class=\"lock\"></td>\r\n                    <td class=\"lock iprangelocationsPasswordHash\" style=\"text-align: center\"></td>\r\n                    <td style=\"text-align: center;\" class=\"lock\"></td>\r\n                    ");
                if (LS.User.Current().IsInRole(LS.Enums.Permission.SecuritySettingsControl))
                {
                    __w.Write("\r\n                    <td style=\"text-align: center;\" class=\"lock\"><a href=\"#\" rel=\"deliplocation\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/delete16.png\" /></a></td>\r\n                    ");
                }
                __w.Write("\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    </div>    \r\n");
            }
        }

        [DebuggerNonUserCode]
        private void __BuildControlTree(deployment_packageshares_aspx __ctrl)
        {
            // The master page is resolved relative to this page's folder; view state and event
            // validation are turned off for the whole page.
            __ctrl.MasterPageFile = "Deployment.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // InitializeCulture runs before the content templates are added, so culture settings
            // are in place before any content is built.
            this.InitializeCulture();
            // Template names must match the placeholder ids of the master page; HeadContent gets
            // the title and MainContent gets the render delegate.
            this.AddContentTemplate("HeadContent", new CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent2)));
            IParserAccessor accessor = __ctrl;
            accessor.AddParsedSubObject(new LiteralControl("\r\n"));
            accessor.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // Base initialization runs first, then the control tree is built on this instance,
            // then the file dependencies recorded in the constructor are attached.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            // ValidateInput turns on request validation, so later reads of form, query string and
            // cookie values on this request are checked for potentially dangerous input.
            base.Request.ValidateInput();
        }

        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            // Returns the same constant on every call, so the value depends only on the type and
            // not on the instance.
            return -916678127;
        }

        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            // Entry point as an IHttpHandler; the base Page handles the whole page lifecycle,
            // including FrameworkInitialize and the render delegate above.
            base.ProcessRequest(context);
        }
    }
}
