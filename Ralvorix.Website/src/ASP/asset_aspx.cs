/*
 * Builds the page handler for ~/asset.aspx on top of the asset base class and writes the head
 * content of the asset page: script and stylesheet tags plus a long inline jQuery script for the
 * map, relations table, port names and storage rows. The constructor stores the file dependency
 * list once per process in two static fields. __BuildControlContent1 and __BuildControlContent2
 * make a control call a render method with its writer, so the markup is produced while that
 * control renders. The script text branches on state read at render time: the UI modernization
 * flag, the current user's MODIFY_ASSET_PORT permission, and the AssetID in the first row of the
 * master page's DsAsset table.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// asset_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class asset_aspx : global::asset, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        #region Fields
        
        /// <summary>
        /// Static, so the dependency list is held once for the type rather than per request; it is
        /// only assigned inside the constructor's first-instance block, together with
        /// __initialized.
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Starts false; the first constructed instance sets it after filling __fileDependencies,
        /// and every later instance skips that block.
        /// </summary>
        private static bool __initialized;
        #endregion
        
        /// <summary>
        /// DebuggerNonUserCode tells the debugger to step over this constructor and treat it as
        /// non-user code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_aspx() {
            // Assigned on every instance, unlike the static dependency list, because it is
            // per-instance page state.
            base.AppRelativeVirtualPath = "~/asset.aspx";
            if ((global::ASP.asset_aspx.__initialized == false)) {
                // The array length must match the number of paths assigned below; adding a
                // dependency means growing the size as well as adding an index.
                string[] virtualPaths = new string[6];
                virtualPaths[0] = "~/asset.aspx";
                virtualPaths[1] = "~/asset.master";
                virtualPaths[2] = "~/asset.master.cs";
                virtualPaths[3] = "~/main.master";
                virtualPaths[4] = "~/main.master.cs";
                virtualPaths[5] = "~/asset.aspx.cs";
                // GetWrappedFileDependencies turns the six virtual paths into the object kept in
                // the static field.
                global::ASP.asset_aspx.__fileDependencies = this.GetWrappedFileDependencies(virtualPaths);
                // Set only after the field is assigned, so a later instance never skips the block
                // while the field is still unset.
                global::ASP.asset_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The control gets no child controls here; instead it calls __RenderContent1 with its
            // own writer when it renders, so the per-request checks inside that method run at
            // render time.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes one fixed sequence of strings to the writer; parameterContainer is not read. The
        /// order of Write calls is the order of the HTML and script text, so inserting a branch
        /// means keeping the surrounding JavaScript braces balanced.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Each asset URL below is PathPrefix() + relative path + '?' + the HTML-encoded
            // GetWebversion(false) value, so the URL text changes whenever that version value
            // changes.
            @__w.Write("\r\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=EmulateIE7\" />\r\n    <scri" +
                    "pt src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.smooth-scroll.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/lightbox.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"  type=\"text/javascript\"></script>\r\n    <link href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/lightbox.css?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/sorttable.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // Inline script: three page-wide flags, showerrors to reveal #errorbox, and a ready
            // handler. The handler makes #userRelationsTable sortable, swallowing any error so a
            // missing table does not stop the rest. It then copies the widths of cells 1 to 5 of
            // the table's second row onto the matching #relationsNewHeader cells (i runs 1..5,
            // nth-child is 1-based), repeats this on every resize, and triggers resize once.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n" +
                    "    <script type=\"text/javascript\">\r\n" +
                    "        var mapscrolling = false;\r\n" +
                    "        var keypressed = false;\r\n" +
                    "        var locationfill = false;\r\n" +
                    "        function showerrors()\r\n" +
                    "        {\r\n" +
                    "\t        $('#errorbox').css(\"visibility\", \"visible\");\r\n" +
                    "\t        $('#errorbox').css(\"height\", \"auto\");\r\n" +
                    "        }\r\n" +
                    "     \r\n" +
                    "         $(document).ready(function () {\r\n" +
                    "\r\n" +
                    "            try { sorttable.makeSortable($(\"#userRelationsTable\")[0]); } catch(e) {}\r\n" +
                    "\r\n" +
                    "            for(var i = 1; i < 6; i++) {\r\n" +
                    "                $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n" +
                    "            }\r\n" +
                    "         \r\n" +
                    "            $(window).resize(function() {\r\n" +
                    "                for(var i = 1; i < 6; i++) {\r\n" +
                    "                    $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n" +
                    "                }\r\n" +
                    "            });\r\n" +
                    "         \r\n" +
                    "             if (!$.browser.msie || parseInt($.browser.version) > 10 && parseInt($.browser.version) < 8) {\r\n" +
                    "                 $('#mapparent').append('<span id=\"mapshadow\" style=\"position: absolute; top: 0px; left: 0px; box-shadow: inset 0px 0px 3px 1px #555555; pointer-events: none;\"></span>');\r\n" +
                    "             }\r\n" +
                    "             $(window).trigger('resize');\r\n" +
                    "\r\n" +
                    "             ");
            // Only with modernization off does the left asset menu become fixed at 175px, with the
            // content padded by the same 175px so it starts beside the menu. This text lands
            // inside the ready handler, so the closing text written next must follow in both
            // cases.
            if ((LS.Utility.ApplicationProperties.IsUiModernizationEnabled() == false)) {
                @__w.Write("\r\n                 $('#assetMenuLeft').css({ 'position': 'fixed', 'width': '175px' });\r\n" +
                        "                 $('#assetcontent').css('padding-left', '175px');\r\n" +
                        "            ");
            }
            // Closes the ready handler, then defines a :Contains selector that upper-cases both
            // the element text and the argument, so :Contains('abc') matches text 'ABC switch'.
            // shownames tracks whether pin labels on the map are visible; the #showallnames click
            // handler flips it, hiding labels and delete links and narrowing pins to 18px when
            // they were shown.
            @__w.Write("\r\n        });\r\n" +
                    "        \r\n" +
                    "        //IE contains fix\r\n" +
                    "        jQuery.expr[':'].Contains = function (a, i, m) {\r\n" +
                    "            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n" +
                    "        };\r\n" +
                    "\r\n" +
                    "        var shownames = true;\r\n" +
                    "        // code for location\r\n" +
                    "        $(document).on('click', '#showallnames', function (e) {\r\n" +
                    "            e.preventDefault();\r\n" +
                    "            if(shownames) {\r\n" +
                    "                $('#map .draggable span, #map .draggable div').addClass('hiddenpin');\r\n" +
                    "                $('#map .draggable').css('width', '18px');\r\n" +
                    "                $('#map .draggable .delmapasset').hide();\r\n" +
                    "                ");
            // The two layouts keep the eye icon in different places: under modernization it is in
            // the first cell of the clicked element, otherwise in the previous sibling of the
            // clicked element's parent. Both branches set the same icon path.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
                @__w.Write("\r\n                    $(this).find('td:first-child img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/eye.png');\r\n                ");
            }
            else {
                @__w.Write("\r\n                    $(this).parent().prev().find('img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/eye.png');\r\n                ");
            }
            // Second half of the toggle: when names were hidden, labels and delete links are shown
            // again and setAllPins is called to size the pins.
            @__w.Write("\r\n                shownames = false;\r\n" +
                    "            }\r\n" +
                    "            else {\r\n" +
                    "                $('#map .draggable span, #map .draggable div').removeClass('hiddenpin');\r\n" +
                    "                $('#map .draggable .delmapasset').show();\r\n" +
                    "                setAllPins();\r\n" +
                    "                ");
            // Same placement rule as above, but the red eye icon is set, marking names as shown.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
                @__w.Write("\r\n                    $(this).find('td:first-child img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/eye-red.png');\r\n                ");
            }
            else {
                @__w.Write("\r\n                    $(this).parent().prev().find('img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/eye-red.png');\r\n                ");
            }
            // Sets shownames to true and ends the toggle. Clicking a single pin image toggles only
            // that pin: if its span is visible, it hides the labels and narrows it to 18px;
            // otherwise it shows them and calls setSinglePin to recompute its size.
            @__w.Write("\r\n                shownames = true;\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(document).on('click', '#map .draggable .dragimg', function () {\r\n" +
                    "            if (!$(this).parent().find('span').hasClass('hiddenpin')) {\r\n" +
                    "                $(this).parent().find('span, div').addClass('hiddenpin');\r\n" +
                    "                $(this).parent().css('width', '18px');\r\n" +
                    "                $(this).parent().find('.delmapasset').hide();\r\n" +
                    "            }\r\n" +
                    "            else {\r\n" +
                    "                $(this).parent().find('span, div').removeClass('hiddenpin');\r\n" +
                    "                $(this).parent().find('.delmapasset').show();\r\n" +
                    "                setSinglePin($(this).parent());\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "        \r\n" +
                    "        ");
            // The port-rename handlers are written only for users holding MODIFY_ASSET_PORT,
            // checked on each render; for other users the port names stay plain text.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.MODIFY_ASSET_PORT)) {
                // Clicking a port name swaps it for an input that holds the current text and the
                // same text in data-original. This only happens when no #portedittext exists yet,
                // so one port is edited at a time. disableEnterKey returns false for key 13 so
                // Enter on keypress does nothing, losing focus puts the original text back, and
                // Enter on keyup posts the new name.
                @__w.Write("\r\n            $(document).on('click', '#switchinterfaces .portname', function(e) {\r\n" +
                        "                if($('#portedittext').length == 0) {\r\n" +
                        "                    var val = $(this).html();\r\n" +
                        "                    $(this).html('<input onKeyPress=\"return disableEnterKey(event)\" value=\"' + val + '\" data-original=\"' + val + '\" id=\"portedittext\" type=\"text\" style=\"width: 80px;\"/>');\r\n" +
                        "                    $(this).append('<label id=\"yellowlabel\" class=\"tooltip\" style=\"position: absolute; margin-left: -136px; margin-top: 20px; padding: 3px; background-color: yellow; border: dashed 1px grey;\">Press \\'Enter\\' to save</label>');\r\n" +
                        "                    $('#portedittext').select();\r\n" +
                        "                }\r\n" +
                        "            });\r\n" +
                        "            \r\n" +
                        "            function disableEnterKey(e)\r\n" +
                        "            {\r\n" +
                        "                var key;      \r\n" +
                        "                if(window.event) key = window.event.keyCode; //IE\r\n" +
                        "                else key = e.which; //firefox      \r\n" +
                        "                return (key != 13);\r\n" +
                        "            }\r\n" +
                        "        \r\n" +
                        "            $(document).on('focusout', '#portedittext', function () {\r\n" +
                        "                $('#yellowlabel').remove();\r\n" +
                        "                $(this).parent().html($(this).data('original'));\r\n" +
                        "            });\r\n" +
                        "\r\n" +
                        "            $(document).on('keyup', '#portedittext', function(e) {\r\n" +
                        "                if (e.which == 13) {\r\n" +
                        "                    e.preventDefault();\r\n" +
                        "                    var ports = new Object();\r\n" +
                        "                    ports[$(this).parent().data('ifindex')] = $(this).val();\r\n" +
                        "                    ifindex = $(this).data('ifindex');\r\n" +
                        "                    $.post('");
                // The post URL is PathPrefix() + AssetActions.aspx with action=editportname and
                // the asset ID. The cast requires the master page to be an assetmaster, and
                // Rows[0] requires DsAsset to hold at least one row when this renders.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=editportname&assetid=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                // The body sends ports as a JSON string keyed by the parent's data-ifindex; for
                // example ifindex 3 renamed to 'uplink' gives {"3":"uplink"}. On Error, Emsg is
                // shown via CustomAlert. Otherwise AddedRows[0][0] replaces the name in every
                // #switchinterfaces row whose second cell equals the edited row's second cell, and
                // then in the edited cell.
                @__w.Write("', { \"ports\": JSON.stringify(ports) }, function(data) {\r\n" +
                        "                        var dat = JSON.parse(data);\r\n" +
                        "                        if (dat.Error) {\r\n" +
                        "                            CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n" +
                        "                        }\r\n" +
                        "                        else {\r\n" +
                        "                            var portname = $('#portedittext').parent().parent().find('td:nth-child(2)').html();\r\n" +
                        "                            $('#switchinterfaces tbody tr').each(function() {\r\n" +
                        "                                if($(this).find('td:nth-child(2)').html() == portname) $(this).find('.portname').html(dat.AddedRows[0][0]);\r\n" +
                        "                            });\r\n" +
                        "                            \r\n" +
                        "                            $('#portedittext').parent().html(dat.AddedRows[0][0]);\r\n" +
                        "                        }\r\n" +
                        "                    });\r\n" +
                        "                    return false;\r\n" +
                        "                }\r\n" +
                        "            });\r\n" +
                        "        ");
            }
            // Pressing a map arrow sets mapscrolling and calls scrollMap with the arrow's id and 1
            // after 50 ms. setSinglePin sizes a pin from its label: with span 100px and last-logon
            // link 80px, width is 120 and width2 100. If the element itself is 150px, each
            // location-relation link raises width2 to 170, which is larger and wins. The height is
            // then fixed at the current height. The storage expander uses data-counter to pick its
            // row classes and compares data-expanded as the strings '0' and '1'.
            @__w.Write("\r\n\r\n        $(document).on('mousedown', '#maparrows span img', function() {\r\n" +
                    "            mapscrolling = true;\r\n" +
                    "            var scrollid = $(this).attr('id');\r\n" +
                    "            setTimeout(function() { scrollMap(scrollid, 1); }, 50);\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "    function setSinglePin(thiselement)\r\n" +
                    "    {\r\n" +
                    "        var width = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('span').width() + 20;\r\n" +
                    "        var width2 = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('div.lastlogon a').width() + 20;\r\n" +
                    "        if(thiselement.find('span').css('display') != 'none') {\r\n" +
                    "            thiselement.find('div.locrelation a').each(function () {\r\n" +
                    "                if(thiselement.width() + 20 > width2) width2 = thiselement.width() + 20;\r\n" +
                    "            });\r\n" +
                    "        }\r\n" +
                    "        thiselement.css('width', width2 > width ? width2 : width + 'px');\r\n" +
                    "        thiselement.css('height', thiselement.height() + 'px');\r\n" +
                    "    }\r\n" +
                    "\r\n" +
                    "    $(document).on('click', '.expandcitrixstorage', function() {\r\n" +
                    "        var counter = $(this).attr('data-counter');\r\n" +
                    "        if($(this).attr('data-expanded') === '0') {\r\n" +
                    "            $(this).closest('tbody').find('.citrixblockdevices' + counter).show();\r\n" +
                    "            $(this).closest('tbody').find('.citrixvirtualdiskimages' + counter).show();\r\n" +
                    "            $(this).attr('data-expanded', '1');\r\n" +
                    "            $(this).attr('src', '");
            // The collapse image marks the rows as expanded; clicking again follows the else
            // branch and restores the expand image.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/collapse.gif');  \r\n" +
                    "        } else {\r\n" +
                    "            $(this).closest('tbody').find('.citrixblockdevices' + counter).hide();\r\n" +
                    "            $(this).closest('tbody').find('.citrixvirtualdiskimages' + counter).hide();\r\n" +
                    "            $(this).attr('data-expanded', '0');\r\n" +
                    "            $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // The show-all toggle sets every storage row and every per-row expander to the same
            // state and icon, so the per-row and global toggles agree afterwards.
            @__w.Write("images/expand.gif');\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('click', '#showallcitrixstoragedata', function(e) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        if($(this).attr('data-expanded') === '0') {\r\n" +
                    "            $('.citrixblockdevices').show();\r\n" +
                    "            $('.citrixvirtualdiskimages').show();\r\n" +
                    "            $(this).attr('data-expanded', '1');\r\n" +
                    "            $(this).find('img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // The link label switches to 'Hide all' while everything is expanded.
            @__w.Write("images/collapse.gif');\r\n" +
                    "            $(this).find('span').html('Hide all');  \r\n" +
                    "            $('.expandcitrixstorage').attr('data-expanded', '1');\r\n" +
                    "            $('.expandcitrixstorage').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Per-row expanders get the same collapse icon so their next click will hide rather
            // than show.
            @__w.Write("images/collapse.gif');\r\n" +
                    "        } else {\r\n" +
                    "            $('.citrixblockdevices').hide();\r\n" +
                    "            $('.citrixvirtualdiskimages').hide();\r\n" +
                    "            $(this).attr('data-expanded', '0');\r\n" +
                    "            $(this).find('img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Collapsing everything resets the label to 'Show all' and every expander to '0'.
            @__w.Write("images/expand.gif');\r\n" +
                    "            $(this).find('span').html('Show all');\r\n" +
                    "            $('.expandcitrixstorage').attr('data-expanded', '0');\r\n" +
                    "            $('.expandcitrixstorage').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // The .expandpbd expander follows the same data-counter and data-expanded pattern for
            // the physical block device rows of one table body.
            @__w.Write("images/expand.gif');\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('click', '.expandpbd', function() {\r\n" +
                    "        var counter = $(this).attr('data-counter');\r\n" +
                    "        if($(this).attr('data-expanded') === '0') {\r\n" +
                    "            $(this).closest('tbody').find('.citrixphysicalblockdevice' + counter).show();\r\n" +
                    "            $(this).attr('data-expanded', '1');\r\n" +
                    "            $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Shown state: the icon becomes collapse and data-expanded becomes '1'.
            @__w.Write("images/collapse.gif');  \r\n" +
                    "        } else {\r\n" +
                    "            $(this).closest('tbody').find('.citrixphysicalblockdevice' + counter).hide();\r\n" +
                    "            $(this).attr('data-expanded', '0');\r\n" +
                    "            $(this).attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // The next global toggle is #showallcitrixvbd, the show-all counterpart for the
            // physical block device rows.
            @__w.Write("images/expand.gif');\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "\r\n" +
                    "    $(document).on('click', '#showallcitrixvbd', function(e) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        if($(this).attr('data-expanded') === '0') {\r\n" +
                    "            $('.citrixphysicalblockdevice').show();\r\n" +
                    "            $(this).attr('data-expanded', '1');\r\n" +
                    "            $(this).find('img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Expanding all marks every .expandpbd as '1' with the collapse icon.
            @__w.Write("images/collapse.gif');\r\n" +
                    "            $(this).find('span').html('Hide all');  \r\n" +
                    "            $('.expandpbd').attr('data-expanded', '1');\r\n" +
                    "            $('.expandpbd').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Each per-row expander icon is updated alongside its data-expanded flag, so a later
            // single click behaves as a collapse.
            @__w.Write("images/collapse.gif');\r\n" +
                    "        } else {\r\n" +
                    "            $('.citrixphysicalblockdevice').hide();\r\n" +
                    "            $(this).attr('data-expanded', '0');\r\n" +
                    "            $(this).find('img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Collapsing all reverts the label, the flags and the icons to their unexpanded state.
            @__w.Write("images/expand.gif');\r\n" +
                    "            $(this).find('span').html('Show all');\r\n" +
                    "            $('.expandpbd').attr('data-expanded', '0');\r\n" +
                    "            $('.expandpbd').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Ends the last handler and the script block; nothing follows the script in this
            // content.
            @__w.Write("images/expand.gif');\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "    </script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Makes the passed control render through __RenderContent2 in the same way
            // __BuildControlContent1 wires __RenderContent1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
    }
}

#pragma warning restore 1591
