/*
 * Serves the shared client-side script for the main master page as a text/javascript response. A
 * single render delegate writes one long JavaScript program and splices in server values: the path
 * prefix, license fields, translated strings, the current user's date formats and query-string
 * flags. The query values agent, canconfigure, customheader, servers and webversion decide which
 * blocks are emitted, so the script differs per combination. At page-ready the script wires up
 * menus, popups, an update check and header dropdowns. A heartbeat function then polls the server
 * every minute and rebuilds the notification, unassigned-ticket, filter-tab, event-reminder and
 * scan-server panels from the returned JSON. FrameworkInitialize must run before rendering so that
 * the response settings, the render delegate and the file dependency are in place.
 */
namespace ASP {
    
    
    /// <summary>
    /// Page handler that produces script instead of HTML. Through IReadOnlySessionState it can read
    /// session state without taking the session write lock, so it does not hold up other requests
    /// from the same session.
    /// </summary>
    public class js_main_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance in the application domain. It is raised once the first
        /// constructor has built the dependency list, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the single dependency on this page's own virtual path. The first
        /// constructor builds it, and FrameworkInitialize hands it to AddWrappedFileDependencies
        /// for every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path of the page so path-based helpers resolve against the js
        /// folder. The shared dependency list is filled only on first construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_main_master_js_aspx() {
            this.AppRelativeVirtualPath = "~/js/main.master.js.aspx";
            // Check-then-set on the static flag: whichever instance arrives first builds the list,
            // and later instances reuse the stored wrapped list.
            if ((@__initialized == false)) {
                string[] dependencies = new string[1];
                dependencies[0] = "~/js/main.master.js.aspx";
                // GetWrappedFileDependencies turns the virtual path array into the form that
                // AddWrappedFileDependencies accepts later. The flag is raised only after this
                // assignment, so the list exists whenever the flag reads true.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile. The cast requires the configured profile to be a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops ASP.NET from wiring handlers such as Page_Load by method name, so
        /// nothing runs besides the render delegate installed in __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Configures the response before any output: script content type in UTF-8, view state and
        /// event validation off because no form or postback control is rendered, then culture
        /// setup, and finally the render delegate. From that point every byte written comes from
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(js_main_master_js_aspx @__ctrl) {
            this.ContentType = "text/javascript";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            // InitializeCulture runs before the render delegate is installed, so any culture it
            // sets is already in effect while rendering.
            InitializeCulture();
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole script in one pass. C# branches choose which JavaScript fragments are
        /// emitted. Server values are written between fragments so they land inside JavaScript
        /// string literals, each encoded for where it lands: URL, HTML or JavaScript-string
        /// encoding, or a translation already encoded for JavaScript.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Response.Expires counts minutes, so 10080 lets browsers reuse this script for seven
            // days. Because the output depends on the query string, each distinct set of flags is
            // cached as its own URL.
            Response.Expires = 10080;

            // The license is read from the application cache. Its status, edition, orderer and
            // order reference feed the update-check query, and together with the asset limit they
            // form the base64 license token used in upgrade and help links further down.
            LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

            // Page-wide JavaScript state. div holds the currently open dropdown box. The three
            // calculated flags make each menu's sizing run once until the next resize. menuscroll
            // drives edge scrolling of the menu bar, eventsOpen blocks rebuilding reminders while
            // a dropdown is open, and kbsearchpr2 and kbsearchclose2 hold timer handles. Inside
            // ready, AJAX caching is turned off so polling always reaches the server. The
            // unsupported-browser error waits 2.5 seconds before locking its dialog, so the dialog
            // exists first; it then removes the buttons, dragging, escape-closing and the close
            // icon.
            @__w.Write("\r\n\r\nvar div;\r\n" +
                    "var menucalculated = false;\r\n" +
                    "var menucalculated2 = false;\r\n" +
                    "var dashmenucalculated = false;\r\n" +
                    "var menuscroll = 0;\r\n" +
                    "var shorcutignore = false;\r\n" +
                    "var eventsOpen = false;\r\n" +
                    "var first = true;\r\n" +
                    "window.isActive = true;\r\n\r\n" +
                    "var CloudConfigurationErrorStatuses = [5, 8, 9];\r\n\r\n" +
                    "var kbsearchpr2 = new Object();\r\n" +
                    "var kbsearchclose2 = new Object();\r\n" +
                    "var kbsearchbusy2 = false;\r\n\r\n" +
                    "$(document).ready(function () {\r\n" +
                    "    $.ajaxSetup({ cache: false });\r\n\r\n" +
                    "    if(window.ShowDeprecatedBrowerWarning){\r\n" +
                    "        showDeprecatedBrowserWarning();\r\n" +
                    "    }\r\n\r\n" +
                    "    if(window.ShowDeprecatedBrowserError){\r\n" +
                    "        showDeprecatedBrowserError();\r\n" +
                    "        setTimeout(function(){ \r\n" +
                    "            $(\"#DialogLoader\").dialog(\"option\", \"buttons\", []);\r\n" +
                    "            $(\"#DialogLoader\").dialog(\"option\", \"draggable\", false);\r\n" +
                    "            $(\"#DialogLoader\").dialog(\"option\", \"closeOnEscape\", false);\r\n" +
                    "            $(\"#DialogLoader\").parent().find(\".ui-dialog-titlebar-close\").hide();\r\n" +
                    "            $(\"#minwidth\").html(\"\");\r\n" +
                    "        }, 2500); // need the timeout to make sure the dialog is initialized first before changing the options\r\n\r\n" +
                    "    }\r\n\r\n" +
                    "    $.get('");
            // The result of LS.General.PathPrefix() is placed in front of every relative URL in
            // the script.
            @__w.Write(LS.General.PathPrefix());
            // The cached-page check runs on every page load, and any reply other than '0' sends
            // the browser to login.aspx.
            @__w.Write("CachedPageCheck.aspx', function(cacheResult) {\r\n" +
                    "        if(cacheResult != '0') window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // The update check runs only when the page has set window.updatecheck or
            // window.sendData. The browser, role-change and update checks form an if/else chain,
            // so at most one of them runs per load.
            @__w.Write("login.aspx';\r\n" +
                    "    });\r\n\r\n" +
                    "    if (window.updatecheck || window.sendData){\r\n" +
                    "        //Upgrade ralvorix\r\n" +
                    "        $.ajax({\r\n" +
                    "            url: 'https://update.ralvorix.com/updatejson.aspx?state=");
            // Each license value is URL-encoded first, which turns a space into + and an ampersand
            // into %26, and then HTML-encoded. Status and edition are sent by the names their
            // ToString produces.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Status.ToString())));
            @__w.Write("&type=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Edition.ToString())));
            @__w.Write("&orderedby=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Orderedby)));
            @__w.Write("&orderref=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.OrderReference)));
            @__w.Write("&assetstate=' + window.assetstate + '&ver=");
            // The webversion query value is URL-encoded and then JavaScript-string-encoded because
            // it sits inside a single-quoted script literal. Page globals such as assetstate,
            // sqlv, wserver, OS and DotNetVersion are joined into the same query in the browser at
            // run time.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["webversion"])));
            // The request uses JSONP with the fixed callback name 'callback', so the reply arrives
            // as a script call and not as a plain JSON response. The success function below runs
            // only when that call succeeds.
            @__w.Write("&sqlv=' + window.sqlv + '&wserver=' + window.wserver + '&OS=' + window.OS + '&dnet=' + window.DotNetVersion + '&trversion=2&callback=?',\r\n" +
                    "            dataType: \"jsonp\",\r\n" +
                    "            jsonpCallback: 'callback',\r\n" +
                    "            success: function(data) {\r\n" +
                    "        \r\n" +
                    "                var website = data.website;\r\n" +
                    "                var service = data.service;\r\n" +
                    "                var thisw = \"");
            // thisw is the running website version, written raw into a double-quoted literal after
            // JavaScript-string encoding. The reply supplies the offered website and service
            // versions.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["webversion"]));
            // thiss is the list of installed service versions that the page published in
            // window.serviceversions. serviceOutDated becomes true when version_compare returns 1
            // for the offered service version against any one entry.
            @__w.Write("\";\r\n" +
                    "                var thiss = window.serviceversions;\r\n" +
                    "                var serviceOutDated = false;\r\n" +
                    "                    \r\n" +
                    "                ");
            // Only users allowed to configure get the upgrade prompt. It opens when auto-update is
            // not set to '1' and version_compare returns 1 for the offered website version against
            // thisw, or when any service was flagged.
            if (Request["canconfigure"] == "1") {
                @__w.Write("\r\n" +
                        "                    if(window.updatecheck) {\r\n" +
                        "                        $.each(thiss, function () {\r\n" +
                        "                            if(version_compare(service, this.Version) == 1) serviceOutDated = true;\r\n" +
                        "                        });\r\n" +
                        "                 \r\n" +
                        "                        if((window.IsAutoUpdateEnabled !== '1' && version_compare(website, thisw) == 1) || serviceOutDated) {\r\n" +
                        "                            Standardpopup(\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Upgrade.aspx?action=upgrade&w=");
                // The upgrade popup URL carries the current website version, the service list as
                // URI-encoded JSON, and both offered versions. The popup is 600 pixels wide.
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["webversion"])));
                @__w.Write("&s=\"+encodeURIComponent(JSON.stringify(thiss))+\"&nw=\"+website + \"&ns=\"+service, \"Ralvorix update detected\", undefined, 600);\r\n" +
                        "                        }\r\n" +
                        "                    }\r\n" +
                        "                ");
            }
            // Whatever the comparison gives, the success callback reports the check back to the
            // server through lastupdatecheck. A failed JSONP request never reaches this call.
            @__w.Write(" \r\n" +
                    "                //update last check\r\n" +
                    "                $.get(\"");
            @__w.Write(LS.General.PathPrefix());
            // When jQuery's browser flags report msie below version 8, a popup appears unless the
            // browsercheck cookie equals '0'. getCookie returns undefined for a missing cookie,
            // which differs from '0', so first visits see the popup.
            @__w.Write("Upgrade.aspx?action=lastupdatecheck\");\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "    }\r\n" +
                    "    else if (window.browsercheck){      \r\n" +
                    "        if($.browser.msie && ($.browser.version < 8)) {\r\n" +
                    "            if (getCookie(\"browsercheck\") != \"0\") {\r\n" +
                    "                Standardpopup(\"");
            @__w.Write(LS.General.PathPrefix());
            // Closing the popup with its checkbox ticked stores browsercheck=0 for 365 days, which
            // suppresses the popup on later loads.
            @__w.Write("BrowserUpgrade.aspx\", \"Internet Explorer 7 not supported\", function() {\r\n" +
                    "                    //if checkbox notify -> add cookie\r\n" +
                    "                    if ($(\"#chkbrowserupgrade\").prop(\"checked\")) {\r\n" +
                    "                        setCookie(\"browsercheck\", \"0\", 365);\r\n" +
                    "                    }\r\n" +
                    "                });\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "    } \r\n" +
                    "    else if(window.showrolechanges) \r\n" +
                    "    {\r\n" +
                    "        Standardpopup(\"");
            // window.showrolechanges is checked only when neither the update nor the browser check
            // applied, and it opens the web role changes popup.
            @__w.Write(LS.General.PathPrefix());
            // Clicking the user link toggles the user box. When the box is hidden,
            // usersettings.aspx is loaded into it and the box is shown only after loading
            // finishes, five pixels from the right. When it is visible, it is hidden.
            @__w.Write("WebrolesChanges.aspx\", \"Web Role Changes\");\r\n" +
                    "    }\r\n\r\n" +
                    "    $(\"a#userdetails\").on(\"click\", function (event) {\r\n" +
                    "        event.preventDefault();\r\n\r\n\r\n" +
                    "        if ($(\"#userdetailsdiv\").css(\"display\") == \"none\") {\r\n" +
                    "            $(\"#userdetailsdiv\").load(\"");
            // A mouseup anywhere outside the user box hides it. On window scroll, the left
            // navigation and top menu are shifted by the horizontal scroll offset from the top
            // menu's left position, captured once at ready, so they stay aligned with the scrolled
            // page.
            @__w.Write(LS.General.PathPrefix());
            // Hovering a main menu item restores the previous box's tab style, hides that box,
            // then shows this item's box 62 pixels below the item. The box is left-aligned with
            // the item unless its table would pass the window's right edge, in which case it is
            // pinned right. Dashboard boxes get a maximum height of window height minus 105 and 20
            // extra pixels of width for a scrollbar when their table is taller. The reports list
            // gets window height minus 245. While a box is open, scrolling snaps back to the
            // position at opening, and leaving it, the body or a .menuitemstext, or entering
            // .hidem, closes it.
            @__w.Write("usersettings.aspx\", function (data) {\r\n" +
                    "                $(\"#userdetailsdiv\").css('right', '5px');\r\n" +
                    "                $(\"#userdetailsdiv\").show();\r\n" +
                    "            });\r\n" +
                    "        } else {\r\n" +
                    "            $(\"#userdetailsdiv\").hide();\r\n" +
                    "        }\r\n" +
                    "             \r\n" +
                    "    });\r\n\r\n" +
                    "    //hide userdetailspopup\r\n" +
                    "    $(document).mouseup(function (e) {\r\n" +
                    "        var container = $(\"#userdetailsdiv\");\r\n\r\n" +
                    "        if (container.has(e.target).length === 0) {\r\n" +
                    "            container.hide();\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "    var headerleft = parseInt($('#MenuTOP').css('left'));\r\n" +
                    "    $(window).scroll(function () {\r\n" +
                    "        $('#navLeft').css({ 'left': 0 - $(this).scrollLeft() });\r\n" +
                    "        $('#MenuTOP').css({ 'left': headerleft - $(this).scrollLeft() });\r\n\r\n" +
                    "    });\r\n\r\n" +
                    "    $(\".maindropdown\").hover(function (parameters) {\r\n" +
                    "            \r\n" +
                    "        //$('#kbsearchpreviewinmenu').hide();\r\n\r\n" +
                    "        if (div != undefined) {\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"background-color\", \"\");\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n" +
                    "            div.hide();\r\n" +
                    "        }\r\n" +
                    "        div = $(this).find(\".menubox\");\r\n" +
                    "        var menuboxleft = $(this).offset().left - $(document).scrollLeft();\r\n" +
                    "        div.css({'right':'0px', 'left':''});\r\n" +
                    "        div.css(\"top\", $(this).position().top + 62);\r\n" +
                    "        div.show();\r\n" +
                    "        if(menuboxleft + div.find('> table').width() > $(window).width()) div.css({'right':'0px', 'left':''});\r\n" +
                    "        else div.css({'left':menuboxleft, 'right':''});\r\n" +
                    "             \r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"background-color\", \"#333333\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"display\", \"block\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"position\", \"relative\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n\r\n" +
                    "        if(!dashmenucalculated && $(this).data('type') == 'dashboard') {\r\n" +
                    "            dashmenucalculated = true;\r\n" +
                    "            $(this).find('.menubox table tr td div').css({'max-height': $(window).height() - 105 + 'px', 'width': $(this).find('.menubox table tr td div table').width() + ($(this).find('.menubox table tr td div table').height() > ($(window).height() - 105) ? 20 : 0) + 'px'});\r\n" +
                    "                 \r\n" +
                    "        }\r\n" +
                    "             \r\n" +
                    "        if(!menucalculated2 && $(this).data('type') == 'reports') {\r\n" +
                    "            menucalculated2 = true;\r\n" +
                    "            $('#reportsonmenu').css('height', $(window).height() - 245 + 'px');\r\n" +
                    "        }\r\n\r\n" +
                    "        if(!menucalculated && $(this).data('type') == 'assets') {\r\n" +
                    "        menucalculated = true;\r\n" +
                    "        // set height asset menus hwen the menu first is used\r\n" +
                    "        $('.assetMenuItem').css({ 'height': 'auto', 'overflow-y': 'visible'});\r\n" +
                    "        var windowheight = parseInt($(window).height()) - 145;\r\n" +
                    "                 \r\n" +
                    "        var firstcolheights = (windowheight - 100) / 2 - 5;\r\n" +
                    "        var domains = $('#domainsMenu').height();\r\n" +
                    "        var assettypes = $('#assetTypesMenu').height();\r\n" +
                    "                 \r\n" +
                    "        if(domains > firstcolheights) {\r\n" +
                    "            var subtract = assettypes > firstcolheights ? firstcolheights : assettypes;\r\n" +
                    "            subtract = 2 * firstcolheights - subtract;\r\n" +
                    "            if(subtract <= domains) $('#domainsMenu').css({ 'height': subtract + 'px', 'overflow-y': 'scroll' });\r\n" +
                    "        }\r\n" +
                    "        if(assettypes > firstcolheights) {\r\n" +
                    "            var subtract = domains > firstcolheights ? firstcolheights : domains;\r\n" +
                    "            subtract = 2 * firstcolheights - subtract;\r\n" +
                    "            if(subtract <= assettypes) $('#assetTypesMenu').css({ 'height': subtract + 'px', 'overflow-y': 'scroll' });\r\n" +
                    "        }\r\n" +
                    "                 \r\n" +
                    "        var total = $(window).height() - 71 - 8- 200;  // 71 = topbar, 8= padding menu, 200= extra ruimte\r\n" +
                    "        var maxBlockHeight = (total) / 4;\r\n" +
                    "        var assetgroupsHeight = $('#assetGroupsMenu').height();\r\n" +
                    "        var iplocationsHeight = $('#ipLocationsMenu').height();\r\n" +
                    "        var assetstatesHeight = $('#assetStatesMenu').height();\r\n" +
                    "        var dyngroupsmenuHeight = $('#dynGroupsMenu').height();\r\n\r\n" +
                    "        var tooBigCount = 0;\r\n" +
                    "        if (assetgroupsHeight + 26 > maxBlockHeight) tooBigCount++; // 26 = padding block + hoogte titel balkje\r\n" +
                    "        if (iplocationsHeight + 26 > maxBlockHeight) tooBigCount++;\r\n" +
                    "        if (assetstatesHeight + 26 > maxBlockHeight) tooBigCount++;\r\n" +
                    "        if (dyngroupsmenuHeight + 26 > maxBlockHeight) tooBigCount++;\r\n\r\n" +
                    "        var rest = total;\r\n\r\n\r\n" +
                    "        if (assetgroupsHeight + 26 < maxBlockHeight) { \r\n" +
                    "            rest -= assetgroupsHeight + 26;\r\n" +
                    "        }\r\n" +
                    "        if (iplocationsHeight + 26 < maxBlockHeight) {\r\n" +
                    "            rest -= iplocationsHeight + 26;\r\n" +
                    "        }\r\n" +
                    "        if (assetstatesHeight + 26 < maxBlockHeight) {\r\n" +
                    "            rest -= assetstatesHeight + 26;\r\n" +
                    "        }\r\n" +
                    "        if (dyngroupsmenuHeight + 26 < maxBlockHeight) {\r\n" +
                    "            rest -= dyngroupsmenuHeight + 26;\r\n" +
                    "        }\r\n\r\n" +
                    "        var computedHeight = (rest / tooBigCount) - 26;\r\n" +
                    "        if (assetgroupsHeight + 26 > maxBlockHeight) {\r\n" +
                    "            if (computedHeight < assetgroupsHeight) {\r\n" +
                    "                $('#assetGroupsMenu').css({ 'height': computedHeight + 'px', 'overflow-y': 'scroll' });\r\n" +
                    "            } else {\r\n" +
                    "                $('#assetGroupsMenu').css({ 'height': assetgroupsHeight + 'px' });\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "        if (iplocationsHeight + 26 > maxBlockHeight) {\r\n" +
                    "            if (computedHeight < iplocationsHeight) {\r\n" +
                    "                $('#ipLocationsMenu').css({ 'height': computedHeight + 'px', 'overflow-y': 'scroll' });\r\n" +
                    "            }else {\r\n" +
                    "                $('#ipLocationsMenu').css({ 'height': iplocationsHeight + 'px' });\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "        if (assetstatesHeight + 26 > maxBlockHeight) {\r\n" +
                    "            if (computedHeight < assetstatesHeight) {\r\n" +
                    "                $('#assetStatesMenu').css({ 'height': computedHeight + 'px', 'overflow-y': 'scroll' });\r\n" +
                    "            }else {\r\n" +
                    "                $('#assetStatesMenu').css({ 'height': assetstatesHeight + 'px' });\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "        if (dyngroupsmenuHeight + 26 > maxBlockHeight) {\r\n" +
                    "            if(computedHeight < dyngroupsmenuHeight) {\r\n" +
                    "                $('#dynGroupsMenu').css({ 'height': computedHeight  + 'px', 'overflow-y': 'scroll' });\r\n" +
                    "            }else {\r\n" +
                    "                $('#dynGroupsMenu').css({ 'height': dyngroupsmenuHeight + 'px'});\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "             \r\n" +
                    "    }\r\n" +
                    "             \r\n" +
                    "    var scrolltop = $(window).scrollTop();\r\n" +
                    "    $(document).on('scroll', window, function(e) {\r\n" +
                    "        $(window).scrollTop(scrolltop);\r\n" +
                    "    });\r\n" +
                    "             \r\n" +
                    "        $(div).unbind('mouseenter mouseleave');\r\n" +
                    "        div.hover(function (parameters) { }, function (parameters) {\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"background-color\", \"\");\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n" +
                    "            $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n" +
                    "            div.hide();\r\n" +
                    "            $(document).off('scroll');\r\n" +
                    "        });\r\n" +
                    "    }, function () { }); // out\r\n" +
                    "    $(\"body\").unbind('mouseenter mouseleave');\r\n" +
                    "    $(\"body\").hover(function (parameters) { }, function (parameters) { // hover out of page\r\n" +
                    "        if (div == undefined) return;\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"background-color\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n" +
                    "        div.hide();\r\n" +
                    "        $(document).off('scroll');\r\n" +
                    "    });\r\n" +
                    "    $(\".hidem\").unbind('mouseenter mouseleave');\r\n" +
                    "    $(\".hidem\").hover(function (parameters) {\r\n" +
                    "        if (div == undefined) return;\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"background-color\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n" +
                    "        div.hide();\r\n" +
                    "        $(document).off('scroll');\r\n" +
                    "    }, function (parameters) {\r\n" +
                    "    });\r\n" +
                    "         \r\n" +
                    "    $(\".menuitemstext\").unbind('mouseenter mouseleave');\r\n" +
                    "    $(\".menuitemstext\").hover(function (parameters) {\r\n" +
                    "            \r\n" +
                    "    }, function (parameters) {\r\n" +
                    "        if (div == undefined) return;\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"background-color\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n" +
                    "        div.hide();\r\n" +
                    "        $(document).off('scroll');\r\n" +
                    "    });\r\n\r\n\r\n" +
                    "    if(window.bannershown)\r\n" +
                    "    {\r\n" +
                    "        $.get('");
            @__w.Write(LS.General.PathPrefix());
            // When window.bannershown is set, the file named by window.banner is fetched from
            // customdata and shown in a confirmation dialog. Accepting posts bannershown, and
            // declining logs the user out through login.aspx with lo=1.
            @__w.Write("customdata/' + window.banner, function(data) {\r\n" +
                    "            CustomConfirmdialog(data, function(conf) {\r\n" +
                    "                if (conf) {\r\n" +
                    "                    $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=bannershown');\r\n" +
                    "                } else window.location = '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("login.aspx?lo=1';\r\n" +
                    "            }, '");
            // The dialog's last argument is '3' when the current user's CustomAuth is set and '2'
            // otherwise.
            @__w.Write(LS.User.Current().CustomAuth ? "3" : "2");
            // Array indexOf and Object.keys are added only where missing; heartbeat relies on
            // Object.keys. The indexOf shim truncates the start index toward zero, counts a
            // negative start from the end and compares with strict equality, returning -1 when
            // nothing matches. For example, a start of -2 on a length of 5 begins at index 3.
            @__w.Write("');\r\n" +
                    "        });\r\n" +
                    "    }\r\n\r\n" +
                    "         \r\n" +
                    "    //Add indexOf function to Array object in IE7 & IE8\r\n" +
                    "    if (!Array.prototype.indexOf)\r\n" +
                    "    {\r\n" +
                    "        Array.prototype.indexOf = function(elt /*, from*/)\r\n" +
                    "        {\r\n" +
                    "        var len = this.length >>> 0;\r\n\r\n" +
                    "        var from = Number(arguments[1]) || 0;\r\n" +
                    "        from = (from < 0)\r\n" +
                    "                ? Math.ceil(from)\r\n" +
                    "                : Math.floor(from);\r\n" +
                    "        if (from < 0)\r\n" +
                    "            from += len;\r\n\r\n" +
                    "        for (; from < len; from++)\r\n" +
                    "        {\r\n" +
                    "            if (from in this &&\r\n" +
                    "                this[from] === elt)\r\n" +
                    "            return from;\r\n" +
                    "        }\r\n" +
                    "        return -1;\r\n" +
                    "        };\r\n" +
                    "    }\r\n" +
                    "         \r\n" +
                    "    //Add keys function to object in IE7 & IE8\r\n" +
                    "    if (!Object.keys) {\r\n" +
                    "        Object.keys = function(obj) {\r\n" +
                    "        var keys = [];\r\n\r\n" +
                    "        for (var i in obj) {\r\n" +
                    "            if (obj.hasOwnProperty(i)) {\r\n" +
                    "            keys.push(i);\r\n" +
                    "            }\r\n" +
                    "        }\r\n\r\n" +
                    "        return keys;\r\n" +
                    "        };\r\n" +
                    "}\r\n\r\n" +
                    "Visibility.change(function (e, state) {\r\n" +
                    "    window.isActive = 'visible' == Visibility.state();\r\n" +
                    "    if(window.isActive) {\r\n" +
                    "        heartbeat();\r\n" +
                    "    }\r\n" +
                    "});\r\n" +
                    "            \r\n" +
                    "    setInterval(function () {\r\n" +
                    "    heartbeat();\r\n" +
                    "    }, 60000);\r\n\r\n\r\n" +
                    "    notificationsListDisplay();\r\n" +
                    "    notificationsInit();\r\n\r\n" +
                    "    //datepicker translated\r\n" +
                    "    $.datepicker.setDefaults($.datepicker.regional[\"variable\"]);\r\n" +
                    "});\r\n" +
                    "// END DOC READY\r\n\r\n" +
                    "function showDeprecatedBrowserWarning() {\r\n" +
                    "    Standardpopup(window.pathPrefix + 'globalActions.aspx?action=browserdeprecation', 'Browser Not Supported', function() {\r\n" +
                    "        $.post(window.pathPrefix + 'globalActions.aspx?action=browserdeprecationshown')\r\n" +
                    "    }, 1000);\r\n" +
                    "}\r\n\r\n" +
                    "function showDeprecatedBrowserError() {\r\n" +
                    "    Standardpopup(window.pathPrefix + 'globalActions.aspx?action=browsernotsupported', 'Browser Not Supported', function() {}, 1000);\r\n" +
                    "}\r\n\r\n" +
                    "function setCookie(c_name,value,exdays)\r\n" +
                    "{\r\n" +
                    "    var exdate=new Date();\r\n" +
                    "    exdate.setDate(exdate.getDate() + exdays);\r\n" +
                    "    var c_value=escape(value) + ((exdays==null) ? \"\" : \"; expires=\"+exdate.toUTCString());\r\n" +
                    "    document.cookie=c_name + \"=\" + c_value + \"");
            // A visibility change updates window.isActive and runs heartbeat at once when the tab
            // becomes visible, and a timer runs it every 60 seconds as well. setCookie escapes the
            // value and sets an expiry exdays days ahead, or none when exdays is null. It appends
            // ; secure when this script itself was requested over HTTPS.
            @__w.Write(Request.IsSecureConnection ? "; secure" : "");
            // getCookie splits document.cookie on semicolons, trims each name and returns the
            // unescaped value of the first match, or undefined. The reports filter waits 500 ms
            // after the last keystroke, then shows only rows whose second cell contains the text,
            // case-insensitively, through the custom :Contains selector. Empty text shows every
            // row. A resize clears the three menu-sizing flags and hides the user box, and one
            // resize is fired at load.
            @__w.Write("\";\r\n" +
                    "}\r\n" +
                    "function getCookie(c_name)\r\n" +
                    "{\r\n" +
                    "    var i,x,y,ARRcookies=document.cookie.split(\";\");\r\n" +
                    "    for (i=0;i<ARRcookies.length;i++)\r\n" +
                    "    {\r\n" +
                    "        x=ARRcookies[i].substr(0,ARRcookies[i].indexOf(\"=\"));\r\n" +
                    "        y=ARRcookies[i].substr(ARRcookies[i].indexOf(\"=\")+1);\r\n" +
                    "        x=x.replace(/^\\s+|\\s+$/g,\"\");\r\n" +
                    "        if (x==c_name)\r\n" +
                    "        {\r\n" +
                    "            return unescape(y);\r\n" +
                    "        }\r\n" +
                    "    }\r\n" +
                    "                 \r\n" +
                    "}\r\n" +
                    "     \r\n" +
                    "// reports filter\r\n" +
                    "$(document).on('keyup', '#mainreportssearch', function () {\r\n" +
                    "    clearTimeout(window.timeout);\r\n" +
                    "    window.timeout = setTimeout(function () { getReportsMain(); }, 500);\r\n" +
                    "});\r\n" +
                    "    \r\n" +
                    "function getReportsMain() {\r\n" +
                    "    var search = $('#mainreportssearch').val();\r\n" +
                    "    if(search == '') $(\"#mainreports tbody tr\").show();\r\n" +
                    "    else {\r\n" +
                    "        $(\"#mainreports tbody tr\").hide();\r\n" +
                    "        $(\"#mainreports tbody tr td:nth-child(2):Contains('\" + search + \"')\").parent().show();\r\n" +
                    "    }\r\n" +
                    "}\r\n" +
                    "    \r\n" +
                    "jQuery.expr[':'].Contains = function (a, i, m) {\r\n" +
                    "    return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n" +
                    "};\r\n" +
                    "    \r\n" +
                    "if(/chrome/.test(navigator.userAgent.toLowerCase())) $('#mainreportssearch a').css('display', 'inline-block');\r\n" +
                    "     \r\n" +
                    "// menu reset\r\n" +
                    "$(window).resize(function() {\r\n" +
                    "    menucalculated = false;\r\n" +
                    "    menucalculated2 = false;\r\n" +
                    "    dashmenucalculated = false;\r\n" +
                    "    $(\"#userdetailsdiv\").hide();\r\n" +
                    "});\r\n" +
                    "$(window).resize();\r\n\r\n" +
                    "        \r\n" +
                    "        function heartbeat() {\r\n" +
                    "        if (window.isActive) {\r\n" +
                    "            ");
            // The heartbeat body depends on the viewer. Agents and configurators fetch a JSON
            // snapshot from RefreshCache.aspx and rebuild their panels from it, while everyone
            // else only pings SessionHeartbeat.ashx. An inactive tab sends just the ping in every
            // case.
            if (Request["agent"] == "1" || Request["canconfigure"] == "1") {
                @__w.Write("\r\n            $.getJSON('");
                @__w.Write(LS.General.PathPrefix());
                // The snapshot fields read below are Notifications, Unassigned, TabTicketCount,
                // EventReminders, ScanServerNotifications, AboveAssetLimit,
                // Above10PercentOfAssetLimitMargin, DsCloudConfig and BuildingIndex. The
                // agent-only part uses the first four.
                @__w.Write("helpdesk/RefreshCache.aspx', function(data) {\r\n" +
                        "                    ");
                // Agents also get notification, unassigned-ticket, filter-tab and event-reminder
                // rendering. Configurators who are not agents go straight to the scan server
                // section.
                if (Request["agent"] == "1") {
                    // The notification list's scroll position is saved before its rows are removed
                    // and restored after the rebuild, so a poll does not move the list.
                    @__w.Write("\r\n\r\n" +
                            "                    /* notifications */\r\n" +
                            "                    var notificationScrollPosition = $('#notificationsdiv').scrollTop();\r\n" +
                            "                    $('#notificationsdiv table tbody tr').remove();\r\n" +
                            "                    var lastdate = '';\r\n" +
                            "                    var text;\r\n" +
                            "                    var curu = '");
                    // The current user's id is HTML-encoded into a script literal and used to
                    // recognise that user's own entries in the feed.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserId));
                    // Notifications are copied into an array and sorted newest first by Date.
                    // Walking that order, an entry by the current user puts its ticket on the
                    // ignore list, so it and every older entry for the same ticket are skipped.
                    // For example, with ticket 7 changed at 10:00 by someone else and at 11:00 by
                    // the current user, the 11:00 entry is met first and hides both. Rows stop
                    // being added after 200, though the loop still visits the rest.
                    @__w.Write("';\r\n" +
                            "                    var ignore = new Array();\r\n" +
                            "                    var notificationCount;\r\n" +
                            "                    \r\n" +
                            "                    var sortedNotifiations = new Array();\r\n" +
                            "                    $.each(data.Notifications, function () {       \r\n" +
                            "                        sortedNotifiations.push(this);\r\n" +
                            "                    });\r\n" +
                            "                    sortedNotifiations.sort(function(a, b) {return Date.parse(new Date(b.Date)) - Date.parse(new Date(a.Date))});\r\n" +
                            "                    \r\n" +
                            "                    var count = 1;\r\n" +
                            "                    $.each(sortedNotifiations, function() {\r\n" +
                            "                        if(count > 200) return true;\r\n" +
                            "                        if ($.inArray(this.TicketID, ignore) != -1) {\r\n" +
                            "                            return true;\r\n" +
                            "                        }\r\n" +
                            "                        if (this.UserID == curu) {\r\n" +
                            "                            ignore.push(this.TicketID);\r\n" +
                            "                            return true;\r\n" +
                            "                        }\r\n" +
                            "                        var tr;\r\n" +
                            "                        tr = $('<tr class=\"popup\" rel=\"hdi||' + this.TicketID + '\" data-tid=\"' + this.TicketID + '\"><td valign=\"top\"><img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    // Each row is a popup trigger whose rel is hdi|| plus the ticket id. Its first
                    // cell holds a bell image with hidden visibility, which still takes up space,
                    // and a tick image with class notificationcheck that clears the notification.
                    @__w.Write("images/notification.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px 7px;\"\\/><\\/td><\\/tr>');\r\n" +
                            "                        text = '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    // The link cell shows #id and the subject with single quotes stripped, then
                    // the history line from makeTicketHistoryItem. An element with class
                    // notificationhistoryid holds the history id, which the clear and clear-all
                    // handlers read back.
                    @__w.Write("helpdesk/Ticket.aspx?tid=' + this.TicketID + '\"><div><b class=\"notificationtitle\" style=\"margin-bottom: 4px;\";>#' + this.TicketID + ': ' + this.Subject.replace( /'/g , '') + '<\\/b><\\/div><div>';\r\n" +
                            "                        text += makeTicketHistoryItem(this.TypeID, this.Action, this.ActionName, this.Type, this.IconColor, '', '', this.RuleName);\r\n" +
                            "                        text += '<\\/div><div class=\"notificationhistoryid\">' + this.HistoryID + '<\\/div>';\r\n\r\n" +
                            "                        tr.append(text + '<div>' + ((this.TypeID == historyType.DispatcherRuleApplied ? '' : ' ' + htmlEncode('");
                    // Translations are requested already encoded for JavaScript because they sit
                    // inside single-quoted literals. htmlEncode then runs in the browser before
                    // the text enters markup.
                    @__w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
                    // The by-name line is left out for dispatcher-rule entries. lastdate stays
                    // empty throughout this loop, so each row formats its own Date with the user's
                    // date-time format.
                    @__w.Write("') + ' <b>' + this.Name + '<\\/b>') + '<\\/div><div style=\"font-size: 11px;\">@' + (lastdate == '' ? $.dateFormat.date(this.Date, \"");
                    @__w.Write(LS.User.Current().DateTimeFormat);
                    // The badge counts every notification in the snapshot, not just the up to 200
                    // rows shown. With none, the badge is hidden and a translated no-notifications
                    // row is added, and the bell icon source is reset either way.
                    @__w.Write("\") : lastdate) + '<\\/div><\\/a><\\/td>') + '<\\/div>');\r\n" +
                            "                        $('#notificationsdiv table tbody').append(tr);\r\n" +
                            "                        count++;\r\n" +
                            "                    });\r\n\r\n" +
                            "                    $('#notificationsdiv').scrollTop(notificationScrollPosition);\r\n" +
                            "                    notificationCount = Object.keys(data.Notifications).length;\r\n" +
                            "                    $('#notifications span').html(notificationCount > 0 ? notificationCount : '');\r\n" +
                            "                    if (notificationCount > 0) $('#notifications span').show();\r\n" +
                            "                    else {\r\n" +
                            "                        $('#notifications span').hide();\r\n" +
                            "                        $('#notificationsdiv table tbody').append('<tr><td style=\"padding-left:5px\">' + htmlEncode('");
                    @__w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.JavaScript));
                    @__w.Write("') + '.<\\/td><\\/tr>');\r\n" +
                            "                    }\r\n" +
                            "                    \r\n" +
                            "                    \r\n" +
                            "                    $('#notifications > a img').attr('src', '");
                    @__w.Write(LS.General.PathPrefix());
                    // Unassigned tickets are built as one HTML string. Each row has a star icon,
                    // the linked #id and subject, the type icon with the type name escaped through
                    // a detached div, the formatted date, and a narrow bar in the ticket's
                    // priority colour.
                    @__w.Write("images/notification.png');\r\n\r\n" +
                            "                    /* unassigned */\r\n" +
                            "                    var table = '<div><table cellpadding=\"1\" style=\"width: 100%;\"><tbody>';\r\n" +
                            "                    $.each(data.Unassigned, function(key, value) {\r\n" +
                            "                        table += '<tr class=\"popup\" rel=\"hdi||' + this.TicketID + '\" data-tid=\"' + this.TicketID + '\"><td valign=\"top\"><img style=\"margin: 1px 7px 7px;\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/full-star.png\" alt=\"New\"\\/><\\/td>';\r\n" +
                            "                        table += '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("helpdesk/Ticket.aspx?tid=' + this.TicketID + '\"><b style=\"width: 100%;\">#' + this.TicketID + ': ' + this.Subject + '<\\/b>';\r\n" +
                            "                        table += '<div style=\"margin-top: 5px; color:' + this.TypeColor + ';\"><img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("helpdesk/icons/' + this.Icon + '\"\\/>&nbsp;' + $('<div/>').text(this.TypeName).html() + '<\\/div>';\r\n" +
                            "                        table += '<div style=\"font-size: 11px; margin-top: 5px;\">@' + $.dateFormat.date(this.Date, \"");
                    @__w.Write(LS.User.Current().DateTimeFormat);
                    // The old unassigned list is replaced whole after its scroll position is
                    // saved. With tickets present, the badge shows the count and its container
                    // widens to 20 pixels. With none, it narrows to 11 and a translated
                    // no-new-tickets row ends the table.
                    @__w.Write("\") + '<\\/div><\\/a><\\/td>';\r\n" +
                            "                        table += '<td height=\"100%\"><div style=\"min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ' + this.Priority.Color + '; color: ' + this.Priority.Color + '; margin: 0px;\">.<\\/div><\\/td><\\/tr>';\r\n" +
                            "                    });\r\n\r\n" +
                            "                    var unassignedScrollPosition = $('#unassignedticketsdiv div').scrollTop();\r\n" +
                            "                    $('#unassignedticketsdiv div').remove();\r\n" +
                            "                    $('#unassignedtickets span').html(Object.keys(data.Unassigned).length > 0 ? Object.keys(data.Unassigned).length : '');\r\n" +
                            "                    if (Object.keys(data.Unassigned).length > 0) {\r\n" +
                            "                        $('#unassignedtickets').width(20);\r\n" +
                            "                        $('#unassignedtickets span').show();\r\n" +
                            "                    } else {\r\n" +
                            "                        $('#unassignedtickets').width(11);\r\n" +
                            "                        $('#unassignedtickets span').hide();\r\n" +
                            "                        table += '<tr><td>' + htmlEncode('");
                    @__w.Write(LS.Tr.Do("No new tickets", LS.Tr.TranslationEncoding.JavaScript));
                    @__w.Write("') + '.<\\/td><\\/tr>';\r\n" +
                            "                    }\r\n" +
                            "                    $('#unassignedticketsdiv').append(table + '<\\/tbody><\\/table><\\/div>');\r\n" +
                            "                    $('#unassignedticketsdiv div').scrollTop(unassignedScrollPosition);\r\n" +
                            "                    $('#unassignedtickets > a img').attr('src', '");
                    @__w.Write(LS.General.PathPrefix());
                    // Tab counts arrive as an object keyed by tab id and are split into pairs as
                    // text. For example, {"12":3,"15":0} is stringified, loses its quotes and
                    // braces to become 12:3,15:0, and splits into ['12','3'] and ['15','0']. For
                    // each tab present on the page, a count span is appended unless the tab is
                    // selected, or an existing span's text is replaced.
                    @__w.Write("images/full-star.png');\r\n\r\n\r\n" +
                            "                    /* filtertabs */\r\n" +
                            "                    data.TabTicketCount = JSON.stringify(data.TabTicketCount).replace( /\\\"/g , '').replace('{', '').replace('}', '').split(',');\r\n" +
                            "                    for (var i = 0; i < data.TabTicketCount.length; i++) {\r\n" +
                            "                        data.TabTicketCount[i] = data.TabTicketCount[i].split(':');\r\n" +
                            "                        if ($('#filtertab' + data.TabTicketCount[i][0]).length > 0) {\r\n" +
                            "                            if ($('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').length == 0) {\r\n" +
                            "                                if (!$('#filtertab' + data.TabTicketCount[i][0]).parent().hasClass('selectedtab')) $('#filtertab' + data.TabTicketCount[i][0]).append('<span class=\"otherfilteramount\"> (' + data.TabTicketCount[i][1] + ')</span>');\r\n" +
                            "                            }\r\n" +
                            "                            else {\r\n" +
                            "                                $('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').html('(' + data.TabTicketCount[i][1] + ')');\r\n" +
                            "                            }\r\n" +
                            "                        }\r\n" +
                            "                    }\r\n\r\n" +
                            "                    if (!eventsOpen) {\r\n" +
                            "                        /* events */\r\n" +
                            "                        $('#eventremindersdiv table tr').remove();\r\n" +
                            "                        if (data.EventReminders.length == 0) {\r\n" +
                            "                            eventsOpen = false;\r\n" +
                            "                        } else $('#eventreminders').css('visibility', '');\r\n\r\n" +
                            "                        var nextDateFormat;\r\n" +
                            "                        for (var j = 0; j < data.EventReminders.length; j++) {\r\n" +
                            "                            \r\n" +
                            "                            if(data.EventReminders[j].Event.IsAllDay) {\r\n" +
                            "                                nextDateFormat = '");
                    // Reminders are rebuilt only while no dropdown is open, since a click on any
                    // header icon sets eventsOpen, so a user working in the list is not disturbed.
                    // Rows are cleared first and the icon is made visible when any reminder
                    // exists. All-day events use the user's date-only moment format and others the
                    // date-time format.
                    @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.Date, false, true, false));
                    @__w.Write("';\r\n" +
                            "                            }else {\r\n" +
                            "                                nextDateFormat = '");
                    @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTime, false, true, false));
                    // A reminder whose ReminderTypes contain 0 is classed reminder, otherwise
                    // eventInfo. Unless the types contain 4 or 5, the row is a calendar popup
                    // trigger with rel cal|| plus the event id. With 4 or 5 it becomes a
                    // removedevent row with a default cursor, a white background and no link
                    // around its content.
                    @__w.Write("';\r\n" +
                            "                            }\r\n" +
                            "                            \r\n" +
                            "                            var reminderOrInfo = $.inArray(0, data.EventReminders[j].ReminderTypes) != -1 ? 'reminder' : 'eventInfo';\r\n" +
                            "                            var event = '<tr title=\"' + htmlEncode(data.EventReminders[j].Event.Title) + '\" ';\r\n" +
                            "                            if($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += 'class=\"popup eventRow '+reminderOrInfo+'\" data-id=\"' + data.EventReminders[j].Event.EventID + '\" rel=\"cal||' + data.EventReminders[j].Event.EventID + '\"';\r\n" +
                            "                            else event += 'class=\"removedevent eventRow '+reminderOrInfo+'\" style=\"cursor: default; background-color: #ffffff;\"';\r\n" +
                            "                            event += '><td valign=\"top\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    // The icon name is images/date plus a suffix. Without type 0, the suffix is
                    // _delete when 5 is present and _edit otherwise. With type 0, it is _repeat
                    // for repeating events and nothing otherwise. Types [5] give date_delete.png,
                    // and types [0] on a repeating event give date_repeat.png.
                    @__w.Write("images/date';\r\n" +
                            "                            event += $.inArray(0, data.EventReminders[j].ReminderTypes) == -1 ? ($.inArray(5, data.EventReminders[j].ReminderTypes) != -1 ? \"_delete\" : \"_edit\") : (data.EventReminders[j].Event.IsRepeating ? \"_repeat\" : \"\");\r\n" +
                            "                            event += '.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td><td style=\"padding-right: 7px;white-space: nowrap;\">';\r\n" +
                            "                            if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) ==-1) event += '<a class=\"stoppropagation\" style=\"display: inline-block;vertical-align: middle; width: 313px;\" href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    // Linked rows open the calendar page in edit mode for the event. Rows without
                    // type 0 show the title, the start date, an optional summary, who changed the
                    // event and when, plus a tick button. Rows with type 0 show reminder controls
                    // instead.
                    @__w.Write("Calendar/Default.aspx?reid=' + data.EventReminders[j].Event.EventID + '&edit=1\">';\r\n" +
                            "                            if($.inArray(0, data.EventReminders[j].ReminderTypes) == -1) {\r\n" +
                            "                                event += '<div style=\"display: inline-block; max-width: 290px;width: 290px;vertical-align: middle\">';\r\n\r\n" +
                            "                                event += '<div><b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden;display: inline-block;\">' + htmlEncode(data.EventReminders[j].Event.Title) + '</b></div>';\r\n" +
                            "                                event += '<div style=\"max-width: 310px;\">' + (new moment(data.EventReminders[j].Event.Start).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? (' (' + htmlEncode('");
                    @__w.Write(LS.Tr.Do("all day", LS.Tr.TranslationEncoding.JavaScript));
                    @__w.Write("') + ')') : '')) + (data.EventReminders[j].Event.Summary != '' && data.EventReminders[j].Event.Summary != null ? (', ' + data.EventReminders[j].Event.Summary) : '') + '</div>';\r\n" +
                            "                                event += '<div style=\"max-width: 310px;white-space: normal\"><b style=\"color: #334499; font-weight: normal;\">';\r\n" +
                            "                                event += htmlEncode(data.EventReminders[j].ReminderTypeString) + ' ' + htmlEncode('");
                    @__w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
                    // The change line escapes ReminderTypeString and adds the translated by and
                    // the changing user's name. Its timestamp formats ChangeDate with the user's
                    // date-time moment format.
                    @__w.Write("') + ' ' + data.EventReminders[j].User.Name + '.</b>&nbsp;';\r\n" +
                            "                                event += '<b style=\"color: #334499; font-weight: normal; font-size: 11px;\">@' + new moment(data.EventReminders[j].ChangeDate).format(\"");
                    @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTime, false, true, false));
                    @__w.Write("\") + '</b>';\r\n" +
                            "                                event += '</div>';\r\n" +
                            "                                event += '</div>';\r\n" +
                            "                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';\r\n" +
                            "                                event += '<div style=\"text-align: right; width: 70px; vertical-align: middle; display: inline-block\">';\r\n" +
                            "                                event += '<b class=\"btn checkevent\" style=\"display:inline-block; margin-left: 10px;\" data-id=\"' + data.EventReminders[j].Event.EventID + '\" data-info=\"' + data.EventReminders[j].ReminderID + '\" title=\"clear\"><img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    // The tick button carries the event id in data-id and the reminder id in
                    // data-info for the checkevent handler. Type-0 rows show the occurrence Date
                    // instead of the event start, and their due text turns red once the event
                    // start lies before now.
                    @__w.Write("images/tick.png\"/></b>';\r\n" +
                            "                                event += '</div>';\r\n" +
                            "\t\t                    } else\r\n" +
                            "\t\t                    {\r\n" +
                            "                                event += '<b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;\">' + htmlEncode(data.EventReminders[j].Event.Title) + '</b>';\r\n" +
                            "                                event += '<div style=\"max-width: 300px;\">' + (new moment(data.EventReminders[j].Date).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? ' (' + htmlEncode('");
                    @__w.Write(LS.Tr.Do("all day", LS.Tr.TranslationEncoding.JavaScript));
                    // The snooze list copies the options of the hidden #snoozeselect element. The
                    // snooze and dismiss buttons carry the event id in rel for their click
                    // handlers.
                    @__w.Write("') + ')' : '')) + (data.EventReminders[j].Event.Summary != '' && data.EventReminders[j].Event.Summary != null ? (', ' + data.EventReminders[j].Event.Summary) : '') + '</div>';\r\n" +
                            "                                event += '<div style=\"max-width: 300px;' + (new moment(data.EventReminders[j].Event.Start) < new Date() ? 'color: red;' : '') + '\">' + data.EventReminders[j].DueString + '</div>';\r\n" +
                            "                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';\r\n" +
                            "                                event += '<div style=\"width: 380px;\">';\r\n" +
                            "                                event += '<select class=\"snoozeselect stylish\" style=\"width: 175px; float: left;\">' + $('#snoozeselect').clone().html() + '</select>';\r\n" +
                            "                                event += '<div style=\"margin-left: 5px; float: left;\" href=\"#\" rel=\"' + data.EventReminders[j].Event.EventID + '\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">' + $('<div/>').text('");
                    @__w.Write(LS.Tr.Do("Snooze", LS.Tr.TranslationEncoding.JavaScript));
                    @__w.Write("').html() + '</b></div>';\r\n" +
                            "                                event += '<div style=\"text-align: right; width: 88px; float: right;\">';\r\n" +
                            "                                event += '<div href=\"#\" rel=\"' + data.EventReminders[j].Event.EventID + '\" class=\"dismissevent btn\"><b style=\"font-weight: normal;\">' + $('<div/>').text('");
                    @__w.Write(LS.Tr.Do("Dismiss", LS.Tr.TranslationEncoding.JavaScript));
                    // After each row is appended, a reminder whose Date has passed loses the
                    // removableoptgroup group from its own snooze list, and the label of the group
                    // after it is cleared. When the loop ends, the badge shows the count; with
                    // none, the count is hidden, the arrow is repositioned and a No events row is
                    // added.
                    @__w.Write("').html() + '</b></div>';\r\n" +
                            "                                event += '</div>';\r\n" +
                            "                                event += '</div>';\r\n" +
                            "                            }\r\n" +
                            "                            \r\n" +
                            "                            event += '</td></tr>';\r\n" +
                            "                            \r\n" +
                            "                            $('#eventremindersdiv > div > table > tbody').append(event);\r\n" +
                            "                            if (new moment(data.EventReminders[j].Date) < new moment()) {\r\n" +
                            "                                $('#eventremindersdiv table tbody tr:last-child .removableoptgroup').next().attr('label', '');\r\n" +
                            "                                $('#eventremindersdiv table tbody tr:last-child .removableoptgroup').remove();\r\n" +
                            "                            }\r\n" +
                            "                        }\r\n" +
                            "                        $('#eventreminders span').html(data.EventReminders.length > 0 ? data.EventReminders.length : '');\r\n\r\n" +
                            "                        if (data.EventReminders.length > 0) {\r\n" +
                            "                            $('#eventreminders').css('visibility', '');\r\n" +
                            "                        }\r\n" +
                            "                        else {\r\n" +
                            "                            $('#eventreminders span').css('display', 'none');\r\n" +
                            "                            setPositionRightMenuItemArrow();\r\n" +
                            "                            $('#eventreminders tbody').append('<tr><td style=\\\"padding-left: 5px\\\">No events</td></tr>');\r\n" +
                            "                            eventsOpen = false;\r\n" +
                            "                        }\r\n" +
                            "                    }\r\n" +
                            "                    ");
                }
                // Agents and configurators both get the scan server panel. Its first paragraph is
                // kept and every other paragraph and article is removed before the categories are
                // rendered again.
                if (Request["agent"] == "1" || Request["canconfigure"] == "1") {
                    @__w.Write("\r\n" +
                            "                        /* scanserver errors */\r\n" +
                            "                        $('#scanservernotificationsdiv p').not(':first-child').remove();\r\n" +
                            "                        $('#scanservernotificationsdiv article').remove();\r\n" +
                            "    \r\n" +
                            "                        ");
                    // The license fields and the session's assetcount are joined as pid, email,
                    // licensetype, assetlimit and assetcount pairs, encoded as UTF-8 and then
                    // base64. The result is one token that is appended as data= to the upgrade
                    // link and to tracked help links.
                    System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                    byte[] strJSON = encoding.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + 
                     "&assetlimit=" + license.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]);
                    string licenseData = System.Convert.ToBase64String(strJSON);
                    // Every member of the Category and Criticality enums is enumerated on the
                    // server. The script therefore contains one unrolled block per category, and
                    // inside it one if per criticality, so adding an enum member changes the
                    // emitted script without any JavaScript edit.
                    System.Collections.Generic.IEnumerable<LS.Enums.Notification.Category> categories = System.Linq.Enumerable.Cast<LS.Enums.Notification.Category>(System.Enum.GetValues(typeof(LS.Enums.Notification.Category)));
                    System.Collections.Generic.IEnumerable<LS.Enums.Notification.Criticality> criticalities = System.Linq.Enumerable.Cast<LS.Enums.Notification.Criticality>(System.Enum.GetValues(typeof(LS.Enums.Notification.Criticality)));
                    // counter totals the alerts shown across all categories and ends up in the
                    // scan server badge. JavaScript var declarations are function-scoped, so the
                    // per-category variables below are one shared variable reassigned in each
                    // block.
                    @__w.Write("\r\n" +
                            "                            var counter = 0;\r\n" +
                            "                            ");
                    foreach (LS.Enums.Notification.Category category in categories) {
                        @__w.Write("\r\n" +
                                "                                var scanServerNotificationsToHandle = data.ScanServerNotifications.concat().filter(function(x) {\r\n" +
                                "                                    return x.Category === ");
                        // The category's integer value is written as a literal, and the block
                        // filters a copy of the notification list down to that category with
                        // strict equality.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write("; \r\n" +
                                "                                });\r\n\r\n" +
                                "                                var assetCount = data.AssetCount;\r\n" +
                                "                                        \r\n" +
                                "                                if((");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        // A category gets a header paragraph when it has notifications, or when it
                        // is category 3 and the snapshot reports AboveAssetLimit. The header
                        // starts a fresh array that the rest of the block appends to.
                        @__w.Write(" === 3 && data.AboveAssetLimit) || scanServerNotificationsToHandle.length > 0) \r\n" +
                                "                                {\r\n" +
                                "                                    var scanservernotificationstodisplay = [];\r\n" +
                                "                                    scanservernotificationstodisplay.push(\"<p style=\\\"background-color: #ffffff\\\">");
                        // GetDescription supplies the header text, which is HTML-encoded because
                        // it is placed inside markup.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription(category)));
                        @__w.Write("</p>\");\r\n" +
                                "                                }\r\n" +
                                "        \r\n" +
                                "                               if(");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        // When the asset limit is exceeded, the upgrade link ends in exceeded if
                        // Above10PercentOfAssetLimitMargin is set and in reached otherwise, and
                        // then carries the license token as data.
                        @__w.Write(" === 3 && data.AboveAssetLimit)\r\n" +
                                "                               {\r\n" +
                                "                                    var href = 'https://ralvorix.com/upgradelicense/limit'; \r\n\r\n" +
                                "                                    if(data.Above10PercentOfAssetLimitMargin)\r\n" +
                                "                                    { \r\n" +
                                "                                    href += 'exceeded';\r\n" +
                                "                                    } else{\r\n" +
                                "                                    href += 'reached';\r\n" +
                                "                                    }\r\n" +
                                "                                                    \r\n" +
                                "                                    href += '?data=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(licenseData));
                        // The asset-limit card is pushed as a list of markup pieces that are
                        // joined later. It holds an error icon, a fixed title and message, a link
                        // to the Configuration page and the upgrade link built above, each opening
                        // in a new window.
                        @__w.Write("'; \r\n\r\n" +
                                "                                    scanservernotificationstodisplay.push(\"<article style=\\\"overflow-y: auto; overflow-x: hidden;\\\">\",\r\n" +
                                "                                                                    \"<table style=\\\"border-collapse: collapse; width: 100%;\\\">\",\r\n" +
                                "                                                                    \"<tbody>\",\r\n" +
                                "                                                                    \"<table id=\\\"aboveAssetLimitTable\\\" style=\\\"background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate\\\">\",\r\n" +
                                "                                                                    \"<tr>\",\r\n" +
                                "                                                                    \"<td class=\\\"NotificationBorderError\\\">\",\r\n" +
                                "                                                                    \"<table style=\\\"width: 100%\\\">\",\r\n" +
                                "                                                                    \"<tr id=\\\"aboveassetlimitdetails\\\">\",\r\n" +
                                "                                                                    \"<td style=\\\"padding-top: 10px; padding-bottom: 10px\\\">\",\r\n" +
                                "                                                                    \"<img alt=\\\"\\\" src=\\\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/Error.png\\\" + '\\\" width=\\\"30\\\" height=\\\"30\\\" />\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"<td style=\\\"vertical-align: middle;\\\">\",\r\n" +
                                "                                                                    \"<dl>\",\r\n" +
                                "                                                                    \"<dd class=\\\"notificationTitle\\\">\",\r\n" +
                                "                                                                    \"<strong>Asset limit reached</strong>\",\r\n" +
                                "                                                                    \"</dd class=\\\"notificationDescription\\\">\",\r\n" +
                                "                                                                    \"<dd>You\\'ve reached your asset limit. To continue scanning, please upgrade your license.</dd>\",\r\n" +
                                "                                                                    \"</dl>\",\r\n" +
                                "                                                                    \"</td> \",\r\n" +
                                "                                                                    \"<td>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"<tr id=\\\"aboveassetlimitlinks\\\">\",\r\n" +
                                "                                                                    \"<td colspan=\\\"3\\\">\",\r\n" +
                                "                                                                    \"<table>\",\r\n" +
                                "                                                                    \"<tr>\",\r\n" +
                                "                                                                    \"<td>\",\r\n" +
                                "                                                                    \"<table>\",\r\n" +
                                "                                                                    \"<tr>\",\r\n" +
                                "                                                                    \"<td><a href=\\\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Configuration\\\" target=\\\"_blank\\\" class=\\\"btn\\\"></b>View license</b></a></td>\",\r\n" +
                                "                                                                    \"<td><a href=\\\"\",\r\n" +
                                "                                                                    href,\r\n" +
                                "                                                                    \"\\\" target=\\\"_blank\\\" class=\\\"btn\\\"></b>Upgrade</b></a></td>\", \r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</tbody>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</article>\");       \r\n" +
                                "                            }\r\n" +
                                "                                    \r\n" +
                                "                            if(scanServerNotificationsToHandle.length > 0)\r\n" +
                                "                            {\r\n" +
                                "                                scanservernotificationstodisplay.push(\"<article style=\\\"overflow-y: auto; overflow-x: hidden;\\\">\",\r\n" +
                                "                               \"<table style=\\\"border-collapse: collapse; width: 100%;\\\">\",\r\n" +
                                "                               \"<tbody>\");\r\n" +
                                "        \r\n" +
                                "                               for (var j = scanServerNotificationsToHandle.length - 1; j > -1; j--)  \r\n" +
                                "                               {\r\n" +
                                "                                    var notificationBorderClass = \"\";\r\n" +
                                "                                    ");
                        // For each notification in the category, taken from last to first, the
                        // chain of ifs below matches its Criticality number against every enum
                        // value. The border class becomes NotificationBorder followed by the
                        // matching member's name, and a value matching no member leaves the class
                        // empty.
                        foreach (LS.Enums.Notification.Criticality criticality in criticalities) {
                            @__w.Write("   \r\n" +
                                    "                                            if(");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((int)criticality));
                            @__w.Write(" === scanServerNotificationsToHandle[j].Criticality)\r\n" +
                                    "                                            {\r\n" +
                                    "                                            notificationBorderClass = \"NotificationBorder");
                            // HtmlEncode receives the enum itself and encodes its string form, so
                            // the member name, not its number, becomes part of the class.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(criticality));
                            @__w.Write("\";\r\n" +
                                    "                                            }\r\n" +
                                    "                                    ");
                        }
                        // Each notification card uses Icon as the image source and writes Title
                        // and FullDescription into markup, then opens a nested row for its action
                        // links.
                        @__w.Write("\r\n\r\n" +
                                "                                scanservernotificationstodisplay.push(\"<table style=\\\"background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate\\\">\",\r\n" +
                                "                                                                \"<tr>\",\r\n" +
                                "                                                                \"<td class=\",\r\n" +
                                "                                                                notificationBorderClass,\r\n" +
                                "                                                                \">\",\r\n" +
                                "                                                                \"<table style=\\\"width: 100%\\\">\",\r\n" +
                                "                                                                \"<tr id=\\\"serverErrorDetails\\\">\",\r\n" +
                                "                                                                \"<td style=\\\"padding-top: 10px; padding-bottom: 10px\\\">\",\r\n" +
                                "                                                                \"<img alt=\\\"\\\" src=\\\"\",\r\n" +
                                "                                                                scanServerNotificationsToHandle[j].Icon,\r\n" +
                                "                                                                \"\\\" width=\\\"30\\\" height=\\\"30\\\" />\",\r\n" +
                                "                                                                \"</td>\",\r\n" +
                                "                                                                \"<td  style=\\\"vertical-align: middle;\\\">\",\r\n" +
                                "                                                                \"<dl>\",\r\n" +
                                "                                                                \"<dd class=\\\"notificationTitle\\\">\",\r\n" +
                                "                                                                \"<strong>\",\r\n" +
                                "                                                                scanServerNotificationsToHandle[j].Title,\r\n" +
                                "                                                                \"</strong>\",\r\n" +
                                "                                                                \"</dd>\",\r\n" +
                                "                                                                \"<dd class=\\\"notificationDescription\\\">\",\r\n" +
                                "                                                                scanServerNotificationsToHandle[j].FullDescription,  \r\n" +
                                "                                                                \"</dd>\",\r\n" +
                                "                                                                \"</dl>\",\r\n" +
                                "                                                                \"</td> \",\r\n" +
                                "                                                                \"<td>\",\r\n" +
                                "                                                                \"</td>\",\r\n" +
                                "                                                                \"</tr>\",\r\n" +
                                "                                                                \"<tr id=\\\"serverErrorLinks\\\">\",\r\n" +
                                "                                                                \"<td colspan=\\\"3\\\">\",\r\n" +
                                "                                                                \"<table>\",\r\n" +
                                "                                                                \"<tr>\",\r\n" +
                                "                                                                \"<td>\",\r\n" +
                                "                                                                \"<table>\",\r\n" +
                                "                                                                \"<tr>\");\r\n" +
                                "                                    \r\n" +
                                "                                if (scanServerNotificationsToHandle[j].KbUrl != \"\" && scanServerNotificationsToHandle[j].KbUrl != null)\r\n" +
                                "                                {\r\n" +
                                "                                    var href = scanServerNotificationsToHandle[j].KbUrl;\r\n" +
                                "                                    if(scanServerNotificationsToHandle[j].Tracking)\r\n" +
                                "                                    { \r\n" +
                                "                                        href += '?data=");
                        // A More info button appears when KbUrl is neither empty nor null, with
                        // the license token appended as ?data= when Tracking is set. A View config
                        // button appears when MenuUrl is neither empty nor null, and both open in
                        // a new window.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(licenseData));
                        @__w.Write("' ; \r\n" +
                                "                                    }\r\n" +
                                "                                        scanservernotificationstodisplay.push(\"<td><a href=\\\"\", href, \"\\\" target=\\\"_blank\\\" class=\\\"btn\\\"><b>More info</b></a></td>\");\r\n" +
                                "                                    }\r\n\r\n" +
                                "                                    if (scanServerNotificationsToHandle[j].MenuUrl != \"\" && scanServerNotificationsToHandle[j].MenuUrl != null)\r\n" +
                                "                                    {\r\n" +
                                "                                        scanservernotificationstodisplay.push(\"<td><a href=\\\"\", scanServerNotificationsToHandle[j].MenuUrl, \"\\\" target=\\\"_blank\\\" class=\\\"btn\\\"><b>View config</b></a></td>\");\r\n" +
                                "                                    } \r\n" +
                                "                                        scanservernotificationstodisplay.push(\"</tr>\",\r\n" +
                                "                                                                        \"</table>\",\r\n" +
                                "                                                                        \"</td>\",\r\n" +
                                "                                                                        \"</tr>\",\r\n" +
                                "                                                                        \"</table>\",\r\n" +
                                "                                                                        \"</td>\",\r\n" +
                                "                                                                        \"</tr>\",\r\n" +
                                "                                                                        \"</table>\",\r\n" +
                                "                                                                        \"</td>\",\r\n" +
                                "                                                                        \"</tr>\",\r\n" +
                                "                                                                        \"</table>\");\r\n" +
                                "                                }\r\n" +
                                "                                scanservernotificationstodisplay.push(\"</tbody>\",\r\n" +
                                "                                                               \"</table>\",\r\n" +
                                "                                                               \"</article>\");\r\n" +
                                "                            }\r\n" +
                                "                                    \r\n" +
                                "                            if(");
                        // Category 4 adds a configuration error card when the first DsCloudConfig
                        // entry's Status is in CloudConfigurationErrorStatuses. If the category
                        // already has notifications, the card joins their array and an empty
                        // string stands in for the header. Otherwise a fresh array starts with a
                        // header paragraph whose id is cloudConfigErrorNotificationHeader.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 4 && data.DsCloudConfig != null && data.DsCloudConfig.length > 0 && data.DsCloudConfig[0] != null && CloudConfigurationErrorStatuses.includes(data.DsCloudConfig[0][\"Status\"]))\r\n" +
                                "                               {\r\n" +
                                "                                    var scanservernotificationstodisplay = scanServerNotificationsToHandle.length > 0 ? scanservernotificationstodisplay : [];\r\n" +
                                "                                    scanservernotificationstodisplay.push(scanServerNotificationsToHandle.length > 0 ? \"\" : \"<p id=\\\"cloudConfigErrorNotificationHeader\\\" style=\\\"background-color: #ffffff\\\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription(category)));
                        @__w.Write("</p>\",\r\n" +
                                "                                                                    \"<article style=\\\"overflow-y: auto; overflow-x: hidden;\\\">\",\r\n" +
                                "                                                                    \"<table style=\\\"border-collapse: collapse; width: 100%;\\\">\",\r\n" +
                                "                                                                    \"<tbody>\",\r\n" +
                                "                                                                    \"<table style=\\\"background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate\\\">\",\r\n" +
                                "                                                                    \"<tr>\",\r\n" +
                                "                                                                    \"<td class=\\\"NotificationBorderError\\\">\",\r\n" +
                                "                                                                    \"<table style=\\\"width: 100%\\\">\",\r\n" +
                                "                                                                    \"<tr id=\\\"cloudConfigErrorDetails\\\">\",\r\n" +
                                "                                                                    \"<td style=\\\"padding-top: 10px; padding-bottom: 10px\\\">\",\r\n" +
                                "                                                                    \"<img alt=\\\"\\\" src=\\\"");
                        @__w.Write(LS.General.PathPrefix());
                        // The card's text is the entry's FeedbackMessage with 'ERROR: ' removed
                        // once, because String.replace with a string pattern replaces only the
                        // first occurrence.
                        @__w.Write("images/Error.png\\\" + '\\\" width=\\\"30\\\" height=\\\"30\\\" />\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"<td style=\\\"vertical-align: middle;\\\">\",\r\n" +
                                "                                                                    \"<dl>\",\r\n" +
                                "                                                                    \"<dd class=\\\"notificationTitle\\\">\",\r\n" +
                                "                                                                    \"<strong>Configuration Error</strong>\",\r\n" +
                                "                                                                    \"</dd>\",\r\n" +
                                "                                                                    \"<dd class=\\\"notificationDescription\\\">\",\r\n" +
                                "                                                                    data.DsCloudConfig[0][\"FeedbackMessage\"].replace(\"ERROR: \", \"\"),\r\n" +
                                "                                                                    \"</dd>\",\r\n" +
                                "                                                                    \"</dl>\",\r\n" +
                                "                                                                    \"</td> \",\r\n" +
                                "                                                                    \"<td>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"<tr id=\\\"cloudConfigErrorLinks\\\">\",\r\n" +
                                "                                                                    \"<td colspan=\\\"3\\\">\",\r\n" +
                                "                                                                    \"<table>\",\r\n" +
                                "                                                                    \"<tr>\",\r\n" +
                                "                                                                    \"<td>\",\r\n" +
                                "                                                                    \"<table>\",\r\n" +
                                "                                                                    \"<tr>\",\r\n" +
                                "                                                                    \"<td><a href=\\\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Configuration\\\\");
                        // CloudPlatformPage is appended after the Configuration segment to form
                        // the View config link, HTML-encoded inside the script literal.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));
                        @__w.Write("\\\" target=\\\"_blank\\\" class=\\\"btn\\\"><b>View config</b></a></td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</td>\",\r\n" +
                                "                                                                    \"</tr>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</tbody>\",\r\n" +
                                "                                                                    \"</table>\",\r\n" +
                                "                                                                    \"</article>\");    \r\n" +
                                "                            }\r\n\r\n" +
                                "                            if((");
                        // A category's collected markup is appended only when at least one of its
                        // three conditions held. Because of this, an array left over from an
                        // earlier category is never appended a second time.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 3 && data.AboveAssetLimit) || scanServerNotificationsToHandle.length > 0\r\n" +
                                "                                || (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 4 && data.DsCloudConfig != null && data.DsCloudConfig.length > 0 && data.DsCloudConfig[0] != null && CloudConfigurationErrorStatuses.includes(data.DsCloudConfig[0][\"Status\"]))) \r\n" +
                                "                            {\r\n" +
                                "                                $('#scanservernotificationsdiv').append(scanservernotificationstodisplay.join(\"\"));\r\n" +
                                "            \r\n" +
                                "                                if((");
                        // counter gains one for the asset-limit or configuration-error card and
                        // one per notification. For example, category 3 above the limit with two
                        // notifications adds 3.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 3 && data.AboveAssetLimit) || (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 4 && data.DsCloudConfig != null && data.DsCloudConfig.length > 0 && data.DsCloudConfig[0] != null && CloudConfigurationErrorStatuses.includes(data.DsCloudConfig[0][\"Status\"])))\r\n" +
                                "                                {\r\n" +
                                "                                    counter++;\r\n" +
                                "                                }\r\n" +
                                "            \r\n" +
                                "                                if(scanServerNotificationsToHandle.length > 0) \r\n" +
                                "                                {\r\n" +
                                "                                    counter += scanServerNotificationsToHandle.length;\r\n" +
                                "                                }\r\n" +
                                "                            }\r\n" +
                                "                        ");
                    }
                    // After all categories, counter is written into the second child of the first
                    // child of #scanservernotifications. The icon shows when notifications exist,
                    // a license or cloud error table is present, the limit is exceeded or
                    // DsCloudConfig has entries. Without notifications, every paragraph except the
                    // two special headers is hidden.
                    @__w.Write("\r\n\r\n" +
                            "                        if(document.getElementById('scanservernotifications') != null)\r\n" +
                            "                        {\r\n" +
                            "                            document.getElementById('scanservernotifications').children[0].children[1].innerHTML = counter;\r\n" +
                            "                        }\r\n\r\n" +
                            "                        if(data.ScanServerNotifications.length > 0 || $('table#licenseErrorNotification').length > 0 || $('table#cloudConfigErrorNotification').length > 0 || data.AboveAssetLimit  || data.DsCloudConfig.length > 0) \r\n" +
                            "                        {\r\n" +
                            "                            $('#scanservernotifications').css('display', 'inline-block');\r\n" +
                            "                        }\r\n" +
                            "                        else \r\n" +
                            "                        {\r\n" +
                            "                            $('#scanservernotifications').css('display', 'none');\r\n" +
                            "                        }\r\n" +
                            "                        if(data.ScanServerNotifications.length > 0) \r\n" +
                            "                        {\r\n" +
                            "                            $('#scanservernotifications p').show();\r\n" +
                            "                        }\r\n" +
                            "                        else \r\n" +
                            "                        {\r\n" +
                            "                            $('#scanservernotifications p:not(#licenseErrorNotificationHeader):not(#cloudConfigErrorNotificationHeader)').hide();\r\n" +
                            "                        }\r\n" +
                            "                        var userwidth = $('#userdetails').prev().width();\r\n" +
                            "                    ");
                }
                // For both roles, the .buildingindex indicator follows BuildingIndex, and the
                // dropdown arrows are repositioned after the rebuild.
                @__w.Write("\r\n\r\n" +
                        "                    if (data.BuildingIndex) \r\n" +
                        "                    {\r\n" +
                        "                        $('.buildingindex').show();\r\n" +
                        "                    }\r\n" +
                        "                    else \r\n" +
                        "                    {\r\n" +
                        "                        $('.buildingindex').hide();\r\n" +
                        "                    }\r\n\r\n" +
                        "                    notificationsListDisplay();\r\n" +
                        "            });\r\n" +
                        "            ");
            }
            else {
                // Users who are neither agents nor configurators only keep their session alive on
                // each heartbeat.
                @__w.Write("\r\n                $.get('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/SessionHeartbeat.ashx');\r\n            ");
            }
            // An inactive tab only pings the session heartbeat, so background tabs keep the
            // session without rebuilding any panel.
            @__w.Write("\r\n        }\r\n        else $.get('");
            @__w.Write(LS.General.PathPrefix());
            // Clicking any of the five header icons toggles the element whose id is the
            // container's id plus div; for example, #notifications opens #notificationsdiv.
            // Opening sets eventsOpen, clears the span inside the box and caps the box at the
            // smaller of window height and 500, minus 10. The inner list is capped at the smaller
            // of window height and 470, minus 40, so an 800-pixel window gives 490 and 430.
            @__w.Write("helpdesk/SessionHeartbeat.ashx');\r\n" +
                    "}\r\n\r\n" +
                    "\t$(document).on('click', '#notifications > a, #scanservernotifications > a, #unassignedtickets > a, #eventreminders > a, #licensewarnings > a', function(e) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        var id = '#' + $(this).parent().attr('id') + 'div';\r\n" +
                    "        if($(this).parent().find(id).css('display') == 'none') {\r\n" +
                    "            eventsOpen = true;\r\n" +
                    "            $(this).parent().find(id).show();\r\n" +
                    "            $(id + ' span').html('');\r\n" +
                    "            $(id).css('max-height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');\r\n" +
                    "            $(id).css('*height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');\r\n" +
                    "            $(id + ' > div').css('max-height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');\r\n" +
                    "            $(id + ' > div').css('*height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');\r\n" +
                    "            if ($.browser.msie && ($.browser.version < 8)) {\r\n" +
                    "                $('#notificationsdiv').css('overflow', 'hidden');\r\n" +
                    "            }\r\n" +
                    "            if(id == '#notificationsdiv') $.post('");
            // Opening the notifications box tells the server the notifications were checked.
            @__w.Write(LS.General.PathPrefix());
            // A click outside an icon's container and outside any .stoppropagation element closes
            // that icon's box. Closing the reminders box also clears eventsOpen, so the next
            // heartbeat may rebuild the reminders.
            @__w.Write("helpdesk/helpdeskactions.aspx?action=notificationschecked');\r\n" +
                    "        }\r\n" +
                    "        else {\r\n" +
                    "            eventsOpen = false;\r\n" +
                    "            $(this).parent().find(id).hide();\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "    \r\n" +
                    "$(document).on('click', function(e) {\r\n" +
                    "    if ($(e.target).parents(\"#notifications\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $('#notificationsdiv').hide();\r\n" +
                    "    if ($(e.target).parents(\"#unassignedtickets\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $('#unassignedticketsdiv').hide();\r\n" +
                    "    if ($(e.target).parents(\"#eventreminders\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) {\r\n" +
                    "        eventsOpen = false;\r\n" +
                    "        $('#eventremindersdiv').hide();\r\n" +
                    "    }\r\n" +
                    "    if ($(e.target).parents(\"#scanservernotifications\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $('#scanservernotifications div').hide();\r\n" +
                    "    if ($(e.target).parents(\"#licensewarnings\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $('#licensewarnings > div').hide();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('mouseover', '.notificationcheck', function(e) {\r\n" +
                    "    $(this).css({ '-ms-transform': 'scale(1.1,1.1)', '-webkit-transform': 'scale(1.1,1.1)', 'transform': 'scale(1.1,1.1)' });\r\n" +
                    "});\r\n" +
                    "$(document).on('mouseout', '.notificationcheck', function(e) {\r\n" +
                    "    $(this).css({ '-ms-transform': 'scale(1,1)', '-webkit-transform': 'scale(1,1)', 'transform': 'scale(1,1)' });\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('click', '#notificationsdiv table tr td:nth-child(1)', function(e) {\r\n" +
                    "    e.stopPropagation();\r\n" +
                    "});\r\n" +
                    "$(document).on('click', '.notificationcheck', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    e.stopPropagation();\r\n" +
                    "    var element = $(this);\r\n" +
                    "    var id = '';\r\n" +
                    "    element.parent().parent().find('.notificationhistoryid').each(function() {\r\n" +
                    "        id += $(this).html();\r\n" +
                    "    });\r\n" +
                    "    element.parent().parent().remove();\r\n" +
                    "    $('#hvr').remove();\r\n" +
                    "    $('#load').hide();          //remove hover info\r\n" +
                    "        \r\n" +
                    "    $.post('");
            // Clearing one notification joins every history id text in its row, removes the row
            // and any hover info at once, then posts the id. The JSON reply's AddedRows[0] is the
            // new count; at zero the badge and box are hidden.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checknotification', { id: id }, function(data) {\r\n" +
                    "        data = JSON.parse(data);\r\n" +
                    "        if (!data.Error) {\r\n" +
                    "            var notificationCount  = data.AddedRows[0];\r\n" +
                    "            $('#notifications span').html(notificationCount > 0 ? notificationCount : '');\r\n" +
                    "            if(notificationCount <= 0) {\r\n" +
                    "                $('#notifications span').hide();\r\n" +
                    "                $('#notificationsdiv').hide();\r\n" +
                    "            }\r\n" +
                    "            $('#notifications > a img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/notification.png');\r\n" +
                    "            $('#notificationsdiv').prev().find('span').html(notificationCount);\r\n" +
                    "        }\r\n\r\n" +
                    "    });\r\n" +
                    "});\r\n" +
                    "    \r\n" +
                    "$(document).on('click', '#ticketsearchbtninmenu', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    if($('#ticketsearchinmenu').val()[0] == '#' && $.isNumeric($('#ticketsearchinmenu').val().substring(1, $('#ticketsearchinmenu').val().length))) {\r\n" +
                    "        var srchlnk = '");
            @__w.Write(LS.General.PathPrefix());
            // The menu ticket search jumps straight to a ticket when the text is # followed by a
            // number, so #123 opens ticket 123. Otherwise the text with % and * removed must be
            // longer than two characters; ab*% leaves ab and fails. Valid text is HTML-escaped
            // through a detached div, then URI-encoded for Tickets.aspx.
            @__w.Write("helpdesk/ticket.aspx?tid=' + $('#ticketsearchinmenu').val().substring(1, $('#ticketsearchinmenu').val().length);\r\n" +
                    "        window.location = srchlnk;\r\n" +
                    "    }\r\n" +
                    "    else if($('#ticketsearchinmenu').val().replace(/[%*]/g,'').length > 2) {\r\n" +
                    "        var srchlnk = '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?srch=' + encodeURIComponent($('<div/>').text($('#ticketsearchinmenu').val()).html());\r\n" +
                    "        window.location = srchlnk;\r\n" +
                    "    }\r\n" +
                    "    else {\r\n" +
                    "        if ($('#ticketsearchinmenu').val().length > 0) {\r\n" +
                    "            $('#ticketsearcherrinmenu').text('");
            // Input that is too short shows a translated not-enough-characters message and empty
            // input shows a translated empty message. Either message fades out over five seconds.
            @__w.Write(LS.Tr.Do("Not enough characters", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write("!');\r\n" +
                    "        } else {\r\n" +
                    "            $('#ticketsearcherrinmenu').text('");
            @__w.Write(LS.Tr.Do("Empty", LS.Tr.TranslationEncoding.JavaScript));
            // Enter in either menu search box runs the same path as its button. The knowledge base
            // search needs at least three characters and otherwise shows a 3-letter minimum
            // message that fades over five seconds.
            @__w.Write("!');\r\n" +
                    "        }\r\n" +
                    "        $('#ticketsearcherrinmenu').show();\r\n" +
                    "        $('#ticketsearcherrinmenu').fadeOut(5000, function () {$('#ticketsearcherrinmenu').hide();});\r\n" +
                    "    }\r\n" +
                    "});\r\n" +
                    "    \r\n" +
                    "$(document).on('keypress', '#ticketsearchinmenu', function(e) {\r\n" +
                    "    if (e.which == 13) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        $('#ticketsearchbtninmenu').trigger('click');\r\n" +
                    "    }\r\n" +
                    "});\r\n" +
                    "    \r\n" +
                    "$(document).on('click', '#kbsearchinmenubtn', function (e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    doKBSearch();\r\n" +
                    "});\r\n" +
                    "$(document).on('keypress', '#kbsearchinmenu', function(e) {\r\n" +
                    "    if (e.which == 13) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        doKBSearch();\r\n" +
                    "    }\r\n" +
                    "}); \r\n" +
                    "function doKBSearch() {\r\n" +
                    "    if($('#kbsearchinmenu').val().length < 3) {\r\n" +
                    "        $('#kbsearchinmenuerr').html('3-letter minimum');\r\n" +
                    "        $('#kbsearchinmenuerr').show();\r\n" +
                    "        $('#kbsearchinmenuerr').fadeOut(5000, function () {$('#kbsearchinmenuerr').hide();});\r\n" +
                    "    }\r\n" +
                    "    else {\r\n" +
                    "        $('#kbsearchinmenuerr').html('<img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/spinnerSmall.gif\"/>');\r\n" +
                    "        $('#kbsearchinmenuerr').show();\r\n" +
                    "        $.post('");
            @__w.Write(LS.General.PathPrefix());
            // A valid knowledge base search is first stored on the server through setkbsearch,
            // with the text HTML-escaped and URI-encoded. A spinner shows while waiting. Only
            // after that post succeeds does the browser open the search results with srch=1, and a
            // failure shows the response text in an error alert.
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch', \r\n" +
                    "        {\r\n" +
                    "            search: encodeURIComponent($('<div/>').text($('#kbsearchinmenu').val()).html())\r\n" +
                    "        }).done( function(msg) { \r\n" +
                    "                window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // Holding the mouse within 35 pixels of the left edge or 30 of the right edge, between
            // 40 and 70 pixels from the top, scrolls the menu bar, unless a mouse button is down.
            // movemenu hides open boxes and shifts the bar's margin by 3 pixels every 45 ms while
            // its last or first item still extends past that edge. It stops rescheduling once
            // menuscroll returns to 0.
            @__w.Write("Knowledgebase/Default.aspx?srch=1';\r\n" +
                    "        }).fail( function(xhr, textStatus, errorThrown) {\r\n" +
                    "            CustomAlert(xhr.responseText, 'Error', 'error');\r\n" +
                    "        });\r\n" +
                    "    }\r\n" +
                    "}\r\n" +
                    "    \r\n" +
                    "var down = false;\r\n" +
                    "$(document).mousedown(function() {\r\n" +
                    "    down = true;\r\n" +
                    "}).mouseup(function() {\r\n" +
                    "    down = false;  \r\n" +
                    "});\r\n" +
                    "$(document).mousemove(function(e){\r\n" +
                    "    if(down) menuscroll = 0;\r\n" +
                    "    else if(e.pageX < 35 && e.pageY > 40 && e.pageY < 70) menuscroll = -1;\r\n" +
                    "    else if($(window).width() > e.pageX && ($(window).width() - e.pageX) < 30 && e.pageY > 40 && e.pageY < 70) menuscroll = 1;\r\n" +
                    "    else menuscroll = 0;\r\n" +
                    "    if(menuscroll == 1 || menuscroll == -1) movemenu();\r\n" +
                    "});\r\n" +
                    "$('#mainlsmenu').mouseout(function() {\r\n" +
                    "    menuscroll = 0;\r\n" +
                    "});\r\n" +
                    "            \r\n" +
                    "function movemenu() {\r\n" +
                    "    $('.menubox').hide();\r\n" +
                    "    if(menuscroll == 1 && $('#mainlsmenu li:last').offset().left + $('#mainlsmenu li:last').width() > $(window).width()) {\r\n" +
                    "        $('#mainlsmenu').css('margin-left', parseInt($('#mainlsmenu').css('margin-left')) - 3 + 'px');\r\n" +
                    "    }\r\n" +
                    "    else if(menuscroll == -1 && $('#mainlsmenu li:first-child').offset().left < 0) {\r\n" +
                    "        $('#mainlsmenu').css('margin-left', parseInt($('#mainlsmenu').css('margin-left')) + 3 + 'px');\r\n" +
                    "    }\r\n" +
                    "    if(menuscroll == 1 || menuscroll == -1) setTimeout(movemenu, 45);\r\n" +
                    "}\r\n" +
                    "  \r\n\r\n" +
                    "    $(document).on('click', '.snoozeevent', function(e) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        e.stopPropagation();\r\n" +
                    "        var id = $(this).attr('rel');\r\n" +
                    "        var min = $(this).prev().val();\r\n" +
                    "        $('.snoozeevent[rel=\"' + id + '\"]').closest('tr').remove();\r\n" +
                    "        $('#load').hide();              //remove hover info\r\n" +
                    "        setEventsAmount();\r\n" +
                    "        $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Snoozing removes the reminder row at once, recounts with setEventsAmount, then posts
            // the event id with the minutes chosen in the select just before the button.
            // Dismissing posts only the event id and recounts after posting.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=snoozeevent', {eid:id, min:min});\r\n" +
                    "        return false;\r\n" +
                    "    });\r\n\r\n" +
                    "    $(document).on('click', '.dismissevent', function(e) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        e.stopPropagation();\r\n" +
                    "        var id = $(this).attr('rel');\r\n" +
                    "        $('.dismissevent[rel=\"' + id + '\"]').closest('tr').remove();\r\n" +
                    "        $('#load').hide();              //remove hover info\r\n" +
                    "        $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Clicks inside a reminder's select are stopped so the outside-click handler does not
            // close the box. setEventsAmount counts the remaining rows for the badge; with none,
            // it hides the count, repositions the arrow and adds a No events row.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=dismissevent', {eid:id});\r\n" +
                    "        setEventsAmount();\r\n" +
                    "        return false;\r\n" +
                    "    });\r\n\r\n" +
                    "     $(document).on('click', '#eventremindersdiv select', function(e) {\r\n" +
                    "         e.stopPropagation();\r\n" +
                    "         e.preventDefault();\r\n" +
                    "    });\r\n\r\n" +
                    "function setEventsAmount() {\r\n" +
                    "    $('#eventreminders span').html($('#eventremindersdiv > div > table > tbody > tr').length > 0 ? $('#eventremindersdiv > div > table > tbody > tr').length : '');\r\n" +
                    "    if($('#eventremindersdiv > div > table > tbody > tr').length > 0) $('#eventreminders').css('visibility', '');\r\n" +
                    "    else {\r\n" +
                    "        $('#eventreminders span').css('display', 'none');\r\n" +
                    "        setPositionRightMenuItemArrow();\r\n" +
                    "        $('#eventreminders tbody').append('<tr><td style=\\\"padding-left: 5px\\\">No events</td></tr>');\r\n" +
                    "    }\r\n" +
                    "}\r\n\r\n" +
                    "function setPositionRightMenuItemArrow() {\r\n" +
                    "    var userwidth = $('#userdetails').prev().width();\r\n" +
                    "    $('#eventremindersdiv .rightmenuitemarrow').css({'right': userwidth + 109 + 'px'});\r\n" +
                    "    $('#notificationsdiv .rightmenuitemarrow').css({'right': userwidth + 153 - (");
            // The arrows under the reminder, notification and unassigned boxes are placed from the
            // width of the element before #userdetails. With customheader=1 no correction is
            // subtracted, otherwise 10 and 20 pixels. For a width of 100, the notification arrow
            // sits 243 pixels from the right, or 253 with a custom header.
            @__w.Write(Request["customheader"] == "1" ? 0 : 10);
            @__w.Write(") + 'px'});\r\n" +
                    "    $('#unassignedticketsdiv .rightmenuitemarrow').css({'right' : userwidth + 214 - (");
            @__w.Write(Request["customheader"] == "1" ? 0 : 20);
            // Dragging buttons, images not marked draggable, and the next and previous buttons is
            // cancelled by returning false. Knowledge base menu links enlarge their dot from 7 to
            // 9 pixels while hovered, and #cloudTab takes the dark highlight used by open menu
            // tabs.
            @__w.Write(") + 'px'});\r\n" +
                    "}\r\n\r\n" +
                    "$(document).on('dragstart', '.btn, img:not(.ui-draggable):not(.draggable), .nextbtn, .prevbtn', function() {\r\n" +
                    "    return false;\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('mouseover', '#kbmenutbl a', function() {\r\n" +
                    "    $(this).parent().parent().find('.kbmenudot').css({ 'width': '9px', 'height': '9px' });\r\n" +
                    "});\r\n" +
                    "$(document).on('mouseout', '#kbmenutbl a', function() {\r\n" +
                    "    $(this).parent().parent().find('.kbmenudot').css({ 'width': '7px', 'height': '7px' });\r\n" +
                    "});\r\n" +
                    "                        \r\n" +
                    "$(document).on('mouseenter', '#cloudTab', function(e) {\r\n" +
                    "    $(\"#cloudTab\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                    "});\r\n" +
                    "$(document).on('mouseleave', '#cloudTab', function(e) {\r\n" +
                    "    $(\"#cloudTab\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                    "});\r\n\r\n");
            // The flyout submenus below are emitted only when servers exceeds 1. int.Parse throws
            // when that value is absent or not an integer, so the request loading this script must
            // supply it. The email alerts flyout opens upward, with its top at the item's top
            // minus its own height plus 20.
            if (int.Parse(Request["servers"]) > 1) {
                // Every flyout follows one pattern. Entering its menu item cancels a pending hide
                // and places the table 12 pixels, or 5 for scanning and radar flyouts, to the
                // right of the item, level with it. If the combined width of its tables plus 5
                // would pass the window edge, it flips to the item's left, takes the left class
                // and hides its pointer. Leaving the item hides it after 200 ms for server logs
                // and 100 ms for the others. Entering the flyout cancels that timer and keeps the
                // parent box open.
                @__w.Write("\r\n" +
                        "        $(document).on('mouseenter', '.serverlogmenuitem', function(e) {\r\n" +
                        "            clearTimeout(window.serverlogtimeout);\r\n" +
                        "            var left = $(this).offset().left + $(this).width() + 12;\r\n" +
                        "            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n" +
                        "            $('#serverlogstbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#serveroptionstbl').hide();\r\n" +
                        "            $('#serverlogstbl').show();\r\n" +
                        "            $('#serverlogstbl').removeClass();\r\n" +
                        "            var fullwidth = 0;\r\n" +
                        "            $('#serverlogstbl table').each(function() {\r\n" +
                        "                fullwidth += parseInt($(this).width());\r\n" +
                        "            });\r\n" +
                        "            if (left + fullwidth + 5 > $(window).width()) {\r\n" +
                        "                $('#serverlogstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });\r\n" +
                        "                $('#serverlogstbl').addClass('serverlogstblleft');\r\n" +
                        "                $('#serverlogstbl div').hide();\r\n" +
                        "            } else {\r\n" +
                        "                $('#serverlogstbl').addClass('serverlogstblright');\r\n" +
                        "                $('#serverlogstbl div').show();\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '.serverlogmenuitem', function(e) {\r\n" +
                        "            window.serverlogtimeout = setTimeout(function() {\r\n" +
                        "                $('#serverlogstbl').hide();\r\n" +
                        "                $('#serverlogstbl').css('left', '-999px;');\r\n" +
                        "            }, 200);\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseenter', '#serverlogstbl', function(e) {\r\n" +
                        "            clearTimeout(window.serverlogtimeout);\r\n" +
                        "            $(\"#configmenubox\").show();\r\n" +
                        "            $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '#serverlogstbl', function(e) {\r\n" +
                        "                $('#serverlogstbl').hide();\r\n" +
                        "                $('#serverlogstbl').css('left', '-999px;');\r\n" +
                        "                $(\"#configmenubox\").hide();\r\n" +
                        "                $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                        "        });\r\n\r\n\r\n" +
                        "        $(document).on('mouseenter', '.serveroptionsmenuitem', function(e) {\r\n" +
                        "            clearTimeout(window.serveroptionstimeout);\r\n" +
                        "            var left = $(this).offset().left + $(this).width() + 12;\r\n" +
                        "            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n" +
                        "            $('#serveroptionstbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#serverlogstbl').hide();\r\n" +
                        "            $('#serveroptionstbl').show();\r\n" +
                        "            $('#serveroptionstbl').removeClass();\r\n" +
                        "            var fullwidth = 0;\r\n" +
                        "            $('#serveroptionstbl table').each(function() {\r\n" +
                        "                fullwidth += parseInt($(this).width());\r\n" +
                        "            });\r\n" +
                        "            if (left + fullwidth + 5 > $(window).width()) {\r\n" +
                        "                $('#serveroptionstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });\r\n" +
                        "                $('#serveroptionstbl').addClass('serverlogstblleft');\r\n" +
                        "                $('#serveroptionstbl div').hide();\r\n" +
                        "            } else {\r\n" +
                        "                $('#serveroptionstbl').addClass('serverlogstblright');\r\n" +
                        "                $('#serveroptionstbl div').show();\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '.serveroptionsmenuitem', function(e) {\r\n" +
                        "            window.serveroptionstimeout = setTimeout(function() {\r\n" +
                        "                $('#serveroptionstbl').hide();\r\n" +
                        "                $('#serveroptionstbl').css('left', '-999px;');\r\n" +
                        "            }, 100);\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseenter', '#serveroptionstbl', function(e) {\r\n" +
                        "            clearTimeout(window.serveroptionstimeout);\r\n" +
                        "            $(\"#configmenubox\").show();\r\n" +
                        "            $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '#serveroptionstbl', function(e) {\r\n" +
                        "                $('#serveroptionstbl').hide();\r\n" +
                        "                $('#serveroptionstbl').css('left', '-999px;');\r\n" +
                        "                $(\"#configmenubox\").hide();\r\n" +
                        "                $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                        "        });\r\n" +
                        "         \r\n" +
                        "                                    \r\n\r\n" +
                        "        $(document).on('mouseenter', '.scanningtargetsmenuitem', function(e) {\r\n" +
                        "            clearTimeout(window.scanningtargetstimeout);\r\n" +
                        "            var left = $(this).offset().left + $(this).width() + 5;\r\n" +
                        "            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n" +
                        "            $('#scanningtargetstbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#scanningtargetstbl').show();\r\n" +
                        "            $('#scanningtargetstbl').removeClass();\r\n" +
                        "            var fullwidth = 0;\r\n" +
                        "            $('#scanningtargetstbl table').each(function() {\r\n" +
                        "                fullwidth += parseInt($(this).width());\r\n" +
                        "            });\r\n" +
                        "            if (left + fullwidth + 5 > $(window).width()) {\r\n" +
                        "                $('#scanningtargetstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });\r\n" +
                        "                $('#scanningtargetstbl').addClass('serverlogstblleft');\r\n" +
                        "                $('#scanningtargetstbl div').hide();\r\n" +
                        "            } else {\r\n" +
                        "                $('#scanningtargetstbl').addClass('serverlogstblright');\r\n" +
                        "                $('#scanningtargetstbl div').show();\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '.scanningtargetsmenuitem', function(e) {\r\n" +
                        "            window.scanningtargetstimeout = setTimeout(function() {\r\n" +
                        "                $('#scanningtargetstbl').hide();\r\n" +
                        "                $('#scanningtargetstbl').css('left', '-999px;');\r\n" +
                        "            }, 100);\r\n" +
                        "        });\r\n" +
                        "                                    \r\n" +
                        "         $(document).on('mouseenter', '#scanningtargetstbl', function(e) {\r\n" +
                        "            clearTimeout(window.scanningtargetstimeout);\r\n" +
                        "            $(\"#scanningmenubox\").show();\r\n" +
                        "            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '#scanningtargetstbl', function(e) {\r\n" +
                        "                $('#scanningtargetstbl').hide();\r\n" +
                        "                $('#scanningtargetstbl').css('left', '-999px;');\r\n" +
                        "                $(\"#scanningmenubox\").hide();\r\n" +
                        "                $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                        "        });\r\n" +
                        "    \r\n" +
                        "    \r\n" +
                        "    \r\n" +
                        "    \r\n" +
                        "        $(document).on('mouseenter', '.assetradarmenuitem', function(e) {\r\n" +
                        "            clearTimeout(window.assetradartimeout);\r\n" +
                        "            var left = $(this).offset().left + $(this).width() + 5;\r\n" +
                        "            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n" +
                        "            $('#assetradartbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#assetradartbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#assetradartbl').show();\r\n" +
                        "            $('#assetradartbl').removeClass();\r\n" +
                        "            var fullwidth = 0;\r\n" +
                        "            $('#assetradartbl table').each(function() {\r\n" +
                        "                fullwidth += parseInt($(this).width());\r\n" +
                        "            });\r\n" +
                        "            if (left + fullwidth + 5 > $(window).width()) {\r\n" +
                        "                $('#assetradartbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });\r\n" +
                        "                $('#assetradartbl').addClass('serverlogstblleft');\r\n" +
                        "                $('#assetradartbl div').hide();\r\n" +
                        "            } else {\r\n" +
                        "                $('#assetradartbl').addClass('serverlogstblright');\r\n" +
                        "                $('#assetradartbl div').show();\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '.assetradarmenuitem', function(e) {\r\n" +
                        "            window.assetradartimeout = setTimeout(function() {\r\n" +
                        "                $('#assetradartbl').hide();\r\n" +
                        "                $('#assetradartbl').css('left', '-999px;');\r\n" +
                        "            }, 100);\r\n" +
                        "        });\r\n" +
                        "    \r\n" +
                        "        $(document).on('mouseenter', '.assetradarlogmenuitem', function(e) {\r\n" +
                        "            clearTimeout(window.assetradarlogtimeout);\r\n" +
                        "            var left = $(this).offset().left + $(this).width() + 5;\r\n" +
                        "            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n" +
                        "            $('#assetradarlogtbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#assetradarlogtbl').css({ 'left': left + 'px', 'top': top + 'px' });\r\n" +
                        "            $('#assetradarlogtbl').show();\r\n" +
                        "            $('#assetradarlogtbl').removeClass();\r\n" +
                        "            var fullwidth = 0;\r\n" +
                        "            $('#assetradarlogtbl table').each(function() {\r\n" +
                        "                fullwidth += parseInt($(this).width());\r\n" +
                        "            });\r\n" +
                        "            if (left + fullwidth + 5 > $(window).width()) {\r\n" +
                        "                $('#assetradarlogtbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });\r\n" +
                        "                $('#assetradarlogtbl').addClass('serverlogstblleft');\r\n" +
                        "                $('#assetradarlogtbl div').hide();\r\n" +
                        "            } else {\r\n" +
                        "                $('#assetradarlogtbl').addClass('serverlogstblright');\r\n" +
                        "                $('#assetradarlogtbl div').show();\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '.assetradarlogmenuitem', function(e) {\r\n" +
                        "            window.assetradarlogtimeout = setTimeout(function() {\r\n" +
                        "                $('#assetradarlogtbl').hide();\r\n" +
                        "                $('#assetradarlogtbl').css('left', '-999px;');\r\n" +
                        "            }, 100);\r\n" +
                        "        });\r\n" +
                        "                                    \r\n" +
                        "         $(document).on('mouseenter', '#assetradartbl', function(e) {\r\n" +
                        "            clearTimeout(window.assetradartimeout);\r\n" +
                        "            $(\"#scanningmenubox\").show();\r\n" +
                        "            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '#assetradartbl', function(e) {\r\n" +
                        "            $('#assetradartbl').hide();\r\n" +
                        "            $('#assetradartbl').css('left', '-999px;');\r\n" +
                        "            $(\"#scanningmenubox\").hide();\r\n" +
                        "            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                        "        });    \r\n" +
                        "                                    \r\n" +
                        "         $(document).on('mouseenter', '#assetradarlogtbl', function(e) {\r\n" +
                        "            clearTimeout(window.assetradarlogtimeout);\r\n" +
                        "            $(\"#scanningmenubox\").show();\r\n" +
                        "            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '#assetradarlogtbl', function(e) {\r\n" +
                        "            $('#assetradarlogtbl').hide();\r\n" +
                        "            $('#assetradarlogtbl').css('left', '-999px;');\r\n" +
                        "            $(\"#scanningmenubox\").hide();\r\n" +
                        "            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                        "        });    \r\n\r\n\r\n" +
                        "        \r\n" +
                        "        \r\n" +
                        "        $(document).on('mouseenter', '.Emailalertsmenuitem', function(e) {\r\n" +
                        "            clearTimeout(window.Emailalertstimeout);\r\n" +
                        "            var left = $(this).offset().left + $(this).width() + 12;\r\n" +
                        "            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n" +
                        "            $('#Emailalertstbl').show();\r\n" +
                        "            $('#Emailalertstbl').css({ 'left': left + 'px', 'top': (top - $('#Emailalertstbl').height() + 20) + 'px' });\r\n" +
                        "            $('#Emailalertstbl').removeClass();\r\n" +
                        "            var fullwidth = 0;\r\n" +
                        "            $('#Emailalertstbl table').each(function() {\r\n" +
                        "                fullwidth += parseInt($(this).width());\r\n" +
                        "            });\r\n" +
                        "            if (left + fullwidth + 5 > $(window).width()) {\r\n" +
                        "                $('#Emailalertstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });\r\n" +
                        "                $('#Emailalertstbl').addClass('Emailalertstblleft');\r\n" +
                        "                $('#Emailalertstbl div').hide();\r\n" +
                        "            } else {\r\n" +
                        "                $('#Emailalertstbl').addClass('Emailalertstblright');\r\n" +
                        "                $('#Emailalertstbl div').show();\r\n" +
                        "            }\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '.Emailalertsmenuitem', function(e) {\r\n" +
                        "            window.Emailalertstimeout = setTimeout(function() {\r\n" +
                        "                $('#Emailalertstbl').hide();\r\n" +
                        "                $('#Emailalertstbl').css('left', '-999px;');\r\n" +
                        "            }, 100);\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseenter', '#Emailalertstbl', function(e) {\r\n" +
                        "            clearTimeout(window.Emailalertstimeout);\r\n" +
                        "            $(\"#configmenubox\").show();\r\n" +
                        "            $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n" +
                        "        });\r\n" +
                        "        $(document).on('mouseleave', '#Emailalertstbl', function(e) {\r\n" +
                        "            $('#Emailalertstbl').hide();\r\n" +
                        "            $('#Emailalertstbl').css('left', '-999px;');\r\n" +
                        "            $(\"#configmenubox\").hide();\r\n" +
                        "            $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n" +
                        "        });\r\n");
            }
            // Mousedown on #gototicket opens a dialog loaded from jumptoticket. The callback
            // parses the dialog's JSON reply, in which Emsg holds the ticket id on success and the
            // message on error. A middle-button press, which gives which 2, opens the ticket in a
            // new tab; any other button navigates there.
            @__w.Write("\r\n" +
                    "     \r\n" +
                    "$(document).on('mousedown', '#gototicket', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket', '");
            @__w.Write(LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write("', function (data) {\r\n" +
                    "        var dat = JSON.parse(data);\r\n" +
                    "        if (!dat.Error) {\r\n" +
                    "            if(e.which == 2) window.open('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=' + dat.Emsg, '_blank');\r\n" +
                    "            else window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // On error, earlier messages are cleared and the new one is shown in the dialog's
            // button pane, added to an existing .verror element or prepended as a new one, and
            // false is returned to StandardDialog. notificationsListDisplay places each header
            // box's arrow from its distance to the window's right edge.
            @__w.Write("helpdesk/ticket.aspx?tid=' + dat.Emsg;\r\n" +
                    "        }  \r\n" +
                    "        else {\r\n" +
                    "            $('.verror').html('');\r\n" +
                    "            if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + dat.Emsg + '</span>');\r\n" +
                    "            else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" data-cy=\"errormessage\" style=\"float: left;\"><span class=\"rred\">' + dat.Emsg + '</span><br></div>');\r\n" +
                    "            return false;\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "});\r\n" +
                    "     \r\n" +
                    "function notificationsListDisplay() {\r\n" +
                    "    $('#menunotifications > div').each(function() {\r\n" +
                    "        $(this).find('.rightmenuitemarrow').css({'right' : (parseInt($(window).width()) - parseInt($(this).offset().left)) - 22 + 'px'});\r\n" +
                    "        $(this).find('> div').css({'right' : 130 + 'px'});\r\n" +
                    "    });\r\n" +
                    "}\r\n" +
                    "     \r\n" +
                    "$(document).on('click', '#clearallnotifications', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    var ids = new Array();       \r\n" +
                    "    $(\"#notificationsdiv table tr\").each(function(){ids.push($(this).find(\".notificationhistoryid\").text());});\r\n" +
                    "    $.post('");
            // Clear all gathers the history id text of every notification row and posts the ids
            // comma-joined.
            @__w.Write(LS.General.PathPrefix());
            // Once the server replies, every row is removed and the badge drops by the number of
            // ids sent. A badge of 5 with 3 ids shows 2, while 3 ids against a badge of 3 hide the
            // badge and add a translated no-notifications row. heartbeat then runs at once to
            // reload the list.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications', {ids: ids.join()}, function(){\r\n" +
                    "            $('#notificationsdiv tr').remove();\r\n" +
                    "            var count = parseInt($('#notifications span').text());\r\n" +
                    "            if(count - ids.length <= 0){\r\n" +
                    "                $('#notifications span').hide();\r\n" +
                    "                $('#notificationsdiv table tbody').append('<tr><td style=\"padding-left:5px\"><div>");
            @__w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.JavaScript));
            @__w.Write(".</div><\\/td><\\/tr>');\r\n" +
                    "            }else{\r\n" +
                    "                $('#notifications span').text(count - ids.length);\r\n" +
                    "            }\r\n" +
                    "            heartbeat();                            \r\n" +
                    "    });\r\n" +
                    "    \r\n" +
                    "});\r\n" +
                    "     \r\n" +
                    "//$(document).on('click', '.stoppropagation, .notificationtitle', function(e) {\r\n" +
                    "//   e.stopPropagation();\r\n" +
                    "//   if($(this).is('a') && e.which == 1) window.location = $(this).attr('href');\r\n" +
                    "//});\r\n" +
                    "     \r\n" +
                    "//$(document).on('mousedown', '.stoppropagation, .notificationtitle', function(e) {\r\n" +
                    "//   e.stopPropagation();\r\n" +
                    "//   if($(this).is('a') && e.which == 1) window.location = $(this).attr('href');\r\n" +
                    "//});\r\n" +
                    "     \r\n" +
                    "$(document).on('click', '.checkevent', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    e.stopPropagation();\r\n" +
                    "    var id = $(this).attr('data-id');\r\n" +
                    "    var info = $(this).attr('data-info'); \r\n" +
                    "    $.post('");
            // Checking an event posts its event and reminder ids. Without waiting for the reply,
            // it removes every reminder row that has a check button for that event, drops hover
            // info and recounts the badge.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checkevent', {eid:id, iid:info});\r\n" +
                    "    $('.checkevent[data-id=\"' + id + '\"]').parents(\".eventRow\").remove();\r\n" +
                    "    $('#hvr').remove();\r\n" +
                    "    $('#load').hide();              //remove hover info\r\n" +
                    "    setEventsAmount();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('click', '#inactiveagenterror a.btn', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Closing the inactive-agent warning posts once and removes the button's parent.
            // Typing in the knowledge base box restarts a 700 ms preview timer when more than two
            // characters are entered and hides the preview otherwise. Clicking the box reopens the
            // preview only when its last table reported a positive data-amount.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror');\r\n" +
                    "    $(this).parent().remove();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('keyup', '#kbsearchinmenu', function() {\r\n" +
                    "    clearTimeout(kbsearchpr2);\r\n" +
                    "    clearTimeout(kbsearchclose2);\r\n" +
                    "    if($('#kbsearchinmenu').val().length > 2) kbsearchpr2 = setTimeout(KBSearchPreviewInMenu, 700);\r\n" +
                    "    else $('#kbsearchpreviewinmenu').hide();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('click', '#kbsearchinmenu', function() {\r\n" +
                    "    clearTimeout(kbsearchclose2);\r\n" +
                    "    if($('#kbsearchpreviewinmenu table').attr('data-amount') > 0) {\r\n" +
                    "        $('#kbsearchpreviewinmenu').css('left', $('#kbsearchinmenu').offset().left + 'px').show();\r\n" +
                    "        //kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);\r\n" +
                    "    }\r\n" +
                    "});\r\n\r\n" +
                    "function KBSearchPreviewInMenu() {\r\n" +
                    "    if(false && !kbsearchbusy2) {\r\n" +
                    "        kbsearchbusy2 = true;\r\n" +
                    "        $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=kbsearchpreview', {search: $('#kbsearchinmenu').val()}, function(data) {\r\n" +
                    "            data = JSON.parse(data);\r\n" +
                    "            if(!data.Error) {\r\n" +
                    "                var slist = '<table cellpadding=\"3\" cellspacing=\"1\" data-amount=\"' + data.AddedRows.length + '\"><tbody>';\r\n" +
                    "                for(var i = 0; i < data.AddedRows.length; i++) {\r\n" +
                    "                    slist += '<tr data-kbid=\"' + data.AddedRows[i][0] + '\"><td><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // KBSearchCloseinMenu hides the preview unless its z-index is '5', in which case it
            // checks again after five seconds. Any click whose target is not the search box hides
            // the preview.
            @__w.Write("Knowledgebase/Default.aspx?kbid=' + data.AddedRows[i][0] + '\" title=\"' + $('<div/>').html(data.AddedRows[i][1]).text() + '\">' + data.AddedRows[i][1] + '</a></td></tr>';\r\n" +
                    "                }\r\n" +
                    "                $('#kbsearchpreviewinmenu').html(slist + '</tbody></table>').css('left', $('#kbsearchinmenu').offset().left + 'px').show().find('span').css({'background':'none', 'font-weight':'bold'});\r\n" +
                    "                kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);\r\n" +
                    "            }\r\n" +
                    "            else $('#kbsearchpreviewinmenu').hide();\r\n\r\n" +
                    "            kbsearchbusy2 = false;\r\n" +
                    "        });\r\n" +
                    "    }\r\n" +
                    "}\r\n\r\n" +
                    "function KBSearchCloseinMenu() {\r\n" +
                    "    if($('#kbsearchpreviewinmenu').css('z-index') != '5') $('#kbsearchpreviewinmenu').hide();\r\n" +
                    "    else kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);\r\n" +
                    "}\r\n\r\n" +
                    "$(document).on('click', function (e) {\r\n" +
                    "    if (e.target.id != 'kbsearchinmenu') {\r\n" +
                    "        $('#kbsearchpreviewinmenu').hide();\r\n" +
                    "    }\r\n" +
                    "});\r\n" +
                    "                    \r\n" +
                    "$(document).on('click', '#closeLicenseWarning', function() {\r\n" +
                    "    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Closing the license warning bar posts hidelicensewarning and removes the bar without
            // waiting for the reply.
            @__w.Write("GlobalActions.aspx?action=hidelicensewarning');\r\n" +
                    "    $('#licenseWarningBar').remove();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('click', '.closeFeatureInfo', function() { \r\n" +
                    "    var featureId = $(this).attr('data-featureid');\r\n" +
                    "    var version = $(this).attr('data-version');\r\n" +
                    "    var thisTable = $('#newfeaturetable' + featureId);\r\n\r\n" +
                    "    $.post('");
            // Closing a feature info table posts its feature id, updates the warning counter while
            // the table is still in the page and then removes it. A server error only raises an
            // alert.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("GlobalActions.aspx?action=closefeatureinfo&featureid=' + featureId, function(data) {\r\n" +
                    "        data = JSON.parse(data);\r\n" +
                    "        if(data.Error) {\r\n" +
                    "            CustomAlert('Error', 'error', 'An error occurred');\r\n" +
                    "        }\r\n" +
                    "    }); \r\n\r\n" +
                    "    UpdateLicenseWarningCounter(thisTable);\r\n" +
                    "    thisTable.remove();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('click', '.closeLocalInstallationNotification', function() {\r\n" +
                    "    var id = $(this).attr('data-id');\r\n" +
                    "    var thisTable = $('#localInstallationNotificationTable' + id);\r\n" +
                    "                        \r\n" +
                    "    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // The local installation notice closes the same way as feature info.
            // UpdateLicenseWarningCounter subtracts one from the count text, and while some
            // warnings remain it hides the preceding title table when only another title or
            // nothing follows. Callers therefore run it before removing the table. At zero, the
            // whole #licensewarnings block goes. For example, with Title, A, Title, B, closing B
            // leaves the second title empty, so it is hidden.
            @__w.Write("GlobalActions.aspx?action=closelocalinstallationnotificationinfo&localinstallationnotificationId=' + id, function(data) {\r\n" +
                    "        data = JSON.parse(data);\r\n" +
                    "        if(data.Error) {\r\n" +
                    "            CustomAlert('Error', 'error', 'An error occurred');\r\n" +
                    "        }\r\n" +
                    "    }); \r\n" +
                    "                        \r\n" +
                    "    UpdateLicenseWarningCounter(thisTable);\r\n" +
                    "    thisTable.remove();\r\n" +
                    "});\r\n\r\n" +
                    "function UpdateLicenseWarningCounter(thisTable)\r\n" +
                    "{\r\n" +
                    "    var licenseWarningCount = $('.licenseWarningCount').text();\r\n" +
                    "    licenseWarningCount -= 1;\r\n\r\n" +
                    "    if(licenseWarningCount > 0)\r\n" +
                    "    {\r\n" +
                    "       $('.licenseWarningCount').text(licenseWarningCount);\r\n\r\n" +
                    "        var prevTable = thisTable.prev('table');\r\n" +
                    "        var nextTable = thisTable.next('table');\r\n\r\n" +
                    "        if((prevTable.attr('id').includes('Title') && nextTable.length === 0) || (prevTable.attr('id').includes('Title') && nextTable.attr('id').includes('Title')) )\r\n" +
                    "        {\r\n" +
                    "            prevTable.hide();\r\n" +
                    "        }\r\n" +
                    "    }\r\n" +
                    "    else\r\n" +
                    "    { \r\n" +
                    "        $('#licensewarnings').remove(); \r\n" +
                    "    }\r\n" +
                    "}\r\n\r\n" +
                    "$(document).on('click', '.closeAbove95Percent', function() {\r\n" +
                    "    var thisTable = $('#above95PercentTable');\r\n" +
                    "    UpdateLicenseWarningCounter(thisTable);\r\n" +
                    "    thisTable.prev('table').remove();  \r\n" +
                    "    thisTable.remove();\r\n" +
                    "});\r\n\r\n" +
                    "$(document).on('click', '.closeinfoblock', function(e) {\r\n" +
                    "    e.preventDefault();\r\n" +
                    "    var parent = $(this).closest('.infoBlock').parent();\r\n" +
                    "    $.post('");
            // Closing the above-95-percent warning updates the counter, then removes the table
            // before it and the warning itself.
            @__w.Write(LS.General.PathPrefix());
            // An info block is removed only after the server accepts closeinfoblock, which
            // receives the block id and global flag from data attributes. On error an alert is
            // shown and the block stays.
            @__w.Write("GlobalActions.aspx?action=closeinfoblock', {infoblockid: $(this).attr('data-infoblockid'), global: $(this).attr('data-global')}, function(data) {\r\n" +
                    "        data = JSON.parse(data);\r\n" +
                    "        if(data.Error) {\r\n" +
                    "            CustomAlert('Error', 'error', 'An error occurred');\r\n" +
                    "        }\r\n" +
                    "        else {\r\n" +
                    "            parent.remove();\r\n" +
                    "        }\r\n" +
                    "    });\r\n" +
                    "});\r\n\r\n");
        }
        
        /// <summary>
        /// Runs before the page renders. The base call comes first, then __BuildControlTree
        /// installs the response settings and render delegate, and the shared dependency list is
        /// attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Turns on request validation, so Request values read later while rendering, such as
            // webversion, agent and servers, are validated when accessed.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Fixed hash for this page type, replacing the base calculation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1577549909;
        }
        
        /// <summary>
        /// Hands the request to the standard page pipeline, which calls FrameworkInitialize and
        /// then renders through the delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
