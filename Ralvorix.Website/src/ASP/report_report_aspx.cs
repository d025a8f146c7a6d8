/*
 * Renders a report page in two parts: server code writes a head script and a body skeleton, and
 * browser script then fills the table from a JSON endpoint. The constructor records the page's
 * file dependencies once per type. FrameworkInitialize builds the control tree and registers the
 * HeadContent and MainContent templates, whose render delegates write their markup when the master
 * page renders. Request["det"], user permissions, the cached license and application state decide
 * at render time which script variants reach the browser. In the browser, paging, sorting and
 * filtering all update the #curpage counter and call Getreport again, which rebuilds the body and
 * keeps a fixed-position clone of the header in line with the table.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace ASP {
    
    
    /// <summary>
    /// report_report_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class report_report_aspx : global::reporttest, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first instance builds the dependency list. Because it is static, every
        /// later instance of this page type skips that work and reuses __fileDependencies.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list that the first constructor run builds, shared by all
        /// instances. FrameworkInitialize passes it to AddWrappedFileDependencies on each request,
        /// and the constructor fills it before any instance initializes.
        /// </summary>
        private static object __fileDependencies;
        
        #region Web Form Designer generated code
        
        /// <summary>
        /// Sets the page's app-relative path. On the first construction only, it records six files
        /// the page depends on: the page markup, both master pages, their code files and the page's
        /// own code file. Adding another master or code file means adding it here and enlarging the
        /// array to match.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public report_report_aspx() {
            string[] dependencies;
            ((ASP.report_report_aspx)(this)).AppRelativeVirtualPath = "~/Report/report.aspx";
            if ((global::ASP.report_report_aspx.__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/Report/report.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Report/Reports.master";
                dependencies[4] = "~/Report/Reports.master.cs";
                dependencies[5] = "~/Report/report.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the form that
                // FrameworkInitialize later hands to AddWrappedFileDependencies. __initialized is
                // set only after the list is stored.
                global::ASP.report_report_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.report_report_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        ///HeadContent Content wrapper control.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlHeadContent(System.Web.UI.Control __ctrl) {
            // Makes __RenderHeadContent the render delegate of the HeadContent placeholder. The
            // head markup is then written straight to the writer when the master page renders that
            // placeholder, instead of being built as child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderHeadContent));
        }
        
        /// <summary>
        /// Writes the title and one large script block. C# conditionals between the writes choose
        /// the script variant. The modernization setting changes selectors and offsets,
        /// Request["det"] equal to "all" switches to report-list behaviour, and permission, license
        /// and application-state checks add or drop handlers. These choices are fixed when the page
        /// is rendered, and the script does not ask the server about them again.
        /// </summary>
        private void __RenderHeadContent(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <title>");
            // The report title, inherited from the base page, is HTML-encoded before it is placed
            // in the title element.
            __w.Write(System.Web.HttpUtility.HtmlEncode(title));
            __w.Write("</title>\r\n\r\n    <script type=\"text/javascript\">\r\n\r\n// makes it possible for a referred page to refresh on 'back' button pressed\r\n        window.onbeforeunload = function () {\r\n            window.name = \"reloader\";\r\n        };\r\n\r\n        $(document).ready(function () {\r\n\r\n\r\n            window.firstrun = true;\r\n            $(\"#reptitle #reportPageSizeSelect\").hide();\r\n            $(\"#reptitle #reportPageSelect\").hide();\n            ");
            // Pins the page-size and pager boxes just below the top bar. The element measured for
            // that height depends on the modernization setting: #TopBar when it is on, .grtop
            // otherwise. calculateNewheadTop makes the same choice for the fixed header, so the
            // two must stay in step.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                __w.Write("\r\n                $('#reptitle #reportPageSizeSelect').css('top', $('#TopBar').height());\r\n                $('#reptitle #reportPageSelect').css('top', $('#TopBar').height());\r\n            ");
            }
            else {
                __w.Write("\r\n                $(\"#reptitle #reportPageSizeSelect\").css(\"top\", $(\".grtop\").height());\r\n                $(\"#reptitle #reportPageSelect\").css(\"top\", $(\".grtop\").height());\r\n            ");
            }
            __w.Write("\r\n\r\n//            ");
            if (Request["det"] == "all")
            {
                __w.Write("\r\n//                window.progressbar = $( \"#progressbar\" ).progressbar({\r\n//                    value: false\r\n//                });\r\n//            ");
            }
            // Emits the first Getreport call and a scroll handler. That handler shifts the fixed
            // header, the left menu and the title bar left by the horizontal scroll offset so they
            // follow the table. It also opens a resize handler that calls adjustheader.
            __w.Write("\r\n\r\n            Getreport();\r\n            \r\n            $(window).scroll(function () {\r\n                $('#newheadwrap').css({ 'left': 0 - $(this).scrollLeft() });\r\n                $('.menuleft').css({ 'left': 0 - $(this).scrollLeft() });\r\n                $('#reptitle').css({ 'left': 0 - $(this).scrollLeft() });\r\n            });\r\n            $(window).resize(function () {\r\n                adjustheader();\n                ");
            // Only the older layout sizes the extra options panel from the window height: here on
            // every resize, and once more on load further down. The modernized layout leaves that
            // height alone.
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                __w.Write("\r\n                    $('#reportOptionsExtraItemsContent').css('height', $(this).height() - 409 + 'px');\r\n                ");
            }
            // Emits the paging and sorting handlers. A page-size change or a filter keyup resets
            // #curpage to 1 before reloading. Filter keyups are debounced: each keystroke clears
            // the pending timer, so only the last one fires, 1500 ms after typing stops. Next
            // returns early when disabled, and Previous returns early on page 1. Clicking any
            // header but the last clears both sort classes from every header and sets one on the
            // clicked header, so at most one column is sorted. The ping column is reordered in the
            // page by sortping instead of reloading.
            __w.Write("\r\n            });\r\n        \r\n\r\n            //IE7 FIX\r\n            $('#newheadwrap').css({ 'left': 0  });\r\n            $('.menuleft').css({ 'left': 0  });\r\n            $('#reptitle').css({ 'left': 0  });\r\n       \r\n\r\n\r\n            //#curpage\r\n            $(\"#pagesize\").on(\"change\", function (event) {\r\n                $(\"#curpage\").text(\"1\");\r\n                Getreport();\r\n            });\r\n            $(\"#nextp\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                if ($(\"#nextp\").hasClass(\"disabled\")) return;\r\n                $(\"#curpage\").text(parseInt($(\"#curpage\").text()) + 1);\r\n                Getreport();\r\n            });\r\n            $(\"#prevp\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                if (parseInt($(\"#curpage\").text()) == 1) return;\r\n                $(\"#curpage\").text(parseInt($(\"#curpage\").text()) - 1);\r\n                Getreport();\r\n            });\r\n            $(document).on(\"keyup\",\".filtercol\" , function (event) {\r\n                //clear current page\r\n            \r\n                clearTimeout(window.timeout);\r\n                window.timeout = setTimeout(function () {  $(\"#curpage\").text(\"1\");Getreport(); }, 1500);\r\n            });\r\n            $(document).on(\"click\", \"#reptable thead tr:first th:not(:last-child)\", function (event) {\r\n            \r\n                var d = $(this);\r\n                if (d.hasClass(\"sorting_asc\")) {\r\n                    $(\"#reptable th\").removeClass(\"sorting_desc\");\r\n                    $(\"#reptable th\").removeClass(\"sorting_asc\");\r\n                    d.addClass(\"sorting_desc\");\r\n                    window.sortdir = \"desc\";\r\n                }\r\n                else {\r\n                    $(\"#reptable th\").removeClass(\"sorting_desc\");\r\n                    $(\"#reptable th\").removeClass(\"sorting_asc\");\r\n                    d.addClass(\"sorting_asc\");\r\n                    window.sortdir = \"asc\";\r\n                }\r\n                $(\"#curpage\").text(\"1\");\r\n            \r\n                if(!d.hasClass(\"colpingth\")) Getreport();\r\n                else sortping(d.hasClass(\"sorting_desc\") &&  !$('#pinglink').hasClass(\"disabled\"));\r\n            });\r\n\r\n            //sidebalk functions\r\n            $(\".clickrescan\").on(\"click\", function (event) {\r\n                //rescan report\r\n                ");
            // Reads the license object from the server cache while rendering. The rescan handler
            // is therefore written in one of two forms, depending on whether the asset limit,
            // checked against the inherited licensedAssets value, is already exceeded at page
            // load.
            LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
            __w.Write("\r\n                event.preventDefault();\r\n                if ($('#reptable tbody tr:not(.reporterror)').length > 0) {\r\n                    ");
            // Over the limit, clicking rescan only shows an alert that names the licensed asset
            // count. Under it, the handler builds the rescan link with the current filters and
            // passes a cloned anchor to askrescanrep. Both forms first require at least one table
            // row that is not an error row.
            if (license.AboveAssetLimit(licensedAssets)) {
                __w.Write("\r\n                    CustomAlert(\"<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Ralvorix license is limited to ");
                __w.Write(license.Assets);
                __w.Write(" assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\\'http://www.vendor.example/purchase.aspx'>this page</a> or contact our sales team directly via <a href='https://www.vendor.example/contact-sales/' target = '_blank' >sales</a><br>We advise you to select ''I want to add assets or helpdesk agents to my license'' in the ''How can we help you today'' section.</div>\", 'Licensed asset limit reached', '');\r\n                    ");
            }
            else {
                // Adds one &name=value pair to the rescan link for each non-empty filter box in
                // the fixed header's second row, using the input id in lowercase. For example, a
                // box with id AssetName holding pc adds &assetname=pc. The anchor is cloned, so
                // the page's own link keeps its href and filters do not pile up across clicks. The
                // wake-on-LAN handler that follows builds its link the same way and passes it to
                // askrescanwol.
                __w.Write("\r\n               \r\n                        var url = $(this).attr('href');\r\n                        $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {\r\n                            if($(this).find('input').length > 0 && $(this).find('input').val() != '') {\r\n                                url += '&' + $(this).find('input').attr('id').toLowerCase() + '=' + $(this).find('input').val();\r\n                            }\r\n                        });\r\n                        var cl = $(this).clone();\r\n                        cl.attr('href', url);\r\n                        askrescanrep(cl.get(0));\r\n                    ");
            }
            __w.Write("\r\n                }\r\n                else CustomAlert('No assets in the list.', 'Info', 'info');\r\n            }); \r\n            $(\".clickwol\").on(\"click\", function (event) {\r\n                //rescan report\r\n                event.preventDefault();\r\n                if($('#reptable tbody tr:not(.reporterror)').length > 0) {\r\n                    var url = $(this).attr('href');\r\n                    $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {\r\n                        if($(this).find('input').length > 0 && $(this).find('input').val() != '') {\r\n                            url += '&' + $(this).find('input').attr('id').toLowerCase() + '=' + $(this).find('input').val();\r\n                        }\r\n                    });\r\n                    var cl = $(this).clone();\r\n                    cl.attr('href', url);\r\n                    askrescanwol(cl.get(0));\r\n                }\r\n                else CustomAlert('No assets in the list.', 'Info', 'info');\r\n            }); \r\n\r\n   \r\n\r\n\r\n            ");
            // Deletion differs between the two page modes. In the report list (det=all) the row is
            // removed in place and the count is decremented. Elsewhere, a successful delete sends
            // the browser to the report list. In both modes, after a confirm dialog the clicked
            // element's id is posted to totalreport.aspx, and a reply with Error set shows its
            // Emsg.
            if (Request["det"] == "all")
            {
                // The count update handles both formats Getreport writes. With paging the text
                // looks like 1-500/812: splitting on / gives 812, which drops to 811, and the
                // range end 500 becomes 499, giving 1-499/811. Without paging it is a plain
                // number, such as 37 becoming 36. window.refresh is set so later Getreport calls
                // ask for uncached data.
                __w.Write("\r\n            $(document).on(\"click\",\".delreport\", function (event) {\r\n                event.preventDefault();\r\n                var element = this;\r\n                CustomConfirmdialog('Are you sure you want to remove this report?', function (data) {\r\n                    if (data) {\r\n                        var from = $(element);\r\n                        $.post(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("totalreport.aspx?remove=\" + element.id, '', function (data) {\r\n                            data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                            } else {\r\n                                window.refresh = true;\r\n                                from.closest(\"tr\").remove();\r\n                                var text = $(\"#totalassets\").text();\r\n                                //paging enabled\r\n                                var s = text.split(\"/\");\r\n                                if(s.length == 2) {\r\n                                    var total = (parseInt(s[1]) - 1);\r\n                                    var se = s[0].split(\"-\");\r\n                                    $(\"#totalassets\").text(se[0] + \"-\" + (parseInt(se[1])-1) +\"/\" + total);\r\n                                } else {\r\n                                    $(\"#totalassets\").text(parseInt(text)-1);\r\n                                }\r\n                            }\r\n                        }).fail(function () { CustomAlert(\"error while removing report...\", \"Error\", \"error\"); });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });\r\n            ");
            }
            else {
                // Outside the report list, the row is left in place. A successful delete navigates
                // to report.aspx with det=all, under the same path prefix as the other URLs.
                __w.Write("\r\n            $(document).on(\"click\",\".delreport\", function (event) {\r\n                event.preventDefault();\r\n                var element = this;\r\n                CustomConfirmdialog('Are you sure you want to remove this report?', function (data) {\r\n                    if (data) {\r\n                        $.post(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("totalreport.aspx?remove=\" + element.id, '', function (data) {\r\n                            data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                            } else {\r\n                                window.location = \"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Report/report.aspx?det=all\";\r\n                            }\r\n                        }).fail(function () { CustomAlert(\"Error while removing report.\", \"Error\", \"error\"); });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });   \r\n            ");
            }
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                __w.Write("\r\n                $('#reportOptionsExtraItemsContent').css('height', $(window).height() - 409 + 'px');\r\n            ");
            }
            __w.Write("\r\n            \r\n\r\n//            ");
            if (Request["det"] == "web50deploymentLogs")
            {
                __w.Write("\r\n//                setInterval(function () {\r\n//                    Getreport(false,false);\r\n//                },\"5000\");    \r\n//            ");
            }
            // Emits sortping, which reorders rows by ping result without a server call. With rev
            // true it just reverses the current rows; the header handler passes true when the ping
            // column turns descending and pinging is not running. Otherwise rows are sorted by the
            // image in their first cell: ok.png ranks 1, nok.png 2, and anything else, such as the
            // indicator or neutral image, 3. The src is compared as an exact string, so each case
            // label carries the same path prefix that PingAsset writes.
            __w.Write("\r\n        });\r\n\r\n    //if rev = true -> just reverse rows\r\n        function sortping(rev) {\r\n            var tr = $(\"#reptable tbody tr\");\r\n            $(\"#reptable tbody tr\").remove();\r\n            if(rev) {\r\n                //if reverse\r\n                $.fn.reverse = [].reverse;\r\n                $(\"#reptable\").append(tr.reverse());\r\n\r\n            } else {\r\n                //if no reverse\r\n                $(\"#reptable\").append(tr.get().sort(function(a, b) {\r\n\r\n                    switch ($(a).children().first().children().first().attr(\"src\")) {\r\n                    case \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/nok.png\":\r\n                        a = 2;  \r\n                        break;\r\n                    case \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/ok.png\":\r\n                        a = 1;\r\n                        break;\r\n                    default:\r\n                        a = 3;\r\n                        break;\r\n                    }\r\n                    switch ($(b).children().first().children().first().attr(\"src\")) {\r\n                    case \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/nok.png\":\r\n                        b = 2;  \r\n                        break;\r\n                    case \"");
            __w.Write(LS.General.PathPrefix());
            // Emits the start of Getreport. It shows the loading dialogs unless loadscreen is
            // false, scrolls to the top, and aborts every request held in window.xhr. It then
            // restores the ping link and filter boxes, which an aborted ping run would otherwise
            // leave disabled. Next it reads the page and page size and disables Previous on page
            // 1. It gathers each non-empty header input into an object keyed by input id, posted
            // as form fields, and builds the sort part from the sorted header's data-actualTitle.
            // Cache is off on the first run, after a delete, or when allowCache is exactly false.
            __w.Write("images/ok.png\":\r\n                        b = 1;\r\n                        break;\r\n                    default:\r\n                        b = 3;\r\n                        break;\r\n                    }\r\n                    return parseInt(a) - parseInt(b);\r\n                    //return (($(a).children().first().children().first().attr(\"src\").indexOf(\"nok.png\") != -1)  < ($(b).children().first().children().first().attr(\"src\").indexOf(\"nok.png\") != -1 ))?-1:1;\r\n                }));\r\n            \r\n            }\r\n        }\r\n\r\n        function Getreport(allowCache, loadscreen) {\r\n            if(loadscreen == undefined || loadscreen == true) {\r\n                ShowLoading();\r\n            }\r\n\r\n            //scroll to top\r\n            try {\r\n                $(window).scrollTop(0);\r\n            }catch(e){}\r\n        \r\n\r\n            //clear all ajax requests and reset ping\r\n            if(window.xhr != undefined){\r\n                $(window.xhr).each(function() {\r\n                    this.abort();\r\n                });\r\n                window.xhr = undefined;\r\n           \r\n                $('#indi').css(\"display\", \"none\");\r\n                $('#pinglink').attr(\"href\", \"javascript:pingassets()\");\r\n                $('#pinglink').removeClass(\"disabled\");\r\n                $(\".filtercol\").removeAttr(\"disabled\");\r\n            }\r\n\r\n            var page = parseInt($(\"#curpage\").text());\r\n            var top = parseInt($(\"#pagesize\").val());\r\n\r\n            if (page == 1) $(\"#prevp\").addClass(\"disabled\");\r\n            else $(\"#prevp\").removeClass(\"disabled\");\r\n\r\n\r\n            //search fields\r\n            var search = new Object();\r\n            $(\"#reptable thead tr input\").each(function() {\r\n                if(this.value != \"\") {\r\n                    // search += (\"&\" + this.id + \"=\" + this.value);\r\n                    search[this.id] = this.value;\r\n                }\r\n            });\r\n            //get sort\r\n            var sort = \"\";\r\n            var th = $(\"#reptable thead tr:first\");\r\n            if(th.find(\"th.sorting_asc\").length == 1) {\r\n                if (th.find(\"th.sorting_asc\").text() != \"\") sort = \"&order=asc&orderby=\" + encodeURIComponent(th.find(\"th.sorting_asc\").attr('data-actualTitle'));\r\n            } else if (th.find(\"th.sorting_desc\").length == 1) {\r\n                if (th.find(\"th.sorting_desc\").text() != \"\") sort = \"&order=desc&orderby=\" + encodeURIComponent(th.find(\"th.sorting_desc\").attr('data-actualTitle'));\r\n            }\r\n\r\n            var cache = \"&cache=1\";\r\n            if (window.firstrun ||  window.refresh || allowCache === false ) cache = \"&cache=0\";\r\n\r\n            var url = \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("ReportJson.aspx?det=");
            // The report name is URL-encoded for the query string, then HTML-encoded. dbparams,
            // from the base page, is appended as it stands, so any further parameters in it have
            // to begin with &.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Server.UrlEncode(reportname)));
            __w.Write(dbparams);
            // Sends the request and starts its success callback. Earlier requests are aborted
            // again, and window.xhr is reset to hold only this request plus any pings started
            // later. On the first response only, the header is built from data.Columns. Helper
            // columns such as assetid, thestate, foregroundcolor and backgroundcolor get no header
            // cell; their index is stored on window instead, with -1 meaning absent. An icon
            // column sets window.hasicon. reportColumnRenames supplies display titles, while
            // data-actualTitle keeps the real column name for sorting.
            __w.Write("&top=\" + top + \"&page=\" + page + sort+cache;\r\n      \r\n\r\n            if(window.xhr != undefined){\r\n                $(window.xhr).each(function() {\r\n                    this.abort();\r\n                });\r\n                window.xhr = new Array();\t\r\n            }else {window.xhr = new Array();}\r\n\r\n           \r\n            var t = $.post(url, search, function(data, textStatus) {\r\n\r\n            var columnsCounter = new Array();\r\n            var allNewNames = new Array();\r\n            var columnsNameCounter = new Object();\r\n            var dataCounter = 0;\r\n\r\n                //FIRST time: create header + set options\r\n                if (window.firstrun) {\r\n                    window.hasassetid = -1;\r\n                    window.hasthestate = -1;\r\n                    window.backgroundcolor = -1;\r\n                    window.foregroundcolor = -1;\r\n                    window.hasos = -1;\r\n                    window.hasicon = false;\r\n                    var head = \"<tr><th></th>\";\r\n\r\n\r\n                    for (var i = 0; i < data.Columns.length; i++) {\r\n                        var columnTitle = data.Columns[i];\r\n                        if (reportColumnRenames[columnTitle] !== undefined) {\r\n                            columnTitle = reportColumnRenames[columnTitle];\r\n                        }\r\n                            \r\n                        if (data.Columns[i].toLowerCase() == \"icon\") window.hasicon = true;\r\n                        else if (data.Columns[i].toLowerCase() == \"icon2\" || data.Columns[i].toLowerCase() == \"icon3\") head += (\"<th style='min-width: 0px;'></th>\");\r\n                        else if (data.Columns[i].toLowerCase() == \"deviceassetid\") head += \"\";\r\n                        else if (data.Columns[i].toLowerCase() == \"assetidvpc\") head += \"\";\r\n                        else if (data.Columns[i].toLowerCase() == \"foregroundcolor\") window.foregroundcolor = i;\r\n                        else if (data.Columns[i].toLowerCase() == \"backgroundcolor\") window.backgroundcolor = i;\r\n                        else if (data.Columns[i].toLowerCase() == \"assetid\") window.hasassetid = i;\r\n                        else if (data.Columns[i].toLowerCase() == \"thestate\") window.hasthestate = i;\r\n                        else if (data.Columns[i].toLowerCase() == \"os\") {\r\n                            window.hasos = i;\r\n                       \r\n                            head += (\"<th style='min-width: \" + 0 + \"px;' data-actualTitle='\" + data.Columns[i] + \"'>\" + columnTitle + \"</th>\");\r\n                        } else if (data.Columns[i].toLowerCase() != \"picture\" && data.Columns[i].toLowerCase() != \"assetid\" && data.Columns[i].toLowerCase() != \"foregroundcolor\" && data.Columns[i].toLowerCase() != \"backgroundcolor\" && data.Columns[i].toLowerCase() != \"reportquery\" && data.Columns[i].toLowerCase() != \"thestate\" && data.Columns[i].toLowerCase() != \"packageid\" && data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\") != 0) {\r\n                        \r\n                            \r\n                            ");
            // In the report list the title cells carry no inline min-width. In other reports each
            // title cell gets min-width 0.
            if (Request["det"] == "all")
            {
                __w.Write("\r\n                            head += (\"<th data-actualTitle='\" + data.Columns[i] + \"'>\" + columnTitle + \"</th>\");\r\n                         \r\n                            ");
            }
            else
            {
                __w.Write("\r\n                            head += (\"<th style='min-width: 0px;' data-actualTitle='\" + data.Columns[i] + \"'>\" + columnTitle + \"</th>\");\r\n                            ");
            }
            // Columns named hyperlink_ but not hyperlink_name_ are link columns. For each row and
            // each link column, the value in the next column is stored in allNewNames, in
            // row-then-column order. The body loop reads that array with a single running counter,
            // so both orders must match. For example, with hyperlink_doc at index 3 and
            // hyperlink_name_doc at 4, a row holding a URL and Manual there renders a link to that
            // URL with the text Manual.
            __w.Write("\r\n                        \r\n                        }else if (data.Columns[i].toLowerCase() == \"picture\")\r\n                            head += (\"<th data-actualTitle='\" + data.Columns[i] + \"'>\" + columnTitle + \"</th>\");\r\n\r\n                    \r\n                        if (data.Columns[i].toLowerCase().indexOf(\"hyperlink_\") == 0 && data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\") != 0) {\r\n                            columnsCounter.push(i);\r\n                        }\r\n\r\n                        if (data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\") == 0) {\r\n                            if(data.AddedRows[i] != undefined){\r\n                                columnsNameCounter[dataCounter] = data.AddedRows[0][i];   \r\n                                dataCounter++;\r\n                            }\r\n                        }\r\n                    }\r\n\r\n                    var arrayCounter = 0;\r\n                    for (var da = 0; da < data.AddedRows.length; da++) {\r\n                        for (var cc = 0; cc < columnsCounter.length; cc++) {\r\n                            allNewNames[arrayCounter] = data.AddedRows[da][columnsCounter[cc]+1];\r\n                            arrayCounter++;\r\n                        }\r\n\r\n                    }\r\n                    \r\n                    ");
            // In the report list, for a user with Reports_Edit, both header rows get an extra
            // empty cell. Together with the leading empty cell, this keeps the header aligned with
            // the body, whose rows then begin with an edit cell and end with a delete cell before
            // the final wide cell. The same test guards all four places, so changing one means
            // changing all of them.
            if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.Reports_Edit))
            {
                __w.Write("\r\n                    head += \"<th></th><th style='width: 100%;'></th></tr><tr><th></th>\";\r\n                    ");
            }
            else
            {
                __w.Write("\r\n                    head += \"<th style='width: 100%;'></th></tr><tr><th></th>\";\r\n                    ");
            }
            // Emits the second header row: one filter box per visible column, with its id set to
            // the raw column name. Getreport uses that id as the key when it posts filters. icon2
            // and icon3 get an empty cell, so they keep their position without a filter.
            __w.Write("\r\n                \r\n\r\n                    for (var f = 0; f < data.Columns.length; f++) {\r\n                        if (data.Columns[f].toLowerCase() == \"icon\" || data.Columns[f].toLowerCase() == \"deviceassetid\" || data.Columns[f].toLowerCase() == \"assetidvpc\") {\r\n                            head += \"\";\r\n                        }\r\n                        else if (data.Columns[f].toLowerCase() == \"icon2\" || data.Columns[f].toLowerCase() == \"icon3\") {\r\n                            head += \"<th></th>\";\r\n                        }\r\n                        else if (data.Columns[f].toLowerCase() != \"assetid\" && data.Columns[f].toLowerCase() != \"reportquery\" && data.Columns[f].toLowerCase() != \"thestate\" && data.Columns[f].toLowerCase() != \"foregroundcolor\" && data.Columns[f].toLowerCase() != \"backgroundcolor\" && data.Columns[f].toLowerCase() != \"packageid\" && data.Columns[f].toLowerCase().indexOf(\"hyperlink_name_\") != 0) {\r\n                            head += (\"<th><input type='text' class='filtercol reportsearchfield stylish' id='\" + data.Columns[f] + \"' ></th>\");\r\n                        }\r\n                    }\r\n\r\n                    ");
            if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.Reports_Edit))
            {
                __w.Write("\r\n                    head += \"<th></th><th style='width: 100%;'></th></tr>\";\r\n                    ");
            }
            else
            {
                __w.Write("\r\n                    head += \"<th style='width: 100%;'></th></tr>\";\r\n                    ");
            }
            // Puts the header into the table and clones it into the fixed header. The table's top
            // margin is set to 100px when the lifecycle info block is on the page and 28px
            // otherwise. firstrun is cleared here, so later calls keep this header and rebuild
            // only the body. Ping, rescan and wake-on-LAN are shown only when an assetid column
            // exists, because they use the row ids taken from it.
            __w.Write("\r\n                \r\n                    $(\"#reptable\").prepend(\"<thead>\" + head + \"</thead>\");\n\r\n                    //Create fixed head\r\n                    CreateFixedhead();\n\n                    $('#reptablewrapper').css('margin-top', $('#lifeCycleInfoBlock').length > 0 ? '100px' : '28px');\n                    if ($('#lifeCycleInfoBlock').length > 0) {\n                        $('#newheadwrap').css('border-top', '1px solid #B6B6B6');\r\n                    }\r\n\r\n                    window.firstrun = false;\r\n\r\n                    //edit left column, show right links\r\n                    if (window.hasassetid != -1) {\n                        ");
            // The modernized layout shows the parent of each action element. The older layout
            // shows the table rows that hold them.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
                __w.Write("\n                            $(\"#pingassetrow\").parent().show();\r\n                            $(\".clickrescan\").parent().show();\r\n                            $(\".clickwol\").parent().show();\n                        ");
            }
            else {
                __w.Write("\r\n                            $(\"tr#pingassetrow\").show();\r\n                            $(\"tr#rescanrow\").show();\r\n                            $(\"tr#wolrow\").show();\r\n                        ");
            }
            __w.Write("\r\n                        \r\n                        if ('");
            // Writes a C# bool into a quoted script string, which gives True or False, and the
            // script compares it with True. The deployment menu needs the execute permission, plus
            // either a report other than the deployment log or an asset group report.
            __w.Write((Request["det"] != "web50deploymentLogs" || LS.General.IsGroup(Request["det"])) && LS.User.Current().IsInRole(LS.Enums.Permission.DeploymentTasksAndPackages_Execute));
            // Later responses skip the header and only recompute link columns and link texts for
            // the new rows. An existing ping header cell is dropped, because the new body has no
            // ping cells. Each body row gets an id from the assetid value when that column exists.
            // It gets class rred when foregroundcolor is the string red, otherwise lgr when
            // thestate exists and is not 1. It also gets an inline style from the colour columns,
            // and the class uneven on the 1st, 3rd and other odd rows.
            __w.Write("' == \"True\") {\r\n                            \r\n                            $(\".deploymentMenu\").show();\r\n\r\n                        }\r\n                    }      } else {\r\n                    for (var i = 0; i < data.Columns.length; i++) {\r\n                        if (data.Columns[i].toLowerCase().indexOf(\"hyperlink_\") == 0 && data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\") != 0) {\r\n                            columnsCounter.push(i);\r\n                        }\r\n                    }\r\n                    var arrayCounter = 0;\r\n                    for (var da = 0; da < data.AddedRows.length; da++) {\r\n                        for (var cc = 0; cc < columnsCounter.length; cc++) {\r\n                            allNewNames[arrayCounter] = data.AddedRows[da][columnsCounter[cc]+1];\r\n                            arrayCounter++;\r\n                        }\r\n                    }\r\n                }\r\n                //reset ping column\r\n                if ($(\"td.colping\").length != 0) $(\"th.colpingth\").remove();\r\n\r\n                //create body\r\n                var body = \"\";\r\n                var teller = 0;\r\n                var nameCounter = 0;\r\n                for (var j = 0; j < data.AddedRows.length; j++) {\r\n                    teller++;\r\n                                \r\n                    var trattrs = \"\";\r\n                    //if assetid -> set tr.id \r\n                    if (window.hasassetid != -1) trattrs += (\"id='\" + data.AddedRows[j][window.hasassetid] + \"' \");\r\n                    ");
            if (Request["det"] == "all")
            {
                // In the report list the row id comes from column 1, and a value of "0" in column
                // 2 gives the row the class lgr. Both positions depend on the column order of the
                // list data.
                __w.Write("\r\n                    trattrs += (\"id='\" + data.AddedRows[j][1] + \"' \");\r\n\r\n                    /*if (data.AddedRows[j][2] == \"error\") trattrs += \"class='rred'\";\r\n                    else */if (data.AddedRows[j][2] == \"0\") trattrs += \"class='lgr'\";\r\n\r\n\r\n                    ");
            }
            __w.Write("\r\n\r\n                    if (/*$(data.AddedRows[j][window.hasos]).text() === \"Not scanned\" || */(window.foregroundcolor != -1 && data.AddedRows[j][window.foregroundcolor].toString() === 'red')) trattrs += \" class='rred'\";\r\n                    else if (window.hasthestate != -1 && data.AddedRows[j][window.hasthestate] != 1) trattrs += \" class='lgr'\";\r\n\r\n\r\n                    body += \"<tr \";\r\n                \r\n                    if ((window.backgroundcolor != -1) || (window.foregroundcolor != -1)) {\r\n                        body += \" style='\";\r\n                    \r\n                        if (window.backgroundcolor != -1) {\r\n                            body += \"background-color:\" + data.AddedRows[j][window.backgroundcolor].toString() + \";\"; \r\n                        }\r\n                        if (window.foregroundcolor != -1) {\r\n                            body += \"color:\" + data.AddedRows[j][window.foregroundcolor].toString() + \";\";  \r\n                        }\r\n                        body += \"'\";\r\n\r\n                    }\r\n               \r\n                    body += trattrs;\r\n                    if(teller % 2 != 0) body += ' class=\"uneven\"';\r\n                    body += \">\";\r\n                \r\n                    ");
            // The edit link opens editreport.aspx with the same column 1 value used as the row id.
            // Without edit rights, a small marker image fills the first cell, unless the report
            // has an icon column.
            if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.Reports_Edit))
            {
                __w.Write("\r\n                    body += \"<td><a title='edit report' href='");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Report/editreport.aspx?det=\"+data.AddedRows[j][1]+\"'><img src='");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/report_edit.png'' width='16' height='16' border='0' /></a></td>\";\r\n                    ");
            }
            else
            {
                __w.Write(" \r\n                    if (!window.hasicon) body += \"<td><img width='10' height='10' src='");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/repsm.gif' style='margin-top:2px;margin-bottom:2px;'></td>\";\r\n                    ");
            }
            // Data cells skip the same helper columns as the header. A link column becomes an
            // anchor whose href is the raw cell value and whose text is the next entry of
            // allNewNames. Every other cell goes through htmlEncode. contentWritten is reset for
            // each column, so a cell written as a link is not written again as plain text.
            __w.Write("\r\n                \r\n                var contentWritten;\r\n\r\n                    for (var k = 0; k < data.Columns.length; k++) {\r\n                        if (data.Columns[k].toLowerCase().indexOf(\"hyperlink_name_\") != 0 && data.Columns[k].toLowerCase() != \"assetid\" && data.Columns[k].toLowerCase() != \"reportquery\" && data.Columns[k].toLowerCase() != \"foregroundcolor\" && data.Columns[k].toLowerCase() != \"backgroundcolor\" && data.Columns[k].toLowerCase() != \"thestate\" && data.Columns[k].toLowerCase() != \"deviceassetid\" && data.Columns[k].toLowerCase() != \"assetidvpc\" && data.Columns[k].toLowerCase() != \"packageid\") {\r\n                            contentWritten = false;\r\n                            for (var vv = 0; vv < columnsCounter.length; vv++) {\r\n                                if (k == columnsCounter[vv]) {\r\n                                    body += ('<td><span style=\"white-space: nowrap;\"><a href=\"' + data.AddedRows[j][k] + '\" target=\"_blanc\">'+ allNewNames[nameCounter] +'</a></span></td>');\r\n                                    contentWritten = true;\r\n                                    nameCounter++;\r\n                                }\r\n                            }\r\n\r\n                            if (!contentWritten) {\r\n                                body += ('<td><span style=\"white-space: nowrap;\">' + htmlEncode(data.AddedRows[j][k]) + '</span></td>');\r\n                            }\r\n                        }\r\n                    }\r\n\r\n                    ");
            // The delete cell uses the column 1 value as its id, and the .delreport handler posts
            // that id as the report to remove.
            if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.Reports_Edit))
            {
                __w.Write("\r\n                    body += \"<td><a href='#' title='delete report' class='delreport' id='\"+data.AddedRows[j][1]+\"'><img src='");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete.png'/></a></td>\";\r\n                    ");
            }
            // Replaces the body in one step, then parses data.Emsg as the total row count. The
            // total is stored in the table's rel attribute for the export size check. Example:
            // page 2, page size 250 and total 600 give 251-500/600, while a total of 200 shows
            // just 200. Below 250 rows both pager boxes are hidden. Next is disabled once page
            // times page size reaches the total, so page 3 here gives 750 >= 600. Cells of only
            // digits, spaces and commas are right-aligned. An empty result is replaced by one
            // message row.
            __w.Write("\r\n                    body += \"<td></td></tr>\";\r\n               \r\n               \r\n                }\r\n                $(\"#reptable tbody tr\").remove();\r\n                $(\"#reptable tbody\").html(body);\r\n\r\n\r\n                //calc total\r\n                var total = parseInt(data.Emsg);\r\n                $('#reptable').attr('rel', total);\r\n                var lastpage = $(\"#pagesize\").val() * page;\r\n                if (lastpage > total) lastpage = total;\r\n                if (total <= $(\"#pagesize\").val()) $(\"#totalassets\").text(total);\r\n                else $(\"#totalassets\").text((((page - 1) * $(\"#pagesize\").val()) + 1) + \"-\" + lastpage + \"/\" + total);\r\n\r\n                //if no paging\n                if (total < 250) {\n                    $(\"#reptitle #reportPageSizeSelect\").hide();\r\n                    $(\"#reptitle #reportPageSelect\").hide();\n                }\r\n                else if (total < $(\"#pagesize\").val()) {\n                    $(\"#reptitle #reportPageSizeSelect\").show();\r\n                    $(\"#reptitle #reportPageSelect\").hide();\r\n                }\r\n                else {\n                    $(\"#reptitle #reportPageSizeSelect\").show();\r\n                    $(\"#reptitle #reportPageSelect\").show();\r\n            }\r\n            \r\n                //disable next page \r\n                if (page * $(\"#pagesize\").val() >= total) $(\"#nextp\").addClass(\"disabled\");\r\n                else $(\"#nextp\").removeClass(\"disabled\");\r\n\r\n                //align numeric right\r\n                $('#reptable tbody tr td').filter(function() {\r\n                    return this.innerHTML.match( /^[0-9\\s\\,]+$/ );\r\n                }).css('text-align', 'right');\r\n                \r\n                //if no rows, display error\r\n                if (data.AddedRows.length == 0) {\r\n                    body = \"<tr class='reporterror' style='color: #ff0000;'>\";\r\n                    body += \"<td><img width='10' height='10' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/warning.gif' style='margin-top:2px;margin-bottom:2px' valign='top' /></td>\";\r\n                    body += \"<td style='width:100%' colspan='\" + (data.Columns.length) + \"'>This report has no results!</td>\";\r\n                    body += \"</tr>\";\r\n                    $(\"#reptable tbody tr\").remove();\r\n                    $(\"#reptable tbody\").html(body);\r\n                \r\n                }\r\n                if (data.Error) {\r\n                    body = \"<tr class='reporterror' style='color: #ff0000;'>\";\r\n                    body += \"<td><img width='10' height='10' src='");
            __w.Write(LS.General.PathPrefix());
            // An error reply overwrites the built body with its Emsg and hides the pager, both
            // headers and the count. Afterwards both tables go through changeCulumnNames and
            // header widths are synced. Midnight times are stripped: X 00:00:00 becomes X followed
            // by a space. A cell that is exactly 00:00:00 stays, because indexOf must be above 0.
            __w.Write("images/warning.gif' style='margin-top:2px;margin-bottom:2px' valign='top' /></td>\";\r\n                    body += \"<td style='width:100%' colspan='\" + (data.Columns.length)+ \"'>Error: \" + data.Emsg + \"</td>\";\r\n                    body += \"</tr>\";\r\n                    $(\"#reptable tbody tr\").remove();\r\n                    $(\"#reptable tbody\").html(body);\r\n                    $(\"#reptitle #reportPageSizeSelect\").hide();\r\n                    $(\"#reptitle #reportPageSelect\").hide();\r\n                    $(\"#totalassets\").text(\"0\");\r\n                    $(\"#newheadwrap\").hide();\r\n                    $(\"#reptable thead\").hide();\r\n                }\r\n\r\n            changeCulumnNames('reptable');\r\n            changeCulumnNames('reptablefixedhead');\r\n\r\n            //adjust header sizes\r\n            adjustheader();\r\n\r\n            //remove hh:mm:ss if they're 00:00:00\r\n            var tempVar;\r\n            $(\"#reptable tbody tr td\").each(function() {\r\n                tempVar = $(this).text();\r\n                if (tempVar.indexOf(\"00:00:00\") > 0) {\r\n                    tempVar = tempVar.replace(\"00:00:00\",\"\");\r\n                    $(this).text(tempVar);\r\n                }\r\n            });\r\n            if(loadscreen == undefined || loadscreen == true){\r\n                HideLoading();\r\n            }\r\n            ");
            // While a totals refresh runs on the server, shown by refreshingReportTotals above -1,
            // each report-list load starts a progress bar sized to the row count and begins
            // polling with gettotals.
            if (Request["det"] == "all" && Application["refreshingReportTotals"] != null && (int)Application["refreshingReportTotals"] > -1)
            {
                __w.Write("\r\n                //start getting totals if det=all\r\n            //if(window.totalss == undefined) gettotals();\r\n                window.progressbar = $( \"#progressbar\" ).progressbar({\r\n                    value: false\r\n                });\r\n                window.progressbar.progressbar(\"option\", \"max\", $('#reptable tbody tr').length);\r\n                gettotals();\r\n            ");
            }
            // In the older layout, each load moves the extra options panel into the left menu. It
            // is sized to the window height minus the heights of the menu, the top menu and the
            // title.
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                __w.Write("\r\n                    if ($('#reportOptionsExtraItems').html() != undefined) $('#menuleft').append($('#reportOptionsExtraItems'));\r\n                    $('#reportOptionsExtraItems').css('height', $(window).height() - $(\"#menuTable\").outerHeight() - $(\"#topMenu\").outerHeight() - $(\"#changeReportsTitle\").outerHeight() + 'px');\n                ");
            }
            // Pushes each request onto window.xhr so the next Getreport can abort it. pingassets
            // only alerts when there are no real rows. Otherwise it disables the ping link and
            // filter boxes so the rows stay fixed. The first time, it also adds a ping header cell
            // to both rows of both tables and narrows the last column by 23 through
            // AdjustLastcolumn.
            __w.Write("\r\n\r\n            }, \"json\");\r\n            window.xhr.push(t);\r\n    }\r\n\r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }\r\n        function AdjustLastcolumn() {\r\n            $(\"#reptable colgroup col:last-child\").attr(\"width\", $(\"#reptable colgroup col:last-child\").attr(\"width\") - 23);\r\n        }\r\n   \r\n        function pingassets() {\r\n\r\n            if($('#reptable tbody tr:not(.reporterror)').length > 0) {\r\n                $('#pinglink').attr(\"href\", \"#\");\r\n                $('#pinglink').addClass(\"disabled\");\r\n                $(\".filtercol\").attr(\"disabled\", \"disabled\");\r\n\r\n                var firsttime = false;\r\n\r\n                if ($(\".colping\").length == 0) {\r\n                    //head\r\n                    $(\"#reptable thead tr:nth-child(1)\").prepend(\"<th class='colpingth' style='padding:2px;'></th>\");\r\n                    $(\"#reptable thead tr:nth-child(2)\").prepend(\"<th class='colpingth' style='padding:2px;'><img width='16' height='16' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("actions/tester.png' />P</th>\");\r\n                    $(\"#reptablefixedhead thead tr:nth-child(1)\").prepend(\"<th class='colpingth' style='padding:2px;width:15px;'>Ping</th>\");\r\n                    $(\"#reptablefixedhead thead tr:nth-child(2)\").prepend(\"<th class='colpingth' style='padding:2px;width:15px;'><img width='16' height='16' src='");
            __w.Write(LS.General.PathPrefix());
            // The ping cell's image carries the row id in rel, which PingAsset sends as assetid.
            // window.pingers receives each row id once, because inArray skips duplicates.
            __w.Write("actions/tester.png' /></th>\");\r\n                    //Colgroup\r\n\r\n                    AdjustLastcolumn();\r\n\r\n                    firsttime = true;\r\n                }\r\n                //pingers\r\n                window.pingers =[];\r\n                window.repingers = [];\r\n                $(\"#reptable tbody tr\").each(function (key, value) {\r\n                    if (firsttime) {\r\n                        $(value).prepend(\"<td class='colping' width='10' style='padding:2px;' valign='top'><img width='10' height='10' style='margin-top:2px' class='pinger' rel='\" + $(this).attr(\"id\") + \"' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/indicator.gif' name='indi'></td>\");\r\n                    }\r\n                \r\n                    if($.inArray($(this).attr(\"id\"), window.pingers) == -1)window.pingers.push($(this).attr(\"id\"));\r\n                 \r\n                });\r\n                $('.colping').css(\"display\", \"\");\r\n\r\n                adjustheader();\r\n\r\n                $('.pinger').attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            // Resets every indicator and turns off jQuery's response caching, so repeated pings
            // are not served from the browser cache. It then sets count to 0 and total to the
            // number of ping images before pinging each id.
            __w.Write("images/indicator.gif\");\r\n           \r\n                $.ajaxSetup({ cache: false });\r\n                window.pingassets.count = 0;\r\n                window.pingassets.total = $(\".pinger\").length;\r\n                $(window.pingers).each(function (key, value) {\r\n                    //alert($(\"#reptable tbody tr#\"+value).length);\r\n                    PingAsset($(\"#reptable tbody tr#\"+value +\" .pinger\"));\r\n                });\r\n           }\r\n           else CustomAlert('No assets in the list.', 'Info', 'info');\r\n        }\r\n        \r\n        function PingAsset(asset) {\r\n            var $asset = $(asset);\r\n\r\n            $.ajaxSetup(({ cache: false }));\r\n            \r\n            var t= $.getJSON('");
            __w.Write(LS.General.PathPrefix());
            // Maps the ping status to an image: 1 ok, 2 nok, 3 orange, anything else neutral.
            // count rises by the selection's image count on both success and failure, so it
            // reaches total once every ping has answered. Failed assets queue in window.repingers.
            // When count reaches total with some queued, count drops by the queue length and those
            // assets are pinged again. Example: total 10 with 2 failures reaches 10, drops to 8,
            // and the retries return it to 10. Only a pass with no failures re-enables the ping
            // link and filters.
            __w.Write("ping.aspx', { assetid: $asset.attr(\"rel\") }, function (data) {\r\n                window.pingassets.count += $asset.length;\r\n                 switch (data.Status) {\r\n                        case 1: //online\r\n                            $($asset).attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/ok.png\");\r\n                            break;\r\n                        case 2: //offline\r\n                           $($asset).attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/nok.png\");\r\n                            break;\r\n                        case 3: //vproAMT\r\n                            $($asset).attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/orange.png\");\r\n                            break;\r\n                        default: //neutral response\r\n                        $($asset).attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            // Adds a Contains selector that matches text regardless of case. CreateFixedhead
            // clones the table header into a fixed-position div placed at the height returned by
            // calculateNewheadTop.
            __w.Write("images/neutral.png\"); \r\n                        }\r\n                $asset.className = $asset.className;//force faster redraw trick\r\n                if (window.pingassets.count == window.pingassets.total) {\r\n                    if(window.repingers.length == 0) {\r\n                        //check if really complete\r\n                        $('#indi').css(\"display\", \"none\");\r\n                        $('#pinglink').attr(\"href\", \"javascript:pingassets()\");\r\n                        $('#pinglink').removeClass(\"disabled\");\r\n                        $(\".filtercol\").removeAttr(\"disabled\");\r\n                        window.pingers = null;\r\n                    }\r\n                    else {\r\n                        window.pingassets.count = window.pingassets.count - window.repingers.length;\r\n                        for(var i = 0; i < window.repingers.length; i++) {\r\n                            PingAsset(window.repingers[i]);\r\n                        }   \r\n                        window.repingers = [];\r\n                    }            \r\n                } \r\n            }).error(function() {\r\n                window.pingassets.count += $asset.length;\r\n                repingers.push(asset);\r\n                if (window.pingassets.count == window.pingassets.total) {\r\n                    window.pingassets.count = window.pingassets.count - window.repingers.length;\r\n                        for(var i = 0; i < window.repingers.length; i++) {\r\n                            PingAsset(window.repingers[i]);\r\n                        }\r\n                    window.repingers = [];\r\n                }\r\n            });\r\n        \r\n            if(window.xhr == undefined)window.xhr = new Array();\r\n            window.xhr.push(t);\r\n        }\r\n        jQuery.expr[':'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n        \r\n        function CreateFixedhead() {\r\n            var head = $(\"#reptable thead\").clone();\r\n\r\n            var top = calculateNewheadTop();\r\n\r\n            var table = $(\"<div id='newheadwrap' style='border-left: 1px solid #B6B6B6;border-bottom: 1px solid #B6B6B6;position: fixed; width:100%; top:\"+top+\"px;left:0px; margin-left: ");
            // The left margin is written as a number: GetNavigationLeftWidth plus 10 with the
            // modernized layout, 170 otherwise.
            __w.Write(System.Web.HttpUtility.HtmlEncode( LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 170));
            __w.Write("px;'><table id='reptablefixedhead' class='reptable' style='width: 100%;table-layout:fixed;background: url(\\\"");
            __w.Write(LS.General.PathPrefix());
            // Clicks on the fixed header are forwarded to the table header cell at the same index,
            // which sorts and reloads; the fixed copy then toggles its own arrow class. Typing in
            // a fixed filter copies the value into the matching box in the table's second header
            // row and fires keyup there, which reaches the debounced reload. adjustheader sets
            // both header widths to the table width. Each fixed cell except the last takes the
            // wider of its own and the table cell's width, which also becomes the min-width of
            // table cells after the first.
            __w.Write("images/table_header_gradient_1.png\\\");' cellspacing='0' cellpadding='0'></table></div>\");\r\n            $(\"#reptablewrapper\").before(table);\r\n            $(\"#reptablefixedhead\").html(head);\r\n            \r\n\r\n            \r\n           \r\n            $(\"#reptablefixedhead thead tr:first\").on(\"click\",\"th\", function (event) {\r\n\r\n              \r\n                var index = ($(this).index()+1);\r\n                \r\n              \r\n                $(\"#reptable thead tr:first th:nth-child(\" + index + \")\").trigger(\"click\");\r\n                //sorting icon\r\n                var th = $(this);\r\n                if (th.hasClass(\"sorting_desc\")) {\r\n                    $(\"#reptablefixedhead th\").removeClass(\"sorting_desc\");\r\n                    $(\"#reptablefixedhead th\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_asc\");\r\n                } else {\r\n                    $(\"#reptablefixedhead th\").removeClass(\"sorting_desc\");\r\n                    $(\"#reptablefixedhead th\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_desc\");\r\n                }\r\n            });\r\n\r\n\r\n            //search\r\n            $(\"#reptablefixedhead thead input.filtercol\").on(\"keyup\", function (event) {\r\n\r\n              \r\n                //copy val\r\n                $(\"#reptable thead tr:nth-child(2) th:nth-child(\" + ($(this).parent().index()+1) + \") input.filtercol\").val(this.value);\r\n                //trigger\r\n                $(\"#reptable thead input.filtercol\").trigger(\"keyup\");\r\n            });\r\n\r\n\r\n        }\r\n        function adjustheader() {\r\n            $(\"#reptablefixedhead\").css(\"width\", $(\"#reptable\").width() + \"px\");\r\n            $(\"#reptitle\").css(\"width\", $(\"#reptable\").width() + \"px\");\r\n            $(\"#newheadwrap\").css(\"width\", $(\"#reptable\").width() + \"px\");\r\n\r\n\r\n            $(\"#reptablefixedhead thead tr:first th:not(:last-child)\").each(function (key, obj) {\r\n                var w = $(\"#reptable thead tr:first th:nth-child(\" + (key+1) + \")\").width();\r\n                var minw = $(\"#reptable thead tr:first th:nth-child(\" + (key + 1) + \")\").css(\"min-width\");\r\n                var ww = $(this).width();\r\n                if(w <  minw) w = minw;\r\n                if(ww>w) w = ww;\r\n                //set min width if not last\r\n                \r\n                if(key != 0) $(\"#reptable thead tr:first th:nth-child(\" + (key + 1) + \")\").css(\"min-width\", w+\"px\");\r\n\r\n                $(this).css(\"width\", w + \"px\");\r\n                // $(this).css(\"padding\", \"3px 2px\");\r\n            });\r\n        }\r\n        function gettotals() {\r\n            /*$.ajaxSetup({ cache: false });\r\n            window.totalss = new Array();\r\n            //put all in window array\r\n            $('#reptable tbody tr').each(function () {\r\n                window.totalss.push(this.id);\r\n            });\r\n\r\n              \r\n            window.progressbar.progressbar(\"option\", \"max\", window.totalss.length);\r\n            gettotal();*/\r\n            //get json status and start next gettotal()\r\n\r\n\r\n\r\n            $.get('");
            __w.Write(LS.General.PathPrefix());
            // gettotals asks totalreport.aspx for progress and treats the reply as a count of
            // finished reports, polling again every 10 seconds until done. Once the count reaches
            // the row count, or is negative, the bar is removed. If the refresh button is still
            // hidden, it is shown again and the list reloads without cache after 500 ms. The
            // clearTimeout also cancels any pending filter reload, since both share
            // window.timeout.
            __w.Write("totalreport.aspx?progress=progress', function(data) {\r\n                if($('#reptable tbody tr').length <= data || parseInt(data) < 0) {\r\n                    window.progressbar.progressbar(\"destroy\"); //hide progressbar\r\n                    if($('#refreshTotals').css('display') === 'none') {\r\n                        $(\"#totalprogress\").hide();\r\n                        $('#refreshTotals').show();\r\n                        clearTimeout(window.timeout);\r\n                        window.timeout = setTimeout(function () {  Getreport(false); }, 500);\r\n                    }\r\n                } else {\r\n                    window.progressbar.progressbar(\"value\", parseInt(data));\r\n                    setTimeout(gettotals,10000);\r\n                }\r\n            });\r\n\r\n        }\r\n\r\n        function gettotal() {\r\n            /*var id = window.totalss.shift();\r\n            var $report = $(\"#reptable tbody tr#\" + id + \" td:nth-child(3)\");\r\n            $.ajaxSetup(({ cache: false }));\r\n            $.getJSON('");
            __w.Write(LS.General.PathPrefix());
            // redirectToExport refuses exportxls when the total stored in the table's rel
            // attribute is above 1048576. Otherwise it appends orderby as the sorted header's
            // visible text in lowercase, empty when nothing is sorted, then order asc or desc. It
            // adds each non-empty fixed-header filter as &[lowercased id]=value and navigates to
            // the result.
            __w.Write("totalreport.aspx', { report: id }, function (data) {\r\n                  \r\n                var $par = $report.parent();\r\n                // $report.effect(\"highlight\", {}, 1000);\r\n                if (data.Status == '-1') {\r\n                    $($report).html('error');\r\n                    $par.addClass(\"rred\");\r\n                    $par.removeClass(\"lgr\");\r\n\r\n                } else {\r\n                    $($report).html(data.Status);\r\n                    $par.removeClass(\"rred\");\r\n                    $par.removeClass(\"lgr\");\r\n                    if (data.Status == '0') {\r\n                        $par.addClass(\"lgr\");\r\n                    }\r\n                }\r\n                //effect\r\n                window.progressbar.progressbar(\"value\", (window.progressbar.progressbar(\"option\", \"max\" ) -window.totalss.length) );\r\n                $report.hide().fadeIn();\r\n                if(window.totalss.length > 0) setTimeout(gettotal,500);//continue loop\r\n                else {\r\n                    window.progressbar.progressbar(\"destroy\"); //hide progressbar\r\n                    $(\"#totalprogress\").hide();\r\n                }\r\n            });*/\r\n\r\n\r\n        }\r\n\r\n        function redirectToExport(id, hyperlink) {\r\n            //no export to xls if total > 65536\r\n            if (id == 'exportxls' && parseInt($('#reptable').attr('rel')) > 1048576)\r\n                    CustomAlert(\"This report is too large for a xlsx file. Please export as .csv or .xml \", \"Error\", \"error\");\r\n            else {\r\n                var url = hyperlink;\r\n                var asccol = $(\"#reptable thead tr:first\").find(\"th.sorting_asc\").text();\r\n                var desccol = $(\"#reptable thead tr:first\").find(\"th.sorting_desc\").text();\r\n                url += '&orderby=' + (asccol == '' ? desccol.toLowerCase() : asccol.toLowerCase());\r\n                if ($(\"#reptable thead tr:first\").find(\"th.sorting_asc\").length == 1) url += '&order=asc';\r\n                else if ($(\"#reptable thead tr:first\").find(\"th.sorting_desc\").length == 1) url += '&order=desc';\r\n                $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {\r\n                    if ($(this).find('input').length > 0 && $(this).find('input').val() != '') {\r\n                        url += '&[' + $(this).find('input').attr('id').toLowerCase() + ']=' + $(this).find('input').val();\r\n                    }\r\n                });\r\n                window.location = url;\r\n            }\r\n        }\r\n\r\n        $(document).on('click', '.exportlink', function (e) {\r\n            e.preventDefault();\n            var element = $(this);\r\n\n            $.post('");
            __w.Write(LS.General.PathPrefix());
            // Export links first post to Export.aspx with action checkIsAllowed. redirectToExport
            // runs only when the reply has no Error and ReturnValues.IsAllowed is true; otherwise
            // the reply's message is shown.
            __w.Write("Export.aspx?action=checkIsAllowed', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                }\n                else {\n                    if (!data.ReturnValues.IsAllowed) {\n                        CustomAlert(data.ReturnValues.Message, 'Exporting not allowed', 'warning');\n                    }\n                    else {\n                        redirectToExport(element.attr('id'), element.attr('href'));\n                    }\n                }\n            });\r\n        });\r\n\r\n        $(document).on(\"click\", \".executeNow\", function(e) {\r\n            e.preventDefault();\r\n                if(\"");
            // IsShareFilledIn is written as text at render time, lowercased in the browser and
            // compared with true. When it does not match, no deploy dialog opens, and a warning
            // with a link to the package share page is shown instead.
            __w.Write(LS.CF.DeploymentActions.IsShareFilledIn());
            __w.Write("\".toLowerCase() == \"true\"){\r\n                    var filters = new Object();\r\n                    $(\"#reptablefixedhead .reportsearchfield\").each(function() {\r\n                        if(this.value != \"\") {\r\n                            filters[this.id] = this.value;\r\n                        }\r\n                    });\r\n                    var filtersJSON = JSON.stringify(filters);\r\n                ");
            // Before either dialog, the non-empty fixed-header filters are gathered into an object
            // keyed by input id and sent as URL-encoded JSON. An asset group report opens the
            // dialog with source=group and the @assetgroupid request value. Other reports, except
            // the deployment log, open it with source=report.
            if (LS.General.IsGroup(Request["det"]))
            {
                __w.Write("\r\n                StandardDialog(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=group&groupID=");
                __w.Write(System.Web.HttpUtility.UrlEncode(Request["@assetgroupid"]));
                __w.Write("&filters=\"+encodeURIComponent(filtersJSON), \"Deploy\", function (data) {\r\n                    var r = $.parseJSON(data);\r\n                    if (r.Error) {\r\n                        $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n                        return false;\r\n                    } else {\r\n                        return true;\r\n                    }\r\n                }, undefined, undefined, \"Are you sure you want to deploy this package?\");\r\n                ");
            }
            else if (Request["det"] != "web50deploymentLogs")
            {
                // Treats each request key beginning with @ as a report parameter. Pairs are joined
                // with ;-;, and the whole string is URL-encoded once. For example, @a=1 and @b=x
                // give @a=1;-;@b=x before encoding; with no such keys the params value is empty.
                bool firstParm = true;
                List<string> parms = Request.Params.AllKeys.ToList();
                StringBuilder reportParms = new StringBuilder();
                foreach (string key in parms)
                {
                    // Null keys are skipped. IndexOf equal to 0 accepts only keys that start with
                    // @, not keys that merely contain it.
                    if (key != null && key.IndexOf('@') == 0)
                    {
                        string val = Request[key];
                        // firstParm keeps the separator off the first pair, so the joined string
                        // never starts with ;-;.
                        reportParms.Append(firstParm ? key + "=" + val : ";-;" + key + "=" + val);
                        firstParm = false;
                    }
                }
                string encodedParams = HttpUtility.UrlEncode(reportParms.ToString());
                // The dialog URL carries the report name, the joined parameters and the page
                // request value, each URL-encoded. On a reply with Error set, the callback puts an
                // error line into the dialog's button pane and returns false; otherwise it returns
                // true.
                __w.Write("\r\n                    StandardDialog(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/ScheduleActions.aspx?action=addConfig&report=");
                __w.Write(HttpUtility.UrlEncode(Request["det"]));
                __w.Write("&source=report&params=");
                __w.Write(encodedParams);
                __w.Write("&page=");
                __w.Write(HttpUtility.UrlEncode(Request["page"]));
                __w.Write("&filters=\"+encodeURIComponent(filtersJSON), \"Deploy\", function (data) {\r\n                        var r = $.parseJSON(data);\r\n                        if (r.Error) {\r\n                            $(\".ui-dialog-buttonpane .verror\").remove();\r\n                            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n                            return false;\r\n                        } else {\r\n                            return true;\r\n                        }\r\n                    },undefined, undefined, \"Are you sure you want to deploy this package?\");\r\n                ");
            }
            __w.Write("\r\n                }else{\r\n                    CustomAlert(\"Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='");
            __w.Write(LS.General.PathPrefix());
            // Clearing the deployment log asks for confirmation, posts the URL-encoded @serverName
            // request value to DeploymentActions.aspx, and then reloads the page.
            __w.Write("deployment/packageshares.aspx'>here</a> to enter the details.\",\"Warning\",\"warning\");\r\n                }\r\n        });\r\n\r\n        $(document).on(\"click\", \"#clearDeploymentLogs\", function (e) {\r\n            e.preventDefault();\r\n            CustomConfirmdialog(\"Are you sure you want to clear this server's deployment log?\", function (data) {\r\n                if (data) {\r\n                    $.post(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/DeploymentActions.aspx?action=clearLogs&servername=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["@serverName"]));
            // Refresh Totals asks for confirmation, then startReportsRefresh posts the refresh
            // request. On success it swaps the button for the progress block and starts gettotals
            // after 10 seconds; this is the same polling loop used when the page opens during a
            // refresh.
            __w.Write("\", function() {\r\n                    location.reload();\r\n                });\r\n                }\r\n                else return false;\r\n            });\r\n            \r\n        });\r\n\r\n        $(document).on('click', '#refreshTotals', function(e) {\r\n        e.preventDefault();\r\n            CustomConfirmdialog('Are you sure you want to refresh all report totals?', function (data) {\r\n                if (data) {\r\n                    startReportsRefresh();\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        function startReportsRefresh() {\r\n            $.post(\"");
            __w.Write(LS.General.PathPrefix());
            // calculateNewheadTop returns the fixed header's top position. It starts from the top
            // bar height, using the same element choice as the pager offsets, then adds the title
            // bar height plus 13, and 70 more when the lifecycle info block exists. Example: a
            // 40px bar and a 20px title give 73, or 143 with the block.
            __w.Write("totalreport.aspx?refresh=refresh\", '', function () {\r\n                $('#refreshTotals').hide();\r\n                $('#totalprogress').show();\r\n                window.progressbar = $( \"#progressbar\" ).progressbar({\r\n                    value: false\r\n                });\r\n                window.progressbar.progressbar(\"option\", \"max\", $('#reptable tbody tr').length);\r\n                setTimeout(gettotals,10000);\r\n            }).fail(function () { CustomAlert(\"Error while refreshing totals.\", \"Error\", \"error\"); });\r\n        }\n\n        function calculateNewheadTop() {\n            var top = ");
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) {
                __w.Write("$('#TopBar').height();");
            }
            else {
                __w.Write("$(\"div.grtop\").height();");
            }
            // removeLifeCycleInfoBlock resets the table margin to 28px, removes the fixed header's
            // top border and moves it to a recomputed top. Its name is passed to the info block
            // page as func.
            __w.Write("\r\n            top += ($(\"div#reptitle\").height() + 13);\n            if ($('#lifeCycleInfoBlock').length > 0) {\n                top += 70;\r\n            }\n            return top;\r\n        }\n\n        function removeLifeCycleInfoBlock() {\n            $('#reptablewrapper').css('margin-top', '28px');\n            $('#newheadwrap').css({ 'border-top': 'none', 'top': calculateNewheadTop() + 'px' });\r\n        }\r\n    </script>\r\n\r\n");
        }
        
        /// <summary>
        ///MainContent Content wrapper control.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlMainContent(System.Web.UI.Control __ctrl) {
            // Makes __RenderMainContent the render delegate of the MainContent placeholder, the
            // same way HeadContent is handled.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderMainContent));
        }
        
        /// <summary>
        /// Writes the title bar with the count span, the report-list refresh controls, the
        /// page-size and pager boxes, the optional lifecycle info block and an empty table for
        /// Getreport to fill. The head script looks up the ids written here, so renaming one means
        /// changing both places.
        /// </summary>
        private void __RenderMainContent(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n    <div id=\"reptitle\" data-cy=\"reports\">\r\n        <div style=\"float: left;\">\r\n            <span id=\"titletext\" data-cy=\"report-reptitle\">");
            // Decoding before encoding keeps an already-encoded title from being encoded twice. A
            // &amp; B decodes to A & B and is written back as A &amp; B.
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlDecode(title)));
            __w.Write("</span>&nbsp;(<span id=\"totalassets\"></span>)\r\n        </div>\r\n        ");
            if (Request["det"] == "all")
            {
                __w.Write("\r\n        <a href=\"#\" id=\"refreshTotals\" class=\"btn\" style=\"float: left; margin-left: 10px; margin-top: -3px; height: 12px; ");
                // A refresh in progress, with a value above -1, hides the Refresh Totals button. A
                // null or -1 value hides the progress block. gettotals and startReportsRefresh
                // toggle both later in the browser.
                if (Application["refreshingReportTotals"] != null && (int)Application["refreshingReportTotals"] > -1)
                {
                    __w.Write("display: none; ");
                }
                __w.Write("\">Refresh Totals\r\n        </a>\r\n        <div id=\"totalprogress\" style=\"background-color: #ffffff; width: 140px; height: 25px; float: left; margin-top: -6px; margin-left: 10px; ");
                if (Application["refreshingReportTotals"] == null || (int)Application["refreshingReportTotals"] == -1)
                {
                    __w.Write("display: none; ");
                }
                __w.Write("\">\r\n            <span style=\"width: 100%; display: block; text-align: center;\">Updating report totals</span>\r\n            <div id=\"progressbar\" style=\"width: 140px; height: 10px; z-index: 9999;\">\r\n            </div>\r\n        </div>\r\n        ");
            }
            // Getreport posts the selected page-size value as top; the last option requests up to
            // 1000000 rows per page.
            __w.Write("\r\n        <div style=\"float: right; position: fixed; right: 0; top: 37px; padding-top: 6px;\" id=\"reportPageSizeSelect\">\r\n            <span>Display: </span>\r\n            <select style=\"margin-top: -2px; margin-right: 20px;\" id=\"pagesize\">\r\n                <option value=\"250\">250</option>\r\n                <option ");
            // The report list preselects 500. Other reports mark no option as selected, so they
            // start on 250, the first option.
            if (Request["det"] == "all")
            {
                __w.Write(" selected=\"selected\" ");
            }
            __w.Write(" value=\"500\">500</option>\r\n                <option value=\"1000\">1000</option>\r\n                <option value=\"1000000\">All</option>\r\n            </select>\r\n        </div>\r\n        <div style=\"position: fixed; left: 50%; top: 37px; background-image: url('");
            __w.Write(LS.General.PathPrefix());
            // Previous starts disabled because #curpage starts at 1. Getreport updates the
            // disabled class on both buttons after each load.
            __w.Write("images/topbar.png'); height: 20px; padding-top: 2px;\" id=\"reportPageSelect\">\r\n            <div style=\"float: left; margin-right: 60px;\">\r\n                <a style=\"\" href=\"#\" id=\"prevp\" rel=\"1\" class=\"disabled prevbtn\">\r\n                    <img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-left: -1px; margin-right: 5px;\"\r\n                        src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css\\images\\back_enabled.png\">&nbsp;Previous</a> <span>- </span><span id=\"curpage\"\r\n                            style=\"margin-left: 5px; margin-right: 5px;\">1</span> <span>- </span>\r\n                <a href=\"#\" id=\"nextp\" rel=\"2\" class=\"nextbtn\">Next&nbsp;<img width=\"12\" height=\"12\"\r\n                    align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css\\images\\forward_enabled.png\"></a>\r\n            </div>\r\n        </div>\r\n    </div>\n    ");
            // ShowLifecycleDataInfoBlock comes from the base page. Server.Execute runs
            // InfoBlock.aspx within this request. It passes the block id lifeCycleInfoBlock, which
            // the script checks for spacing, and removeLifeCycleInfoBlock as the function name.
            if (ShowLifecycleDataInfoBlock)
            {
                Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.InfoBlocks.InfoBlockType.LifecycleData + "&id=lifeCycleInfoBlock&func=removeLifeCycleInfoBlock");
            }
            // The table starts with an empty body and no header; Getreport adds the header on its
            // first response.
            __w.Write("\r\n    <div id=\"reptablewrapper\">\r\n        <table id=\"reptable\" class=\"reporttable\" cellpadding=\"0\" cellspacing=\"0\" data-cy=\"reports-table\">\r\n            <tbody>\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Sets the page directives: empty title, Reports.master as master page, UTF-8 responses,
        /// and view state and event validation off. It then registers both content templates by
        /// placeholder name and adds the literal line breaks. The master page must define
        /// placeholders named HeadContent and MainContent for the render methods to run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(report_report_aspx __ctrl) {
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/Report/Reports.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            __ctrl.InitializeCulture();
            this.AddContentTemplate(@"HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlHeadContent)));
            this.AddContentTemplate(@"MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlMainContent)));
            System.Web.UI.IParserAccessor accessor = ((System.Web.UI.IParserAccessor)(__ctrl));
            accessor.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            accessor.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the control tree, then attaches the shared file dependency list that the
        /// constructor filled before any instance initializes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            #pragma warning disable 612, 618
            AddWrappedFileDependencies(__fileDependencies);
            #pragma warning restore 612, 618
        }
        
        /// <summary>
        /// Returns a fixed number instead of computing a hash, so every instance of this page type
        /// reports the same value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 153015530;
        }
        
        /// <summary>
        /// Passes the request straight to the base page, which runs the page life cycle, including
        /// FrameworkInitialize and rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        #endregion
    }
}

#pragma warning restore 1591
