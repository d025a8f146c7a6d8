/*
 * Renders a location page as two content regions of a master page: a head region holding CSS and
 * one client-side jQuery script block, and a detail region holding the location name, a floor-map
 * image and two hidden inputs. FrameworkInitialize registers both regions, and at render time
 * RenderHead and RenderDetail write the markup directly. The script lets a user drag asset pins
 * over the map and records each pin's position in data-left and data-top attributes. Pending
 * additions and deletions build up in the hidden inputs relationstoadd and relationstodelete until
 * a save posts everything to AssetActions.aspx with action savemap2. The location's asset id is
 * read from the master page's location table and embedded in upload, image and save URLs.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// Builds every region by writing strings, with no child controls, so all page markup and
    /// script text lives in the Write methods below.
    /// </summary>
    public class location_aspx : global::location, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Sets the app-relative path so that "~" URLs and relative paths resolve as if this were
        /// ~/location.aspx.
        /// </summary>
        public location_aspx()
        {
            AppRelativeVirtualPath = "~/location.aspx";
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the master is not an assetmaster;
        /// Master is only meaningful once MasterPageFile has been set in FrameworkInitialize.
        /// </summary>
        private assetmaster AssetMaster
        {
            get { return (assetmaster)Master; }
        }

        /// <summary>
        /// Reads the AssetID column of the first row on each access; an empty location table makes
        /// Rows[0] throw IndexOutOfRangeException. The value is returned as object and written
        /// through its string form.
        /// </summary>
        private object LocationAssetId
        {
            get { return AssetMaster.location.Rows[0]["AssetID"]; }
        }

        /// <summary>
        /// Runs before the page lifecycle, so the master file, encoding and content templates are
        /// all in place before Init. base.FrameworkInitialize comes first so these settings are not
        /// overwritten by the base page's setup.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Title = "";
            MasterPageFile = "~/asset.master";
            ResponseEncoding = "utf-8";
            // With view state off, every request rebuilds the page from the data and the query
            // string.
            EnableViewState = false;
            EnableEventValidation = false;
            // Called here so culture settings apply before any content is built or rendered.
            InitializeCulture();
            // The keys must match ContentPlaceHolder ids in asset.master; each builder only
            // attaches a render delegate.
            AddContentTemplate("assethead", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("assetdetail", new CompiledTemplateBuilder(BuildDetailContent));
            // Switches on request validation for the form, query string and cookie collections, so
            // the later reads of Request["print"], Request["new"] and Request["AssetID"] are
            // validated when they are accessed.
            Request.ValidateInput();
        }

        /// <summary>
        /// Adds no controls; the container's whole output becomes whatever RenderHead writes.
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderHead);
        }

        /// <summary>
        /// Same approach as the head: the container renders only RenderDetail's output.
        /// </summary>
        private void BuildDetailContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderDetail);
        }

        /// <summary>
        /// The call order matters. WriteHeadStyle writes the meta tag and the style block.
        /// WriteReadyScript opens a single script element, and WritePinScript, WriteAddAssetsScript
        /// and WriteSaveScript append statements to it. WriteUploadScript closes it. Reordering or
        /// skipping a call would leave the script tag unbalanced or call functions that are never
        /// defined.
        /// </summary>
        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    ");
            // Calls CheckRoleRedirect for the Read permission on the current user after the
            // leading whitespace is written and before any style or script.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);
            WriteHeadStyle(writer);
            WriteReadyScript(writer);
            WritePinScript(writer);
            WriteAddAssetsScript(writer);
            WriteSaveScript(writer);
            WriteUploadScript(writer);
        }

        /// <summary>
        /// The X-UA-Compatible meta tag makes Internet Explorer render in IE7 mode. The move cursor
        /// on pins is written only when IsInRole reports the Write permission; the remaining rules
        /// are always emitted.
        /// </summary>
        private void WriteHeadStyle(HtmlTextWriter writer)
        {
            writer.Write("\r\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=EmulateIE7\" />\r\n    <style type=\"text/css\">\r\n         ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Write))
            {
                writer.Write("\r\n            .draggable:hover, .draggable a:hover, .draggable img:hover\r\n            {\r\n                cursor: move;   \r\n            }\r\n         ");
            }
            writer.Write("\r\n        .delmapasset {\r\n            float: right;\r\n            margin-left: 3px;\r\n            cursor: pointer;\r\n        }\r\n        .delmapasset img:hover {\r\n            cursor: pointer !important;\r\n        }\r\n        #frfileupload iframe {\r\n            border: none;\r\n            width: 100%;\r\n            height: 130px;\r\n            overflow: hidden;  \r\n            border:0;\r\n            width: 100%;\r\n            height: 100%; \r\n        }\r\n\r\n        .dragimg {\r\n            vertical-align: middle;\r\n        }\r\n    </style>");
        }

        /// <summary>
        /// Declares the page-level JavaScript variables that the later blocks share. addedassets
        /// holds the rows added in this session and is used for the duplicate check. addednr counts
        /// down to give new pins negative relation ids. savetimeout holds the save-highlight timer
        /// and is cleared after a save. scale is the Chrome drag zoom factor, which the reset
        /// button sets back to 1.
        /// </summary>
        private void WriteReadyScript(HtmlTextWriter writer)
        {
            string prefix = LS.General.PathPrefix();

            writer.Write("\r\n    <script type=\"text/javascript\">\r\n        var mapscrolling = false;\r\n        var keypressed = false;\r\n        var locationfill = false;\r\n        var addedassets = new Array();\r\n        var addednr = 0;\r\n        var savetimeout;\r\n        var scale = 1;\r\n        function showerrors()\r\n        {\r\n\t        $('#errorbox').css(\"visibility\", \"visible\");\r\n\t        $('#errorbox').css(\"height\", \"auto\");\r\n        }\r\n     \r\n         $(document).ready(function () {\r\n             \r\n            ");
            // With print=1 the client replaces the whole body with a clone of #map, so only the
            // map and its pins remain.
            if (Request["print"] != null && Request["print"] == "1")
            {
                writer.Write("\r\n                var temp = $('#map').clone();\r\n                $('body').html(temp);\r\n            ");
            }
            // Copies the widths of columns 1 to 5 from the second row of #userRelationsTable onto
            // #relationsNewHeader, now and on every resize. The resize triggered at the end of the
            // ready handler performs the first sizing.
            writer.Write("\r\n\r\n            for(var i = 1; i < 6; i++) {\r\n                $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n            }\r\n         \r\n            $(window).resize(function() {\r\n                for(var i = 1; i < 6; i++) {\r\n                    $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n                }\r\n            });\r\n         \r\n            \r\n            ");
            // relationoffset must contain a semicolon ("x;y") when it is not "0;0", because both
            // halves are indexed. For "600;400" the client runs setAllPins, then scrollLeft('600'
            // - 175) and scrollTop('400' - 100). JavaScript coerces these to 425 and 300.
            if (relationoffset != "0;0")
            {
                string[] offset = relationoffset.Split(new char[] { ';' });
                writer.Write("\r\n                setAllPins();\r\n                $(window).scrollLeft('");
                writer.Write(HttpUtility.HtmlEncode(offset[0]));
                writer.Write("' - 175);\r\n                $(window).scrollTop('");
                writer.Write(HttpUtility.HtmlEncode(offset[1]));
                writer.Write("' - 100);\r\n            ");
            }
            // Points the upload iframe at the imgupload action for this location. The dialog's Ok
            // button clicks #btnOKimg inside the iframe, which requires the iframe to be
            // same-origin for contents() to reach it. Closing the dialog calls UploadImg, which
            // reloads the iframe.
            writer.Write("\r\n             \r\n            $(\"#frfileupload iframe\").attr(\"src\", '");
            writer.Write(prefix);
            writer.Write("AssetActions.aspx?action=imgupload&assetid=");
            writer.Write(LocationAssetId);
            // The click handler is removed with off before it is added with on, so running the
            // ready code again does not stack duplicate handlers. The custom :Contains selector
            // matches text case-insensitively by upper-casing both sides.
            writer.Write("');\r\n            $(\"#frfileupload\").dialog({\r\n                autoOpen: false,\r\n                title: \"Upload image\",\r\n                width: \"440px\",\r\n                close: function (event, ui) { UploadImg(event, ui); },\r\n                modal: true,\r\n                draggable: false,\r\n                buttons: {\r\n                    \"Ok\": function () {\r\n                        //access iframe trick\r\n                        $('#frfileupload iframe').contents().find('#btnOKimg').click();\r\n                        $('#frfileupload iframe').contents().find('#loading').css(\"visibility\", \"visible\");\r\n\r\n                    },\r\n                    \"Cancel\": function () {\r\n                        $(this).dialog(\"close\");\r\n                    }\r\n                }\r\n            });\r\n            \r\n            $(document).off('click', '#imgUpload');\r\n            $(document).on('click', '#imgUpload', function (event) {\r\n                event.preventDefault();\r\n                $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n                $(\"#frfileupload\").dialog('open');\r\n            });\r\n\r\n            $(window).trigger('resize');\r\n        });\r\n        \r\n        //IE contains fix\r\n        jQuery.expr[':'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n");
        }

        /// <summary>
        /// Emits one JavaScript statement that swaps the show-names eye icon to the given image
        /// under images/. The modern UI finds the image in the first table cell of the clicked
        /// element. The classic UI finds it in the previous sibling of the element's parent.
        /// </summary>
        private void WriteEyeIcon(HtmlTextWriter writer, string prefix, bool modernUi, string image)
        {
            if (modernUi)
            {
                writer.Write("\r\n                    $(this).find('td:first-child img').attr('src', '");
            }
            else
            {
                writer.Write("\r\n                    $(this).parent().prev().find('img').attr('src', '");
            }
            writer.Write(prefix);
            writer.Write("images/" + image + "');\r\n                ");
        }

        /// <summary>
        /// Covers the pin behaviour: hiding or showing all names, toggling a single pin by clicking
        /// its icon, dragging, and the reset layout. A collapsed pin is narrowed to 18px, and
        /// setAllPins or setSinglePin restore its width when it is shown again.
        /// </summary>
        private void WritePinScript(HtmlTextWriter writer)
        {
            string prefix = LS.General.PathPrefix();
            bool modernUi = LS.Utility.ApplicationProperties.IsUiModernizationEnabled();

            writer.Write("\r\n        var shownames = true;\r\n        // code for location\r\n        $(document).on('click', '#showallnames', function (e) {\r\n            e.preventDefault();\r\n            if(shownames) {\r\n                $('#map .draggable span, #map .draggable div').addClass('hiddenpin');\r\n                $('#map .draggable').css('width', '18px');\r\n                $('#map .draggable .delmapasset').hide();\r\n                ");
            // Hiding names shows eye.png, and showing them again shows eye-red.png.
            WriteEyeIcon(writer, prefix, modernUi, "eye.png");
            writer.Write("\r\n                shownames = false;\r\n            }\r\n            else {\r\n                $('#map .draggable span, #map .draggable div').removeClass('hiddenpin');\r\n                $('#map .draggable .delmapasset').show();\r\n                setAllPins();\r\n                ");
            WriteEyeIcon(writer, prefix, modernUi, "eye-red.png");
            writer.Write("             shownames = true;\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#map .draggable .dragimg', function () {\r\n            if (!$(this).parent().find('span').hasClass('hiddenpin')) {\r\n                $(this).parent().find('span, div').addClass('hiddenpin');\r\n                $(this).parent().css('width', '18px');\r\n                $(this).parent().find('.delmapasset').hide();\r\n            }\r\n            else {\r\n                $(this).parent().find('span, div').removeClass('hiddenpin');\r\n                $(this).parent().find('.delmapasset').show();\r\n                setSinglePin($(this).parent());\r\n            }\r\n        });\r\n        \r\n");
            // draggable is attached lazily on the first mouseover of each pin. In Chrome the
            // movement is divided by scale: at scale 2, a pin starting at left 50 and dragged to
            // 150 ends at 50 + 100/2 = 100. Other browsers divide the raw position by #map's
            // data-zoom. The position is then clamped inside #headimg, where 16 is the icon width.
            // stop stores the final position in data-left and data-top, which the save handler
            // reads.
            writer.Write("        function setDraggable() {\r\n            $(document).on('mouseover', '#map .draggable', function() {\r\n                $(this).draggable({\r\n                    //helper: 'clone',\r\n                    //handle: 'img',\r\n                    zIndex:10000,\r\n                    start: function (event, ui) {\r\n                        $('#map a').removeClass('popup');\r\n                        $(this).css('border', '');\r\n                    \r\n                        // remove existing hover \r\n                        $('#load').hide();\r\n                        $(this).addClass('draggedAsset');\r\n                    },\r\n                    drag: function(evt,ui) {\r\n                        // zoom fix\r\n                        if($.browser.chrome) {\r\n                            var changeLeft = ui.position.left - ui.originalPosition.left; // find change in left\r\n                            ui.position.left = ui.originalPosition.left + changeLeft / (( scale)); // adjust new left by our zoomScale\r\n                            var changeTop = ui.position.top - ui.originalPosition.top; // find change in top\r\n                            ui.position.top = ui.originalPosition.top + changeTop / scale; // adjust new top by our zoomScale\r\n                        }\r\n                        else {\r\n                            var zoom = $(\"#map\").attr('data-zoom');\r\n                            ui.position.left = ui.position.left / (( zoom)); \r\n                            ui.position.top = ui.position.top / zoom; \r\n                        }\r\n\r\n                        // don't let draggable to get outside of the canvas\r\n                        if (ui.position.left < 0) \r\n                            ui.position.left = 0;\r\n                        if (ui.position.left + 16 > $('#headimg').width()) {\r\n                            ui.position.left = $('#headimg').width() - 16;\r\n                        }   \r\n                        if (ui.position.top < 0)\r\n                            ui.position.top = 0;\r\n                        if (ui.position.top + $(this).height() > $('#headimg').height())\r\n                            ui.position.top = $('#headimg').height() - $(this).height();\r\n                    \r\n                    },\r\n                    stop: function (event, ui) {\r\n                        ui.helper.attr('data-left', ui.position.left);\r\n                        ui.helper.attr('data-top', ui.position.top);\r\n                        $('#map a').not('.delmapasset').addClass('popup');\r\n                        $(this).removeClass('draggedAsset');\r\n                        startHighlightSave();\r\n                        window.onbeforeunload = function() {\r\n                            return \"Continue without saving?\";\r\n                        };\r\n                    }\r\n                });\r\n            });\r\n        }\r\n        \r\n");
            // Reset sets zoom back to 100% and stacks every pin in columns, starting 5px inside
            // the current scroll position. Each pin moves down by 30px plus 16px per child div.
            // When top passes the image height minus 25, the column wraps to top 5. Because
            // widests holds the furthest right edge, a first column at left 5 with a 100px pin
            // wraps to left 5 + 105 + 5 = 115.
            writer.Write("        $(document).on('click', '#resetassets', function(e) {\r\n            e.preventDefault();\r\n            $(\"#slider-range\").slider(\"value\", $(\"#slider-range\").slider(\"option\", \"start\") );\r\n            imgpercent = 100;\r\n            $('#map').css({ 'zoom': '100%', '-moz-transform': 'scale(1)' });\r\n            $('#sliderdata').html('100%');\r\n            scale = 1;\r\n            \r\n            if($.browser.firefox == true) $('#map').css({'margin-top': '0px', 'margin-left': '0px'});\r\n            \r\n            $('#map .draggable span').css('display', null);\r\n            $('.delmapasset').css('display', null);\r\n            \r\n            var currentheight = $(window).scrollTop() + 5;\r\n            var currentwidth = $(window).scrollLeft() + 5;\r\n            var widests = 0;\r\n            \r\n            $('.assetpin').each(function() {\r\n                $(this).css({ 'left': currentwidth + 'px', 'top': currentheight + 'px', 'border': 'dashed 1px #f11', 'width': $(this).find('span').width() + 40 + 'px', 'width': $(this).find('span').width() + 40 + 'px' });\r\n                $(this).attr('data-left', currentwidth);\r\n                $(this).attr('data-top', currentheight);\r\n                currentheight += 30 + parseInt($(this).find('div').length) * 16;\r\n                if(widests < $(this).width() + currentwidth) widests = $(this).width() + currentwidth;\r\n                if(currentheight > $('#headimg').height() - 25) {\r\n                    currentheight = 5;\r\n                    currentwidth += widests + 5;\r\n                }\r\n            });\r\n            setAllPins();\r\n            setDraggable();\r\n            startHighlightSave();\r\n            window.onbeforeunload = function() {\r\n                return \"Continue without saving?\";\r\n            };\r\n        });\r\n        \r\n");
        }

        /// <summary>
        /// The selection dialog returns JSON whose AddedRows arrays are indexed by position. The
        /// script uses [0] as the asset id, [1] as the name, [2] as the icon file, [3] and [4] as
        /// user and domain, [5] as the display name, [6] as the packed relations, and [7] as a
        /// thumbnail URL suffix. Adding is all-or-nothing: one duplicate among the rows added this
        /// session shows an error and appends nothing.
        /// </summary>
        private void WriteAddAssetsScript(HtmlTextWriter writer)
        {
            string prefix = LS.General.PathPrefix();

            writer.Write("        $(document).on('click', '#addassets', function(e) {\r\n            e.preventDefault();\r\n            StandardAppendDialog('");
            writer.Write(prefix);
            writer.Write("AssetActions.aspx?action=selectasset&multiple=1&type=location', 'Add assets', function (data) {\r\n                var obj = jQuery.parseJSON(data);\r\n                var assets = new Array();\r\n                var allok = true;\r\n                var err = 'Some of these assets have already been added.';\r\n                for(var i = 0; i < obj.AddedRows.length; i++) {\r\n                    for(var j = 0; j < addedassets.length; j++) {\r\n                        if(addedassets[j][0] == obj.AddedRows[i][0]) {\r\n                            allok = false;\r\n                            break;\r\n                        }\r\n                    }\r\n                    ");
            // Unless the request has new=1, the location's own id is rejected as a pin, and that
            // case gets its own error message.
            if (Request["new"] != "1")
            {
                writer.Write(" \r\n                        if(obj.AddedRows[i][0] == '");
                writer.Write(HttpUtility.HtmlEncode(LocationAssetId));
                writer.Write("') {err = 'Assets cannot be placed on itself.'; allok = false; break;} \r\n                    ");
            }
            // With fewer than 30 pins on the map, each new pin starts 55px below the scroll top
            // and moves down 5px at a time while collisionDetection reports an overlap. It wraps
            // to top 5 and a new column once top passes 450 or the image height minus 25; with 30
            // or more pins the search is skipped. data-left and data-top are relative to
            // #headimg's CSS offset, with auto counted as 0: left 105 with an image left of "5px"
            // stores 100.
            writer.Write("\r\n                    if(!allok) break;\r\n                    assets.push(obj.AddedRows[i][0]);\r\n                }   \r\n                if(allok) {\r\n                    var currentheight = $(window).scrollTop() + 55;\r\n                    var currentwidth = $(window).scrollLeft() + 5;\r\n                    var widests = 50;\r\n                    for(var i = 0; i < obj.AddedRows.length; i++) {\r\n                        if($('.assetpin').length < 30) {\r\n                            while(collisionDetection(currentwidth, currentheight)) {\r\n                                currentheight += 5;\r\n                                if(currentheight > 450 || currentheight > $('#headimg').height() - 25) {\r\n                                    currentheight = 5;\r\n                                    currentwidth += widests + 20;\r\n                                }\r\n                            }\r\n                        }\r\n                        addednr--;\r\n                        \r\n                        var childhtml = '<div data-left=\"' + (currentwidth - parseInt($('#headimg').css('left') === 'auto' ? '0' : $('#headimg').css('left'))) + '\" data-top=\"' + (currentheight - parseInt($('#headimg').css('top') == 'auto' ? '0' : $('#headimg').css('top'))) + '\" style=\"position: absolute; left: ' + currentwidth + 'px; top: ' + currentheight + 'px; border: dashed 1px #f11;white-space: nowrap\" class=\"ui-widget-content draggable stippel ui-draggable assetpin\" data-relation=\"' + addednr + '\" title=\"' + htmlEncode(obj.AddedRows[i][1]) + '\"><img class=\"dragimg\" src=\"");
            writer.Write(prefix);
            writer.Write("images/' + obj.AddedRows[i][2] + '\" width=\"16\" height=\"16\"/><span><a class=\"popup\" style=\"display:inline-block\" href=\"");
            writer.Write(prefix);
            writer.Write("asset.aspx?AssetID=' + obj.AddedRows[i][0] + '\" rel=\"' + obj.AddedRows[i][0] + '\">' + htmlEncode(obj.AddedRows[i][1]) + '</a><a href=\"#\" title=\"delete\" class=\"delmapasset\" style=\"display:inline-block\"><img alt=\"del\" src=\"");
            writer.Write(prefix);
            // A pin gets a last-logon line only when both user and domain are non-empty. The ".."
            // domain paired with the "Unauthenticated" user is shown as plain "Built-in Admin"
            // text instead of a user link.
            writer.Write("images/delete.png\" width=\"10\" height=\"10\"/></a></span>';\r\n                        if(obj.AddedRows[i][3] != \"\" && obj.AddedRows[i][4] != \"\")\r\n                        {\r\n                            childhtml += '<div class=\"lastlogon\" style=\"margin-top: 2px;\"><img src=\"");
            writer.Write(prefix);
            writer.Write("thumbnail.aspx?user=' + htmlEncode(obj.AddedRows[i][3]) + '&domain=' + htmlEncode(obj.AddedRows[i][4]) + '&size=16' + obj.AddedRows[i][7] + '\" alt=\"\" width=\"16\" height=\"16\" style=\"border-radius: 2px;\"/>';\r\n                            if(!(obj.AddedRows[i][4] === \"..\" && obj.AddedRows[i][3] === \"Unauthenticated\")){\r\n                                childhtml += '<a href=\"");
            writer.Write(prefix);
            // Field 6 holds several relations separated by '|||||'. Each relation is split on
            // '|||' into user, domain, display name and thumbnail suffix, which are used in the
            // same way as the last-logon fields.
            writer.Write("user.aspx?username=' + htmlEncode(obj.AddedRows[i][3]) + '&userdomain=' + htmlEncode(obj.AddedRows[i][4]) + '\" class=\"popup\" rel=\"u||' + htmlEncode(obj.AddedRows[i][4]) + '||' + htmlEncode(obj.AddedRows[i][3]) + '\">' + htmlEncode(obj.AddedRows[i][5]) + '</a>';\r\n                            }else{\r\n                                childhtml += '<span>Built-in Admin</span>';\r\n                            }\r\n                            childhtml += '</div>';\r\n                        }\r\n                        if(obj.AddedRows[i][6] != \"\") {\r\n                            var rows = obj.AddedRows[i][6].split('|||||');\r\n                            for(var j = 0; j < rows.length; j++) {\r\n                                childhtml += '<div class=\"locrelation\" style=\"margin-top: 2px;\"><img src=\"");
            writer.Write(prefix);
            writer.Write("thumbnail.aspx?user=' + htmlEncode(rows[j].split('|||')[0]) + '&domain=' + htmlEncode(rows[j].split('|||')[1]) + '&size=16' + rows[j].split('|||')[3] + '\" alt=\"\" width=\"16\" height=\"16\" style=\"border-radius: 2px;\"/>';\r\n                                if(!(rows[j].split('|||')[1] == \"..\" && rows[j].split('|||')[0] == \"Unauthenticated\")){\r\n                                    childhtml += '<a href=\"");
            writer.Write(prefix);
            // Each new pin adds "negativeId|assetId" to relationstoadd, joined by ';'. The first
            // two new pins of asset 7 and asset 9 give "-1|7;-2|9". The column width follows the
            // widest new pin, and a column wraps 20px further right.
            writer.Write("user.aspx?username=' + htmlEncode(rows[j].split('|||')[0]) + '&userdomain=' + htmlEncode(rows[j].split('|||')[1]) + '\" class=\"popup\" rel=\"u||' + htmlEncode(rows[j].split('|||')[1]) + '||' + htmlEncode(rows[j].split('|||')[0]) + '\">' + htmlEncode(rows[j].split('|||')[2]) + '</a>';  \r\n                                }else{\r\n                                    childhtml += '<span>Built-in Admin</span>';\r\n                                }\r\n                                childhtml += '</div>';\r\n                            }\r\n                        }\r\n\r\n                        childhtml += '</div>';\r\n                        $('#map').append(childhtml);\r\n\r\n                        addedassets.push(obj.AddedRows[i]);\r\n                        $('#relationstoadd').val($('#relationstoadd').val() + ($('#relationstoadd').val() == '' ? '' : ';') + addednr + '|' + obj.AddedRows[i][0]);\r\n                        currentheight += 30;\r\n                        if(widests < $(\"#map\").find(\"[data-relation='\" + addednr + \"']\").width()) widests = $(\"#map\").find(\"[data-relation='\" + addednr + \"']\").width();\r\n                        if(currentheight > $('#headimg').height() - 25) {\r\n                            currentheight = 5;\r\n                            currentwidth += widests + 20;\r\n                        }\r\n                    } \r\n                    \r\n                    setAllPins();\r\n                    setDraggable();\r\n                    startHighlightSave();\r\n                    window.onbeforeunload = function() {\r\n                        return \"Continue without saving?\";\r\n                    };\r\n                }\r\n                else CustomAlert(err, 'Error', 'error');\r\n            }, '900px');\r\n        });\r\n\r\n");
        }

        /// <summary>
        /// Handles deleting pins, the save button, and the loading overlay.
        /// </summary>
        private void WriteSaveScript(HtmlTextWriter writer)
        {
            string prefix = LS.General.PathPrefix();
            bool modernUi = LS.Utility.ApplicationProperties.IsUiModernizationEnabled();

            // The delete link sits inside the pin's span, so parent().parent() is the pin itself.
            // Its data-relation is appended to relationstodelete before the element is removed.
            writer.Write("        $(document).on('click', '.delmapasset', function(e) {\r\n            e.preventDefault();\r\n            $('#relationstodelete').val($('#relationstodelete').val() + ($('#relationstodelete').val() == '' ? '' : ';') + $(this).parent().parent().data('relation'));\r\n            $(this).parent().parent().remove();\r\n            startHighlightSave();\r\n            window.onbeforeunload = function() {\r\n                return \"Continue without saving?\";\r\n            };\r\n        });\r\n        \r\n        $(document).on('click', '#savemap', function(e) {\r\n            e.preventDefault();\r\n            ShowLoading();\r\n            ");
            // The modern and classic layouts nest the save button at different depths, so the
            // element to hide differs.
            if (modernUi)
            {
                writer.Write("\r\n                $('#savemap').parent().hide();\r\n            ");
            }
            else
            {
                writer.Write("\r\n                $('#savemap').parent().parent().hide();\r\n            ");
            }
            // Saved positions are "left;top", keyed by each pin's relation id; new pins use their
            // negative ids. The saved top adds 16px per child div, so data-top 100 with two child
            // divs saves "100;132". Elements under #items are saved as "-1;-1". An empty
            // relationstodelete splits into an array holding one empty string.
            writer.Write("\r\n            \r\n            var assets = new Object();\r\n            var todelete = $('#relationstodelete').val().split(';');\r\n            $('.assetpin').each(function() {\r\n                var top = parseInt($(this).attr('data-top'));\r\n                top += parseInt($(this).find('div').length * 16);\r\n                assets[parseInt($(this).data('relation'))] = parseInt($(this).attr('data-left')) + ';' + top;\r\n            });\r\n            $('#items div').each(function() {\r\n                assets[parseInt($(this).data('relation'))] = '-1;-1';\r\n            });\r\n            $.post('");
            writer.Write(prefix);
            writer.Write("AssetActions.aspx?action=savemap2&assetid=");
            writer.Write(LocationAssetId);
            // Only a response without Error clears the pending add and delete lists, the
            // leave-page prompt and the highlight timer. On an error they stay in place so the
            // user can save again. HideLoading runs in both cases.
            writer.Write("', { \"Relations\": JSON.stringify(assets), \"delete\": JSON.stringify(todelete), \"relationsadd\": $('#relationstoadd').val() }, function(data) {\r\n                var dat = JSON.parse(data);\r\n                if(dat.Error) {\r\n                    CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                }\r\n                else {\r\n                    $('#relationstodelete').val('');\r\n                    $('#relationstoadd').val('');\r\n                    window.onbeforeunload = null;\r\n                    clearTimeout(savetimeout);\r\n                    ");
            if (modernUi)
            {
                writer.Write("\r\n                        $('#savemap').parent().hide();\r\n                        $('#locationsaveinfo').parent().show();\r\n                        $('#locationsaveinfo').parent().effect('highlight', 2000);\r\n                        $('#locationsaveinfo').parent().hide(2000);\r\n                    ");
            }
            else
            {
                writer.Write("\r\n                        $('#savemap').parent().parent().hide();\r\n                        $('#locationsaveinfo').show();\r\n                        $('#locationsaveinfo').effect('highlight', 2000);\r\n                        $('#locationsaveinfo').hide(2000);\r\n                    ");
            }
            writer.Write("\r\n                }\r\n                HideLoading();\r\n            });\r\n        });\r\n        \r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }\r\n        \r\n");
        }

        /// <summary>
        /// Holds the upload result handler, the save-button highlight, setSinglePin, and the
        /// closing script tag.
        /// </summary>
        private void WriteUploadScript(HtmlTextWriter writer)
        {
            string prefix = LS.General.PathPrefix();
            bool modernUi = LS.Utility.ApplicationProperties.IsUiModernizationEnabled();

            // closeIframe compares the result text against three exact error strings; each one
            // reloads the iframe and hides its Ok button. Any other value is treated as success.
            writer.Write("        function UploadImg(event, ui) {\r\n        //reload iframe\r\n        $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n        //var json = $.parseJSON(data);\r\n        // alert(data);\r\n    }\r\n\r\n\r\n    function closeIframe(data) {\r\n\r\n        if (data == \"error: no file selected\") {\r\n            CustomAlert(\"please select file\", \"Error\", \"error\");\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n        } else if (data == \"Error: during uploading script\") {\r\n            CustomAlert(\"error during uploading file\", \"Error\", \"error\");\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n        } else if (data == \"Error: filesize exeeded\") {\r\n            CustomAlert(\"Max size exceeded(standard 4MB)\", \"Error\", \"error\");\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n        }\r\n        else {\r\n            $('#headimg').css({ 'width': 'auto', 'height': 'auto' });\r\n            $('#headimg').attr('src', '");
            writer.Write(prefix);
            writer.Write("img/spinnerLarge.gif');\r\n            $('#frfileupload').dialog('close');\r\n            setTimeout(function() {\r\n                $('#headimg').attr('src', '");
            writer.Write(prefix);
            writer.Write("assetpictures/");
            writer.Write(LocationAssetId);
            // After success the map shows a spinner, and 500ms later it loads the location's
            // "(temp).jpg" picture with a random query value so the browser does not reuse a
            // cached copy. The new image triggers a resize and marks the page unsaved, because the
            // image still has to be saved.
            writer.Write("(temp).jpg?ddd=' + Math.round(Math.random()*10000));\r\n                $('#headimg').load(function() {\r\n                    $(window).resize();\r\n                    startHighlightSave();\r\n                    window.onbeforeunload = function() {\r\n                        return \"Continue without saving?\";\r\n                    };\r\n                });\r\n            }, 500);\r\n            \r\n        }\r\n    }\r\n\r\n    ");
            // startHighlightSave acts only while the save container is hidden, so repeated edits
            // start a single loop. highlightSave flashes the container and reschedules itself
            // every 5000ms through savetimeout, which a successful save clears.
            if (modernUi)
            {
                writer.Write("\r\n        function startHighlightSave() {\r\n            if ($('#savemap').parent().css('display') == 'none') {\r\n                $('#savemap').parent().show();\r\n                highlightSave();\r\n            }\r\n        }\r\n\r\n        function highlightSave() {\r\n            $('#savemap').parent().effect('highlight', 2000);\r\n            savetimeout = setTimeout(highlightSave, 5000);\r\n        }\r\n    ");
            }
            else
            {
                writer.Write("\r\n        function startHighlightSave() {\r\n            if ($('#savemap').parent().parent().css('display') == 'none') {\r\n                $('#savemap').parent().parent().show();\r\n                highlightSave();\r\n            }\r\n        }\r\n\r\n        function highlightSave() {\r\n        $('#savemap').parent().parent().effect('highlight', 2000);\r\n            savetimeout = setTimeout(highlightSave, 5000);\r\n        }\r\n    ");
            }
            // A collapsed pin (span hidden) gets width 18. Otherwise the width is the larger of
            // the name span plus 20 and the last-logon link plus 20, widened to the pin's own
            // width plus 20 when relation links are present. The height is then fixed at its
            // current value.
            writer.Write("\r\n    \r\n    function setSinglePin(thiselement)\r\n    {\r\n        var width = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('span').width() + 20;\r\n        var width2 = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('div.lastlogon a').width() + 20;\r\n        if(thiselement.find('span').css('display') != 'none') {\r\n            thiselement.find('div.locrelation a').each(function () {\r\n                if(thiselement.width() + 20 > width2) width2 = thiselement.width() + 20;\r\n            });\r\n        }\r\n        thiselement.css('width', width2 > width ? width2 : width + 'px');\r\n        thiselement.css('height', thiselement.height() + 'px');\r\n    }\r\n    </script>\r\n");
        }

        /// <summary>
        /// Writes the HTML-encoded location name from the first row of assetdata. #map is written
        /// with data-zoom="1", which the drag handler reads. The hidden inputs that the script
        /// fills are followed by the pin markup from LocationPins.aspx.
        /// </summary>
        private void RenderDetail(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    <div id=\"assetdata\">\r\n        <table>\r\n            <tr>\r\n                <td align=\"right\" valign=\"top\"><b>Location name:</b></td>\r\n                <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px; *width: 300px;\">");
            writer.Write(HttpUtility.HtmlEncode(assetdata.Rows[0]["AssetName"].ToString()));
            writer.Write("</td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n            \r\n    <br class=\"clear\"/>\r\n\r\n    <div id=\"map\" style=\"width: 100%; height: 100%; position: relative; transform-origin: 0 0 0; -webkit-transform-origin: 0 0;\" data-zoom=\"1\">\r\n        <img style=\"background-color: rgba(255,255,255,0);\" id=\"headimg\" src=\"\r\n            ");

            // Any exception while reading the id is discarded, and the empty id is used in the
            // picture check below.
            string assetId = "";
            try
            {
                assetId = LocationAssetId.ToString();
            }
            catch (Exception)
            {
            }

            // Looks for assetpictures/{id}.jpg under the application root. If it exists, a random
            // number from 0 to 9999 is appended as ddd so each render fetches the image again;
            // otherwise the default floormap.png is used.
            if (File.Exists(Server.MapPath("~/ ") + "assetpictures/" + assetId + ".jpg"))
            {
                writer.Write(LS.General.PathPrefix());
                writer.Write("assetpictures/");
                writer.Write(assetId);
                writer.Write(".jpg?ddd=");
                writer.Write(HttpUtility.HtmlEncode(new Random().Next(0, 10000)));
            }
            else
            {
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/floormap.png");
            }

            writer.Write("\r\n        \"/>\r\n                    \r\n    </div>\r\n    <input type=\"hidden\" id=\"relationstodelete\" name=\"relationstodelete\"/>\r\n    <input type=\"hidden\" id=\"relationstoadd\" name=\"relationstoadd\"/>\r\n    ");
            // Runs LocationPins.aspx with deletable=1, passing the request's AssetID as
            // ChildAssetID and ParentAssetId as AssetID. string.Concat writes a null part as an
            // empty string.
            Server.Execute(string.Concat(new object[] { LS.General.PathPrefix(), "Asset/Location/LocationPins.aspx?deletable=1&ChildAssetID=", Request["AssetID"], "&AssetID=", ParentAssetId }));
            writer.Write("\r\n    <div id=\"frfileupload\">\r\n        <iframe marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\"></iframe>\r\n    </div>\r\n");
        }
    }
}
