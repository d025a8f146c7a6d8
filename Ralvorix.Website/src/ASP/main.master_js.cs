/*
 * Serves the master page's client script: instead of rendering controls, the page streams one long
 * JavaScript program with server values spliced in. The constructor stores the page's own path as
 * a file dependency once, in static fields shared by all instances. FrameworkInitialize switches
 * the response to text/javascript, installs the sole render delegate, attaches that dependency and
 * arms request validation, and then ProcessRequest renders. The query values agent, canconfigure,
 * servers and webversion choose which script blocks are emitted. In the browser the script runs
 * the menu dropdowns, a polling heartbeat that rebuilds the notification panels, the searches and
 * the license warnings.
 */
namespace ASP
{
    using System;
    using System.Text;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Linq;
    using System.Diagnostics;
    using LS.Extensions;
    using LS.Utility;

    /// <summary>
    ///main_master_js 的类文件
    /// </summary>
    public class js_main_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {

        /// <summary>
        /// Static flag shared by every instance of the page. It is false until the first
        /// constructor has stored the dependency object, and later instances skip that work once it
        /// is true.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the object that GetWrappedFileDependencies returned for the page's own path.
        /// FrameworkInitialize hands it back to AddWrappedFileDependencies on every request, so it
        /// has to be filled before the first FrameworkInitialize runs, and the constructor does
        /// that.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the page's app-relative path on every instance. On the first construction only, it
        /// also builds a one-element dependency list from that same path and keeps the wrapped
        /// result in the static fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_main_master_js_aspx()
        {
            string[] dependencies;
            // The same string is reused just below as the page's single file dependency, so the
            // path and the dependency list stay in step.
            this.AppRelativeVirtualPath = "~/js/main.master.js.aspx";
            if ((ASP.js_main_master_js_aspx.@__initialized == false))
            {
                // The page depends on nothing but its own .aspx source, so the array holds exactly
                // one entry.
                dependencies = new string[1];
                dependencies[0] = "~/js/main.master.js.aspx";
                ASP.js_main_master_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set after the dependency object is stored. Any instance that sees
                // true therefore also sees a filled __fileDependencies.
                ASP.js_main_master_js_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of Context.Profile. The cast throws InvalidCastException if the configured
        /// profile object is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the page from wiring handlers such as Page_Load by name. All
        /// output comes from the render delegate that __BuildControlTree installs.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Casts the running HttpApplication to global_asax. The cast throws if the application
        /// object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Turns the page into a script response. It sets the content type, the encoding and the
        /// state switches, then replaces normal control rendering with one delegate,
        /// __Render__control1. FrameworkInitialize calls it before the dependencies are attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.js_main_master_js_aspx @__ctrl)
        {
            // text/javascript makes browsers treat the response as a script even though the URL
            // ends in .aspx.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            // A script response has no form and no postback, so view state is switched off here
            // and event validation on the next line.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before any rendering, so culture-dependent formatting done
            // while the script is written follows the page's culture.
            this.InitializeCulture();
            // From here on the page renders only what __Render__control1 writes. There are no
            // child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole script in one pass. Each Write either copies literal script or inserts
        /// a server value, and C# if and foreach blocks decide which script fragments appear.
        /// Server values usually land inside JavaScript string literals whose opening and closing
        /// quotes sit in the neighbouring literal writes, so editing one Write means keeping that
        /// quote pairing with the writes around it.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // Response.Expires is counted in minutes. 10080 minutes is 60 × 24 × 7, so browsers
            // may cache the script for seven days. Because the output changes with the query
            // string, each distinct URL is cached on its own.
            Response.Expires = 10080;
            // The license record comes from the application cache. Later writes read its Status,
            // Edition, Orderedby, OrderReference and Assets without checking it, so a null result
            // would raise NullReferenceException in the middle of rendering.
            LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.LicenseStatus);
            // Opens the script with the globals that its handlers share. div holds the menu box
            // that is currently open. The three calculated flags record which classic menus are
            // already sized, and a window resize clears them. eventsOpen stops the heartbeat from
            // rebuilding an event list the user is reading. The kbsearch variables hold timer
            // handles. The ready handler turns off jQuery AJAX caching, so GET requests carry a
            // cache-busting parameter. In the deprecated-browser error path it waits 2500 ms so
            // that the dialog exists before its buttons, dragging and escape are removed.
            @__w.Write(@"

var div;
var menucalculated = false;
var menucalculated2 = false;
var dashmenucalculated = false;
var menuscroll = 0;
var shorcutignore = false;
var eventsOpen = false;
var first = true;
window.isActive = true;

var CloudConfigurationErrorStatuses = [5, 8, 9];

var kbsearchpr2 = new Object();
var kbsearchclose2 = new Object();
var kbsearchbusy2 = false;

$(document).ready(function () {
    $.ajaxSetup({ cache: false });

    if(window.ShowDeprecatedBrowerWarning){
        showDeprecatedBrowserWarning();
    }

    if(window.ShowDeprecatedBrowserError){
        showDeprecatedBrowserError();
        setTimeout(function(){ 
            $(""#DialogLoader"").dialog(""option"", ""buttons"", []);
            $(""#DialogLoader"").dialog(""option"", ""draggable"", false);
            $(""#DialogLoader"").dialog(""option"", ""closeOnEscape"", false);
            $(""#DialogLoader"").parent().find("".ui-dialog-titlebar-close"").hide();
            $(""#minwidth"").html("""");
        }, 2500); // need the timeout to make sure the dialog is initialized first before changing the options

    }

    $.get('");
            // The path prefix is written in front of every server-relative URL in the script, so
            // all requests share one base.
            @__w.Write( LS.General.PathPrefix());
            @__w.Write(@"CachedPageCheck.aspx', function(cacheResult) {
        if(cacheResult != '0') window.location = '");
            @__w.Write( LS.General.PathPrefix());
            // If CachedPageCheck answers with anything other than the text '0', the browser is
            // sent to login.aspx. The check runs on every page load that includes this script.
            @__w.Write(@"login.aspx';
    });

    if (window.updatecheck || window.sendData){
        //Upgrade ralvorix
        $.ajax({
            url: 'https://update.ralvorix.example/updatejson.aspx?state=");
            // Builds the update-check query. Each license field is URL-encoded and then
            // HTML-encoded before it goes into the single-quoted JavaScript URL. Status and
            // Edition pass through ToString first.
            @__w.Write( System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Status.ToString())));
            @__w.Write("&type=");
            @__w.Write( System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Edition.ToString())));
            @__w.Write("&orderedby=");
            @__w.Write( System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Orderedby)));
            @__w.Write("&orderref=");
            @__w.Write( System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.OrderReference)));
            // assetstate breaks out of the server-built string and is joined in the browser from
            // window.assetstate. sqlv, wserver, OS and dnet on the next writes work the same way.
            @__w.Write("&assetstate=' + window.assetstate + '&ver=");
            // The webversion query value is URL-encoded and then JavaScript-string-encoded so that
            // it fits in the single-quoted literal.
            @__w.Write( System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["webversion"])));
            // The request is JSONP with a fixed callback name, so the remote response has to call
            // callback(...). In success, data.website and data.service are the newest versions,
            // and thiss is the installed service list from window.serviceversions.
            @__w.Write("&sqlv=' + window.sqlv + '&wserver=' + window.wserver + '&OS=' + window.OS + '&dnet=' + window.DotNetVersion + '&trversion=2&callback=?',\r" +
"\n            dataType: \"jsonp\",\r\n            jsonpCallback: \'callback\',\r\n            success: funct" +
"ion(data) {\r\n        \r\n                var website = data.website;\r\n                var ser" +
"vice = data.service;\r\n                var thisw = \"");
            // Installed website version taken from the webversion query value. It is
            // JavaScript-string-encoded because it fills the double-quoted literal thisw, which is
            // compared with data.website.
            @__w.Write( System.Web.HttpUtility.JavaScriptStringEncode(Request["webversion"]));
            @__w.Write(@""";
                var thiss = window.serviceversions;
                var serviceOutDated = false;
                    
                ");
            // The upgrade prompt is emitted only for callers with canconfigure=1. The service
            // counts as outdated when version_compare(service, entry.Version) returns 1 for any
            // installed entry. The popup opens when the website is outdated and
            // IsAutoUpdateEnabled is not '1', or when any service is outdated.
            if (Request["canconfigure"] == "1")
            {
                @__w.Write("\r\n                    if(window.updatecheck) {\r\n                        $.each(" +
"thiss, function () {\r\n                            if(version_compare(service, this.V" +
"ersion) == 1) serviceOutDated = true;\r\n                        });\r\n                 " +
"\r\n                        if((window.IsAutoUpdateEnabled !== \'1\' && version_compare(w" +
"ebsite, thisw) == 1) || serviceOutDated) {\r\n                            Standardpopup(" +
"\"");
                @__w.Write( LS.General.PathPrefix());
                @__w.Write("Upgrade.aspx?action=upgrade&w=");
                // The popup URL carries the installed website version (w), the installed service
                // list as URI-encoded JSON (s) and the new versions (nw, ns). Only w is encoded on
                // the server; the others are added in the browser.
                @__w.Write( System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["webversion"])));
                @__w.Write(@"&s=""+encodeURIComponent(JSON.stringify(thiss))+""&nw=""+website + ""&ns=""+service, ""Ralvorix update detected"", undefined, 600);
                        }
                    }
                ");
            }
            // Whatever canconfigure is, every successful update check then calls Upgrade.aspx with
            // action lastupdatecheck.
            @__w.Write(" \r\n                //update last check\r\n                $.get(\"");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write(@"Upgrade.aspx?action=lastupdatecheck""");
            // The three branches exclude one another. The browser check runs only when no update
            // check or sendData is requested, and role changes show only when neither of the
            // others applies. Internet Explorer below version 8 gets the BrowserUpgrade popup
            // unless the browsercheck cookie is '0'. Ticking the checkbox stores that cookie for
            // 365 days.
            @__w.Write(@");
            }
        });
    }
    else if (window.browsercheck){      
        if($.browser.msie && ($.browser.version < 8)) {
            if (getCookie(""browsercheck"") != ""0"") {
                Standardpopup(""");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write(@"BrowserUpgrade.aspx"", ""Internet Explorer 7 not supported"", function() {
                    //if checkbox notify -> add cookie
                    if ($(""#chkbrowserupgrade"").prop(""checked"")) {
                        setCookie(""browsercheck"", ""0"", 365);
                    }
                });
            }
        }
    } 
    else if(window.showrolechanges) 
    {
        Standardpopup(""");
            @__w.Write( LS.General.PathPrefix());
            // Opens the web role changes popup.
            @__w.Write(@"WebrolesChanges.aspx"", ""Web Role Changes"");
    }

    /* Start main menu */

    $(""a#userdetails"").on(""click"", function (event) {
        event.preventDefault();


        if ($(""#userdetailsdiv"").css(""display"") == ""none"") {
            $(""#userdetailsdiv"").load(""");
            @__w.Write( LS.General.PathPrefix());
            // A click on the user details link loads usersettings.aspx into the panel and shows it
            // when the panel is hidden, and hides it otherwise. The right offset written next
            // fixes where the panel sits.
            @__w.Write("usersettings.aspx\", function (data) {\r\n                $(\"#userdetailsdiv\").css(" +
"\'right\', \'");
            // Right offset of the user details panel: 10px when UI modernization is on, 5px
            // otherwise. The number goes inside a quoted CSS value.
            @__w.Write( System.Web.HttpUtility.HtmlEncode((LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? 10 : 5)));
            // A mouseup outside the panel hides it. On horizontal scroll, navLeft and MenuTOP are
            // moved left by scrollLeft from the left they had at load. Example: MenuTOP starts at
            // left 200 and the page scrolls 50, so MenuTOP goes to 150.
            @__w.Write("px\');\r\n                $(\"#userdetailsdiv\").show();\r\n            });\r\n " +
"       } else {\r\n            $(\"#userdetailsdiv\").hide();\r\n        }\r\n             \r\n " +
"   });\r\n\r\n    //hide userdetailspopup\r\n    $(document).mouseup(function (e) {\r\n        va" +
"r container = $(\"#userdetailsdiv\");\r\n\r\n        if (container.has(e.target).length === " +
"0) {\r\n            container.hide();\r\n        }\r\n    });\r\n    var headerleft = parseIn" +
"t($(\'#MenuTOP\').css(\'left\'));\r\n    $(window).scroll(function () {\r\n        $(\'#navLeft\'" +
").css({ \'left\': 0 - $(this).scrollLeft() });\r\n        $(\'#MenuTOP\').css({ \'left\': headerl" +
"eft - $(this).scrollLeft() });\r\n\r\n    });\r\n\r\n    $(\".maindropdown\").hover(function (par" +
"ameters) {\r\n\r\n        //$(\'#kbsearchpreviewinmenu\').hide();\r\n\r\n        ");
            // With modernization on, the hover handler stops at once for dropdown items whose top
            // is more than 20px. Items wrapped onto a lower row therefore never open their box.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                @__w.Write(@"
            if($(this).position().top > 20) return;
        ");
            }
            // Before a new box opens, the previous box is hidden and its header span is reset. The
            // new box's top is the item's top plus the menu height minus 1 with modernization, or
            // minus 9 without. Example: item top 0 and menu height 50 give top 49 with
            // modernization and 41 without.
            @__w.Write(@"

        if (div != undefined) {
            $("".wspan"", div.parent()).first().css(""background-color"", """");
            $("".wspan"", div.parent()).first().css(""display"", """");
            $("".wspan"", div.parent()).first().css(""position"", """");
            $("".wspan"", div.parent()).first().css(""z-index"", ""9999"");
            div.hide();
        }
        div = $(this).find("".menubox"");
        var menuboxleft = $(this).offset().left - $(document).scrollLeft();
        div.css({'right':'0px', 'left':''});
        div.css(""top"", $(this).position().top + parseInt('");
            // The menu height is HTML-encoded into a quoted string and read back with parseInt in
            // the browser.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            @__w.Write("\') - parseInt(\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? 1 : 9)));
            // The box is measured only after it is shown. If its table would pass the window's
            // right edge it is anchored at right 0; otherwise its left is set to the item's left.
            @__w.Write("\'));\r\n        div.show();\r\n        if(menuboxleft + div.find(\'> table\').wi" +
"dth() > $(window).width()) div.css({\'right\':\'0px\', \'left\':\'\'});\r\n        else div.css" +
"({\'left\':menuboxleft, \'right\':\'\'});\r\n\r\n        $(\".wspan\", div.parent()).first().css(\"b" +
"ackground-color\", \'");
            // Highlight for the open item's header: a CSS variable with modernization, a fixed
            // dark grey otherwise.
            @__w.Write( System.Web.HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? "var(--global-neutral-30)" : "#333333"));
            @__w.Write("\');\r\n        $(\".wspan\", div.parent()).first().css(\"display\", \"block\");\r\n    " +
"    $(\".wspan\", div.parent()).first().css(\"position\", \"relative\");\r\n        $(\".wspan\"" +
", div.parent()).first().css(\"z-index\", \"9999\");\r\n\r\n        ");
            // Classic UI only. Each menu is sized once, on its first hover after load or after a
            // resize. The dashboard list gets a maximum height of window height minus 105, and
            // 20px more width when its table is taller than that, which leaves room for a
            // scrollbar. The reports list gets a height of window height minus 245.
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                // The asset menus split the height in two stages. The domain and asset type lists
                // share 2 × firstcolheights, where firstcolheights = (window height − 145 − 100)/2
                // − 5. Four blocks then share total = window height − 279. A block that fits
                // (height + 26 below a quarter of total) gives its space back, and each oversized
                // block gets an equal share minus 26. Example: window 945 gives total 666 and
                // quarter 166.5. Blocks of 100 and 50 take 126 and 76, leaving 464; blocks of 300
                // and 400 each get 464/2 − 26 = 206 and scroll.
                @__w.Write(@"

        if(!dashmenucalculated && $(this).data('type') == 'dashboard') {
            dashmenucalculated = true;
            $(this).find('.menubox table tr td div').css({'max-height': $(window).height() - 105 + 'px', 'width': $(this).find('.menubox table tr td div table').width() + ($(this).find('.menubox table tr td div table').height() > ($(window).height() - 105) ? 20 : 0) + 'px'});
                 
        }
             
        if(!menucalculated2 && $(this).data('type') == 'reports') {
            menucalculated2 = true;
            $('#reportsonmenu').css('height', $(window).height() - 245 + 'px');
        }

        if(!menucalculated && $(this).data('type') == 'assets') {
        menucalculated = true;
        // set height asset menus hwen the menu first is used
        $('.assetMenuItem').css({ 'height': 'auto', 'overflow-y': 'visible'});
        var windowheight = parseInt($(window).height()) - 145;
                 
        var firstcolheights = (windowheight - 100) / 2 - 5;
        var domains = $('#domainsMenu').height();
        var assettypes = $('#assetTypesMenu').height();
                 
        if(domains > firstcolheights) {
            var subtract = assettypes > firstcolheights ? firstcolheights : assettypes;
            subtract = 2 * firstcolheights - subtract;
            if(subtract <= domains) $('#domainsMenu').css({ 'height': subtract + 'px', 'overflow-y': 'scroll' });
        }
        if(assettypes > firstcolheights) {
            var subtract = domains > firstcolheights ? firstcolheights : domains;
            subtract = 2 * firstcolheights - subtract;
            if(subtract <= assettypes) $('#assetTypesMenu').css({ 'height': subtract + 'px', 'overflow-y': 'scroll' });
        }
                 
        var total = $(window).height() - 71 - 8- 200;  // 71 = topbar, 8= padding menu, 200= extra ruimte
        var maxBlockHeight = (total) / 4;
        var assetgroupsHeight = $('#assetGroupsMenu').height();
        var iplocationsHeight = $('#ipLocationsMenu').height();
        var assetstatesHeight = $('#assetStatesMenu').height();
        var dyngroupsmenuHeight = $('#dynGroupsMenu').height();

        var tooBigCount = 0;
        if (assetgroupsHeight + 26 > maxBlockHeight) tooBigCount++; // 26 = padding block + hoogte titel balkje
        if (iplocationsHeight + 26 > maxBlockHeight) tooBigCount++;
        if (assetstatesHeight + 26 > maxBlockHeight) tooBigCount++;
        if (dyngroupsmenuHeight + 26 > maxBlockHeight) tooBigCount++;

        var rest = total;


        if (assetgroupsHeight + 26 < maxBlockHeight) { 
            rest -= assetgroupsHeight + 26;
        }
        if (iplocationsHeight + 26 < maxBlockHeight) {
            rest -= iplocationsHeight + 26;
        }
        if (assetstatesHeight + 26 < maxBlockHeight) {
            rest -= assetstatesHeight + 26;
        }
        if (dyngroupsmenuHeight + 26 < maxBlockHeight) {
            rest -= dyngroupsmenuHeight + 26;
        }

        var computedHeight = (rest / tooBigCount) - 26;
        if (assetgroupsHeight + 26 > maxBlockHeight) {
            if (computedHeight < assetgroupsHeight) {
                $('#assetGroupsMenu').css({ 'height': computedHeight + 'px', 'overflow-y': 'scroll' });
            } else {
                $('#assetGroupsMenu').css({ 'height': assetgroupsHeight + 'px' });
            }
        }
        if (iplocationsHeight + 26 > maxBlockHeight) {
            if (computedHeight < iplocationsHeight) {
                $('#ipLocationsMenu').css({ 'height': computedHeight + 'px', 'overflow-y': 'scroll' });
            }else {
                $('#ipLocationsMenu').css({ 'height': iplocationsHeight + 'px' });
            }
        }
        if (assetstatesHeight + 26 > maxBlockHeight) {
            if (computedHeight < assetstatesHeight) {
                $('#assetStatesMenu').css({ 'height': computedHeight + 'px', 'overflow-y': 'scroll' });
            }else {
                $('#assetStatesMenu').css({ 'height': assetstatesHeight + 'px' });
            }
        }
        if (dyngroupsmenuHeight + 26 > maxBlockHeight) {
            if(computedHeight < dyngroupsmenuHeight) {
                $('#dynGroupsMenu').css({ 'height': computedHeight  + 'px', 'overflow-y': 'scroll' });
            }else {
                $('#dynGroupsMenu').css({ 'height': dyngroupsmenuHeight + 'px'});
            }
        } 
    }
    ");
            }
            else
            {
                // Modernized UI: the frames holder may be at most window height minus menu height
                // minus 30 tall. Example: window 800 and menu 50 give 720px. A box whose
                // data-minheight is larger gets its min-height cut to that maximum. The box's own
                // search input is then cleared and focused.
                @__w.Write("\r\n        var maxMenuHeight = parseInt($(window).height()) - parseInt(\'");
                @__w.Write( System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
                @__w.Write("\') - 30;\r\n        $(\'.navbar-frames-holder\').css(\'max-height\', maxMenuHeight + ");
                @__w.Write(@"'px');
        var minMenuHeight = div.attr('data-minheight');
        if(minMenuHeight !== undefined && parseInt(minMenuHeight) > maxMenuHeight) {
            div.css('min-height', maxMenuHeight);
        }
        var menuSearchInput = div.find('.left-navbar-column .navbar-search');
        if(menuSearchInput !== undefined) {
            menuSearchInput.val('');
            menuSearchInput.trigger('focus');
        }
    ");
            }
            // While a box is open, any document scroll is pushed back to the scroll position it
            // had when the box opened. That handler is removed by off('scroll') when the box
            // closes: on leaving the box or the body, on hovering .hidem, or on leaving
            // .menuitemstext. unbind runs before each hover is bound so handlers do not pile up.
            @__w.Write(@" 
             
    var scrolltop = $(window).scrollTop();
    $(document).on('scroll', window, function(e) {
        $(window).scrollTop(scrolltop);
    });
             
        $(div).unbind('mouseenter mouseleave');
        div.hover(function (parameters) { }, function (parameters) {
            $("".wspan"", div.parent()).first().css(""background-color"", """");
            $("".wspan"", div.parent()).first().css(""display"", """");
            $("".wspan"", div.parent()).first().css(""position"", """");
            $("".wspan"", div.parent()).first().css(""z-index"", ""9999"");
            div.hide();
            $(document).off('scroll');
        });
    }, function () { }); // out
    $(""body"").unbind('mouseenter mouseleave');
    $(""body"").hover(function (parameters) { }, function (parameters) { // hover out of page
        if (div == undefined) return;
        $("".wspan"", div.parent()).first().css(""background-color"", """");
        $("".wspan"", div.parent()).first().css(""display"", """");
        $("".wspan"", div.parent()).first().css(""position"", """");
        $("".wspan"", div.parent()).first().css(""z-index"", ""9999"");
        div.hide();
        $(document).off('scroll');
    });
    $("".hidem"").unbind('mouseenter mouseleave');
    $("".hidem"").hover(function (parameters) {
        if (div == undefined) return;
        $("".wspan"", div.parent()).first().css(""background-color"", """");
        $("".wspan"", div.parent()).first().css(""display"", """");
        $("".wspan"", div.parent()).first().css(""position"", """");
        $("".wspan"", div.parent()).first().css(""z-index"", ""9999"");
        div.hide();
        $(document).off('scroll');
    }, function (parameters) {
    });
         
    $("".menuitemstext"").unbind('mouseenter mouseleave');
    $("".menuitemstext"").hover(function (parameters) {
            
    }, function (parameters) {
        if (div == undefined) return;
        $("".wspan"", div.parent()).first().css(""background-color"", """");
        $("".wspan"", div.parent()).first().css(""display"", """");
        $("".wspan"", div.parent()).first().css(""position"", """");
        $("".wspan"", div.parent()).first().css(""z-index"", ""9999"");
        div.hide();
        $(document).off('scroll');
    });

    ");
            // Modernized flyout menus. Hovering a frame link shows the right column list named by
            // its data-flyoutId. data-target remembers which list is shown, so repeated mouseovers
            // on the same link skip the layout work. The list height is the menubox height minus
            // 80.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                // If the menubox's left plus 550 passes the window width, the right column becomes
                // fixed and sits left of the box at box left − column width − 16. Example: box
                // left 900, window 1280, column 300 gives left 584. Leaving a link or the column
                // hides it after 100 ms; going back into the column cancels that. Search input is
                // debounced by 500 ms, matching is case-insensitive, and Enter follows the first
                // visible link. The license popup stays for 1000 ms after the pointer leaves its
                // icon unless the pointer enters the popup.
                @__w.Write(@"
        $(document).on('mouseover', '.navbar-frame > a', function() {
            clearTimeout(window.rightColumnTimeout);
            var menubox = $(this).closest('.menubox');
            var leftColumn = menubox.find('.left-navbar-column');
            var rightColumn = menubox.find('.right-navbar-column');
            var flyoutId = $(this).attr('data-flyoutId');
            if(rightColumn.attr('data-target') !== flyoutId) {
                $('.navbar-frame > a').removeClass('active');
                rightColumn.find('> div').hide();
                var rightList = rightColumn.find('#' + flyoutId);
                rightColumn.attr('data-target', flyoutId);
                rightList.css('height', '0px');
                var listHeight = menubox.height() - 80;
                rightList.css({'height': listHeight + 'px', 'max-height': listHeight + 'px'});

                rightColumn.show();
                rightList.show();
                rightList.find('> div').show();
                rightColumn.css('width', rightColumn.width() + 'px');

                if(leftColumn.next().attr('class') === 'right-navbar-column' && (parseInt(menubox.position().left) + 550) > parseInt($(window).width())) {
                    rightColumn.css({
                        'position': 'fixed',
                        'top': menubox.css('top')+'px',
                        'left': (parseInt(menubox.position().left) - parseInt(rightColumn.width()) - 16) + 'px',
                        'border': '1px solid var(--global-neutral-30)',
                        'border-right': '1px solid var(--global-neutral-60)',
                        'box-shadow': '-15px 4px 25px rgba(176, 178, 181, 0.25)'
                    });
                    /* quickfix: setting left twice in case menubox is set to the right */
                    rightColumn.css({
                        'left': (parseInt(menubox.position().left) - parseInt(rightColumn.width()) - 16) + 'px'
                    });
                }

                $(this).addClass('active');
                rightColumn.find('.navbar-search').val('').trigger('focus');
            }
        });

        $(document).on('mouseout', '.navbar-frame > a', function() {
            var menubox = $(this).closest('.menubox');
            var rightColumn = menubox.find('.right-navbar-column');
            slowHideRightColumn(rightColumn);
        });

        $(document).on('mouseover', '.right-navbar-column', function() {
            clearTimeout(window.rightColumnTimeout);
        });

        $(document).on('mouseout', '.right-navbar-column', function() {
            slowHideRightColumn($(this));
        });

        function slowHideRightColumn(element) {
            window.rightColumnTimeout = setTimeout(
                function() {
                    $('.navbar-frame > a').removeClass('active');
                    element.removeAttr('data-target');
                    element.hide();

                    var menubox = element.closest('.menubox');
                    var possibleMainInput = menubox.find('.navbar-search');
                    if(possibleMainInput !== undefined) {
                        possibleMainInput.trigger('focus');
                    }

                    var rightColumn = menubox.find('.right-navbar-column');
                    rightColumn.css({
                        'position': '',
                        'top': '',
                        'left': '',
                        'border': '',
                        'box-shadow': 'none'
                    });
                }, 100);
        }

        $(document).on('keyup', '.navbar-search', function () {
            var element = $(this);
            clearTimeout(window.rightColumnSearch);
            window.rightColumnSearch = setTimeout(function () { rightColumnSearch(element); }, 500);
        });

        function rightColumnSearch(element) {
            var search = element.val();
            var flyoutId = element.parent().attr('data-target')
            var rightColumnList = element.parent().find('#' + flyoutId);

            if (search === '') {
                rightColumnList.find('> div').show();
            }
            else {
                rightColumnList.find('> div').hide();
                rightColumnList.find('> div:Contains(""' + search + '"")').show();
            }
        }

        $(document).on('keypress', '.navbar-search', function (e) {
            if(e.which == 13) {
                var flyoutId = $(this).parent().attr('data-target')
                var rightColumnList = $(this).parent().find('#' + flyoutId);
                var navbarSearchLinks = rightColumnList.find('> div:visible');
                if(navbarSearchLinks.length > 0) {
                    window.location = navbarSearchLinks.first().find('a').attr('href');
                }
            }
        });

        $(document).on('click', '.navbar-frame', function() {
            if($(this).find('> span').length === 0) {
                var menubox = $(this).closest('.menubox');
                var rightColumn = menubox.find('.right-navbar-column');
                var flyoutId = rightColumn.attr('data-target')
                var rightColumnList = rightColumn.find('#' + flyoutId);
                var navbarSearchLinks = rightColumnList.find('> div:visible');
                if(navbarSearchLinks.length > 0) {
                    window.location = navbarSearchLinks.first().find('a').attr('href');
                }
            }
        });

        $(document).on('mouseenter', '#TrialMessage img', function() {
            $('.menubox').hide();
            window.licensePopupHover = true;
            $('#LicensePopup').show();
        });

        $(document).on('mouseenter', '#LicensePopup', function() {
            window.licensePopupHover = true;
        });

        $(document).on('mouseleave', '#LicensePopup', function(e) {
            $('#LicensePopup').hide();
            window.licensePopupHover = false;
        });

        $(document).on('mouseleave', '#TrialMessage img', function() {
            window.licensePopupHover = false;
            setTimeout(function() {
                if(!window.licensePopupHover) {
                    $('#LicensePopup').hide();
                }
            }, 1000);
        });

        $(document).on('mousemove', '.maindropdown *', function(e) {
            var menubox = $(this).closest('.maindropdown').find('.menubox');
            if(parseInt(menubox.css('top')) !== 0) menubox.show();
        });
    ");
            }
            // When a banner is set, its text is loaded from customdata and shown in a confirm
            // dialog. Accepting posts bannershown; declining sends the user to login.aspx with
            // lo=1.
            @__w.Write(@"

    /* End main menu */

    if(window.bannershown)
    {
        $.get('");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("customdata/\' + window.banner, function(data) {\r\n            CustomConfirmdialo" +
"g(data, function(conf) {\r\n                if (conf) {\r\n                    $.post(\'");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=bannershown\');\r\n                } else window.lo" +
"cation = \'");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("login.aspx?lo=1\';\r\n            }, \'");
            // The third argument is '3' when the current user's CustomAuth is true, otherwise '2'.
            @__w.Write( LS.User.Current().CustomAuth ? "3" : "2");
            // Adds indexOf and Object.keys when the browser lacks them; indexOf accepts a negative
            // start counted from the end. A visibility change sets isActive and calls heartbeat as
            // the tab becomes visible. heartbeat also runs every 60000 ms, that is every minute.
            // setCookie turns exdays into an expiry date that many days ahead, and leaves it out
            // when exdays is null.
            @__w.Write(@"');
        });
    }

         
    //Add indexOf function to Array object in IE7 & IE8
    if (!Array.prototype.indexOf)
    {
        Array.prototype.indexOf = function(elt /*, from*/)
        {
        var len = this.length >>> 0;

        var from = Number(arguments[1]) || 0;
        from = (from < 0)
                ? Math.ceil(from)
                : Math.floor(from);
        if (from < 0)
            from += len;

        for (; from < len; from++)
        {
            if (from in this &&
                this[from] === elt)
            return from;
        }
        return -1;
        };
    }
         
    //Add keys function to object in IE7 & IE8
    if (!Object.keys) {
        Object.keys = function(obj) {
        var keys = [];

        for (var i in obj) {
            if (obj.hasOwnProperty(i)) {
            keys.push(i);
            }
        }

        return keys;
        };
}

Visibility.change(function (e, state) {
    window.isActive = 'visible' == Visibility.state();
    if(window.isActive) {
        heartbeat();
    }
});
            
    setInterval(function () {
    heartbeat();
    }, 60000);


    notificationsListDisplay();
    notificationsInit();

    //datepicker translated
    $.datepicker.setDefaults($.datepicker.regional[""variable""]);
});
// END DOC READY

function showDeprecatedBrowserWarning() {
    Standardpopup(window.pathPrefix + 'globalActions.aspx?action=browserdeprecation', 'Browser Not Supported', function() {
        $.post(window.pathPrefix + 'globalActions.aspx?action=browserdeprecationshown')
    }, 1000);
}

function showDeprecatedBrowserError() {
    Standardpopup(window.pathPrefix + 'globalActions.aspx?action=browsernotsupported', 'Browser Not Supported', function() {}, 1000);
}

function setCookie(c_name,value,exdays)
{
    var exdate=new Date();
    exdate.setDate(exdate.getDate() + exdays);
    var c_value=escape(value) + ((exdays==null) ? """" : ""; expires=""+exdate.toUTCString());
    document.cookie=c_name + ""="" + c_value + """);
            // '; secure' is appended only when this request arrived over HTTPS, so cookies written
            // by the script are then limited to secure connections.
            @__w.Write(Request.IsSecureConnection ? "; secure" : "");
            // getCookie trims each name and returns the unescaped value, or undefined when the
            // name is absent, so the browsercheck test treats a missing cookie as not '0'. The
            // reports filter waits 500 ms after the last key and matches the second column with
            // the Contains selector defined here, which compares upper-cased text. resize is
            // triggered once at load, so the menu flags start cleared.
            @__w.Write(@""";
}
function getCookie(c_name)
{
    var i,x,y,ARRcookies=document.cookie.split("";"");
    for (i=0;i<ARRcookies.length;i++)
    {
        x=ARRcookies[i].substr(0,ARRcookies[i].indexOf(""=""));
        y=ARRcookies[i].substr(ARRcookies[i].indexOf(""="")+1);
        x=x.replace(/^\s+|\s+$/g,"""");
        if (x==c_name)
        {
            return unescape(y);
        }
    }
                 
}
     
// reports filter
$(document).on('keyup', '#mainreportssearch', function () {
    clearTimeout(window.timeout);
    window.timeout = setTimeout(function () { getReportsMain(); }, 500);
});
    
function getReportsMain() {
    var search = $('#mainreportssearch').val();
    if(search == '') $(""#mainreports tbody tr"").show();
    else {
        $(""#mainreports tbody tr"").hide();
        $(""#mainreports tbody tr td:nth-child(2):Contains('"" + search + ""')"").parent().show();
    }
}
    
jQuery.expr[':'].Contains = function (a, i, m) {
    return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
};
    
if(/chrome/.test(navigator.userAgent.toLowerCase())) $('#mainreportssearch a').css('display', 'inline-block');
     
// menu reset
$(window).resize(function() {
    menucalculated = false;
    menucalculated2 = false;
    dashmenucalculated = false;
    $(""#userdetailsdiv"").hide();
});
$(window).resize();

        
        function heartbeat() {
        if (window.isActive) {
            ");
            // The heartbeat polls RefreshCache for agents (agent=1) and configurers
            // (canconfigure=1); other callers only ping SessionHeartbeat. While the tab is hidden,
            // isActive is false and every caller pings SessionHeartbeat.
            if (Request["agent"] == "1" || Request["canconfigure"] == "1")
            {
                @__w.Write(@"
            $.getJSON('");
                @__w.Write( LS.General.PathPrefix());
                @__w.Write("helpdesk/RefreshCache.aspx\', function(data) {\r\n                    ");
                // Notification, unassigned ticket, filter tab and event panels are emitted for
                // agents only.
                if (Request["agent"] == "1")
                {
                    // Notifications are sorted newest first, and at most 200 rows are added, since
                    // count starts at 1 and rows stop once it passes 200. When a notification from
                    // the current user is reached, its ticket goes on the ignore list, so older
                    // notifications for that ticket are skipped. Only activity newer than the
                    // user's own latest action on a ticket is shown.
                    @__w.Write("\r\n\r\n                    /* notifications */\r\n                    var notification" +
"ScrollPosition = $(\'#notificationsdiv\').scrollTop();\r\n                    $(\'#notification" +
"sdiv table tbody tr\').remove();\r\n                    var lastdate = \'\';\r\n               " +
"     var text;\r\n                    var curu = \'");
                    // The current user's id is HTML-encoded into a quoted literal and compared
                    // with each notification's UserID.
                    @__w.Write( System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserId));
                    @__w.Write("\';\r\n                    var ignore = new Array();\r\n                    var " +
"notificationCount;\r\n                    \r\n                    var sortedNotifiations = n" +
"ew Array();\r\n                    $.each(data.Notifications, function () {       \r\n         " +
"               sortedNotifiations.push(this);\r\n                    });\r\n                 " +
"   sortedNotifiations.sort(function(a, b) {return Date.parse(new Date(b.Date)) - Date.pa" +
"rse(new Date(a.Date))});\r\n                    \r\n                    var count = 1;\r\n        " +
"            $.each(sortedNotifiations, function() {\r\n                        if(count > 200)" +
" return true;\r\n                        if ($.inArray(this.TicketID, ignore) != -1) {\r\n       " +
"                     return true;\r\n                        }\r\n                        if (thi" +
"s.UserID == curu) {\r\n                            ignore.push(this.TicketID);\r\n                " +
"            return true;\r\n                        }\r\n                        var tr;\r\n       " +
"                 tr = $(\'<tr class=\"popup\" rel=\"hdi||\' + this.TicketID + \'\" data-tid=\"\' + th" +
"is.TicketID + \'\"><td valign=\"top\"><img alt=\"\" src=\"");
                    @__w.Write( LS.General.PathPrefix());
                    @__w.Write("images/notification.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibilit" +
"y: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");
                    @__w.Write( LS.General.PathPrefix());
                    @__w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px" +
" 7px 7px;\"\\/><\\/td><\\/tr>\');\r\n                        text = \'<td width=\"100%\"><a class=\"stop" +
"propagation\" style=\"display: block;\" href=\"");
                    @__w.Write( LS.General.PathPrefix());
                    @__w.Write("helpdesk/Ticket.aspx?tid=\' + this.TicketID + \'\"><div><b class=\"notificationti" +
"tle\" style=\"margin-bottom: 4px;\";>#\' + this.TicketID + \': \' + this.Subject.replace( /\'/g ," +
" \'\') + \'<\\/b><\\/div><div>\';\r\n                        text += makeTicketHistoryItem(this.Type" +
"ID, this.Action, this.ActionName, this.Type, this.IconColor, \'\', \'\', this.RuleName);\r\n   " +
"                     text += \'<\\/div><div class=\"notificationhistoryid\">\' + this.HistoryID + \'" +
"<\\/div>\';\r\n\r\n                        tr.append(text + \'<div>\' + ((this.TypeID == historyType" +
".DispatcherRuleApplied ? \'\' : \' \' + htmlEncode(\'");
                    // The translated word 'by' is left out for dispatcher-rule entries; other
                    // entries show it before the author's name.
                    @__w.Write( LS.Tr.Do("by", LS.Tr.TranslationEncoding.HtmlContent));
                    @__w.Write("\')) + \' <b>\' + this.Name + \'<\\/b>\') + \'<\\/div><div style=\"font-size: 11px;" +
"\">@\' + (lastdate == \'\' ? $.dateFormat.date(this.Date, \"");
                    @__w.Write( LS.User.Current().DateTimeFormat);
                    // The badge counts every key in data.Notifications, not just the rows shown,
                    // so it can be above 200. When there are none, the badge is hidden and a 'No
                    // notifications' row is added. The scroll position read before the rows were
                    // removed is restored afterwards.
                    @__w.Write("\") : lastdate) + \'<\\/div><\\/a><\\/td>\') + \'<\\/div>\');\r\n               " +
"         $(\'#notificationsdiv table tbody\').append(tr);\r\n                        count++;\r" +
"\n                    });\r\n\r\n                    $(\'#notificationsdiv\').scrollTop(notificati" +
"onScrollPosition);\r\n                    notificationCount = Object.keys(data.Notifications)" +
".length;\r\n                    $(\'#notifications span\').html(notificationCount > 0 ? notifi" +
"cationCount : \'\');\r\n                    if (notificationCount > 0) $(\'#notifications span\')" +
".show();\r\n                    else {\r\n                        $(\'#notifications span\').hide(" +
");\r\n                        $(\'#notificationsdiv table tbody\').append(\'<tr><td style=\"padding" +
"-left:5px\">\' + htmlEncode(\'");
                    @__w.Write( LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.HtmlContent));
                    @__w.Write("\') + \'.<\\/td><\\/tr>\');\r\n                    }\r\n                    \r" +
"\n                    \r\n                    $(\'#notifications > a img\').attr(\'src\', \'");
                    @__w.Write( LS.General.PathPrefix());
                    // Unassigned tickets are built into one HTML string. Each row has a star, the
                    // ticket link, the type icon and name, the date in the user's format and a bar
                    // coloured by priority.
                    @__w.Write("images/notification.png\');\r\n\r\n                    /* unassigned */\r\n " +
"                   var table = \'<div><table cellpadding=\"1\" style=\"width: 100%;\"><tbody>" +
"\';\r\n                    $.each(data.Unassigned, function(key, value) {\r\n                 " +
"       table += \'<tr class=\"popup\" rel=\"hdi||\' + this.TicketID + \'\" data-tid=\"\' + this.Ticket" +
"ID + \'\"><td valign=\"top\"><img style=\"margin: 1px 7px 7px;\" src=\"");
                    @__w.Write( LS.General.PathPrefix());
                    @__w.Write("images/full-star.png\" alt=\"New\"\\/><\\/td>\';\r\n                       " +
" table += \'<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                    @__w.Write( LS.General.PathPrefix());
                    @__w.Write("helpdesk/Ticket.aspx?tid=\' + this.TicketID + \'\"><b style=\"width: 100%;\">#\' +" +
" this.TicketID + \': \' + this.Subject + \'<\\/b>\';\r\n                        table += \'<div sty" +
"le=\"margin-top: 5px; color:\' + this.TypeColor + \';\"><img align=\"absbottom\" alt=\"\" src=\"" +
"");
                    @__w.Write( LS.General.PathPrefix());
                    // The type name is escaped by setting it as the text of a detached div and
                    // reading back its HTML.
                    @__w.Write("helpdesk/icons/\' + this.Icon + \'\"\\/>&nbsp;\' + $(\'<div/>\').text(this.TypeName" +
").html() + \'<\\/div>\';\r\n                        table += \'<div style=\"font-size: 11px; margin" +
"-top: 5px;\">@\' + $.dateFormat.date(this.Date, \"");
                    @__w.Write( LS.User.Current().DateTimeFormat);
                    @__w.Write("\") + \'<\\/div><\\/a><\\/td>\';\r\n                        table += \'<td height=\"" +
"100%\"><div style=\"min-height: 56px; height: 100%; width: 5px; height: 100%; background-" +
"color: \' + this.Priority.Color + \'; color: \' + this.Priority.Color + \'; margin: 0px;\">.<\\" +
"/div><\\/td><\\/tr>\';\r\n                    });\r\n\r\n                    var unassignedScrollPo" +
"sition = $(\'#unassignedticketsdiv div\').scrollTop();\r\n                    $(\'#unassignedtic" +
"ketsdiv div\').remove();\r\n                    $(\'#unassignedtickets span\').html(Object.keys(" +
"data.Unassigned).length > 0 ? Object.keys(data.Unassigned).length : \'\');\r\n                 " +
"   if (Object.keys(data.Unassigned).length > 0) {\r\n                        $(\'#unassignedtic" +
"kets span\').show();\r\n                    } else {\r\n                        $(\'#unassignedtic" +
"kets span\').hide();\r\n                        table += \'<tr><td>\' + htmlEncode(\'");
                    @__w.Write( LS.Tr.Do("No new tickets", LS.Tr.TranslationEncoding.HtmlContent));
                    // The scroll position is read before the old list is removed and set again
                    // after the new one is appended, so the refresh keeps the user's place. An
                    // empty result shows 'No new tickets'.
                    @__w.Write("\') + \'.<\\/td><\\/tr>\';\r\n                    }\r\n                    $(\'#un" +
"assignedticketsdiv\').append(table + \'<\\/tbody><\\/table><\\/div>\');\r\n                    $(\'" +
"#unassignedticketsdiv div\').scrollTop(unassignedScrollPosition);\r\n                    $(\'#" +
"unassignedtickets > a img\').attr(\'src\', \'");
                    @__w.Write( LS.General.PathPrefix());
                    // Filter tab counts are parsed from their JSON. Quotes and the outer braces
                    // are removed, then the text is split on commas and colons. Example:
                    // {"5":3,"7":0} becomes [['5','3'],['7','0']]. #filtertab5 then gets ' (3)'
                    // unless its tab is selected, or its existing count is replaced. The event
                    // list is rebuilt only while eventsOpen is false, so an open list is not
                    // redrawn under the user.
                    @__w.Write(@"images/full-star.png');


                    /* filtertabs */
                    data.TabTicketCount = JSON.stringify(data.TabTicketCount).replace( /\""/g , '').replace('{', '').replace('}', '').split(',');
                    for (var i = 0; i < data.TabTicketCount.length; i++) {
                        data.TabTicketCount[i] = data.TabTicketCount[i].split(':');
                        if ($('#filtertab' + data.TabTicketCount[i][0]).length > 0) {
                            if ($('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').length == 0) {
                                if (!$('#filtertab' + data.TabTicketCount[i][0]).parent().hasClass('selectedtab')) $('#filtertab' + data.TabTicketCount[i][0]).append('<span class=""otherfilteramount""> (' + data.TabTicketCount[i][1] + ')</span>');
                            }
                            else {
                                $('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').html('(' + data.TabTicketCount[i][1] + ')');
                            }
                        }
                    }

                    if (!eventsOpen) {
                        /* events */
                        $('#eventremindersdiv table tr').remove();
                        if (data.EventReminders.length == 0) {
                            eventsOpen = false;
                        } else $('#eventreminders').css('visibility', '');

                        var nextDateFormat;
                        for (var j = 0; j < data.EventReminders.length; j++) {
                            
                            if(data.EventReminders[j].Event.IsAllDay) {
                                nextDateFormat = '");
                    // All-day reminders format dates with the short date pattern and others with
                    // the short time pattern. Both patterns are moment format strings built on the
                    // server for the current user.
                    @__w.Write( LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.Short, false, true, false));
                    @__w.Write("\';\r\n                            }else {\r\n                                nextDateFormat = \'");
                    @__w.Write( LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.ShortTime, false, true, false));
                    // Each row's class and behaviour follow its ReminderTypes. Holding 0 makes it
                    // a reminder row, otherwise an info row. Holding 4 or 5 makes it a
                    // non-clickable removedevent row; otherwise it opens the calendar popup.
                    @__w.Write(@"';
                            }
                            
                            var reminderOrInfo = $.inArray(0, data.EventReminders[j].ReminderTypes) != -1 ? 'reminder' : 'eventInfo';
                            var event = '<tr title=""' + htmlEncode(data.EventReminders[j].Event.Title) + '"" ';
                            if($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += 'class=""popup eventRow '+reminderOrInfo+'"" data-id=""' + data.EventReminders[j].Event.EventID + '"" rel=""cal||' + data.EventReminders[j].Event.EventID + '""';
                            else event += 'class=""removedevent eventRow '+reminderOrInfo+'"" style=""cursor: default; background-color: #ffffff;""';
                            event += '><td valign=""top""><img src=""");
                    @__w.Write( LS.General.PathPrefix());
                    // Icon suffix: without type 0 it is _delete when 5 is present and _edit
                    // otherwise; with type 0 it is _repeat for repeating events and nothing
                    // otherwise. Example: types [5] give date_delete.png.
                    @__w.Write(@"images/date';
                            event += $.inArray(0, data.EventReminders[j].ReminderTypes) == -1 ? ($.inArray(5, data.EventReminders[j].ReminderTypes) != -1 ? ""_delete"" : ""_edit"") : (data.EventReminders[j].Event.IsRepeating ? ""_repeat"" : """");
                            event += '.png"" align=""absbottom"" width=""16"" height=""16"" style=""padding-top: 1px;""/></td><td style=""padding-right: 7px;white-space: nowrap;"">';
                            if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) ==-1) event += '<a class=""stoppropagation"" style=""display: inline-block;vertical-align: middle; width: 313px;"" href=""");
                    @__w.Write( LS.General.PathPrefix());
                    // Info rows show the title, the start time, 'all day' when set, the summary,
                    // the change type with its author and time, and a tick. The tick's data-id and
                    // data-info feed the checkevent post.
                    @__w.Write("Calendar/Default.aspx?reid=\' + data.EventReminders[j].Event.EventID + \'&edit=1" +
"\">\';\r\n                            if($.inArray(0, data.EventReminders[j].ReminderTypes) == -1" +
") {\r\n                                event += \'<div style=\"display: inline-block; max-width" +
": 290px;width: 290px;vertical-align: middle\">\';\r\n\r\n                                event " +
"+= \'<div><b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow:" +
" hidden;display: inline-block;\">\' + htmlEncode(data.EventReminders[j].Event.Title) + \'</b></div>\';\r\n " +
"                               event += \'<div style=\"max-width: 310px;\">\' + (new moment(da" +
"ta.EventReminders[j].Event.Start).format(nextDateFormat) + (data.EventReminders[j].Event.I" +
"sAllDay ? (\' (\' + htmlEncode(\'");
                    @__w.Write( LS.Tr.Do("all day", LS.Tr.TranslationEncoding.HtmlContent));
                    @__w.Write("\') + \')\') : \'\')) + (data.EventReminders[j].Event.Summary != \'\' && data.Ev" +
"entReminders[j].Event.Summary != null ? (\', \' + data.EventReminders[j].Event.Summary) : \'" +
"\') + \'</div>\';\r\n                                event += \'<div style=\"max-width: 310px;white-s" +
"pace: normal\"><b style=\"color: #334499; font-weight: normal;\">\';\r\n                        " +
"        event += htmlEncode(data.EventReminders[j].ReminderTypeString) + \' \' + htmlEncode(" +
"\'");
                    @__w.Write( LS.Tr.Do("by", LS.Tr.TranslationEncoding.HtmlContent));
                    @__w.Write(@"') + ' ' + data.EventReminders[j].User.Name + '.</b>&nbsp;';
                                event += '<b style=""color: #334499; font-weight: normal; font-size: 11px;"">@' + new moment(data.EventReminders[j].ChangeDate).format(""");
                    @__w.Write( LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.ShortTime, false, true, false));
                    @__w.Write(@""") + '</b>';
                                event += '</div>';
                                event += '</div>';
                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';
                                event += '<div style=""text-align: right; width: 70px; vertical-align: middle; display: inline-block"">';
                                event += '<b class=""btn checkevent"" style=""display:inline-block; margin-left: 10px;"" data-id=""' + data.EventReminders[j].Event.EventID + '"" data-info=""' + data.EventReminders[j].ReminderID + '"" title=""clear""><img alt="""" src=""");
                    @__w.Write( LS.General.PathPrefix());
                    // Reminder rows show the title, the start and a due text that turns red once
                    // the start has passed. Each carries snooze and dismiss buttons keyed by event
                    // id in rel.
                    @__w.Write("images/tick.png\"/></b>';\r\n                                event += \'</div>\';\r\n\t\t                " +
"    } else\r\n\t\t                    {\r\n                                event += \'<b style" +
"=\"white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display:" +
" inline-block;\">\' + htmlEncode(data.EventReminders[j].Event.Title) + \'</b>\';\r\n                      " +
"          event += \'<div style=\"max-width: 300px;\">\' + (new moment(data.EventReminders[j]" +
".Date).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? \' (\' + htmlEncod" +
"e(\'");
                    @__w.Write( LS.Tr.Do("all day", LS.Tr.TranslationEncoding.HtmlContent));
                    // The snooze select copies the options of the page's #snoozeselect.
                    @__w.Write("\') + \')\' : \'\')) + (data.EventReminders[j].Event.Summary != \'\' && data." +
"EventReminders[j].Event.Summary != null ? (\', \' + data.EventReminders[j].Event.Summary) : " +
"\'\') + \'</div>\';\r\n                                event += \'<div style=\"max-width: 300px;\' + (" +
"new moment(data.EventReminders[j].Event.Start) < new Date() ? \'color: red;\' : \'\') + \'\">\' " +
"+ data.EventReminders[j].DueString + \'</div>\';\r\n                                if ($.inAr" +
"ray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j]." +
"ReminderTypes) == -1) event += \'</a>\';\r\n                                event += \'<div style" +
"=\"width: 380px;\">\';\r\n                                event += \'<select class=\"snoozeselect s" +
"tylish\" style=\"width: 175px; float: left;\">\' + $(\'#snoozeselect\').clone().html() + \'</selec" +
"t>\';\r\n                                event += \'<div style=\"margin-left: 5px; float: left;\" hre" +
"f=\"#\" rel=\"\' + data.EventReminders[j].Event.EventID + \'\" class=\"snoozeevent btn\"><b style=" +
"\"font-weight: normal;\">\' + $(\'<div/>\').text(\'");
                    @__w.Write( LS.Tr.Do("Snooze", LS.Tr.TranslationEncoding.HtmlContent));
                    @__w.Write("\').html() + \'</b></div>\';\r\n                                event " +
"+= \'<div style=\"text-align: right; width: 88px; float: right;\">\';\r\n                         " +
"       event += \'<div href=\"#\" rel=\"\' + data.EventReminders[j].Event.EventID + \'\" class=\"d" +
"ismissevent btn\"><b style=\"font-weight: normal;\">\' + $(\'<div/>\').text(\'");
                    @__w.Write( LS.Tr.Do("Dismiss", LS.Tr.TranslationEncoding.HtmlContent));
                    // After a row is added, a reminder whose Date is already past loses the
                    // removableoptgroup in its snooze select, and the next group's label is
                    // cleared. The badge shows the reminder count. An empty list hides the badge,
                    // moves the arrows and adds a 'No events' row.
                    @__w.Write("\').html() + \'</b></div>\';\r\n                                event " +
"+= \'</div>\';\r\n                                event += \'</div>\';\r\n                      " +
"      }\r\n                            \r\n                            event += \'</td></tr>" +
"\';\r\n                            \r\n                            $(\'#eventremindersdiv > div " +
"> table > tbody\').append(event);\r\n                            if (new moment(data.EventRe" +
"minders[j].Date) < new moment()) {\r\n                                $(\'#eventremindersdiv ta" +
"ble tbody tr:last-child .removableoptgroup\').next().attr(\'label\', \'\');\r\n                  " +
"              $(\'#eventremindersdiv table tbody tr:last-child .removableoptgroup\').remove()" +
";\r\n                            }\r\n                        }\r\n                        $(\'#ev" +
"entreminders span\').html(data.EventReminders.length > 0 ? data.EventReminders.length : \'" +
"\');\r\n\r\n                        if (data.EventReminders.length > 0) {\r\n                       " +
"     $(\'#eventreminders\').css(\'visibility\', \'\');\r\n                        }\r\n                 " +
"       else {\r\n                            $(\'#eventreminders span\').css(\'display\', \'none" +
"\');\r\n                            setPositionRightMenuItemArrow();\r\n                         " +
"   $(\'#eventreminders tbody\').append(\'<tr><td style=\\\"padding-left: 5px\\\">No events</td></t" +
"r>\');\r\n                            eventsOpen = false;\r\n                        }\r\n            " +
"        }\r\n                    ");
                }
                // This condition holds whenever the enclosing block runs, so the scan server
                // section is emitted for agents and configurers alike.
                if (Request["agent"] == "1" || Request["canconfigure"] == "1")
                {
                    @__w.Write("\r\n                        /* scanserver errors */\r\n                  " +
"      $(\'#scanservernotificationsdiv p\').not(\':first-child\').remove();\r\n                      " +
"  $(\'#scanservernotificationsdiv article\').remove();\r\n    \r\n                        ");
                    System.Text.Encoding utf8Encoding = System.Text.Encoding.UTF8;



                    // Tracking string: the order reference, the orderer, the edition, the asset
                    // limit and the session asset count, joined as key=value pairs, UTF-8 encoded
                    // and then base64-encoded. A null session entry is joined as an empty string.
                    byte[] wrtToBytes = utf8Encoding.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]);
                    string trackingNotificationInfo = System.Convert.ToBase64String(wrtToBytes);
                    // Enum.GetValues returns the members in ascending order of their values, so
                    // that order decides the order of the sections in the panel.
                    System.Collections.Generic.IEnumerable<LS.Enums.Notification.Category> categories = Enum.GetValues(typeof(LS.Enums.Notification.Category)).Cast<LS.Enums.Notification.Category>();
                    System.Collections.Generic.IEnumerable<LS.Enums.Notification.Criticality> criticalities = Enum.GetValues(typeof(LS.Enums.Notification.Criticality)).Cast<LS.Enums.Notification.Criticality>();

                    // counter collects the total shown on the scan server badge across all
                    // category sections.
                    @__w.Write("\r\n                            var counter = 0;\r\n                            ");
                    // One script block is written per category, with the category's integer value
                    // put in as a number. Example: for the category with value 3 the browser tests
                    // '3 === 3 && data.AboveAssetLimit'.
                    foreach (var category in categories)
                    {
                        @__w.Write("\r\n                                var scanServerNotificationsToHandle = data.ScanSe" +
"rverNotifications.concat().filter(function(x) {\r\n                                    return " +
"x.Category === ");
                        // concat() copies the array before filter, which keeps this category's
                        // notifications only.
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write("; \r\n                                });\r\n\r\n                                var assetCo" +
"unt = data.AssetCount;\r\n                                        \r\n                               " +
" if((");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        // A header with the category description is started when this section has
                        // anything to show.
                        @__w.Write(@" === 3 && data.AboveAssetLimit) || scanServerNotificationsToHandle.length > 0) 
                                {
                                    var scanservernotificationstodisplay = [];
                                    scanservernotificationstodisplay.push(""<p style=\""background-color: #ffffff\"">");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode(category.GetDescription()));
                        @__w.Write("</p>\");\r\n                                }\r\n        \r\n                               if(");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        // Asset limit card: the link ends in 'exceeded' when
                        // Above10PercentOfAssetLimitMargin is set and 'reached' otherwise,
                        // followed by the tracking string as data.
                        @__w.Write(" === 3 && data.AboveAssetLimit)\r\n                               {\r\n                                    var href = \'https:" +
"//ralvorix.example/upgradelicense/limit\'; \r\n\r\n                                    if(data.Above1" +
"0PercentOfAssetLimitMargin)\r\n                                    { \r\n                                " +
"    href += \'exceeded\';\r\n                                    } else{\r\n                       " +
"             href += \'reached\';\r\n                                    }\r\n                        " +
"                            \r\n                                    href += \'?data=");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode(trackingNotificationInfo));
                        @__w.Write(@"'; 

                                    scanservernotificationstodisplay.push(""<article style=\""overflow-y: auto; overflow-x: hidden;\"">"",
                                                                    ""<table style=\""border-collapse: collapse; width: 100%;\"">"",
                                                                    ""<tbody>"",
                                                                    ""<table id=\""aboveAssetLimitTable\"" style=\""background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate\"">"",
                                                                    ""<tr>"",
                                                                    ""<td class=\""NotificationBorderError\"">"",
                                                                    ""<table style=\""width: 100%\"">"",
                                                                    ""<tr id=\""aboveassetlimitdetails\"">"",
                                                                    ""<td style=\""padding-top: 10px; padding-bottom: 10px\"">"",
                                                                    ""<img alt=\""\"" src=\""");
                        @__w.Write( LS.General.PathPrefix());
                        @__w.Write("images/Error.png\\\" + \'\\\" width=\\\"30\\\" height=\\\"30\\\" />\",\r\n   " +
"                                                                 \"</td>\",\r\n                  " +
"                                                  \"<td style=\\\"vertical-align: middle;\\\"" +
">\",\r\n                                                                    \"<dl>\",\r\n          " +
"                                                          \"<dd class=\\\"notificationTitle\\\"" +
">\",\r\n                                                                    \"<strong>Asset limi" +
"t reached</strong>\",\r\n                                                                    \"</" +
"dd class=\\\"notificationDescription\\\">\",\r\n                                               " +
"                     \"<dd>You\\'ve reached your asset limit. To continue scanning, please upgr" +
"ade your license.</dd>\",\r\n                                                                " +
"    \"</dl>\",\r\n                                                                    \"</td> \",\r" +
"\n                                                                    \"<td>\",\r\n               " +
"                                                     \"</td>\",\r\n                               " +
"                                     \"</tr>\",\r\n                                               " +
"                     \"<tr id=\\\"aboveassetlimitlinks\\\">\",\r\n                                 " +
"                                   \"<td colspan=\\\"3\\\">\",\r\n                                 " +
"                                   \"<table>\",\r\n                                              " +
"                      \"<tr>\",\r\n                                                               " +
"     \"<td>\",\r\n                                                                    \"<table>\"," +
"\r\n                                                                    \"<tr>\",\r\n                 " +
"                                                   \"<td><a href=\\\"");
                        @__w.Write( LS.General.PathPrefix());
                        @__w.Write("Configuration\\\" target=\\\"_blank\\\" class=\\\"btn\\\"></b>View license</b></a></td>\",\r\n        " +
"                                                            \"<td><a href=\\\"\",\r\n              " +
"                                                      href,\r\n                                  " +
"                                  \"\\\" target=\\\"_blank\\\" class=\\\"btn\\\"></b>Upgrade</b></a></td>\", \r\n   " +
"                                                             \"</tr>\",\r\n                        " +
"                                            \"</table>\",\r\n                                     " +
"                                   \"</td>\",\r\n                                                " +
"                     \"</tr>\",\r\n                                                               " +
"     \"</table>\",\r\n                                                                    \"</td>\"" +
",\r\n                                                                    \"</tr>\",\r\n             " +
"                                                       \"</table>\",\r\n                          " +
"                                          \"</td>\",\r\n                                        " +
"                            \"</tr>\",\r\n                                                       " +
"             \"</table>\",\r\n                                                                    " +
"\"</tbody>\",\r\n                                                                    \"</table>\"" +
",\r\n                                                                    \"</article>\");       " +
"\r\n                            }\r\n                                    \r\n                    " +
"        if(scanServerNotificationsToHandle.length > 0)\r\n                            {\r\n    " +
"                            scanservernotificationstodisplay.push(\"<article style=\\\"overflow" +
"-y: auto; overflow-x: hidden;\\\">\",\r\n                               \"<table style=\\\"border-" +
"collapse: collapse; width: 100%;\\\">\",\r\n                               \"<tbody>\");\r\n        " +
"\r\n                               for (var j = scanServerNotificationsToHandle.length - 1; j >" +
" -1; j--)  \r\n                               {\r\n                                    var notifi" +
"cationBorderClass = \"\";\r\n                                    ");
                        // For each criticality a browser-side comparison is written. A
                        // notification whose Criticality equals a member's value gets the class
                        // NotificationBorder followed by that member's name, and an unmatched
                        // value leaves the class empty.
                        foreach (var criticality in criticalities)
                        {
                            @__w.Write("   \r\n                                            if(");
                            @__w.Write( System.Web.HttpUtility.HtmlEncode((int)criticality));
                            @__w.Write(" === scanServerNotificationsToHandle[j].Criticality)\r\n                            " +
"                {\r\n                                            notificationBorderClass = \"Not" +
"ificationBorder");
                            @__w.Write( System.Web.HttpUtility.HtmlEncode(criticality));
                            @__w.Write("\";\r\n                                            }\r\n                                 " +
"   ");
                        }
                        // Notifications are walked from the last index down to 0, so they appear
                        // in reverse array order. A More info button is added when KbUrl is set,
                        // with the tracking string appended when Tracking is true, and a View
                        // config button when MenuUrl is set.
                        @__w.Write("\r\n\r\n                                scanservernotificationstodisplay.push(\"<table style=\\" +
"\"background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate\\" +
"\">\",\r\n                                                                \"<tr>\",\r\n                 " +
"                               \"<td class=\",\r\n                                               " +
" notificationBorderClass,\r\n                                                                 " +
"\">\",\r\n                                                                \"<table style=\\\"width" +
": 100%\\\">\",\r\n                                                                \"<tr id=\\\"serve" +
"rErrorDetails\\\">\",\r\n                                                                \"<td s" +
"tyle=\\\"padding-top: 10px; padding-bottom: 10px\\\">\",\r\n                                     " +
"                           \"<img alt=\\\"\\\" src=\\\"\",\r\n                                   " +
"                                 scanServerNotificationsToHandle[j].Icon,\r\n                 " +
"                                               \"\\\" width=\\\"30\\\" height=\\\"30\\\" />\",\r" +
"\n                                                                \"</td>\",\r\n                 " +
"                               \"<td  style=\\\"vertical-align: middle;\\\">\",\r\n                " +
"                                                "+
"\"<dl>\",\r\n                                                                \"<dd class=\\\"notifi" +
"cationTitle\\\">\",\r\n                                                                \"<strong" +
">\",\r\n                                                                scanServerNotificationsToHandle[j].Title,\r" +
"\n                                                                \"</strong>\",\r\n               " +
"                                                 \"</dd>\",\r\n                                 " +
"                               \"<dd class=\\\"notificationDescription\\\">\",\r\n              " +
"                                                  scanServerNotificationsToHandle[j].FullDescriptio" +
"n,  \r\n                                                                \"</dd>\",\r\n              " +
"                                  \"</dl>\",\r\n                                                 " +
"               \"</td> \",\r\n                                                                " +
"\"<td>\",\r\n                              "+
"                                  \"</td>\",\r\n                                                " +
"                \"</tr>\",\r\n                                                                \"<" +
"tr id=\\\"serverErrorLinks\\\">\",\r\n                                                          " +
"      \"<td colspan=\\\"3\\\">\",\r\n                                                               " +
" \"<table>\",\r\n                                                                \"<tr>\",\r\n       " +
"                                                         \"<td>\",\r\n                           " +
"                                     \"<table>\",\r\n                                             " +
"                   \"<tr>\");\r\n                                    \r\n                          " +
"          if (scanServerNotificationsToHandle[j].KbUrl != \"\" && scanServerNotificationsToHandle[j].KbUrl != null)\r\n           " +
"                                         {\r\n                                    var href = sc" +
"anServerNotificationsToHandle[j].KbUrl;\r\n                                    if(scanServerNo" +
"tificationsToHandle[j].Tracking)\r\n                                    { \r\n              " +
"                          href += \'?data=");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode(trackingNotificationInfo));
                        @__w.Write("\' ; \r\n                                    }\r\n             " +
"                           scanservernotificationstodisplay.push(\"<td><a href=\\\"\", href, \"\\" +
"\" target=\\\"_blank\\\" class=\\\"btn\\\"><b>More info</b></a></td>\");\r\n                      " +
"              }\r\n\r\n                                    if (scanServerNotificationsToHandle[" +
"j].MenuUrl != \"\" && scanServerNotificationsToHandle[j].MenuUrl != null)\r\n                   " +
"                 {\r\n                                        scanservernotificationstodisplay." +
"push(\"<td><a href=\\\"\", scanServerNotificationsToHandle[j].MenuUrl, \"\\\" target=\\\"_blank\\\" " +
"class=\\\"btn\\\"><b>View config</b></a></td>\");\r\n                                    } \r\n  " +
"                                      scanservernotificationstodisplay.push(\"</tr>\",\r\n        " +
"                                                                \"</table>\",\r\n                " +
"                                                \"</td>\",\r\n                                  " +
"                              \"</tr>\",\r\n                                                     " +
"           \"</table>\",\r\n                                                                " +
"\"</td>\",\r\n                                                                \"</tr>\",\r\n      " +
"                                                          \"</table>\",\r\n                    " +
"                                                    \"</td>\",\r\n                               " +
"                                 \"</tr>\",\r\n                                                   " +
"             \"</table>\");\r\n                                }\r\n                                scanservern" +
"otificationstodisplay.push(\"</tbody>\",\r\n                                                       " +
"        \"</table>\",\r\n                                                               \"</articl" +
"e>\");\r\n                            }\r\n                                    \r\n                 " +
"           if(");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        // Cloud configuration card: shown in the section with value 4 when the
                        // first DsCloudConfig entry's Status is in
                        // CloudConfigurationErrorStatuses. It extends the section's list when that
                        // section already has notifications. Otherwise it starts a new list under
                        // the header cloudConfigErrorNotificationHeader. The card text is the
                        // entry's FeedbackMessage with the first 'ERROR: ' removed.
                        @__w.Write(" === 4 && data.DsCloudConfig != null && data.DsCloudConfig.length > 0 && data.DsCloudConfig[0] != null && CloudConfigurationErrorStatuses.includes(data.DsCloudConfig[0][\"Status\"]))\r\n        " +
"                       {\r\n                                    var scanservernotificationstodis" +
"play = scanServerNotificationsToHandle.length > 0 ? scanservernotificationstodisplay : [];\r\n                                    scanservernotificationstodisplay.push(scanServerNotificationsToHandle.length > 0 ? \"\" : \"<p i" +
"d=\\\"cloudConfigErrorNotificationHeader\\\" style=\\\"background-color: #ffffff\\\">");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode(category.GetDescription()));
                        @__w.Write("</p>\",\r\n                                                                    \"<article style=\\\"overflow-y: auto; overf" +
"low-x: hidden;\\\">\",\r\n                                                                    \"<t" +
"able style=\\\"border-collapse: collapse; width: 100%;\\\">\",\r\n                              " +
"                      \"<tbody>\",\r\n                                                           " +
"         \"<table style=\\\"background-color: #f2f2f2; width: 100%; border-spacing: 5px; borde" +
"r-collapse: separate\\\">\",\r\n                                                                " +
"    \"<tr>\",\r\n                                                                    \"<td class=" +
"\\\"NotificationBorderError\\\">\",\r\n                                                          " +
"          \"<table style=\\\"width: 100%\\\">\",\r\n                                             " +
"                       \"<tr id=\\\"cloudConfigErrorDetails\\\">\",\r\n                                    " +
"                                \"<td style=\\\"padding-top: 10px; padding-bottom: 10px\\\">\",\r\n" +
"                                                                    \"<img alt=\\\"\\\" src=\\\"");
                        @__w.Write( LS.General.PathPrefix());
                        @__w.Write("images/Error.png\\\" + \'\\\" width=\\\"30\\\" height=\\\"30\\\" />\",\r\n   " +
"                                                                 \"</td>\",\r\n                  " +
"                                                  \"<td style=\\\"vertical-align: middle;\\\"" +
">\",\r\n                                                                    \"<dl>\",\r\n          " +
"                                                          \"<dd class=\\\"notificationTitle\\\"" +
">\",\r\n                          "+
"                                          \"<strong>Configuration Error</strong>\",\r\n         " +
"                                                           \"</dd>\",\r\n                        " +
"                                            \"<dd class=\\\"notificationDescription\\\">\",\r\n" +
"                                                                    data.DsCloudConfig[0][\"Fee" +
"dbackMessage\"].replace(\"ERROR: \", \"\"),\r\n                                                   " +
"                 \"</dd>\",\r\n                                                                " +
"    \"</dl>\",\r\n                                                                    \"</td> \",\r" +
"\n                                                                    \"<td>\",\r\n               " +
"                                                     \"</td>\",\r\n                               " +
"                                     \"</tr>\",\r\n                                               " +
"                     \"<tr id=\\\"cloudConfigErrorLinks\\\">\",\r\n                                " +
"                                    \"<td colspan=\\\"3\\\">\",\r\n                                " +
"                                    \"<table>\",\r\n                                             " +
"                       \"<tr>\",\r\n                                                              " +
"      \"<td>\",\r\n                                                                    \"<table>\"," +
"\r\n                                                                    \"<tr>\",\r\n                 " +
"                                                   \"<td><a href=\\\"");
                        @__w.Write( LS.General.PathPrefix());
                        @__w.Write("Configuration\\\\");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                        @__w.Write("\\\" target=\\\"_blank\\\" class=\\\"bt" +
"n\\\"><b>View config</b></a></td>\",\r\n                                                       " +
"             \"</tr>\",\r\n                                                                    " +
"\"</table>\",\r\n                                                                    \"</td>\",\r" +
"\n                                                                    \"</tr>\",\r\n             " +
"                                                       \"</table>\",\r\n                          " +
"                                          \"</td>\",\r\n                                        " +
"                            \"</tr>\",\r\n                                                       " +
"             \"</table>\",\r\n                                                                    " +
"\"</tbody>\",\r\n                                                                    \"</table>\"" +
",\r\n                                                                    \"</article>\");    \r" +
"\n                            }\r\n\r\n                            if((");
                        // The section is appended when it has an asset limit card, a cloud card or
                        // any notifications.
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 3 && data.AboveAssetLimit) || scanServerNotificationsToHandle.length > 0\r\n            " +
"                    || (");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(@" === 4 && data.DsCloudConfig != null && data.DsCloudConfig.length > 0 && data.DsCloudConfig[0] != null && CloudConfigurationErrorStatuses.includes(data.DsCloudConfig[0][""Status""]))) 
                            {
                                $('#scanservernotificationsdiv').append(scanservernotificationstodisplay.join(""""));
            
                                if((");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        // The badge counter grows by 1 for an asset limit or cloud card and by the
                        // number of notifications in the section.
                        @__w.Write(" === 3 && data.AboveAssetLimit) || (");
                        @__w.Write( System.Web.HttpUtility.HtmlEncode((int)category));
                        @__w.Write(" === 4 && data.DsCloudConfig != null && data." +
"DsCloudConfig.length > 0 && data.DsCloudConfig[0] != null && CloudConfigurationErrorStatuse" +
"s.includes(data.DsCloudConfig[0][\"Status\"])))\r\n                                {\r\n          " +
"                          counter++;\r\n                                }\r\n            \r\n     " +
"                           if(scanServerNotificationsToHandle.length > 0) \r\n                " +
"                {\r\n                                    counter += scanServerNotificationsToHan" +
"dle.length;\r\n                                }\r\n                            }\r\n               " +
"         ");
                    }
                    // The total goes into the second child of the badge's first child, so it
                    // depends on that markup shape. The badge is shown when there are
                    // notifications, license or cloud error tables, an asset limit overrun or any
                    // DsCloudConfig entries. With no notifications, every header except the
                    // license and cloud ones is hidden.
                    @__w.Write("\r\n\r\n                        if(document.getElementById(\'scanservernotificatio" +
"ns\') != null)\r\n                        {\r\n                            document.getElementById" +
"(\'scanservernotifications\').children[0].children[1].innerHTML = counter;\r\n                 " +
"       }\r\n\r\n                        if(data.ScanServerNotifications.length > 0 || $(\'table#lic" +
"enseErrorNotification\').length > 0 || $(\'table#cloudConfigErrorNotification\').length > 0 " +
"|| data.AboveAssetLimit  || data.DsCloudConfig.length > 0) \r\n                        {\r\n    " +
"                        $(\'#scanservernotifications\').css(\'display\', \'inline-block\');\r\n    " +
"                    }\r\n                        else \r\n                        {\r\n            " +
"                $(\'#scanservernotifications\').css(\'display\', \'none\');\r\n                     " +
"   }\r\n                        if(data.ScanServerNotifications.length > 0) \r\n                  " +
"      {\r\n                            $(\'#scanservernotifications p\').show();\r\n                 " +
"       }\r\n                        else \r\n                        {\r\n                         " +
"   $(\'#scanservernotifications p:not(#licenseErrorNotificationHeader):not(#cloudConfigErrorNot" +
"ificationHeader)\').hide();\r\n                        }\r\n                        var userwidth " +
"= $(\'#userdetails\').prev().width();\r\n                    ");
                }
                // The building-index indicator follows data.BuildingIndex.
                // notificationsListDisplay runs again because the new badge counts may have
                // shifted the panel positions.
                @__w.Write("\r\n\r\n                    if (data.BuildingIndex) \r\n                    {\r\n  " +
"                      $(\'.buildingindex\').show();\r\n                    }\r\n                  " +
"  else \r\n                    {\r\n                        $(\'.buildingindex\').hide();\r\n      " +
"              }\r\n\r\n                    notificationsListDisplay();\r\n            });\r\n     " +
"       ");
            }
            else
            {
                @__w.Write("\r\n                $.get(\'");
                @__w.Write( LS.General.PathPrefix());
                // Callers who are neither agents nor configurers only keep their session alive.
                @__w.Write("helpdesk/SessionHeartbeat.ashx\');\r\n            ");
            }
            @__w.Write("\r\n        }\r\n        else $.get(\'");
            @__w.Write( LS.General.PathPrefix());
            // A click on a panel header toggles the panel whose id is the parent's id plus 'div'.
            // Opening any panel sets eventsOpen true, which pauses the event rebuild. The panel
            // height is capped at min(window, 500) − 10 and its inner list at min(window, 470) −
            // 40. Example: a 400px window gives 390 and 360.
            @__w.Write(@"helpdesk/SessionHeartbeat.ashx');
}

	$(document).on('click', '#notifications > a, #scanservernotifications > a, #unassignedtickets > a, #eventreminders > a, #licensewarnings > a', function(e) {
        e.preventDefault();
        var id = '#' + $(this).parent().attr('id') + 'div';
        if($(this).parent().find(id).css('display') == 'none') {
            eventsOpen = true;
            $(this).parent().find(id).show();
            $(id + ' span').html('');
            $(id).css('max-height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');
            $(id).css('*height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');
            $(id + ' > div').css('max-height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');
            $(id + ' > div').css('*height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');
            if ($.browser.msie && ($.browser.version < 8)) {
                $('#notificationsdiv').css('overflow', 'hidden');
            }
            if(id == '#notificationsdiv') $.post('");
            @__w.Write( LS.General.PathPrefix());
            // Opening the notifications panel posts notificationschecked. A click anywhere else
            // closes each panel unless the click landed inside that panel or inside a
            // .stoppropagation element; closing the events panel clears eventsOpen. The tick
            // collects the row's history ids, removes the row, posts them and sets the badge from
            // AddedRows[0] of the reply.
            @__w.Write("helpdesk/helpdeskactions.aspx?action=notificationschecked\');\r\n        }\r\n        els" +
"e {\r\n            eventsOpen = false;\r\n            $(this).parent().find(id).hide();\r\n       " +
" }\r\n    });\r\n    \r\n$(document).on(\'click\', function(e) {\r\n    if ($(e.target).parents(\"#no" +
"tifications\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $(\'#noti" +
"ficationsdiv\').hide();\r\n    if ($(e.target).parents(\"#unassignedtickets\").length == 0 && $(" +
"e.target).parents(\".stoppropagation\").length == 0) $(\'#unassignedticketsdiv\').hide();\r\n    if" +
" ($(e.target).parents(\"#eventreminders\").length == 0 && $(e.target).parents(\".stoppropagati" +
"on\").length == 0) {\r\n        eventsOpen = false;\r\n        $(\'#eventremindersdiv\').hide();\r\n  " +
"  }\r\n    if ($(e.target).parents(\"#scanservernotifications\").length == 0 && $(e.target).parents(\"" +
".stoppropagation\").length == 0) $(\'#scanservernotifications div\').hide();\r\n    if ($(e.target" +
").parents(\"#licensewarnings\").length == 0 && $(e.target).parents(\".stoppropagation\").length " +
"== 0) $(\'#licensewarnings > div\').hide();\r\n});\r\n\r\n$(document).on(\'mouseover\', \'.notification" +
"check\', function(e) {\r\n    $(this).css({ \'-ms-transform\': \'scale(1.1,1.1)\', \'-webkit-transf" +
"orm\': \'scale(1.1,1.1)\', \'transform\': \'scale(1.1,1.1)\' });\r\n});\r\n$(document).on(\'mouseout\', \'." +
"notificationcheck\', function(e) {\r\n    $(this).css({ \'-ms-transform\': \'scale(1,1)\', \'-webkit-tr" +
"ansform\': \'scale(1,1)\', \'transform\': \'scale(1,1)\' });\r\n});\r\n\r\n$(document).on(\'click\', \'#noti" +
"ficationsdiv table tr td:nth-child(1)\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n$(docum" +
"ent).on(\'click\', \'.notificationcheck\', function(e) {\r\n    e.preventDefault();\r\n    e.stopPro" +
"pagation();\r\n    var element = $(this);\r\n    var id = \'\';\r\n    element.parent().parent().fin" +
"d(\'.notificationhistoryid\').each(function() {\r\n        id += $(this).html();\r\n    });\r\n    el" +
"ement.parent().parent().remove();\r\n    $(\'#hvr\').remove();\r\n    $(\'#load\').hide();          /" +
"/remove hover info\r\n        \r\n    $.post(\'");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write(@"helpdesk/HelpdeskActions2.aspx?action=checknotification', { id: id }, function(data) {
        data = JSON.parse(data);
        if (!data.Error) {
            var notificationCount  = data.AddedRows[0];
            $('#notifications span').html(notificationCount > 0 ? notificationCount : '');
            if(notificationCount <= 0) {
                $('#notifications span').hide();
                $('#notificationsdiv').hide();
            }
            $('#notifications > a img').attr('src', '");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write(@"images/notification.png');
            $('#notificationsdiv').prev().find('span').html(notificationCount);
        }

    });
});
    
$(document).on('click', '#ticketsearchbtninmenu', function(e) {
    e.preventDefault();
    performTicketSearch();
});
    
$(document).on('keypress', '#ticketsearchinmenu', function(e) {
    if (e.which == 13) {
        e.preventDefault();
        performTicketSearch();
    }
});

function performTicketSearch() {
    if($('#ticketsearchinmenu').val()[0] == '#' && $.isNumeric($('#ticketsearchinmenu').val().substring(1, $('#ticketsearchinmenu').val().length))) {
        var srchlnk = '");
            @__w.Write( LS.General.PathPrefix());
            // A search like '#123' goes straight to the ticket when the part after '#' is numeric.
            // Anything else needs more than two characters once % and * are removed: 'a%*b' gives
            // 'ab' and fails, while '#abc' is searched as text. The text is HTML-escaped and then
            // URI-encoded.
            @__w.Write(@"helpdesk/ticket.aspx?tid=' + $('#ticketsearchinmenu').val().substring(1, $('#ticketsearchinmenu').val().length);
        window.location = srchlnk;
    }
    else if($('#ticketsearchinmenu').val().replace(/[%*]/g,'').length > 2) {
        var srchlnk = '");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?srch=\' + encodeURIComponent($(\'<div/>\').text($(\'#tickets" +
"earchinmenu\').val()).html());\r\n        window.location = srchlnk;\r\n    }\r\n    else {\r\n     " +
"   if ($(\'#ticketsearchinmenu\').val().length > 0) {\r\n            $(\'#ticketsearcherrinmenu\').te" +
"xt(\'");
            @__w.Write( LS.Tr.Do("Not enough characters", LS.Tr.TranslationEncoding.HtmlContent));
            @__w.Write("!\');\r\n        } else {\r\n            $(\'#ticketsearcherrinmenu\').text(\'");
            @__w.Write( LS.Tr.Do("Empty", LS.Tr.TranslationEncoding.HtmlContent));
            // The error text fades out over 5000 ms and is then hidden.
            @__w.Write(@"!');
        }
        $('#ticketsearcherrinmenu').show();
        $('#ticketsearcherrinmenu').fadeOut(5000, function () {$('#ticketsearcherrinmenu').hide();});
    }
}
    
$(document).on('click', '#kbsearchinmenubtn', function (e) {
    e.preventDefault();
    doKBSearch();
});
$(document).on('keypress', '#kbsearchinmenu', function(e) {
    if (e.which == 13) {
        e.preventDefault();
        doKBSearch();
    }
}); 
function doKBSearch() {
    if($('#kbsearchinmenu').val().length < 3) {
        $('#kbsearchinmenuerr').html('3-letter minimum');
        $('#kbsearchinmenuerr').show();
        $('#kbsearchinmenuerr').fadeOut(5000, function () {$('#kbsearchinmenuerr').hide();});
    }
    else {
        $('#kbsearchinmenuerr').html('<img alt="""" src=""");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("img/spinnerSmall.gif\"/>\');\r\n        $(\'#kbsearchinmenuerr\').show();\r\n        $.pos" +
"t(\'");
            @__w.Write( LS.General.PathPrefix());
            // The knowledge base search needs at least 3 characters. The HTML-escaped, URI-encoded
            // text is posted first, and Default.aspx with srch=1 opens only after that post
            // succeeds; a failure shows the response text in an alert.
            @__w.Write(@"Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch', 
        {
            search: encodeURIComponent($('<div/>').text($('#kbsearchinmenu').val()).html())
        }).done( function(msg) { 
                window.location = '");
            @__w.Write( LS.General.PathPrefix());
            // Menu edge scrolling: moving within 35px of the left edge or 30px of the right, with
            // pageY between 40 and 70, shifts the menu 3px every 45 ms, about 67px a second. It
            // moves only while the last item passes the right edge or the first item's left is
            // below 0, and stops while a mouse button is held.
            @__w.Write(@"Knowledgebase/Default.aspx?srch=1';
        }).fail( function(xhr, textStatus, errorThrown) {
            CustomAlert(xhr.responseText, 'Error', 'error');
        });
    }
}
    
var down = false;
$(document).mousedown(function() {
    down = true;
}).mouseup(function() {
    down = false;  
});
$(document).mousemove(function(e){
    if(down) menuscroll = 0;
    else if(e.pageX < 35 && e.pageY > 40 && e.pageY < 70) menuscroll = -1;
    else if($(window).width() > e.pageX && ($(window).width() - e.pageX) < 30 && e.pageY > 40 && e.pageY < 70) menuscroll = 1;
    else menuscroll = 0;
    if(menuscroll == 1 || menuscroll == -1) movemenu();
});
$('#mainlsmenu').mouseout(function() {
    menuscroll = 0;
});
            
function movemenu() {
    $('.menubox').hide();
    if(menuscroll == 1 && $('#mainlsmenu li:last').offset().left + $('#mainlsmenu li:last').width() > $(window).width()) {
        $('#mainlsmenu').css('margin-left', parseInt($('#mainlsmenu').css('margin-left')) - 3 + 'px');
    }
    else if(menuscroll == -1 && $('#mainlsmenu li:first-child').offset().left < 0) {
        $('#mainlsmenu').css('margin-left', parseInt($('#mainlsmenu').css('margin-left')) + 3 + 'px');
    }
    if(menuscroll == 1 || menuscroll == -1) setTimeout(movemenu, 45);
}
  

    $(document).on('click', '.snoozeevent', function(e) {
        e.preventDefault();
        e.stopPropagation();
        var id = $(this).attr('rel');
        var min = $(this).prev().val();
        $('.snoozeevent[rel=""' + id + '""]').closest('tr').remove();
        $('#load').hide();              //remove hover info
        setEventsAmount();
        $.post('");
            @__w.Write( LS.General.PathPrefix());
            // Snooze removes every row for the event at once, updates the count, then posts the
            // event id and the chosen minutes.
            @__w.Write(@"helpdesk/HelpdeskActions2.aspx?action=snoozeevent', {eid:id, min:min});
        return false;
    });

    $(document).on('click', '.dismissevent', function(e) {
        e.preventDefault();
        e.stopPropagation();
        var id = $(this).attr('rel');
        $('.dismissevent[rel=""' + id + '""]').closest('tr').remove();
        $('#load').hide();              //remove hover info
        $.post('");
            @__w.Write( LS.General.PathPrefix());
            // Dismiss removes the rows and posts before the count is updated.
            @__w.Write(@"helpdesk/HelpdeskActions.aspx?action=dismissevent', {eid:id});
        setEventsAmount();
        return false;
    });

     $(document).on('click', '#eventremindersdiv select', function(e) {
         e.stopPropagation();
         e.preventDefault();
    });

function setEventsAmount() {
    $('#eventreminders span').html($('#eventremindersdiv > div > table > tbody > tr').length > 0 ? $('#eventremindersdiv > div > table > tbody > tr').length : '');
    if($('#eventremindersdiv > div > table > tbody > tr').length > 0) $('#eventreminders').css('visibility', '');
    else {
        $('#eventreminders span').css('display', 'none');
        setPositionRightMenuItemArrow();
        $('#eventreminders tbody').append('<tr><td style=\""padding-left: 5px\"">No events</td></tr>');
    }
}

function setPositionRightMenuItemArrow() {
    var userwidth = $('#userdetails').prev().width();
    $('#eventremindersdiv .rightmenuitemarrow').css({'right': userwidth + 109 + 'px'});
    $('#notificationsdiv .rightmenuitemarrow').css({'right': userwidth + parseInt('");
            // Arrow offsets come from the menu height on the server: 153 − (height − 61) for
            // notifications and 153 − (height − 51) for unassigned tickets. Example: a height of
            // 71 gives 143 and 133.
            @__w.Write( System.Web.HttpUtility.HtmlEncode(153 - (LS.General.GetMenuHeight() - 61)));
            @__w.Write("\') + \'px\'});\r\n    $(\'#unassignedticketsdiv .rightmenuitemarrow\').css({\'right\'" +
" : userwidth + parseInt(\'");
            @__w.Write( System.Web.HttpUtility.HtmlEncode(153 - (LS.General.GetMenuHeight() - 51)));
            // Dragging is blocked on buttons and non-draggable images. Knowledge base dots grow
            // from 7px to 9px on hover.
            @__w.Write("\') + \'px\'});\r\n}\r\n\r\n$(document).on(\'dragstart\', \'.btn, img:not(.ui-dragg" +
"able):not(.draggable), .nextbtn, .prevbtn\', function() {\r\n    return false;\r\n});\r\n\r\n$(docum" +
"ent).on(\'mouseover\', \'#kbmenutbl a\', function() {\r\n    $(this).parent().parent().find(\'.kbme" +
"nudot\').css({ \'width\': \'9px\', \'height\': \'9px\' });\r\n});\r\n$(document).on(\'mouseout\', \'#kbmen" +
"utbl a\', function() {\r\n    $(this).parent().parent().find(\'.kbmenudot\').css({ \'width\': \'7px" +
"\', \'height\': \'7px\' });\r\n});\r\n                        \r\n$(document).on(\'mouseenter\', \'#cloudTa" +
"b\', function(e) {\r\n    $(\"#cloudTab\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"di" +
"splay\", \"block\").css(\"position\", \"relative\");\r\n});\r\n$(document).on(\'mouseleave\', \'#cloudT" +
"ab\', function(e) {\r\n    $(\"#cloudTab\").css(\"background-color\", \"inherit\").css(\"display\", " +
"\"inherit\").css(\"position\", \"inherit\");\r\n});\r\n\r\n");
            // Classic UI with more than one server only. The && skips the parse when modernization
            // is on. Otherwise int.Parse throws if the servers value is missing or not an integer,
            // and rendering stops.
            if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled() && int.Parse(Request["servers"]) > 1)
            {
                // Each side menu item opens its table at item left + width + 12 (or + 5). When
                // that plus the tables' total width plus 5 would pass the window, the table opens
                // at item left − width − 5 and its arrow divs are hidden. Example: left 1100,
                // width 300, window 1280 flips it to the left. Leaving the item hides the table
                // after 100 ms (200 for logs) unless the pointer enters it, which keeps the parent
                // menubox open. The email alerts table is lifted by its own height minus 20.
                @__w.Write(@"
        $(document).on('mouseenter', '.serverlogmenuitem', function(e) {
            clearTimeout(window.serverlogtimeout);
            var left = $(this).offset().left + $(this).width() + 12;
            var top = $(this).offset().top - 6 - $(window).scrollTop();
            $('#serverlogstbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#serveroptionstbl').hide();
            $('#serverlogstbl').show();
            $('#serverlogstbl').removeClass();
            var fullwidth = 0;
            $('#serverlogstbl table').each(function() {
                fullwidth += parseInt($(this).width());
            });
            if (left + fullwidth + 5 > $(window).width()) {
                $('#serverlogstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });
                $('#serverlogstbl').addClass('serverlogstblleft');
                $('#serverlogstbl div').hide();
            } else {
                $('#serverlogstbl').addClass('serverlogstblright');
                $('#serverlogstbl div').show();
            }
        });
        $(document).on('mouseleave', '.serverlogmenuitem', function(e) {
            window.serverlogtimeout = setTimeout(function() {
                $('#serverlogstbl').hide();
                $('#serverlogstbl').css('left', '-999px;');
            }, 200);
        });
        $(document).on('mouseenter', '#serverlogstbl', function(e) {
            clearTimeout(window.serverlogtimeout);
            $(""#configmenubox"").show();
            $(""#configMenuItem"").find("".wspan"").css(""background-color"", ""rgb(51, 51, 51)"").css(""display"", ""block"").css(""position"", ""relative"");
        });
        $(document).on('mouseleave', '#serverlogstbl', function(e) {
                $('#serverlogstbl').hide();
                $('#serverlogstbl').css('left', '-999px;');
                $(""#configmenubox"").hide();
                $(""#configMenuItem"").find("".wspan"").css(""background-color"", ""inherit"").css(""display"", ""inherit"").css(""position"", ""inherit"");
        });


        $(document).on('mouseenter', '.serveroptionsmenuitem', function(e) {
            clearTimeout(window.serveroptionstimeout);
            var left = $(this).offset().left + $(this).width() + 12;
            var top = $(this).offset().top - 6 - $(window).scrollTop();
            $('#serveroptionstbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#serverlogstbl').hide();
            $('#serveroptionstbl').show();
            $('#serveroptionstbl').removeClass();
            var fullwidth = 0;
            $('#serveroptionstbl table').each(function() {
                fullwidth += parseInt($(this).width());
            });
            if (left + fullwidth + 5 > $(window).width()) {
                $('#serveroptionstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });
                $('#serveroptionstbl').addClass('serverlogstblleft');
                $('#serveroptionstbl div').hide();
            } else {
                $('#serveroptionstbl').addClass('serverlogstblright');
                $('#serveroptionstbl div').show();
            }
        });
        $(document).on('mouseleave', '.serveroptionsmenuitem', function(e) {
            window.serveroptionstimeout = setTimeout(function() {
                $('#serveroptionstbl').hide();
                $('#serveroptionstbl').css('left', '-999px;');
            }, 100);
        });
        $(document).on('mouseenter', '#serveroptionstbl', function(e) {
            clearTimeout(window.serveroptionstimeout);
            $(""#configmenubox"").show();
            $(""#configMenuItem"").find("".wspan"").css(""background-color"", ""rgb(51, 51, 51)"").css(""display"", ""block"").css(""position"", ""relative"");
        });
        $(document).on('mouseleave', '#serveroptionstbl', function(e) {
                $('#serveroptionstbl').hide();
                $('#serveroptionstbl').css('left', '-999px;');
                $(""#configmenubox"").hide();
                $(""#configMenuItem"").find("".wspan"").css(""background-color"", ""inherit"").css(""display"", ""inherit"").css(""position"", ""inherit"");
        });
         
                                    

        $(document).on('mouseenter', '.scanningtargetsmenuitem', function(e) {
            clearTimeout(window.scanningtargetstimeout);
            var left = $(this).offset().left + $(this).width() + 5;
            var top = $(this).offset().top - 6 - $(window).scrollTop();
            $('#scanningtargetstbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#scanningtargetstbl').show();
            $('#scanningtargetstbl').removeClass();
            var fullwidth = 0;
            $('#scanningtargetstbl table').each(function() {
                fullwidth += parseInt($(this).width());
            });
            if (left + fullwidth + 5 > $(window).width()) {
                $('#scanningtargetstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });
                $('#scanningtargetstbl').addClass('serverlogstblleft');
                $('#scanningtargetstbl div').hide();
            } else {
                $('#scanningtargetstbl').addClass('serverlogstblright');
                $('#scanningtargetstbl div').show();
            }
        });
        $(document).on('mouseleave', '.scanningtargetsmenuitem', function(e) {
            window.scanningtargetstimeout = setTimeout(function() {
                $('#scanningtargetstbl').hide();
                $('#scanningtargetstbl').css('left', '-999px;');
            }, 100);
        });
                                    
         $(document).on('mouseenter', '#scanningtargetstbl', function(e) {
            clearTimeout(window.scanningtargetstimeout);
            $(""#scanningmenubox"").show();
            $(""#scanningMenuItem"").find("".wspan"").css(""background-color"", ""rgb(51, 51, 51)"").css(""display"", ""block"").css(""position"", ""relative"");
        });
        $(document).on('mouseleave', '#scanningtargetstbl', function(e) {
                $('#scanningtargetstbl').hide();
                $('#scanningtargetstbl').css('left', '-999px;');
                $(""#scanningmenubox"").hide();
                $(""#scanningMenuItem"").find("".wspan"").css(""background-color"", ""inherit"").css(""display"", ""inherit"").css(""position"", ""inherit"");
        });
    
    
    
    
        $(document).on('mouseenter', '.assetradarmenuitem', function(e) {
            clearTimeout(window.assetradartimeout);
            var left = $(this).offset().left + $(this).width() + 5;
            var top = $(this).offset().top - 6 - $(window).scrollTop();
            $('#assetradartbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#assetradartbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#assetradartbl').show();
            $('#assetradartbl').removeClass();
            var fullwidth = 0;
            $('#assetradartbl table').each(function() {
                fullwidth += parseInt($(this).width());
            });
            if (left + fullwidth + 5 > $(window).width()) {
                $('#assetradartbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });
                $('#assetradartbl').addClass('serverlogstblleft');
                $('#assetradartbl div').hide();
            } else {
                $('#assetradartbl').addClass('serverlogstblright');
                $('#assetradartbl div').show();
            }
        });
        $(document).on('mouseleave', '.assetradarmenuitem', function(e) {
            window.assetradartimeout = setTimeout(function() {
                $('#assetradartbl').hide();
                $('#assetradartbl').css('left', '-999px;');
            }, 100);
        });
    
        $(document).on('mouseenter', '.assetradarlogmenuitem', function(e) {
            clearTimeout(window.assetradarlogtimeout);
            var left = $(this).offset().left + $(this).width() + 5;
            var top = $(this).offset().top - 6 - $(window).scrollTop();
            $('#assetradarlogtbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#assetradarlogtbl').css({ 'left': left + 'px', 'top': top + 'px' });
            $('#assetradarlogtbl').show();
            $('#assetradarlogtbl').removeClass();
            var fullwidth = 0;
            $('#assetradarlogtbl table').each(function() {
                fullwidth += parseInt($(this).width());
            });
            if (left + fullwidth + 5 > $(window).width()) {
                $('#assetradarlogtbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });
                $('#assetradarlogtbl').addClass('serverlogstblleft');
                $('#assetradarlogtbl div').hide();
            } else {
                $('#assetradarlogtbl').addClass('serverlogstblright');
                $('#assetradarlogtbl div').show();
            }
        });
        $(document).on('mouseleave', '.assetradarlogmenuitem', function(e) {
            window.assetradarlogtimeout = setTimeout(function() {
                $('#assetradarlogtbl').hide();
                $('#assetradarlogtbl').css('left', '-999px;');
            }, 100);
        });
                                    
         $(document).on('mouseenter', '#assetradartbl', function(e) {
            clearTimeout(window.assetradartimeout);
            $(""#scanningmenubox"").show();
            $(""#scanningMenuItem"").find("".wspan"").css(""background-color"", ""rgb(51, 51, 51)"").css(""display"", ""block"").css(""position"", ""relative"");
        });
        $(document).on('mouseleave', '#assetradartbl', function(e) {
            $('#assetradartbl').hide();
            $('#assetradartbl').css('left', '-999px;');
            $(""#scanningmenubox"").hide();
            $(""#scanningMenuItem"").find("".wspan"").css(""background-color"", ""inherit"").css(""display"", ""inherit"").css(""position"", ""inherit"");
        });    
                                    
         $(document).on('mouseenter', '#assetradarlogtbl', function(e) {
            clearTimeout(window.assetradarlogtimeout);
            $(""#scanningmenubox"").show();
            $(""#scanningMenuItem"").find("".wspan"").css(""background-color"", ""rgb(51, 51, 51)"").css(""display"", ""block"").css(""position"", ""relative"");
        });
        $(document).on('mouseleave', '#assetradarlogtbl', function(e) {
            $('#assetradarlogtbl').hide();
            $('#assetradarlogtbl').css('left', '-999px;');
            $(""#scanningmenubox"").hide();
            $(""#scanningMenuItem"").find("".wspan"").css(""background-color"", ""inherit"").css(""display"", ""inherit"").css(""position"", ""inherit"");
        });    


        
        
        $(document).on('mouseenter', '.Emailalertsmenuitem', function(e) {
            clearTimeout(window.Emailalertstimeout);
            var left = $(this).offset().left + $(this).width() + 12;
            var top = $(this).offset().top - 6 - $(window).scrollTop();
            $('#Emailalertstbl').show();
            $('#Emailalertstbl').css({ 'left': left + 'px', 'top': (top - $('#Emailalertstbl').height() + 20) + 'px' });
            $('#Emailalertstbl').removeClass();
            var fullwidth = 0;
            $('#Emailalertstbl table').each(function() {
                fullwidth += parseInt($(this).width());
            });
            if (left + fullwidth + 5 > $(window).width()) {
                $('#Emailalertstbl').css({ 'left': ($(this).offset().left - fullwidth - 5) + 'px' });
                $('#Emailalertstbl').addClass('Emailalertstblleft');
                $('#Emailalertstbl div').hide();
            } else {
                $('#Emailalertstbl').addClass('Emailalertstblright');
                $('#Emailalertstbl div').show();
            }
        });
        $(document).on('mouseleave', '.Emailalertsmenuitem', function(e) {
            window.Emailalertstimeout = setTimeout(function() {
                $('#Emailalertstbl').hide();
                $('#Emailalertstbl').css('left', '-999px;');
            }, 100);
        });
        $(document).on('mouseenter', '#Emailalertstbl', function(e) {
            clearTimeout(window.Emailalertstimeout);
            $(""#configmenubox"").show();
            $(""#configMenuItem"").find("".wspan"").css(""background-color"", ""rgb(51, 51, 51)"").css(""display"", ""block"").css(""position"", ""relative"");
        });
        $(document).on('mouseleave', '#Emailalertstbl', function(e) {
            $('#Emailalertstbl').hide();
            $('#Emailalertstbl').css('left', '-999px;');
            $(""#configmenubox"").hide();
            $(""#configMenuItem"").find("".wspan"").css(""background-color"", ""inherit"").css(""display"", ""inherit"").css(""position"", ""inherit"");
        });
");
            }
            @__w.Write(@"
     
$(document).on('mousedown', '#gototicket', function(e) {
    e.preventDefault();
    StandardDialog('");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
            // Go to ticket uses mousedown, so a middle press (which 2) opens the ticket in a new
            // tab. Errors are added to the dialog's button pane, inside an existing verror block
            // when one is there.
            @__w.Write( LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.HtmlContent));
            @__w.Write("\', function (data) {\r\n        var dat = JSON.parse(data);\r\n        if (!d" +
"at.Error) {\r\n            if(e.which == 2) window.open(\'");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg, \'_blank\');\r\n            else window.l" +
"ocation = \'");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg;\r\n        }  \r\n        else {\r\n         " +
"   $(\'.verror\').html(\'\');\r\n            if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-button" +
"pane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\')." +
"html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class" +
"=\"rred\">\' + dat.Emsg + \'</span>\');\r\n            else $(\'#DialogLoader\').parent().find(\'.ui-di" +
"alog-buttonpane\').prepend(\'<div class=\"verror\" data-cy=\"errormessage\" style=\"float: left;\"><" +
"span class=\"rred\">\' + dat.Emsg + \'</span><br></div>\');\r\n            return false;\r\n        }" +
"\r\n    });\r\n});\r\n     \r\nfunction notificationsListDisplay() {\r\n    $(\'#menunotifications > d" +
"iv\').each(function() {\r\n        $(this).find(\'.rightmenuitemarrow\').css({\'right\' : (parseIn" +
"t($(window).width()) - parseInt($(this).offset().left)) - parseInt(\'");
            // Each notification arrow sits at window width − element left − 17 (modernized) or 22.
            // Example: window 1200 and left 1000 give 178px. The panels sit 60px or 130px from the
            // right edge.
            @__w.Write( System.Web.HttpUtility.HtmlEncode((LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? 17 : 22)));
            @__w.Write(" \') + \'px\'});\r\n        $(this).find(\'> div\').css({\'right\' : \'");
            @__w.Write( System.Web.HttpUtility.HtmlEncode((LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? 60 : 130)));
            @__w.Write("px\'});\r\n    });\r\n}\r\n     \r\n$(document).on(\'click\', \'#clearallnotifications\', fun" +
"ction(e) {\r\n    e.preventDefault();\r\n    var ids = new Array();       \r\n    $(\"#notifications" +
"div table tr\").each(function(){ids.push($(this).find(\".notificationhistoryid\").text());});" +
"\r\n    $.post(\'");
            @__w.Write( LS.General.PathPrefix());
            // Clear all posts every history id joined with commas. It then empties the list,
            // lowers or hides the badge and runs heartbeat to refresh from the server.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications\', {ids: ids.join(" +
")}, function(){\r\n            $(\'#notificationsdiv tr\').remove();\r\n            var count =" +
" parseInt($(\'#notifications span\').text());\r\n            if(count - ids.length <= 0){\r\n      " +
"          $(\'#notifications span\').hide();\r\n                $(\'#notificationsdiv table tbody" +
"\').append(\'<tr><td style=\"padding-left:5px\"><div>");
            @__w.Write( LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.HtmlContent));
            @__w.Write(@".</div><\/td><\/tr>');
            }else{
                $('#notifications span').text(count - ids.length);
            }
            heartbeat();                            
    });
    
});
     
//$(document).on('click', '.stoppropagation, .notificationtitle', function(e) {
//   e.stopPropagation();
//   if($(this).is('a') && e.which == 1) window.location = $(this).attr('href');
//});
     
//$(document).on('mousedown', '.stoppropagation, .notificationtitle', function(e) {
//   e.stopPropagation();
//   if($(this).is('a') && e.which == 1) window.location = $(this).attr('href');
//});
     
$(document).on('click', '.checkevent', function(e) {
    e.preventDefault();
    e.stopPropagation();
    var id = $(this).attr('data-id');
    var info = $(this).attr('data-info'); 
    $.post('");
            @__w.Write( LS.General.PathPrefix());
            // A tick on an event removes every row with that data-id and recounts, without waiting
            // for the post.
            @__w.Write(@"helpdesk/HelpdeskActions2.aspx?action=checkevent', {eid:id, iid:info});
    $('.checkevent[data-id=""' + id + '""]').parents("".eventRow"").remove();
    $('#hvr').remove();
    $('#load').hide();              //remove hover info
    setEventsAmount();
});

$(document).on('click', '#inactiveagenterror a.btn', function(e) {
    e.preventDefault();
    $.post('");
            @__w.Write( LS.General.PathPrefix());
            // Knowledge base preview keys: text longer than two characters schedules the preview
            // after 700 ms, and shorter text hides it. Clicking the field shows an existing
            // preview when its table's data-amount is above 0. KBSearchCloseinMenu hides the
            // preview unless its z-index is '5', and otherwise checks again 5000 ms later.
            @__w.Write(@"helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror');
    $(this).parent().remove();
});

$(document).on('keyup', '#kbsearchinmenu', function() {
    clearTimeout(kbsearchpr2);
    clearTimeout(kbsearchclose2);
    if($('#kbsearchinmenu').val().length > 2) kbsearchpr2 = setTimeout(KBSearchPreviewInMenu, 700);
    else $('#kbsearchpreviewinmenu').hide();
});

$(document).on('click', '#kbsearchinmenu', function() {
    clearTimeout(kbsearchclose2);
    if($('#kbsearchpreviewinmenu table').attr('data-amount') > 0) {
        $('#kbsearchpreviewinmenu').css('left', $('#kbsearchinmenu').offset().left + 'px').show();
        //kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);
    }
});

function KBSearchPreviewInMenu() {
    if(false && !kbsearchbusy2) {
        kbsearchbusy2 = true;
        $.post('");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=kbsearchpreview\', {search: $(\'" +
"#kbsearchinmenu\').val()}, function(data) {\r\n            data = JSON.parse(data);\r\n         " +
"   if(!data.Error) {\r\n                var slist = \'<table cellpadding=\"3\" cellspacing=\"1\" da" +
"ta-amount=\"\' + data.AddedRows.length + \'\"><tbody>\';\r\n                for(var i = 0; i < data" +
".AddedRows.length; i++) {\r\n                    slist += \'<tr data-kbid=\"\' + data.AddedRows[i][" +
"0] + \'\"><td><a href=\"");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write("Knowledgebase/Default.aspx?kbid=\' + data.AddedRows[i][0] + \'\" title=\"\' + $(\'" +
"<div/>\').html(data.AddedRows[i][1]).text() + \'\">\' + data.AddedRows[i][1] + \'</a></td></tr>" +
"\';\r\n                }\r\n                $(\'#kbsearchpreviewinmenu\').html(slist + \'</tbody><" +
"/table>\').css(\'left\', $(\'#kbsearchinmenu\').offset().left + \'px\').show().find(\'span\').css({\'background\':\'none\', \'font-weight\':\'bold\'});\r\n" +
@"                kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);
            }
            else $('#kbsearchpreviewinmenu').hide();

            kbsearchbusy2 = false;
        });
    }
}

function KBSearchCloseinMenu() {
    if($('#kbsearchpreviewinmenu').css('z-index') != '5') $('#kbsearchpreviewinmenu').hide();
    else kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);
}

$(document).on('click', function (e) {
    if (e.target.id != 'kbsearchinmenu') {
        $('#kbsearchpreviewinmenu').hide();
    }
});
                    
$(document).on('click', '#closeLicenseWarning', function() {
    $.post('");
            @__w.Write( LS.General.PathPrefix());
            // Closing the license warning posts hidelicensewarning and removes the bar. Closing a
            // feature note posts its id and removes its table whatever the reply; an error reply
            // only raises an alert.
            @__w.Write("GlobalActions.aspx?action=hidelicensewarning\');\r\n    $(\'#licenseWarningBar\')" +
".remove();\r\n});\r\n\r\n$(document).on(\'click\', \'.closeFeatureInfo\', function() { \r\n    var f" +
"eatureId = $(this).attr(\'data-featureid\');\r\n    var version = $(this).attr(\'data-version\');" +
"\r\n    var thisTable = $(\'#newfeaturetable\' + featureId);\r\n\r\n    $.post(\'");
            @__w.Write( LS.General.PathPrefix());
            @__w.Write(@"GlobalActions.aspx?action=closefeatureinfo&featureid=' + featureId, function(data) {
        data = JSON.parse(data);
        if(data.Error) {
            CustomAlert('Error', 'error', 'An error occurred');
        }
    }); 

    UpdateLicenseWarningCounter(thisTable);
    thisTable.remove();
});

$(document).on('click', '.closeLocalInstallationNotification', function() {
    var id = $(this).attr('data-id');
    var thisTable = $('#localInstallationNotificationTable' + id);
                        
    $.post('");
            @__w.Write( LS.General.PathPrefix());
            // UpdateLicenseWarningCounter runs before the table is removed, so its prev and next
            // still surround it. The title before the table is hidden once no item is left under
            // it. Example: Title A, item 1, Title B — closing item 1 hides Title A. When the
            // counter reaches 0, the whole warnings block is removed.
            @__w.Write(@"GlobalActions.aspx?action=closelocalinstallationnotificationinfo&localinstallationnotificationId=' + id, function(data) {
        data = JSON.parse(data);
        if(data.Error) {
            CustomAlert('Error', 'error', 'An error occurred');
        }
    }); 
                        
    UpdateLicenseWarningCounter(thisTable);
    thisTable.remove();
});

function UpdateLicenseWarningCounter(thisTable)
{
    var licenseWarningCount = parseInt($('.licenseWarningCount').html());
    licenseWarningCount -= 1;

    if(licenseWarningCount > 0)
    {
       $('.licenseWarningCount').text(licenseWarningCount);

        var prevTable = thisTable.prev('table');
        var nextTable = thisTable.next('table');

        if((prevTable.attr('id').includes('Title') && nextTable.length === 0) || (prevTable.attr('id').includes('Title') && nextTable.attr('id').includes('Title')) )
        {
            prevTable.hide();
        }
    }
    else
    { 
        $('#licensewarnings').remove(); 
    }
}

$(document).on('click', '.closeAbove95Percent', function() {
    var thisTable = $('#above95PercentTable');
    UpdateLicenseWarningCounter(thisTable);
    thisTable.prev('table').remove();  
    thisTable.remove();
});

$(document).on('click', '.closeinfoblock', function(e) {
    e.preventDefault();
    var parent = $(this).closest('.infoBlock').parent();
    $.post('");
            @__w.Write( LS.General.PathPrefix());
            // The info block's parent is removed only when the reply has no Error.
            @__w.Write(@"GlobalActions.aspx?action=closeinfoblock', {infoblockid: $(this).attr('data-infoblockid'), global: $(this).attr('data-global')}, function(data) {
        data = JSON.parse(data);
        if(data.Error) {
            CustomAlert('Error', 'error', 'An error occurred');
        }
        else {
            parent.remove();
        }
    });
});

");
        }

        /// <summary>
        /// Order matters here. The control tree is built first, setting the content type and the
        /// render delegate. Then the dependency stored in the constructor is attached. Last,
        /// ValidateInput marks the request collections for validation, so the Request[...] reads
        /// during rendering throw HttpRequestValidationException on input that looks like markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_main_master_js_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value for the page type; it uses no instance state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 1822347969;
        }

        /// <summary>
        /// Hands the request to the base page, which runs FrameworkInitialize and then renders
        /// through the delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
