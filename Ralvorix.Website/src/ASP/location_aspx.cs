/*
 * Renders the floor map of a location asset inside the asset master page. The assethead template
 * writes styles and a long client script. For each child asset with a usable position, that script
 * builds an absolutely positioned pin, with optional user and relation blocks, and appends it to
 * #map; it also wires the upload and save URLs to the location's AssetID. The assetdetail template
 * writes the location name and the map image, falling back to a default picture when no upload
 * exists on disk. Data comes from the childassets, relationoffset and assetdata members and from
 * the master's location table, and the shared static resource supplies the fixed markup slices
 * written between the dynamic parts.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Resources;
    
    
    /// <summary>
    /// Derives from location, which supplies the data tables read during rendering. The constructor
    /// and FrameworkInitialize here only set up resources and templates.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class location_aspx : global::location, System.Web.IHttpHandler {
        
        /// <summary>
        /// Once-per-type setup flag, string resource and dependency list shared by all instances,
        /// using the same scheme as configvmwareserver_aspx.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public location_aspx() {
            this.AppRelativeVirtualPath = "~/location.aspx";
            if ((global::ASP.location_aspx.__initialized == false)) {
                global::ASP.location_aspx.__stringResource = this.ReadStringResource();
                // Six entries: the page, its code file, and both master pages with their code
                // files.
                string[] dependencies = new string[6];
                dependencies[0] = "~/location.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/location.aspx.cs";
                global::ASP.location_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.location_aspx.__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Head content. Its output sits inside a style block and then a script, so every dynamic
        /// value below lands in CSS or JavaScript text.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\n    ");

            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetsView);

            __w.Write("\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=EmulateIE7\" />\n    <style type=\"text/css\">\n         ");

            // Asset managers get a move cursor on pins; the same role gates the per-pin delete
            // link further down.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetsManager))
            {
                __w.Write("\n            .draggable:hover, .draggable a:hover, .draggable img:hover\n            {\n                cursor: move;   \n            }\n         ");
            }

            this.WriteUTF8ResourceString(__w, 27971, 978, true);

            // With print=1, the client script replaces the page body with a copy of the map alone.
            if (Request["print"] != null && Request["print"] == "1") 
            {
                __w.Write("\n                var temp = $('#map').clone();\n                $('body').html(temp);\n            ");
            }

            this.WriteUTF8ResourceString(__w, 28949, 534, true);

            // Emits one block of JavaScript per child row; rows that fail the position test emit
            // nothing.
            foreach (DataRow child in childassets.Rows)
            {
                Int32 notneeded;
                // Both posX and posY must parse as Int32, and posX must be at least 0. A posX of
                // -1 or any non-numeric value keeps the asset off the map, while a negative posY
                // still passes.
                if (Int32.TryParse(child["posX"].ToString(), out notneeded) && Int32.TryParse(child["posY"].ToString(), out notneeded) && Int32.Parse(child["posX"].ToString()) > -1)
                {
                    __w.Write("\n                        var selectedclass = '");
                    // Marks the pin for the asset named in the request's AssetID. If the
                    // comparison throws, the class stays empty and rendering continues.
                    try
                    {
                        __w.Write(child["AssetID"].ToString() == Request["AssetID"] ? "positionedasset" : "");
                    }
                    catch
                    {
                    }
                    // The pin markup is built as a single-quoted JavaScript string with
                    // HTML-encoded values. The position appears both as data attributes and as
                    // inline left and top pixels.
                    __w.Write("';\n                        var childhtml = '<div data-left=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["posX"]));
                    __w.Write("\" data-top=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["posY"]));
                    __w.Write("\" style=\"position: absolute; left: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["posX"]));
                    __w.Write("px; top: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["posY"]));
                    __w.Write("px;\" class=\"ui-draggable ui-widget-content draggable stippel assetpin ' + selectedclass + '\" data-relation=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["RelationID"]));
                    __w.Write("\" title=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["AssetName"]));
                    __w.Write("\"><img class=\"dragimg\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["Icon"]));
                    __w.Write("\" width=\"16\" height=\"16\"/><span><a class=\"popup\" href=\"asset.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["AssetID"]));
                    __w.Write("\" rel=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["AssetID"]));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(child["AssetName"]));
                    __w.Write("</a>");

                    // The delete link is added only for asset managers.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetsManager))
                    {
                        __w.Write("<a class=\"delmapasset\" title=\"delete\" href=\"#\"><img src=\"/images/delete.png\" alt=\"del\" width=\"10\" height=\"10\"></a>");
                    }
                    __w.Write("</span>';\n                        ");

                    // The last-logon block is added only when both domain and username are
                    // non-empty.
                    if (child["userdomain"].ToString() != "" && child["username"].ToString() != "")
                    {
                        __w.Write("\n                            childhtml += '<br class=\"clear\"/><div class=\"lastlogon\" style=\"margin-top: 2px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("thumbnail.aspx?user=");
                        // The username loses # and : only in the thumbnail query; the profile link
                        // below uses it unchanged. GetUserImageVersion output is appended after
                        // size=16.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(child["username"].ToString().Replace("#", "").Replace(":", "")));
                        __w.Write("&domain=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(child["userdomain"]));
                        __w.Write("&size=16");
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", child["userdomain"].ToString(), child["username"].ToString()));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" style=\"float: left; border-radius: 2px;\"/>';\n                            ");
                        // Only the pair of domain .. and username Unauthenticated is shown as
                        // Built-in Admin; any other combination gets a popup link to the user
                        // page.
                        if (child["userdomain"].ToString() != ".." || child["username"].ToString() != "Unauthenticated")
                        {
                            __w.Write("\n                                childhtml += '<a style=\"float: left;\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(child["username"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(child["userdomain"].ToString()));
                            __w.Write("\" class=\"popup\" rel=\"u||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(child["userdomain"].ToString()));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(child["username"].ToString()));
                            __w.Write("\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(child["Displayname"]));
                            __w.Write("</a></div>';\n                            ");
                        }
                        else
                        {
                            __w.Write("\n                                childhtml += '<span>Built-in Admin</span></div>';\n                            ");
                        }
                    }
                    // child relations must hold a DataTable, and the cast throws otherwise. Each
                    // of its rows adds a locrelation block built the same way as the last-logon
                    // block.
                    foreach (DataRow relation in ((DataTable)child["relations"]).Rows)
                    {
                        __w.Write("\n                            childhtml += '<br class=\"clear\"/><div class=\"locrelation\" style=\"margin-top: 2px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("thumbnail.aspx?user=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(relation["username"].ToString().Replace("#", "").Replace(":", "")));
                        __w.Write("&domain=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(relation["userdomain"]));
                        __w.Write("&size=16");
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", relation["userdomain"].ToString(), relation["username"].ToString()));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" style=\"float: left; border-radius: 2px;\"/>';\n                            ");
                        if (relation["userdomain"].ToString() != ".." || relation["username"].ToString() != "Unauthenticated")
                        {
                            __w.Write("\n                                childhtml += '<a style=\"float: left;\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(relation["username"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(relation["userdomain"].ToString()));
                            __w.Write("\" class=\"popup\" rel=\"u||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(relation["userdomain"].ToString()));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(relation["username"].ToString()));
                            __w.Write("\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(relation["Displayname"]));
                            __w.Write("</a></div>';  \n                            ");
                        }
                        else
                        {
                            __w.Write("\n                                childhtml += '<span>Built-in Admin</span></div>';\n                            ");
                        }
                    }

                    // Closes the pin div and adds it to the map element.
                    __w.Write("\n                        childhtml += '</div>';\n                        $('#map').append(childhtml);\n                    ");
                }
            }

            // relationoffset has the form x;y. For any value other than 0;0, the script positions
            // all pins and scrolls so the point sits 175 px from the left and 100 px from the top.
            // For example, 500;300 gives '500' - 175 = 325 and '300' - 100 = 200, because
            // JavaScript turns the quoted numbers into numbers.
            if (relationoffset != "0;0")
            {
                __w.Write("\n                setAllPins();\n                $(window).scrollLeft('");
                __w.Write(System.Web.HttpUtility.HtmlEncode(relationoffset.Split(new[] { ';' })[0]));
                __w.Write("' - 175);\n                $(window).scrollTop('");
                __w.Write(System.Web.HttpUtility.HtmlEncode(relationoffset.Split(new[] { ';' })[1]));
                __w.Write("' - 100);\n            ");
            }
            __w.Write("\n             \n            $(\"#frfileupload iframe\").attr(\"src\", '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=imgupload&assetid=");
            // Row 0 of the master's location table supplies the location's AssetID for the upload,
            // save and picture URLs, so the table must have at least one row.
            __w.Write(((assetmaster)Master).location.Rows[0]["AssetID"]);
            this.WriteUTF8ResourceString(__w, 29483, 1841, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 31324, 328, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 31652, 5602, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 37254, 644, true);

            // Unless new=1, the client check rejects any added row whose first value equals this
            // location's own AssetID.
            if (Request["new"] != "1")
            {
                __w.Write(" \n                        if(obj.AddedRows[i][0] == '");
                __w.Write(System.Web.HttpUtility.HtmlEncode(((assetmaster)Master).location.Rows[0]["AssetID"]));
                __w.Write("') {err = 'Assets cannot be placed on itself.'; allok = false; break;} \n                    ");
            }

            this.WriteUTF8ResourceString(__w, 37898, 1523, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 39421, 327, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 39748, 266, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 40014, 344, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 40358, 723, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 41081, 372, true);
            __w.Write(LS.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 41453, 4474, true);
            __w.Write(LS.General.PathPrefix());
            // Save endpoint for the map positions of this location.
            __w.Write("AssetActions.aspx?action=savemap2&assetid=");
            __w.Write(((assetmaster)Master).location.Rows[0]["AssetID"]);
            this.WriteUTF8ResourceString(__w, 45927, 2472, true);
            __w.Write(LS.General.PathPrefix());
            // After an upload, the dialog closes and the header image is pointed at the uploaded
            // picture for this AssetID.
            __w.Write("img/spinnerLarge.gif');\n            $('#frfileupload').dialog('close');\n            setTimeout(function() {\n                $('#headimg').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("assetpictures/");
            __w.Write(((assetmaster)Master).location.Rows[0]["AssetID"]);
            this.WriteUTF8ResourceString(__w, 48399, 2108, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Detail content: the location name from assetdata row 0, then the map image URL.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\n    <div id=\"assetdata\">\n        <table>\n            <tr>\n                <td align=\"right\" valign=\"top\"><b>Location name:</b></td>\n                <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px; *width: 300px;\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(assetdata.Rows[0]["AssetName"].ToString()));
            this.WriteUTF8ResourceString(__w, 50507, 325, true);

            // Left empty if the master's location table can't be read; the file check then looks
            // for a picture named only .jpg.
            string assetid = "";
            try
            {
                assetid = ((assetmaster)Master).location.Rows[0]["AssetID"].ToString();
            }
            catch (Exception) { }
            // An uploaded picture is used when it exists on disk under assetpictures, named by
            // AssetID.
            if (File.Exists(Server.MapPath("~/ ") + "assetpictures/" + assetid + ".jpg"))
            {
                __w.Write(LS.General.PathPrefix());
                __w.Write("assetpictures/");
                __w.Write(assetid);
                __w.Write(".jpg?ddd=");
                // A random query value from 0 to 9999 changes the URL on each render, so the
                // browser is less likely to reuse an older cached picture after a new upload.
                __w.Write(System.Web.HttpUtility.HtmlEncode(new System.Random().Next(0, 10000)));
            }
            else
            {
                // Otherwise the default floor map image is used.
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/floormap.png");
            } 
            this.WriteUTF8ResourceString(__w, 50832, 303, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(location_aspx __ctrl) {
            // Empty title, asset.master layout, and no view state or event validation. Unlike
            // configvmwareserver_aspx, both templates here carry render delegates.
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.ITemplate contentadetail = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2));
            this.AddContentTemplate("assetdetail", contentadetail);
            System.Web.UI.ITemplate contentahead = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1));
            this.AddContentTemplate("assethead", contentahead);
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Set before the tree is built so the render methods' resource offsets resolve against
            // this page's resource.
            this.SetStringResourcePointer(global::ASP.location_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.location_aspx.__fileDependencies);
            // Enables request validation for inputs read later, such as AssetID, print and new.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1539108973;
        }
    }
}
