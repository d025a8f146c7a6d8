/*
 * Renders the head and script content of the asset page. The first instance constructed loads a
 * shared string resource and a wrapped file-dependency list into static fields, and later
 * instances reuse them. Each content-builder method hands a content control a delegate, so that
 * control's output comes from the matching render method. The first render method interleaves
 * fixed chunks from the string resource with computed URL prefixes and version strings. For assets
 * of type "66" it also writes JavaScript that places one pin per positioned coordinate row on the
 * map, and it adds an edit block only for users allowed to change assets.
 */
namespace ASP {
    using System;
    using System.Web.Profile;
    using LS;
    using System.Data;
    
    
    public partial class asset_aspx : global::asset, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; once it is true,
        /// later constructors skip loading the resource and dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Filled by ReadStringResource. The offset/length pairs passed to WriteUTF8ResourceString
        /// in the render method refer to ranges in this resource.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the six page, master and code-behind paths listed in the constructor.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public asset_aspx() {
            // Sets the page's own app-relative path before the shared static state is checked.
            base.AppRelativeVirtualPath = "~/asset.aspx";
            // Guards the one-time load; each instance created after the flag is set goes straight
            // past this block.
            if ((global::ASP.asset_aspx.@__initialized == false)) {
                global::ASP.asset_aspx.@__stringResource = this.ReadStringResource();
                // The array size must match the six assignments below; a seventh index would
                // throw.
                string[] __fileDependencies = new string[6];
                __fileDependencies[0] = "~/asset.aspx";
                __fileDependencies[1] = "~/asset.master";
                __fileDependencies[2] = "~/asset.master.cs";
                __fileDependencies[3] = "~/main.master";
                __fileDependencies[4] = "~/main.master.cs";
                __fileDependencies[5] = "~/asset.aspx.cs";
                // Wraps the local list and stores it in the static field, so every instance shares
                // one dependency object.
                global::ASP.asset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(__fileDependencies);
                // Set last. If reading the resource or wrapping the dependencies throws, the flag
                // stays false and the next instance tries the load again.
                global::ASP.asset_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // Replaces the control's default child rendering with __RenderContent1, so that
            // control renders whatever that method writes.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes straight to the writer in a fixed order: asset tags, a resource chunk, optional
        /// map-pin script, then more chunks and toggle script. parameterContainer is not read.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=EmulateIE7\" />\n    <script src=\"");
            // Each asset URL is built as prefix + relative path + "?" + encoded version. For
            // example, a prefix of "/" gives src="/js/jquery.smooth-scroll.min.js?<version>".
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/jquery.smooth-scroll.min.js?");
            // The version is HTML-encoded because it sits inside a quoted attribute; changing it
            // changes the query string on every asset URL.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\n    <script src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/lightbox.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\"  type=\"text/javascript\"></script>\n    <link href=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css/lightbox.css?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" />\n    <script src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/sorttable.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            // Writes 988 bytes from offset 51695 of the shared resource. The pin code below writes
            // bare JavaScript statements, so it depends on this chunk putting the output inside a
            // script.
            this.WriteUTF8ResourceString(@__w, 51695, 988, true);

            // Reads row 0 of the master's DsAsset, so that table must have at least one row; any
            // asset type other than "66" skips all pin output.
            if(((global::assetmaster)this.Master).DsAsset.Rows[0]["assettype"].ToString() == "66")
            {
                // Scratch target for TryParse only; the parsed values are discarded and re-parsed
                // below.
                int _1x = 0;
                foreach(DataRow _2xrow in ((global::assetmaster)this.Master).coordinates.Rows)
                {
                    // Both posX and posY must parse as integers, and posX must be zero or more.
                    // Short-circuiting means int.Parse runs only after posX has parsed. Example:
                    // posX "-1", posY "20" is skipped; posX "abc" is skipped.
                    if(int.TryParse(_2xrow["posX"].ToString(), out _1x) && int.TryParse(_2xrow["posY"].ToString(), out _1x) && int.Parse(_2xrow["posX"].ToString()) > -1)
                    {
                        @__w.Write("\n                            var selectedclass = \'");

                        // Marks the pin "positionedasset" when its RelationID equals the request's
                        // "rid" value. If anything here throws, nothing is written and the class
                        // stays empty.
                        try {@__w.Write(_2xrow["RelationID"].ToString() == this.Request["rid"] ? "positionedasset" : "");}
                        catch {}

                        // Opens the pin div: data-left/data-top hold the raw coordinates, and the
                        // inline style places it absolutely at the same values in pixels, e.g.
                        // left: 120px; top: 45px.
                        @__w.Write("\';\n                            var childhtml = \'<div data-left=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["posX"]));
                        @__w.Write("\" data-top=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["posY"]));
                        @__w.Write("\" style=\"position: absolute; left: ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["posX"]));
                        @__w.Write("px; top: ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["posY"]));
                        // The selectedclass variable is joined in by JavaScript at run time, not
                        // by the server.
                        @__w.Write("px;\" class=\"ui-draggable ui-widget-content draggable stippel assetpin \' + s" +
                                "electedclass + \'\" data-relation=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["RelationID"]));
                        @__w.Write("\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["AssetName"]));
                        @__w.Write("\"><img class=\"dragimg\" src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["Icon"]));
                        // The popup link carries the AssetID in both its href query and its rel
                        // attribute.
                        @__w.Write("\" width=\"16\" height=\"16\"/><span><a class=\"popup\" href=\"asset.aspx?AssetID=" +
                                "");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["AssetID"]));
                        @__w.Write("\" rel=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["AssetID"]));
                        @__w.Write("\">");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["AssetName"]));
                        @__w.Write("</a></span>\';\n                            ");

                        // The last-logon block appears only when both userdomain and username are
                        // non-empty.
                        if(_2xrow["userdomain"].ToString() != "" && _2xrow["username"].ToString() != "")
                        {
                            @__w.Write("\n                                childhtml += \'<br class=\"clear\"/><div class=\"lastlogon\" st" +
                                    "yle=\"margin-top: 2px;\"><img src=\"");
                            @__w.Write(global::LS.General.PathPrefix());
                            @__w.Write("thumbnail.aspx?user=");
                            // Strips '#' and ':' from the username before it goes into the
                            // thumbnail query.
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["username"].ToString().Replace("#", "").Replace(":", "")));
                            @__w.Write("&domain=");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["userdomain"]));
                            @__w.Write("&size=16");
                            // The value from GetUserImageVersion is appended right after
                            // "&size=16" and is written without HTML encoding.
                            @__w.Write(global::LS.WS.HelpdeskActions.GetUserImageVersion("", _2xrow["userdomain"].ToString(), _2xrow["username"].ToString()));
                            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" style=\"float: left; border-radius: 2px;\"" +
                                    "/>\';\n                                ");

                            // True unless the domain is ".." and the username is "Unauthenticated"
                            // together. Only that exact pair falls to the "Built-in Admin" label;
                            // "..", "bob" still gets a profile link.
                            if((_2xrow["userdomain"].ToString() != ".." || _2xrow["username"].ToString() != "Unauthenticated"))
                            {
                                @__w.Write("\n                                    childhtml += \'<a style=\"float: left;\" href=\"");
                                @__w.Write(global::LS.General.PathPrefix());
                                @__w.Write("user.aspx?username=");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["username"].ToString()));
                                @__w.Write("&userdomain=");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["userdomain"].ToString()));
                                @__w.Write("\" class=\"popup\" rel=\"u||");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["userdomain"].ToString()));
                                @__w.Write("||");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["username"].ToString()));
                                @__w.Write("\">");
                                // The link text is Displayname, while rel holds
                                // "u||domain||username" built from the same encoded values as the
                                // href.
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xrow["Displayname"]));
                                @__w.Write("</a></div>\';\n                                ");

                            }
                            else
                            {
                                // Closes the lastlogon div that was opened above, just as the link
                                // branch does.
                                @__w.Write("\n                                    childhtml += \'<span>Built-in Admin</span></div>\';\n            " +
                                        "                    ");

                            }

                        }
                        
                        // The "relations" column must hold a DataTable, or the cast throws. Each
                        // related user gets the same thumbnail-and-link markup as the last-logon
                        // user, under the class "locrelation".
                        foreach (DataRow _2xdrow in ((global::System.Data.DataTable)(_2xrow["relations"])).Rows)
                        {
                            @__w.Write("\n                                    childhtml += \'<br class=\"clear\"/><div class=\"locrelation\" styl" +
                                    "e=\"margin-top: 2px;\"><img src=\"");
                            @__w.Write(global::LS.General.PathPrefix());
                            @__w.Write("thumbnail.aspx?user=");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["username"].ToString().Replace("#", "").Replace(":", "")));
                            @__w.Write("&domain=");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["userdomain"]));
                            @__w.Write("&size=16");
                            // As above, the version suffix is added to the thumbnail URL without
                            // encoding.
                            @__w.Write(global::LS.WS.HelpdeskActions.GetUserImageVersion("", _2xdrow["userdomain"].ToString(), _2xdrow["username"].ToString()));
                            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" style=\"float: left; border-radius: 2px" +
                                    ";\"/>\';\n                                ");

                            // Same ".."/"Unauthenticated" rule as for the last-logon user, applied
                            // to each related row.
                            if((_2xdrow["userdomain"].ToString() != ".." || _2xdrow["username"].ToString() != "Unauthenticated"))
                            {
                                @__w.Write("\n                                    childhtml += \'<a style=\"float: left;\" href=\"");
                                @__w.Write(global::LS.General.PathPrefix());
                                @__w.Write("user.aspx?username=");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["username"].ToString()));
                                @__w.Write("&userdomain=");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["userdomain"].ToString()));
                                @__w.Write("\" class=\"popup\" rel=\"u||");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["userdomain"].ToString()));
                                @__w.Write("||");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["username"].ToString()));
                                @__w.Write("\">");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(_2xdrow["Displayname"]));
                                @__w.Write("</a></div>\';  \n                                ");

                            }
                            else
                            {
                                @__w.Write("\n                                    childhtml += \'<span>Built-in Admin</span></div>\';\n            " +
                                        "                    ");

                            }

                        }
                        
                        // Closes the outer pin div and appends the finished markup to #map, one
                        // append per qualifying coordinate row.
                        @__w.Write("\n                            childhtml += \'</div>\';\n                            $(\'#map\').append" +
                                "(childhtml);\n                        ");

                    }
                    
                }
            }
            // Returns to the fixed resource text for every asset type; the offsets continue right
            // after the previous chunk (51695 + 988 = 52683).
            this.WriteUTF8ResourceString(@__w, 52683, 1048, true);
            @__w.Write(global::LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 53731, 328, true);
            @__w.Write(global::LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 54059, 683, true);

            // The edit block is written only when the current user holds the ChangeAssets
            // permission; otherwise the output goes straight to the next chunk.
            if (global::LS.User.Current().IsInRole(global::LS.Enums.Permission.ChangeAssets))
            {
                this.WriteUTF8ResourceString(@__w, 54742, 1516, true);
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=editportname&assetid=");
                // Uses the AssetID from row 0 of DsAsset, the same row used for the type check.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::assetmaster)this.Master).DsAsset.Rows[0]["AssetID"]));
                this.WriteUTF8ResourceString(@__w, 56258, 875, true);
            }
            
            // The offsets continue from the permission block (56258 + 875 = 57133), so the
            // resource ranges are laid out back to back whether or not that block was written.
            this.WriteUTF8ResourceString(@__w, 57133, 2320, true);
            @__w.Write(global::LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 59453, 294, true);
            @__w.Write(global::LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 59747, 379, true);
            @__w.Write(global::LS.General.PathPrefix());
            // The "show all" branch of the Citrix storage toggle: it sets data-expanded to '1',
            // swaps images to collapse.gif and relabels the button "Hide all".
            @__w.Write("images/collapse.gif\');\n            $(this).find(\'span\').html(\'Hide all\');  \n" +
                    "            $(\'.expandcitrixstorage\').attr(\'data-expanded\', \'1\');\n            $(\'.ex" +
                    "pandcitrixstorage\').attr(\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            // The opposite branch hides block devices and virtual disk images and resets each flag
            // to '0' with expand.gif.
            @__w.Write("images/collapse.gif\');\n        } else {\n            $(\'.citrixblockdevices\').hide" +
                    "();\n            $(\'.citrixvirtualdiskimages\').hide();\n            $(this).attr(\'data" +
                    "-expanded\', \'0\');\n            $(this).find(\'img\').attr(\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/expand.gif\');\n            $(this).find(\'span\').html(\'Show all\');\n          " +
                    "  $(\'.expandcitrixstorage\').attr(\'data-expanded\', \'0\');\n            $(\'.expandcitri" +
                    "xstorage\').attr(\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 60126, 370, true);
            @__w.Write(global::LS.General.PathPrefix());
            // Per-row toggle: the counter picks which ".citrixphysicalblockdevice" rows inside the
            // nearest tbody are hidden or shown.
            @__w.Write("images/collapse.gif\');  \n        } else {\n            $(this).closest(\'tbody\').fin" +
                    "d(\'.citrixphysicalblockdevice\' + counter).hide();\n            $(this).attr(\'data-exp" +
                    "anded\', \'0\');\n            $(this).attr(\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 60496, 328, true);
            @__w.Write(global::LS.General.PathPrefix());
            // The physical-block-device "show all" button works like the storage toggle, but on
            // the ".expandpbd" icons.
            @__w.Write("images/collapse.gif\');\n            $(this).find(\'span\').html(\'Hide all\');  \n       " +
                    "     $(\'.expandpbd\').attr(\'data-expanded\', \'1\');\n            $(\'.expandpbd\').attr" +
                    "(\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/collapse.gif\');\n        } else {\n            $(\'.citrixphysicalblockdevice" +
                    "\').hide();\n            $(this).attr(\'data-expanded\', \'0\');\n            $(this)" +
                    ".find(\'img\').attr(\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/expand.gif\');\n            $(this).find(\'span\').html(\'Show all\');\n          " +
                    "  $(\'.expandpbd\').attr(\'data-expanded\', \'0\');\n            $(\'.expandpbd\').attr(" +
                    "\'src\', \'");
            @__w.Write(global::LS.General.PathPrefix());
            // Ends the final handler and closes the script element that the earlier resource text
            // opened.
            @__w.Write("images/expand.gif\');\n        }\n    });\n </script>\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Hooks the second content control to __RenderContent2 in the same way as the first.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
    }
}
