/*
 * Renders a scanning report page whose table is built in the browser. The server writes a head
 * block of CSS and JavaScript and a main block of static markup, and the script then fetches rows
 * as JSON and builds the table. FrameworkInitialize connects the master page's two content
 * placeholders to RenderHeadContent and RenderMainContent. Both render methods read the request's
 * det value and the inherited report state to decide which script fragments and markup to emit.
 * The Write*Script helpers all append to one script element, so their output shares window-level
 * globals such as firstrun, xhr, pingers and totalss. Getreport is the central client function:
 * paging, sorting, filtering, Asset Radar refreshes and the delete actions call it again to reload
 * the table it builds.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;

using LS;
using LS.CF;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.Utility;

namespace ASP
{
    /// <summary>
    /// Page handler for the scanning report URL. IRequiresSessionState gives the request read-write
    /// session access. It reads, but never sets, state inherited from reporttest: title,
    /// reportname, dbparams, ScanServers, IsAssetRadar, IsCdrEnabled, Servername, license and
    /// licensedAssets. That base class must have filled these values before rendering starts,
    /// because every render method below uses them directly.
    /// </summary>
    public class scanning_report_aspx : global::reporttest, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        public scanning_report_aspx()
        {
            // The virtual path is the base against which the page resolves relative paths such as
            // the master page file and the content templates.
            AppRelativeVirtualPath = "~/Scanning/report.aspx";
        }

        /// <summary>
        /// Runs before the page lifecycle events, so the master page and the content templates are
        /// fixed before the control tree is built. View state and event validation are turned off
        /// because the render delegates write raw text and all interaction goes through AJAX calls
        /// rather than postbacks. The base call comes first so its initialisation is not
        /// overwritten by these settings.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Title = "";
            MasterPageFile = "~/Scanning/Scanning.master";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // The names must equal the ContentPlaceHolder IDs in the master page, or ASP.NET
            // cannot match the templates to a placeholder.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
        }

        /// <summary>
        /// Replaces normal child-control rendering of the head placeholder with RenderHeadContent,
        /// so the placeholder's output is exactly the text that method writes.
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        /// <summary>
        /// Same as the head template: the main placeholder's output comes only from
        /// RenderMainContent.
        /// </summary>
        private void BuildMainContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Pixel offset of the report area from the left edge. With UI modernization it follows the
        /// navigation width plus a 10px gap, so a navigation width of 200 gives 210. Without it,
        /// the offset is a fixed 210. The value feeds the #reptitle margin, the #topBanners
        /// position and width, and the fixed header's margin-left, so all three stay aligned.
        /// </summary>
        private static int ContentLeft()
        {
            return ApplicationProperties.IsUiModernizationEnabled() ? General.GetNavigationLeftWidth() + 10 : 210;
        }

        /// <summary>
        /// True only when det is exactly "all" (a case-sensitive comparison) and the current user
        /// holds EditReports. It adds an edit cell and a delete cell to every body row and extra
        /// blank cells to both header rows. The header and body branches that test it must
        /// therefore change together, or the columns shift against their headers.
        /// </summary>
        private bool CanEditReports()
        {
            return Request["det"] == "all" && LS.User.Current().IsInRole(Permission.EditReports);
        }

        /// <summary>
        /// Unlike the other det checks in this class, this one ignores case. A missing det compares
        /// unequal to both names and yields false. Together with license.HasAccessToFeatures it
        /// controls both the Getreport start call and the feature-error branch in
        /// RenderMainContent.
        /// </summary>
        private bool IsAssetRadarLogReport()
        {
            string det = Request["det"];
            return string.Equals(det, "web50AssetRadarLogForServer", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(det, "web50AssetRadarLogForAllServers", StringComparison.InvariantCultureIgnoreCase);
        }

        private string ReportParameters()
        {
            bool first = true;
            StringBuilder parameters = new StringBuilder();
            foreach (string key in Request.Params.AllKeys)
            {
                // AllKeys can hold a null key, for example for a query item written without '='.
                // IndexOf returning 0 means the key's first character is '@'.
                if (key != null && key.IndexOf('@') == 0)
                {
                    string value = Request[key];
                    // The first flag keeps the separator off the first pair, so the separator only
                    // appears between pairs.
                    parameters.Append(first ? key + "=" + value : ";-;" + key + "=" + value);
                    first = false;
                }
            }
            // The whole joined string is encoded as one value because it is embedded as a single
            // params= argument. With HttpUtility the example above becomes
            // "%40assetgroupid%3d5%3b-%3b%40server%3dA".
            return HttpUtility.UrlEncode(parameters.ToString());
        }

        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            string prefix = General.PathPrefix();
            int contentLeft = ContentLeft();
            // With more than one scan server, the server tab strip written in RenderMainContent
            // sits under the menu, so the banners move 28px lower. A menu height of 50 gives a top
            // of 78 with several servers and 50 with one.
            int bannersTop = ScanServers.Count > 1 ? General.GetMenuHeight() + 28 : General.GetMenuHeight();

            // The page title is HTML-encoded before it goes into the title element. The web
            // version string is appended as the stylesheet's query string, so a different version
            // yields a different stylesheet URL. The script element opened at the end of this
            // literal stays open until the closing write below.
            writer.Write(@"
    <title>" + HttpUtility.HtmlEncode(title) + @"</title>
    <link rel=""stylesheet"" type=""text/css"" href=""" + prefix + "css/report.css.aspx?" + HttpUtility.HtmlEncode(General.GetWebversion(false)) + @""" />
    <style type=""text/css"">
        #reptitle
        {
            margin-left: " + contentLeft + @"px;
        }
        .menuleft
        {
            width: 150px;
        }
        #topBanners {
            position: fixed;
            left: " + contentLeft + @"px;
            top: " + bannersTop + @"px;
            width: calc(100% - " + contentLeft + @"px);
            z-index: 10;
            background-color: #ffffff;
        }
    </style>
    <script type=""text/javascript"">
        var assetRadarReportTimeout;
        var isFirefox = navigator.userAgent.indexOf(""Firefox"") > 0;

        // makes it possible for a referred page to refresh on 'back' button pressed
        window.onbeforeunload = function() {
            window.name = ""reloader"";
        };
");
            // Each helper writes into the one script element opened above. Most of the script
            // consists of function declarations, and the ready handler only runs after the
            // document has loaded, so every function is defined before the handler's first
            // Getreport call.
            WriteReadyScript(writer);
            WriteSortScript(writer, prefix);
            WriteReportScript(writer, prefix);
            WritePingScript(writer, prefix);
            WriteHeaderScript(writer, prefix, contentLeft);
            WriteTotalsScript(writer, prefix);
            WriteExportScript(writer, prefix);
            WriteDeploymentScript(writer, prefix);
            WriteAssetRadarScript(writer, prefix);
            writer.Write(@"
    </script>
");
        }

        /// <summary>
        /// Emits the document-ready handler. It marks the left navigation link that matches det as
        /// active and sets window.firstrun, so the first Getreport call builds the header and skips
        /// the cache. It then adds layout, progress bar, paging, filter, sort, rescan and
        /// wake-on-LAN handlers depending on the request. det goes through JavaScriptStringEncode
        /// because it is placed inside a single-quoted JavaScript string.
        /// </summary>
        private void WriteReadyScript(HtmlTextWriter writer)
        {
            string det = Request["det"];

            writer.Write(@"
        $(document).ready(function () {
            switch('" + HttpUtility.JavaScriptStringEncode(det) + @"') {
                case 'web50scannedinlast7days':
                    $(""#navigationLeft a.scannedin7days"").addClass(""active"");
                    break;
                case 'web50scannedinlast24hours':
                    $(""#navigationLeft a.scannedin24hours"").addClass(""active"");
                    break;
                case 'web50neverscannedOS':
                    $(""#navigationLeft a.neverscannedos"").addClass(""active"");
                    break;
                case 'web50dnserrors':
                    $(""#navigationLeft a.dnserrors"").addClass(""active"");
                    break;
                case 'web50accessdeniederrors':
                    $(""#navigationLeft a.accessdeniederrors"").addClass(""active"");
                    break;
                case 'web50offlineorfirewalled':
                    $(""#navigationLeft a.offlineerrors"").addClass(""active"");
                    break;
                case 'web50otherscanningerrors':
                    $(""#navigationLeft a.otherscanningerrors"").addClass(""active"");
                    break;
                case 'web50getecholog':
                    $(""#navigationLeft a#echolog"").addClass(""active"");
                    break;
                case 'web50AssetRadarLogForAllServers':
                case 'web50AssetRadarLogForServer':
                    $('#navigationLeft #assetradarlogs').addClass(""active"");
                    break;
            }

            window.firstrun = true;
            $(""#reptitle div:first-child"").hide();
            $(""#reptitle div"").css(""top"", parseInt($("".grtop"").height()));
");
            // Asset Radar pages with server tabs or a CDR banner shift the title, table and paging
            // controls down by heights measured in the browser. Without a #selectserverd strip,
            // 10px (11 in Firefox) is used instead. For example, outside Firefox a strip of 20px
            // and banners of 30px give bannersHeight 32 and extraHeight 52. That yields a title
            // margin of 40, a table margin of 68 and paging controls at 126.
            if (IsAssetRadar && (ScanServers.Count > 1 || !IsCdrEnabled))
            {
                writer.Write(@"
            let serverSelectHeight = $('#selectserverd') != undefined && $('#selectserverd').length > 0 ? parseInt($('#selectserverd').height()) : (isFirefox ? 11 : 10);
            let bannersHeight = $('#topBanners') != undefined && $('#topBanners').length > 0 ? parseInt($('#topBanners').height()) + 2 + (isFirefox ? -1 : 0) : 0;
            let extraHeight = serverSelectHeight + bannersHeight;

            $('#reptitle').css({ 'margin-top': extraHeight - 12 + 'px', 'border-top': 'solid 1px #ccc' });
            $('#reptablewrapper').css({ 'margin-top': extraHeight + 16 + 'px' });
            $('#pagesizeDiv').css('top', extraHeight + 74 + 'px');
            $('#pagingButtonsDiv').css('top', extraHeight + 74 + 'px');
");
            }
            // The jQuery UI progress bar is created only for det "all". The #progressbar element
            // is likewise written only for det "all" in RenderMainContent, and gettotals depends
            // on window.progressbar existing.
            if (det == "all")
            {
                writer.Write(@"
            window.progressbar = $( ""#progressbar"" ).progressbar({
                value: false
            });
");
            }
            // This is the exact negation of the feature gate in RenderMainContent. When that gate
            // returns early, no #reptable exists, so the first report load is not started.
            if (license.HasAccessToFeatures() || !IsAssetRadarLogReport())
            {
                writer.Write(@"
            Getreport();
");
            }
            // Paging keeps the current page number as the text of #curpage, and Getreport reads it
            // back from there. Changing the page size resets the page to 1. Typing in a filter
            // restarts a 1500ms timer held in window.timeout, so only the last keystroke triggers
            // a reload. Clicking a header toggles sorting_asc and sorting_desc, which Getreport
            // turns into order parameters. The ping column is sorted locally by sortping instead,
            // and it is only reversed once pinging has finished.
            writer.Write(@"
            $(window).scroll(function () {
                $('#newheadwrap').css({ 'left': 0 - $(this).scrollLeft() });
                $('.menuleft').css({ 'left': 0 - $(this).scrollLeft() });
            });
            $(window).resize(function () {
                adjustheader();
            });

            //IE7 FIX
            $('#newheadwrap').css({ 'left': 0 });
            $('.menuleft').css({ 'left': 0 });
            $('#reptitle').css({ 'left': 0 });

            //#curpage
            $(""#pagesize"").on(""change"", function (event) {
                $(""#curpage"").text(""1"");
                Getreport();
            });
            $(""#nextp"").on(""click"", function (event) {
                event.preventDefault();
                if ($(""#nextp"").hasClass(""disabled"")) return;
                $(""#curpage"").text(parseInt($(""#curpage"").text()) + 1);
                Getreport();
            });
            $(""#prevp"").on(""click"", function (event) {
                event.preventDefault();
                if (parseInt($(""#curpage"").text()) == 1) return;
                $(""#curpage"").text(parseInt($(""#curpage"").text()) - 1);
                Getreport();
            });
            $(document).on(""keyup"","".filtercol"" , function (event) {
                //clear current page
                clearTimeout(window.timeout);
                window.timeout = setTimeout(function () { $(""#curpage"").text(""1"");Getreport(); }, 1500);
            });
            $(document).on(""click"", ""#reptable thead tr:first th:not(:last-child)"", function (event) {
                var d = $(this);
                if (d.hasClass(""sorting_asc"")) {
                    $(""#reptable th"").removeClass(""sorting_desc"");
                    $(""#reptable th"").removeClass(""sorting_asc"");
                    d.addClass(""sorting_desc"");
                    window.sortdir = ""desc"";
                }
                else {
                    $(""#reptable th"").removeClass(""sorting_desc"");
                    $(""#reptable th"").removeClass(""sorting_asc"");
                    d.addClass(""sorting_asc"");
                    window.sortdir = ""asc"";
                }
                $(""#curpage"").text(""1"");

                if(!d.hasClass(""colpingth"")) Getreport();
                else sortping(d.hasClass(""sorting_desc"") && !$('#pinglink').hasClass(""disabled""));
            });

            //sidebalk functions
            $("".clickrescan"").on(""click"", function (event) {
                //rescan report
                event.preventDefault();
                if ($('#reptable tbody tr:not(.reporterror)').length > 0) {
");
            // Only the asset count shown in the message comes from the cached license. Whether the
            // limit is reached is decided by the inherited license and licensedAssets. The
            // decision is made when the page renders, so the rescan link keeps this behaviour
            // until the page is reloaded.
            License cachedLicense = (License)CacheController.GetFromCache(CacheItem.License);
            // When over the asset limit, clicking rescan shows the upgrade message instead.
            // Otherwise the handler appends each non-empty filter from the fixed header as
            // &id=value (id lowercased) to the link's href. It passes a clone to askrescanrep, so
            // the original link's href stays unchanged for later clicks.
            if (license.AboveAssetLimit(licensedAssets))
            {
                writer.Write(@"
                    CustomAlert(""<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Ralvorix license is limited to " + cachedLicense.Assets + @" assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\'http://www.ralvorix.example/purchase.aspx'>this page</a> or contact our sales team directly via <a href='https://www.ralvorix.example/contact-sales/' target = '_blank' >sales</a><br>We advise you to select ''I want to add assets or helpdesk agents to my license'' in the ''How can we help you today'' section.</div>"", 'Licensed asset limit reached', '');
");
            }
            else
            {
                writer.Write(@"
                    var url = $(this).attr('href');
                    $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {
                        if($(this).find('input').length > 0 && $(this).find('input').val() != '') {
                            url += '&' + $(this).find('input').attr('id').toLowerCase() + '=' + $(this).find('input').val();
                        }
                    });
                    var cl = $(this).clone();
                    cl.attr('href', url);
                    askrescanrep(cl.get(0));
");
            }
            // Closes the rescan handler and adds the wake-on-LAN handler. That handler copies the
            // filters in the same way and hands a clone to askrescanwol, with no license check.
            // Both handlers refuse when the table holds only a reporterror row or no rows.
            writer.Write(@"
                }
                else CustomAlert('No assets in the list.', 'Info', 'info');
            });
            $("".clickwol"").on(""click"", function (event) {
                //wake on LAN report
                event.preventDefault();
                if ($('#reptable tbody tr:not(.reporterror)').length > 0) {
                    var url = $(this).attr('href');
                    $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {
                        if($(this).find('input').length > 0 && $(this).find('input').val() != '') {
                            url += '&' + $(this).find('input').attr('id').toLowerCase() + '=' + $(this).find('input').val();
                        }
                    });
                    var cl = $(this).clone();
                    cl.attr('href', url);
                    askrescanwol(cl.get(0));
                }
                else CustomAlert('No assets in the list.', 'Info', 'info');
            });
        });
");
        }

        /// <summary>
        /// sortping reorders the ping column in the browser without a server request. It ranks rows
        /// by the src of the first element in their first cell: ok.png is 1, nok.png is 2 and
        /// anything else is 3, sorted ascending. Rows with ok, neutral and nok images therefore end
        /// up as ok, nok, neutral. prefix is inserted so the compared paths match exactly the src
        /// values that PingAsset assigns. When rev is true, the current row order is only reversed.
        /// </summary>
        private void WriteSortScript(HtmlTextWriter writer, string prefix)
        {
            writer.Write(@"
        //if rev = true -> just reverse rows
        function sortping(rev) {
            var tr = $(""#reptable tbody tr"");
            $(""#reptable tbody tr"").remove();
            if(rev) {
                //if reverse
                $.fn.reverse = [].reverse;
                $(""#reptable"").append(tr.reverse());

            } else {
                //if no reverse
                $(""#reptable"").append(tr.get().sort(function(a, b) {

                    switch ($(a).children().first().children().first().attr(""src"")) {
                    case """ + prefix + @"images/nok.png"":
                        a = 2;
                        break;
                    case """ + prefix + @"images/ok.png"":
                        a = 1;
                        break;
                    default:
                        a = 3;
                        break;
                    }
                    switch ($(b).children().first().children().first().attr(""src"")) {
                    case """ + prefix + @"images/nok.png"":
                        b = 2;
                        break;
                    case """ + prefix + @"images/ok.png"":
                        b = 1;
                        break;
                    default:
                        b = 3;
                        break;
                    }
                    return parseInt(a) - parseInt(b);
                }));

            }
        }
");
        }

        /// <summary>
        /// Emits Getreport(allowCache, loadscreen), the function that loads one page of the report.
        /// It aborts all outstanding requests, reads page, page size, filters and sort from the
        /// DOM, and posts them to ReportJson.aspx. It builds the two header rows on the first run
        /// and rebuilds the body on every run. After that it updates the totals, paging controls
        /// and header widths. loadscreen false skips the loading dialog and tries to keep the
        /// scroll position, which is how the silent Asset Radar refresh works.
        /// </summary>
        private void WriteReportScript(HtmlTextWriter writer, string prefix)
        {
            string det = Request["det"];

            writer.Write(@"

        function Getreport(allowCache, loadscreen) {
");
            // Clearing the pending refresh timer first means a manual reload, such as paging, does
            // not leave a second timer running next to the one re-armed at the end.
            if (IsAssetRadar)
            {
                writer.Write(@"
            clearTimeout(assetRadarReportTimeout);
");
            }
            // Aborting window.xhr also stops ping requests, so the ping link and the filters are
            // re-enabled here. The search object's keys are the filter input ids, which are the
            // raw column names, and it is posted as the form body. Sort uses data-actualTitle, the
            // name before any rename. cache=0 is sent on the first run, when window.refresh is
            // set, or when allowCache is false. reportname is URL-encoded and then HTML-encoded
            // before being placed in the URL. On the first run each column is sorted into hidden
            // helper columns, whose indexes are stored on window, and visible columns, whose
            // titles may be renamed.
            writer.Write(@"
            var scrollTop = 0;

            if (loadscreen == undefined || loadscreen == true) {
                ShowLoading();
            } else {
                scrollTop = $(window).scrollTop();
            }

            //scroll to top
            try {
                $(window).scrollTop(0);
            }catch(e){}

            //clear all ajax requests and reset ping
            if(window.xhr != undefined){
                $(window.xhr).each(function() {
                    this.abort();
                });
                window.xhr = undefined;

                $('#indi').css(""display"", ""none"");
                $('#pinglink').attr(""href"", ""javascript:pingassets()"");
                $('#pinglink').removeClass(""disabled"");
                $("".filtercol"").removeAttr(""disabled"");
            }

            var page = parseInt($(""#curpage"").text());
            var top = parseInt($(""#pagesize"").val());

            if (page == 1) $(""#prevp"").addClass(""disabled"");
            else $(""#prevp"").removeClass(""disabled"");


            //search fields
            var search = new Object();
            $(""#reptable thead tr input"").each(function() {
                if(this.value != """") {
                    search[this.id] = this.value;
                }
            });
            //get sort
            var sort = """";
            var th = $(""#reptable thead tr:first"");
            if(th.find(""th.sorting_asc"").length == 1) {
                if (th.find(""th.sorting_asc"").text() != """") sort = ""&order=asc&orderby="" + encodeURIComponent(th.find(""th.sorting_asc"").attr('data-actualTitle'));
            } else if (th.find(""th.sorting_desc"").length == 1) {
                if (th.find(""th.sorting_desc"").text() != """") sort = ""&order=desc&orderby="" + encodeURIComponent(th.find(""th.sorting_desc"").attr('data-actualTitle'));
            }

            var cache = ""&cache=1"";
            if (window.firstrun || window.refresh || allowCache == false ) cache = ""&cache=0"";


            var url = """ + prefix + "ReportJson.aspx?det=" + HttpUtility.HtmlEncode(Server.UrlEncode(reportname)) + dbparams + @"&top="" + top + ""&page="" + page + sort+cache;


            if(window.xhr != undefined){
                $(window.xhr).each(function() {
                    this.abort();
                });
                window.xhr = new Array();
            }else {window.xhr = new Array();}


            var t = $.post(url, search, function(data, textStatus) {

            var columnsCounter = new Array();
            var allNewNames = new Array();
            var columnsNameCounter = new Object();
            var dataCounter = 0;

                //FIRST time: create header + set options
                if (window.firstrun) {
                    window.hasassetid = -1;
                    window.hasthestate = -1;
                    window.backgroundcolor = -1;
                    window.foregroundcolor = -1;
                    window.hasos = -1;
                    window.hasicon = false;
                    var head = """";


                    for (var i = 0; i < data.Columns.length; i++) {
                        var columnTitle = data.Columns[i];
                        if (reportColumnRenames[columnTitle] !== undefined) {
                            columnTitle = reportColumnRenames[columnTitle];
                        }
                        if (data.Columns[i].toLowerCase() == ""icon"") {
                            window.hasicon = true;
                            head += ""<th style='min-width: 0px;'></th>"";
                        }
                        else if (data.Columns[i].toLowerCase() == ""icon2"" || data.Columns[i].toLowerCase() == ""icon3"") head += (""<th style='min-width: 0px;'></th>"");
                        else if (data.Columns[i].toLowerCase() == ""deviceassetid"") head += """";
                        else if (data.Columns[i].toLowerCase() == ""assetidvpc"") head += """";
                        else if (data.Columns[i].toLowerCase() == ""foregroundcolor"") window.foregroundcolor = i;
                        else if (data.Columns[i].toLowerCase() == ""backgroundcolor"") window.backgroundcolor = i;
                        else if (data.Columns[i].toLowerCase() == ""assetid"") window.hasassetid = i;
                        else if (data.Columns[i].toLowerCase() == ""thestate"") window.hasthestate = i;
                        else if (data.Columns[i].toLowerCase() == ""deviceid"") window.hasdeviceid = i;
                        else if (data.Columns[i].toLowerCase() == ""os"") {
                            window.hasos = i;

                            head += (""<th style='min-width: "" + 0 + ""px;' data-actualTitle='"" + data.Columns[i] + ""'>"" + columnTitle + ""</th>"");
                        } else if (data.Columns[i].toLowerCase() != ""picture"" && data.Columns[i].toLowerCase() != ""assetid"" && data.Columns[i].toLowerCase() != ""foregroundcolor"" && data.Columns[i].toLowerCase() != ""backgroundcolor"" && data.Columns[i].toLowerCase() != ""reportquery"" && data.Columns[i].toLowerCase() != ""thestate"" && data.Columns[i].toLowerCase() != ""packageid"" && data.Columns[i].toLowerCase().indexOf(""hyperlink_name_"") != 0) {
");
            // For the report list (det "all") the visible headers keep their stylesheet width.
            // Every other report gets min-width 0, so its columns can shrink to their content.
            if (det == "all")
            {
                writer.Write(@"
                            head += (""<th data-actualTitle='"" + data.Columns[i] + ""'>"" + columnTitle + ""</th>"");
");
            }
            else
            {
                writer.Write(@"
                            head += (""<th style='min-width: 0px;' data-actualTitle='"" + data.Columns[i] + ""'>"" + columnTitle + ""</th>"");
");
            }
            // A column whose name starts with hyperlink_ but not hyperlink_name_ is a link column,
            // and its index goes into columnsCounter. The ipv4address and discoveredby indexes are
            // stored for the Asset Radar checkbox data.
            writer.Write(@"
                        }else if (data.Columns[i].toLowerCase() == ""picture"")
                            head += (""<th data-actualTitle='"" + data.Columns[i] + ""'>"" + columnTitle + ""</th>"");


                        if (data.Columns[i].toLowerCase().indexOf(""hyperlink_"") == 0 && data.Columns[i].toLowerCase().indexOf(""hyperlink_name_"") != 0) {
                            columnsCounter.push(i);
                        }

                        if (data.Columns[i].toLowerCase().indexOf(""hyperlink_name_"") == 0) {
                            if(data.AddedRows[i] != undefined){
                                columnsNameCounter[dataCounter] = data.AddedRows[0][i];
                                dataCounter++;
                            }
                        }

                        if (data.Columns[i].toLowerCase() === ""ipv4address"") window.hasipv4 = i;
                        if (data.Columns[i].toLowerCase() === ""discoveredby"") window.hasdiscoveredby = i;
                    }
");
            // Adds a header cell above the Asset Radar selection checkboxes. The same truthiness
            // test guards the checkall cell and every row's checkbox cell, so the three stay in
            // step.
            if (IsAssetRadar)
            {
                writer.Write(@"
                    if (window.hasassetid && window.hasipv4 && window.hasdiscoveredby) {
                        head = ""<th></th>"" + head;
                    }
");
            }
            // The leading blank header matches the empty first cell of every body row. Each link's
            // text is taken from the column right after its link column, so a hyperlink_ column
            // must be followed by its name column. For example, with columns [name, hyperlink_x,
            // hyperlink_name_x], columnsCounter is [1]. A row ["pc", "u", "Open"] then contributes
            // "Open". allNewNames is filled row by row, in the same order the body later reads it
            // through nameCounter.
            writer.Write(@"
                    head = ""<tr><th></th>"" + head;

                    var arrayCounter = 0;
                    for (var da = 0; da < data.AddedRows.length; da++) {
                        for (var cc = 0; cc < columnsCounter.length; cc++) {
                            allNewNames[arrayCounter] = data.AddedRows[da][columnsCounter[cc]+1];
                            arrayCounter++;
                        }

                    }
");
            // With edit rights, one extra blank header covers the edit cell and the delete cell.
            // Both branches then close the title row with a full-width filler cell and open the
            // filter row.
            if (CanEditReports())
            {
                writer.Write(@"
                    head += ""<th></th><th style='width: 100%;'></th></tr><tr><th></th>"";
");
            }
            else
            {
                writer.Write(@"
                    head += ""<th style='width: 100%;'></th></tr><tr><th></th>"";
");
            }
            // Checkall cell of the filter row, handled by the click handler in the Asset Radar
            // script.
            if (IsAssetRadar)
            {
                writer.Write(@"
                    if (window.hasassetid && window.hasipv4 && window.hasdiscoveredby) {
                        head += ""<th><input type='checkbox' class='checkall' style='margin-left: 6px;'/></th>"";
                    }
");
            }
            // The filter row gives every visible column a text input whose id is the raw column
            // name. Getreport, rescan, wake-on-LAN, export and deployment all read these ids as
            // filter keys. Hidden helper columns add no cell, and icon2 and icon3 get an empty
            // cell.
            writer.Write(@"
                    if (window.hasicon) {
                        head += ""<th></th>"";
                    }

                    for (var f = 0; f < data.Columns.length; f++) {
                        if (data.Columns[f].toLowerCase() == ""icon"" || data.Columns[f].toLowerCase() == ""deviceassetid"" || data.Columns[f].toLowerCase() == ""assetidvpc"" || data.Columns[f].toLowerCase() == ""deviceid"") {
                            head += """";
                        }
                        else if (data.Columns[f].toLowerCase() == ""icon2"" || data.Columns[f].toLowerCase() == ""icon3"") {
                            head += ""<th></th>"";
                        }
                        else if (data.Columns[f].toLowerCase() != ""assetid"" && data.Columns[f].toLowerCase() != ""reportquery"" && data.Columns[f].toLowerCase() != ""thestate"" && data.Columns[f].toLowerCase() != ""foregroundcolor"" && data.Columns[f].toLowerCase() != ""backgroundcolor"" && data.Columns[f].toLowerCase() != ""packageid"" && data.Columns[f].toLowerCase().indexOf(""hyperlink_name_"") != 0) {
                            head += (""<th><input type='text' class='filtercol reportsearchfield stylish' id='"" + data.Columns[f] + ""' ></th>"");
                        }
                    }
");
            // Closes the filter row with the same extra cell as the title row when edit rights
            // apply.
            if (CanEditReports())
            {
                writer.Write(@"
                    head += ""<th></th><th style='width: 100%;'></th></tr>"";
");
            }
            else
            {
                writer.Write(@"
                    head += ""<th style='width: 100%;'></th></tr>"";
");
            }
            // The thead is inserted once and cloned into the fixed header. window.firstrun then
            // becomes false, so later calls rebuild only the body and keep the user's sort classes
            // and filter values. The ping, rescan and wake-on-LAN controls are shown only when the
            // report has an assetid column.
            writer.Write(@"
                    $(""#reptable"").prepend(""<thead>"" + head + ""</thead>"");


                    //Create fixed head
                    CreateFixedhead();

                    window.firstrun = false;

                    //edit left column, show right links
                    if (window.hasassetid != -1) {
");
            // The modern layout shows the action links' parent elements, while the older layout
            // shows the matching table rows.
            if (ApplicationProperties.IsUiModernizationEnabled())
            {
                writer.Write(@"
                            $(""#pinglink"").parent().show();
                            $("".clickrescan"").parent().show();
                            $("".clickwol"").parent().show();
");
            }
            else
            {
                writer.Write(@"
                            $(""tr#pingassetrow"").show();
                            $(""tr#rescanrow"").show();
                            $(""tr#wolrow"").show();
");
            }
            writer.Write(@"
                        if('");
            // The C# bool is written through its ToString, which gives "True" or "False", so the
            // emitted JavaScript compares against the string "True". The deployment menu appears
            // when det is not the deployment log (or is a group) and the user holds the Deployment
            // permission.
            writer.Write((det != "web50deploymentLogs" || General.IsGroup(det)) && LS.User.Current().IsInRole(Permission.Deployment));
            writer.Write(@"' == ""True"") {
                            $("".deploymentMenu"").show();
                        }
                    }
                } else {
                    for (var i = 0; i < data.Columns.length; i++) {
                        if (data.Columns[i].toLowerCase().indexOf(""hyperlink_"") == 0 && data.Columns[i].toLowerCase().indexOf(""hyperlink_name_"") != 0) {
                            columnsCounter.push(i);
                        }
                    }
                    var arrayCounter = 0;
                    for (var da = 0; da < data.AddedRows.length; da++) {
                        for (var cc = 0; cc < columnsCounter.length; cc++) {
                            allNewNames[arrayCounter] = data.AddedRows[da][columnsCounter[cc]+1];
                            arrayCounter++;
                        }
                    }
                }

                //reset ping column
                if ($(""td.colping"").length != 0) $(""th.colpingth"").remove();

                $('#newheadwrap .checkall').prop('checked', false);

                //create body
                var body = """";
                var teller = 0;
                var nameCounter = 0;
                for (var j = 0; j < data.AddedRows.length; j++) {
                    teller++;

                    var trattrs = """";
                    //if assetid -> set tr.id
                    if (window.hasassetid != -1) trattrs += (""id='"" + data.AddedRows[j][window.hasassetid] + ""' "");
");
            // In the report list, column 1 holds the report id. It becomes the row id that the
            // edit, delete and totals code look up, and a value of "0" in column 2 greys the row.
            // gettotal later writes each report's total into the row's third cell.
            if (det == "all")
            {
                writer.Write(@"
                    trattrs += (""id='"" + data.AddedRows[j][1] + ""' "");

                    if (data.AddedRows[j][2] == ""0"") trattrs += ""class='lgr'"";
");
            }
            // A foreground colour of exactly 'red' marks the row rred. Otherwise a thestate value
            // other than 1 greys it. Background and foreground values are written as inline style.
            // teller starts at 1, so the first, third and later odd rows get the uneven class.
            writer.Write(@"

                    if ((window.foregroundcolor != -1 && data.AddedRows[j][window.foregroundcolor].toString() === 'red')) trattrs += "" class='rred'"";
                    else if (window.hasthestate != -1 && data.AddedRows[j][window.hasthestate] != 1) trattrs += "" class='lgr'"";


                    body += ""<tr "";

                    if ((window.backgroundcolor != -1) || (window.foregroundcolor != -1)) {
                        body += "" style='"";

                        if (window.backgroundcolor != -1) {
                            body += ""background-color:"" + data.AddedRows[j][window.backgroundcolor].toString() + "";"";
                        }
                        if (window.foregroundcolor != -1) {
                            body += ""color:"" + data.AddedRows[j][window.foregroundcolor].toString() + "";"";
                        }
                        body += ""'"";

                    }

                    body += trattrs;
                    if(teller % 2 != 0) body += ' class=""uneven""';
                    body += ""><td></td>"";
");
            // Each checkbox carries the row's asset id, IPv4 address, discovering server and
            // device id. These are read by the add-to-queue and delete actions.
            if (IsAssetRadar)
            {
                writer.Write(@"
                    if (window.hasassetid && window.hasipv4 && window.hasdiscoveredby) {
                        body += ""<td><input type='checkbox' class='chkrem' data-assetid='"" + data.AddedRows[j][window.hasassetid] + ""' data-ipv4='"" + data.AddedRows[j][window.hasipv4] + ""' data-server='"" + data.AddedRows[j][window.hasdiscoveredby] + ""' data-deviceid='"" + data.AddedRows[j][window.hasdeviceid] + ""'/></td>"";
                    }
");
            }
            // The edit link points at editreport.aspx with the report id from column 1 as det.
            if (CanEditReports())
            {
                writer.Write(@"
                    body += ""<td><a title='edit report' href='" + prefix + @"Report/editreport.aspx?det=""+data.AddedRows[j][1]+""'><img src='" + prefix + @"images/report_edit.png'' width='16' height='16' border='0' /></a></td>"";
");
            }
            else
            {
                // Without an icon column, a small report image fills the row's marker cell.
                writer.Write(@"
                    if (!window.hasicon) body += ""<td><img width='10' height='10' src='" + prefix + @"images/repsm.gif' style='margin-top:2px;margin-bottom:2px;'></td>"";
");
            }
            // Cells are written only for columns that also got a filter cell, which keeps the body
            // aligned with the header. Link columns render an anchor whose href is the cell value
            // and whose text is the next entry of allNewNames. Every other value goes through
            // htmlEncode.
            writer.Write(@"
                var contentWritten;

                    for (var k = 0; k < data.Columns.length; k++) {
                        if (data.Columns[k].toLowerCase().indexOf(""hyperlink_name_"") != 0 && data.Columns[k].toLowerCase() != ""assetid"" && data.Columns[k].toLowerCase() != ""reportquery"" && data.Columns[k].toLowerCase() != ""foregroundcolor"" && data.Columns[k].toLowerCase() != ""backgroundcolor"" && data.Columns[k].toLowerCase() != ""thestate"" && data.Columns[k].toLowerCase() != ""deviceassetid"" && data.Columns[k].toLowerCase() != ""assetidvpc"" && data.Columns[k].toLowerCase() != ""packageid"" && data.Columns[k].toLowerCase() != ""deviceid"") {
                            contentWritten = false;
                            for (var vv = 0; vv < columnsCounter.length; vv++) {
                                if (k == columnsCounter[vv]) {
                                    body += ('<td><span style=""white-space: nowrap;""><a href=""' + data.AddedRows[j][k] + '"" target=""_blanc"">'+ allNewNames[nameCounter] +'</a></span></td>');
                                    contentWritten = true;
                                    nameCounter++;
                                }
                            }

                            if (!contentWritten) {
                                body += ('<td><span style=""white-space: nowrap;"">' + htmlEncode(data.AddedRows[j][k]) + '</span></td>');
                            }
                        }
                    }
");
            // The delete link's id is the report id, for whatever handler listens on delreport.
            if (CanEditReports())
            {
                writer.Write(@"
                    body += ""<td><a href='#' title='delete report' class='delreport' id='""+data.AddedRows[j][1]+""'><img src='" + prefix + @"images/delete.png'/></a></td>"";
");
            }
            // On success data.Emsg holds the total row count, which is also stored in #reptable's
            // rel attribute for the export size check. With page size 250, page 2 and a total of
            // 600, the count reads "251-500/600". The next button is disabled at page 3, because
            // 750 is not less than 600. Below 250 rows the paging controls are hidden. Empty
            // results and data.Error replace the body with a single reporterror row, which the
            // rescan and ping handlers then treat as an empty list.
            writer.Write(@"
                    body += ""<td></td></tr>"";


                }
                $(""#reptable tbody tr"").remove();
                $(""#reptable tbody"").html(body);


                //calc total
                var total = parseInt(data.Emsg);
                $('#reptable').attr('rel', total);
                var lastpage = $(""#pagesize"").val() * page;
                if (lastpage > total) lastpage = total;
                if (total <= $(""#pagesize"").val()) $(""#totalassets"").text(total);
                else $(""#totalassets"").text((((page - 1) * $(""#pagesize"").val()) + 1) + ""-"" + lastpage + ""/"" + total);

                //if no paging
                if (total < 250) $(""#reptitle div"").hide();
                else if (total < $(""#pagesize"").val()) { $(""#reptitle div"").show(); $(""#reptitle div#pagingButtonsDiv"").hide(); }
                else $(""#reptitle div"").show();


                //disable next page
                if (page * $(""#pagesize"").val() >= total) $(""#nextp"").addClass(""disabled"");
                else $(""#nextp"").removeClass(""disabled"");

                //align numeric right
                $('#reptable tbody tr td').filter(function() {
                    return this.innerHTML.match( /^[0-9\s\,]+$/ );
                }).css('text-align', 'right');

                //if no rows, display error
                if (data.AddedRows.length == 0) {
                    body = ""<tr class='reporterror' style='color: #ff0000;'>"";
                    body += ""<td><img width='10' height='10' src='" + prefix + @"images/warning.gif' style='margin-top:2px;margin-bottom:2px' valign='top' /></td>"";
                    body += ""<td style='width:100%' colspan='"" + (data.Columns.length) + ""'>This report has no results!</td>"";
                    body += ""</tr>"";
                    $(""#reptable tbody tr"").remove();
                    $(""#reptable tbody"").html(body);

                }
                if (data.Error) {
                    body = ""<tr class='reporterror' style='color: #ff0000;'>"";
                    body += ""<td><img width='10' height='10' src='" + prefix + @"images/warning.gif' style='margin-top:2px;margin-bottom:2px' valign='top' /></td>"";
                    body += ""<td style='width:100%' colspan='"" + (data.Columns.length)+ ""'>Error: "" + data.Emsg + ""</td>"";
                    body += ""</tr>"";
                    $(""#reptable tbody tr"").remove();
                    $(""#reptable tbody"").html(body);
                    $(""#reptitle div"").hide();
                    $(""#totalassets"").text(""0"");
                    $(""#newheadwrap"").hide();
                    $(""#reptable thead"").hide();
                }

            changeCulumnNames('reptable');
            changeCulumnNames('reptablefixedhead');

            //adjust header sizes
            adjustheader();

            //remove hh:mm:ss if they're 00:00:00
            var tempVar;
            $(""#reptable tbody tr td"").each(function() {
                tempVar = $(this).text();
                if (tempVar.indexOf(""00:00:00"") > 0) {
                    tempVar = tempVar.replace(""00:00:00"","""");
                    $(this).text(tempVar);
                }
            });
            if(loadscreen == undefined || loadscreen == true){
                HideLoading();
            }
");
            // Totals are fetched only for the report list. window.totalss stays defined after the
            // first call, so later reloads do not restart the loop.
            if (det == "all")
            {
                writer.Write(@"
            //start getting totals if det=all
            if(window.totalss == undefined) gettotals();
");
            }
            // Each request joins window.xhr so the next Getreport call can abort it. The saved
            // scroll position is restored right after the request is sent, not after the response
            // arrives.
            writer.Write(@"

            }, ""json"");
            window.xhr.push(t);

            if (scrollTop > 0) {
                $(window).scrollTop(scrollTop);
            }
");
            // The Asset Radar table reloads every 10 seconds. assetRadarRefresh reloads silently
            // and without cache only when no checkbox is ticked, so a refresh cannot clear a
            // selection in progress; otherwise it just re-arms the timer.
            if (IsAssetRadar)
            {
                writer.Write(@"
            assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh(); }, 10000);
");
            }
            // AdjustLastcolumn takes 23 from the width attribute of the last col element, leaving
            // room for the ping column that pingassets inserts.
            writer.Write(@"
        }

        function assetRadarRefresh() {
            if ($('.chkrem:checked').length === 0) {
                Getreport(false, false);
            }
            else {
                assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh(); }, 10000);
            }
        }

        function ShowLoading() {
            $(""#loadingDialog"").show();
            $(""#loadingDialog2"").show();
        }
        function HideLoading() {
            $(""#loadingDialog"").hide();
            $(""#loadingDialog2"").hide();
        }
        function AdjustLastcolumn() {
            $(""#reptable colgroup col:last-child"").attr(""width"", $(""#reptable colgroup col:last-child"").attr(""width"") - 23);
        }
");
        }

        /// <summary>
        /// pingassets adds a ping column the first time it runs: header cells in both tables and a
        /// pinger image in every row, with rel set to the row id. It disables the ping link and the
        /// filters, then calls PingAsset once for each distinct row id. PingAsset asks ping.aspx
        /// for each asset and maps Status 1, 2 and 3 to the ok, nok and orange images, and any
        /// other status to neutral. Progress is counted on the pingassets function object. When the
        /// count reaches the total, failed pings are retried and their number is taken off the
        /// count first. For example, with 5 rows and 2 failures the count drops to 3 and climbs
        /// back to 5 as the retries answer. The :Contains selector added at the end matches text
        /// regardless of case.
        /// </summary>
        private void WritePingScript(HtmlTextWriter writer, string prefix)
        {
            writer.Write(@"
        function pingassets() {
            if($('#reptable tbody tr:not(.reporterror)').length > 0) {
                $('#pinglink').attr(""href"", ""#"");
                $('#pinglink').addClass(""disabled"");
                $("".filtercol"").attr(""disabled"", ""disabled"");

                var firsttime = false;

                if ($("".colping"").length == 0) {
                    //head
                    $(""#reptable thead tr:nth-child(1)"").prepend(""<th class='colpingth' style='padding:2px;'></th>"");
                    $(""#reptable thead tr:nth-child(2)"").prepend(""<th class='colpingth' style='padding:2px;'><img width='16' height='16' src='" + prefix + @"actions/tester.png' />P</th>"");
                    $(""#reptablefixedhead thead tr:nth-child(1)"").prepend(""<th class='colpingth' style='padding:2px;width:15px;'>Ping</th>"");
                    $(""#reptablefixedhead thead tr:nth-child(2)"").prepend(""<th class='colpingth' style='padding:2px;width:15px;'><img width='16' height='16' src='" + prefix + @"actions/tester.png' /></th>"");
                    //Colgroup

                    AdjustLastcolumn();

                    firsttime = true;
                }
                //pingers
                window.pingers =[];
                window.repingers = [];
                $(""#reptable tbody tr"").each(function (key, value) {
                    if (firsttime) {
                        $(value).prepend(""<td class='colping' width='10' style='padding:2px;' valign='top'><img width='10' height='10' style='margin-top:2px' class='pinger' rel='"" + $(this).attr(""id"") + ""' src='" + prefix + @"images/indicator.gif' name='indi'></td>"");
                    }

                    if($.inArray($(this).attr(""id""), window.pingers) == -1)window.pingers.push($(this).attr(""id""));

                });
                $('.colping').css(""display"", """");

                adjustheader();

                $('.pinger').attr(""src"", """ + prefix + @"images/indicator.gif"");

                $.ajaxSetup({ cache: false });
                window.pingassets.count = 0;
                window.pingassets.total = $("".pinger"").length;
                $(window.pingers).each(function (key, value) {
                    PingAsset($(""#reptable tbody tr#""+value +"" .pinger""));
                });
            }
            else CustomAlert('No assets in the list.', 'Info', 'info');
        }

        function PingAsset(asset) {
            var $asset = $(asset);

            $.ajaxSetup(({ cache: false }));

            var t= $.getJSON('" + prefix + @"ping.aspx', { assetid: $asset.attr(""rel"") }, function (data) {
                window.pingassets.count += $asset.length;
                 switch (data.Status) {
                        case 1: //online
                            $($asset).attr(""src"", """ + prefix + @"images/ok.png"");
                            break;
                        case 2: //offline
                           $($asset).attr(""src"", """ + prefix + @"images/nok.png"");
                            break;
                        case 3: //vproAMT
                            $($asset).attr(""src"", """ + prefix + @"images/orange.png"");
                            break;
                        default: //neutral response
                        $($asset).attr(""src"", """ + prefix + @"images/neutral.png"");
                        }
                $asset.className = $asset.className;//force faster redraw trick
                if (window.pingassets.count == window.pingassets.total) {
                    if(window.repingers.length == 0) {
                        //check if really complete
                        $('#indi').css(""display"", ""none"");
                        $('#pinglink').attr(""href"", ""javascript:pingassets()"");
                        $('#pinglink').removeClass(""disabled"");
                        $("".filtercol"").removeAttr(""disabled"");
                        window.pingers = null;
                    }
                    else {
                        window.pingassets.count = window.pingassets.count - window.repingers.length;
                        for(var i = 0; i < window.repingers.length; i++) {
                            PingAsset(window.repingers[i]);
                        }
                        window.repingers = [];
                    }
                }
            }).error(function() {
                window.pingassets.count += $asset.length;
                repingers.push(asset);
                if (window.pingassets.count == window.pingassets.total) {
                    window.pingassets.count = window.pingassets.count - window.repingers.length;
                        for(var i = 0; i < window.repingers.length; i++) {
                            PingAsset(window.repingers[i]);
                        }
                    window.repingers = [];
                }
            });

            if(window.xhr == undefined)window.xhr = new Array();
            window.xhr.push(t);
        }
        jQuery.expr[':'].Contains = function (a, i, m) {
            return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
        };
");
        }

        /// <summary>
        /// CreateFixedhead copies the table header into a fixed-position table that stays visible
        /// while scrolling. Its top offset is the top bar height, plus the title block height and
        /// 13px, plus any banners. A click on a fixed header cell triggers a click on the original
        /// cell at the same position, so all sort logic stays in the original table's handler. The
        /// fixed copy only toggles its own sort icons. Typing in a fixed filter copies the value
        /// into the original input and triggers its keyup, so the usual debounce applies.
        /// </summary>
        private void WriteHeaderScript(HtmlTextWriter writer, string prefix, int contentLeft)
        {
            writer.Write(@"
        function CreateFixedhead() {
            var head = $(""#reptable thead"").clone();

            var top = ");
            // The modern layout measures #TopBar, while the older layout measures div.grtop.
            if (ApplicationProperties.IsUiModernizationEnabled())
            {
                writer.Write("$('#TopBar').height();");
            }
            else
            {
                writer.Write("$(\"div.grtop\").height();");
            }
            writer.Write(@"
            top += parseInt($(""div#reptitle"").height()) + 13;
            if ($('#topBanners') !== undefined && $('#topBanners').length > 0) {
                top += parseInt($('#topBanners').height()) + 2 + (isFirefox ? -1 : 0);
            }
");
            // With several scan servers, the Asset Radar tab strip height plus 3px (4 in Firefox)
            // is added. A single server with CDR disabled moves the header up 1px outside Firefox.
            if (IsAssetRadar)
            {
                if (ScanServers.Count > 1)
                {
                    writer.Write(@"
                    top += ($(""div#selectserverd"").height() + (isFirefox ? 4 : 3));
");
                }
                else if (!IsCdrEnabled)
                {
                    writer.Write(@"
                    top -= isFirefox ? 0 : 1;
");
                }
            }
            // adjustheader keeps the fixed header, title and wrapper as wide as #reptable. For
            // every header except the last, it sets the fixed cell's width from the larger of the
            // original and fixed widths, taking min-width into account. It also writes that width
            // back as min-width on the original cells, except the first, so both tables keep the
            // same column widths. It runs after every load and on window resize.
            writer.Write(@"

            var table = $(""<div id='newheadwrap' style='border-left: 1px solid #B6B6B6;border-bottom: 1px solid #B6B6B6;position: fixed; width:100%; top:"" + top +""px;left:0px; margin-left: " + contentLeft + @"px;'><table id='reptablefixedhead' class='reptable' style='width: 100%;table-layout:fixed;background: url(\""" + prefix + @"images/table_header_gradient_1.png\"");' cellspacing='0' cellpadding='0'></table></div>"");
            $(""#reptablewrapper"").before(table);
            $(""#reptablefixedhead"").html(head);


            $(""#reptablefixedhead thead tr:first"").on(""click"",""th"", function (event) {

                var index = ($(this).index()+1);

                $(""#reptable thead tr:first th:nth-child("" + index + "")"").trigger(""click"");
                //sorting icon
                var th = $(this);
                if (th.hasClass(""sorting_desc"")) {
                    $(""#reptablefixedhead th"").removeClass(""sorting_desc"");
                    $(""#reptablefixedhead th"").removeClass(""sorting_asc"");
                    th.addClass(""sorting_asc"");
                } else {
                    $(""#reptablefixedhead th"").removeClass(""sorting_desc"");
                    $(""#reptablefixedhead th"").removeClass(""sorting_asc"");
                    th.addClass(""sorting_desc"");
                }
            });


            //search
            $(""#reptablefixedhead thead input.filtercol"").on(""keyup"", function (event) {

                //copy val
                $(""#reptable thead tr:nth-child(2) th:nth-child("" + ($(this).parent().index()+1) + "") input.filtercol"").val(this.value);
                //trigger
                $(""#reptable thead input.filtercol"").trigger(""keyup"");
            });


        }
        function adjustheader() {
            var reptableWidth = $(""#reptable"").width();
            if (reptableWidth) {
                $(""#reptablefixedhead"").css(""width"", $(""#reptable"").width() + ""px"");
                $(""#reptitle"").css(""width"", $(""#reptable"").width() - 11 + ""px"");
                $(""#newheadwrap"").css(""width"", $(""#reptable"").width() + ""px"");

                $(""#reptablefixedhead thead tr:first th:not(:last-child)"").each(function (key, obj) {
                    var w = $(""#reptable thead tr:first th:nth-child("" + (key+1) + "")"").width();
                    var minw = $(""#reptable thead tr:first th:nth-child("" + (key + 1) + "")"").css(""min-width"");
                    var ww = $(this).width();
                    if(w <  minw) w = minw;
                    if(ww>w) w = ww;
                    //set min width if not last

                    if(key != 0) $(""#reptable thead tr:first th:nth-child("" + (key + 1) + "")"").css(""min-width"", w+""px"");

                    $(this).css(""width"", w + ""px"");
                });
            }
        }
");
        }

        /// <summary>
        /// Loads a total for each report on the list, one request at a time. gettotals queues every
        /// row id in window.totalss and sets the progress maximum. Each gettotal call takes the
        /// next id, asks totalreport.aspx, and writes the status into that row's third cell. A
        /// status of -1 shows "error" in red, and 0 greys the row. The next request is sent 500ms
        /// after each answer. Progress is the maximum minus the remaining ids, so with 10 reports
        /// and 7 left it shows 3. When the queue is empty, the bar is removed.
        /// </summary>
        private void WriteTotalsScript(HtmlTextWriter writer, string prefix)
        {
            writer.Write(@"
        function gettotals() {
            $.ajaxSetup({ cache: false });
            window.totalss = new Array();
            //put all in window array
            $('#reptable tbody tr').each(function () {
                window.totalss.push(this.id);
            });


            window.progressbar.progressbar(""option"", ""max"", window.totalss.length);
            gettotal();
            //get json status and start next gettotal()
        }

        function gettotal() {
            var id = window.totalss.shift();
            var $report = $(""#reptable tbody tr#"" + id + "" td:nth-child(3)"");
            $.ajaxSetup(({ cache: false }));
            $.getJSON('" + prefix + @"totalreport.aspx', { report: id }, function (data) {

                var $par = $report.parent();
                if (data.Status == '-1') {
                    $($report).html('error');
                    $par.addClass(""rred"");
                    $par.removeClass(""lgr"");

                } else {
                    $($report).html(data.Status);
                    $par.removeClass(""rred"");
                    $par.removeClass(""lgr"");
                    if (data.Status == '0') {
                        $par.addClass(""lgr"");
                    }
                }
                //effect
                window.progressbar.progressbar(""value"", (window.progressbar.progressbar(""option"", ""max"" ) -window.totalss.length) );
                $report.hide().fadeIn();
                if(window.totalss.length > 0) setTimeout(gettotal,500);//continue loop
                else {
                    window.progressbar.progressbar(""destroy""); //hide progressbar
                    $(""#totalprogress"").hide();
                }
            });

        }
");
        }

        /// <summary>
        /// Export first posts to Export.aspx to ask whether exporting is allowed, and only then
        /// builds the export URL. redirectToExport appends orderby from the sorted header's visible
        /// text (lowercased and empty when unsorted), the order direction, and each filter as
        /// &amp;[id]=value. xlsx export is refused above 1048576 rows, the row limit of an xlsx
        /// worksheet, using the total stored in #reptable's rel attribute.
        /// </summary>
        private void WriteExportScript(HtmlTextWriter writer, string prefix)
        {
            writer.Write(@"
        function redirectToExport(id, hyperlink) {
            //no export to xls if total > 1048576
            if (id == 'exportxls' && parseInt($('#reptable').attr('rel')) > 1048576)
                    CustomAlert(""This report is too large for a xlsx file. Please export as .csv or .xml "", ""Error"", ""error"");
            else {
                var url = hyperlink;
                var asccol = $(""#reptable thead tr:first"").find(""th.sorting_asc"").text();
                var desccol = $(""#reptable thead tr:first"").find(""th.sorting_desc"").text();
                url += '&orderby=' + (asccol == '' ? desccol.toLowerCase() : asccol.toLowerCase());
                if ($(""#reptable thead tr:first"").find(""th.sorting_asc"").length == 1) url += '&order=asc';
                else if ($(""#reptable thead tr:first"").find(""th.sorting_desc"").length == 1) url += '&order=desc';
                $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {
                    if ($(this).find('input').length > 0 && $(this).find('input').val() != '' && $(this).find('input').attr('id') !== undefined && $(this).find('input').attr('id') !== '') {
                        url += '&[' + $(this).find('input').attr('id').toLowerCase() + ']=' + $(this).find('input').val();
                    }
                });
                window.location = url;
            }
        };

        $(document).on('click', '.exportlink', function (e) {
            e.preventDefault();
            var element = $(this);

            $.post('" + prefix + @"Export.aspx?action=checkIsAllowed', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                }
                else {
                    if (!data.ReturnValues.IsAllowed) {
                        CustomAlert(data.ReturnValues.Message, 'Exporting not allowed', 'warning');
                    }
                    else {
                        redirectToExport(element.attr('id'), element.attr('href'));
                    }
                }
            })
        });
");
        }

        /// <summary>
        /// The deploy action runs only when DeploymentActions.IsShareFilledIn is true. Its bool is
        /// written as "True" or "False" and lowercased in the browser before the comparison. The
        /// handler collects the fixed header filters as JSON and opens the ScheduleActions dialog.
        /// The dialog callback puts the error message above the buttons and returns false when the
        /// save fails.
        /// </summary>
        private void WriteDeploymentScript(HtmlTextWriter writer, string prefix)
        {
            string det = Request["det"];

            writer.Write(@"
        $(document).on(""click"", "".executeNow"", function(e) {
            e.preventDefault();
                if(""" + DeploymentActions.IsShareFilledIn() + @""".toLowerCase() == ""true""){
                    var filters = new Object();
                    $(""#reptablefixedhead .reportsearchfield"").each(function() {
                        if(this.value != """") {
                            filters[this.id] = this.value;
                        }
                    });
                    var filtersJSON = JSON.stringify(filters);
");
            // Group reports schedule against the group id taken from the @assetgroupid request
            // parameter, encoded because it goes into a URL.
            if (General.IsGroup(det))
            {
                writer.Write(@"
                StandardDialog(""" + prefix + "deployment/ScheduleActions.aspx?action=addConfig&source=group&groupID=" + HttpUtility.UrlEncode(Request["@assetgroupid"]) + @"&filters=""+encodeURIComponent(filtersJSON), ""Deploy"", function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $("".ui-dialog-buttonpane .verror"").remove();
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");

                        return false;
                    } else {
                        return true;
                    }
                }, undefined, undefined, ""Are you sure you want to deploy this package?"");
");
            }
            else if (det != "web50deploymentLogs")
            {
                // Other reports pass their det and the '@' parameters from ReportParameters, so
                // the deployment can rerun the same report. For the deployment log report neither
                // branch writes a dialog, so the click does nothing there while the share is
                // configured.
                string reportParameters = ReportParameters();
                writer.Write(@"
                    StandardDialog(""" + prefix + "deployment/ScheduleActions.aspx?action=addConfig&report=" + HttpUtility.UrlEncode(det) + "&source=report&params=" + reportParameters + @"&filters=""+encodeURIComponent(filtersJSON), ""Deploy"", function (data) {
                        var r = $.parseJSON(data);
                        if (r.Error) {
                            $("".ui-dialog-buttonpane .verror"").remove();
                            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");
                            return false;
                        } else {
                            return true;
                        }
                    },undefined, undefined, ""Are you sure you want to deploy this package?"");
");
            }
            // Without a configured share, the click only shows the message that links to the
            // package share settings.
            writer.Write(@"
                }else{
                    CustomAlert(""Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='" + prefix + @"deployment/packageshares.aspx'>here</a> to enter the details."",""Warning"",""warning"");
                }
        });
");
        }

        /// <summary>
        /// The checkall box sets every row checkbox to its own state. Add-to-queue uses only
        /// visible checked rows and keeps the first row for each IPv4 address as
        /// "assetid|||server". Three checked rows where two share an address therefore queue 2
        /// targets. Delete maps each device id to its asset id: when no selected row has an asset
        /// id, a plain confirmation deletes the logs; otherwise a dialog receives the asset count
        /// and the map. Delete-all sends an empty server for "All Scanservers", which selects
        /// deletealllogs instead of deletelogsforserver.
        /// </summary>
        private void WriteAssetRadarScript(HtmlTextWriter writer, string prefix)
        {
            writer.Write(@"
        /* Asset Radar logs */
        $(document).on('click', '#newheadwrap .checkall', function () {
            $('#reptable .chkrem').prop('checked', $(this).prop('checked'));
        });

        $(document).on('click', '#assetRadarAddToQueue', function (e) {
            e.preventDefault();
            var counter = 0;
            var tmprow = new Object();
            $(""#reptable tbody tr:visible input.chkrem:checked"").each(function (key) {
                if (tmprow[$(this).attr('data-ipv4')] === undefined) {
                    tmprow[$(this).attr('data-ipv4')] = $(this).attr('data-assetid') + '|||' + $(this).attr('data-server');
                    counter++;
                }
            });

            if (counter === 0) {
                CustomAlert(""No logs selected."", """", ""warning"");
            }
            else {
                CustomConfirmdialog('Are you sure you want to add the selected ' + counter + ' log(s) to the scanning queue?', function (dat) {
                    if (dat) {
                        ShowLoading();
                        $.post('" + prefix + @"Scanning/AssetRadar/AssetRadarActions.aspx?action=addtoqueue', { ""targets"": JSON.stringify(tmprow) }, function (data) {
                            HideLoading();
                            data = JSON.parse(data);
                            if (data.Error) {
                                CustomAlert(data.Emsg, ""Error"", ""error"");
                            }
                            else {
                                CustomAlert(""Your selection has been added to the scanning queue."", ""Info"", ""info"");
                            }
                        });
                    }
                    else return false;
                });
            }
        });

        $(document).on('click', '#assetRadarDelete', function (e) {
            e.preventDefault();
            var assetIds = 0;
            var counter = 0;
            var tmprow = new Object();
            $(""#reptable tbody tr:visible input.chkrem:checked"").each(function (key) {
                tmprow[$(this).attr('data-deviceid')] = $(this).attr('data-assetid');
                counter++;
                if ($(this).attr('data-assetid') !== undefined && $(this).attr('data-assetid').length > 0) {
                    assetIds++;
                }
            });

            if (counter === 0) {
                CustomAlert(""No logs selected."", """", ""warning"");
            }
            else {
                if (assetIds === 0) {
                    CustomConfirmdialog('Are you sure you want to delete the selected ' + counter + ' log(s)?', function (dat) {
                        if (dat) {
                            ShowLoading();
                            $.post('" + prefix + @"Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogswithoutassets', { Ok: JSON.stringify(tmprow) }, function (data) {
                                HideLoading();
                                data = JSON.parse(data);
                                if (data.Error) {
                                    CustomAlert(data.Emsg, 'Error', 'error');
                                }
                                else {
                                    Getreport();
                                }
                            });
                        }
                        else return false;
                    });
                }
                else {
                    StandardDialog('" + prefix + @"Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogs&assets=' + assetIds, ""Delete Asset Radar Logs"", function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            Getreport();
                        }
                    }, ""Ok"", tmprow);
                }
            }
        });

        $(document).on('click', '#assetRadarDeleteAll', function (e) {
            e.preventDefault();
            var server = '" + HttpUtility.JavaScriptStringEncode(Servername == "All Scanservers" ? "" : Servername) + @"';
            CustomConfirmdialog('Are you sure you want to delete all log(s)' + (server === '' ? '' : (' detected by ' + server)) + '?', function (dat) {
                if (dat) {
                    ShowLoading();
                    $.post('" + prefix + @"Scanning/AssetRadar/AssetRadarActions.aspx?action=' + (server === '' ? 'deletealllogs' : 'deletelogsforserver'), { server: server }, function (data) {
                        HideLoading();
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, ""Error"", ""error"");
                        }
                        else {
                            Getreport();
                        }
                    });
                }
                else return false;
            });
        });");
        }

        /// <summary>
        /// Writes the page body in this order: the loading overlay, optional server tabs, an
        /// optional CDR banner, the totals progress box, the title block with paging controls, and
        /// the empty report table. Two license checks return early with a feature or license
        /// message, and in those cases no #reptable is written.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            string prefix = General.PathPrefix();
            string det = Request["det"];

            writer.Write(@"
    <div id='loadingDialog' class='ui-widget-overlay' style='position: fixed; text-align: center;
        width: 100%; height: 100%; z-index: 1001; display: none;'>
    </div>
    <div id='loadingDialog2' style='padding: 5px; border: 1px solid black; background-color: white;
        color: black; font-size: 20px; position: fixed; top: 50%; left: 40%; z-index: 1009; display: none;'>
        <img style='float: left; margin-right: 5px;' src='" + prefix + @"images/loading.gif' /><div style='float: left;'>
            Processing ...</div>
    </div>
");
            // Server tabs appear only for Asset Radar reports with more than one scan server. This
            // matches the 28px banner shift in RenderHeadContent and the height adjustments in the
            // ready handler and CreateFixedhead.
            if (ScanServers.Count > 1 && IsAssetRadar)
            {
                writer.Write(@"
    <div class=""config"" style=""position: fixed; width: 100%;"">
        <div class=""scanningblock"" style=""width: 100%; padding-right: 0; top: 0;"">
            <div id=""SelectServerTab"" style=""margin-top: 0px;width:100%"">
                <div class=""menubar"" id=""MainContent_Div1"">
                    <div id=""menuheader"">
                        <div>
                            <div id=""selectserverd"" style=""float: left; width: calc(100% - 215px); background-color: #ffffff;"">
                                <div style=""width: 2px; float: left;"">
                                </div>
");
                // A tab is marked selected when its ServerName equals the current Servername. The
                // comparison is case-sensitive.
                foreach (ScanServer server in ScanServers)
                {
                    WriteServerTab(writer, prefix, server, server.ServerName == Servername);
                }
                writer.Write(@"
                            </div>
                        </div>
                        <div class=""clearall"">
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
        <br class=""clear"" />
");
            }
            // Server.Execute renders the CDR-disabled info block inside #topBanners. The script
            // measures #topBanners to offset the table.
            if (IsAssetRadar && !IsCdrEnabled)
            {
                writer.Write(@"
        <div id=""topBanners"">
            ");
                Server.Execute(prefix + "InfoBlock.aspx?id=CdrIsDisabled&display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CdrIsDisabled.InfoBlockId);
                writer.Write(@"
        </div>
");
            }
            // Container for the progress bar that WriteReadyScript creates and gettotals drives,
            // shown only for the report list.
            if (det == "all")
            {
                writer.Write(@"
    <div id=""totalprogress"" style=""background-color: #ffffff; position: fixed; bottom: 10px;
        left: 5px; width: 140px; height: 25px; z-index: 9999;"">
        <span style=""width: 100%; display: block; text-align: center;"">updating report totals</span>
        <div id=""progressbar"" style=""width: 140px; height: 10px; z-index: 9999;"">
        </div>
    </div>
");
            }
            // The page size options give Getreport its row count. The report list preselects 500,
            // and other reports start on the first option, 250. Asset Radar reports get no "All"
            // option, whose value is 1000000. #curpage starts at 1 and the previous button starts
            // disabled.
            writer.Write(@"
    <div id=""reptitle"" data-cy=""scanning-reptitle"">
        <span id=""titletext"">
            " + HttpUtility.HtmlEncode(title) + @"</span> (<span id=""totalassets""></span>)
        <div style=""float: right; position: fixed; right: 0; top: " + General.GetMenuHeight() + @"px; padding-top: 6px;"" id=""pagesizeDiv"">
            <span>Display: </span>
            <select style=""margin-top: -2px; margin-right: 20px;"" id=""pagesize"">
                <option value=""250"">250</option>
                <option " + (det == "all" ? " selected=\"selected\" " : "") + @" value=""500"">500</option>
                <option value=""1000"">1000</option>
                " + (!IsAssetRadar ? "<option value=\"1000000\">All</option>" : "") + @"
            </select>
        </div>
        <div style=""position: fixed; left: 50%; top: " + General.GetMenuHeight() + @"px; height: 20px; padding-top: 2px;"" id=""pagingButtonsDiv"">
            <div style=""float: left; margin-right: 60px;"">
                <a style="""" href=""#"" id=""prevp"" rel=""1"" class=""disabled prevbtn"">
                    <img width=""12"" height=""12"" align=""middle"" style=""margin-left: -1px; margin-right: 5px;""
                        src=""" + prefix + @"css\images\back_enabled.png"">&nbsp;Previous</a> <span>- </span><span id=""curpage""
                            style=""margin-left: 5px; margin-right: 5px;"">1</span> <span>- </span>
                <a href=""#"" id=""nextp"" rel=""2"" class=""nextbtn"">Next&nbsp;<img width=""12"" height=""12""
                    align=""middle"" style=""margin-right: -1px; margin-left: 5px;"" src=""" + prefix + @"css\images\forward_enabled.png""></a>
            </div>
        </div>
    </div>
");
            // This is the same gate that suppresses the first Getreport call. Returning here
            // leaves out #reptablewrapper and #reptable.
            if (!license.HasAccessToFeatures() && IsAssetRadarLogReport())
            {
                writer.Write(@"
        <br />
        <div style=""margin: 40px 15px;"">
            ");
                Server.Execute(prefix + "FeatureError.aspx?feature=38");
                Server.Execute(prefix + "FeatureError.aspx?feature=39");
                writer.Write(@"
        </div>
");
                return;
            }
            // The echo log report needs the Enterprise edition. Otherwise a license message is
            // shown and the table is not written.
            if (det == "web50getecholog" && license.Edition != LicenseType.Enterprise)
            {
                writer.Write(@"
        <div style=""margin-top: 50px; float: left;"">
            ");
                Server.Execute(prefix + "IncLicense.aspx?req=8");
                writer.Write(@"
        </div>
");
                return;
            }
            // An empty table: Getreport adds the thead on its first run and replaces the tbody on
            // every run.
            writer.Write(@"
        <div id=""reptablewrapper"">
            <table id=""reptable"" class=""reporttable"" cellpadding=""0"" cellspacing=""0"">
                <tbody>
                </tbody>
            </table>
        </div>
");
        }

        private void WriteServerTab(HtmlTextWriter writer, string prefix, ScanServer server, bool selected)
        {
            // "All Scanservers" is the same name that the delete-all handler maps to an empty
            // server.
            bool allServers = server.ServerName == "All Scanservers";
            string border = selected ? "#FFFFFF" : "#cccccc";
            string imageSuffix = selected ? "w" : "";

            writer.Write(@"
                                <div style=""float: left; margin-bottom: 2px;"">
                                    <div style=""float: left; margin-left: 4px;"">
                                        <img src=""" + prefix + "images/tabl" + imageSuffix + @".png"" style=""border-bottom: 1px solid " + border + @";"" height=""21""
                                            width=""3""></div>
                                    <div style=""float: left; height: 18px; background-image: url(" + prefix + "images/tabback" + imageSuffix + @".png);
                                        border-bottom: 1px solid " + border + @"; padding: 3px 5px 0px 5px;"">
                                        <a style=""cursor: pointer; margin-left: 2px; margin-right: 2px;"" xml:lang=""63"" class=""" + (selected ? "selected" : "mnu") + @"""
                                           href=""" + prefix + "Scanning/report.aspx?det=web50AssetRadarLogFor" + HttpUtility.HtmlEncode(allServers ? "AllServers" : "Server")
                + "&r&title=Asset+Radar+Log+For+" + HttpUtility.HtmlEncode(allServers ? "All Servers" : "Server+" + HttpUtility.UrlEncode(server.ServerName))
                + "+&@server=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(server.ServerName)) + @""" rel=""" + HttpUtility.HtmlEncode(server.ServerName) + @""">
                                            <span lang=""default.aspx?tabID=" + (selected ? "60" : "63") + @""">
                                                " + HttpUtility.HtmlEncode(server.ServerName) + @"</span> </a>
                                    </div>
                                    <div style=""float: left;"">
                                        <img src=""" + prefix + "images/tabr" + imageSuffix + @".png"" style=""border-bottom: 1px solid " + border + @";""></div>
                                </div>
");
        }
    }
}
