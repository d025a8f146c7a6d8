/*
 * Builds and renders the head of the main master page. A meta tag, a placeholder and a block of
 * stylesheet and script links go into an HtmlHead whose render delegate then writes inline
 * JavaScript carrying per-user, per-installation and session values. __BuildControlmaster_Head
 * adds five head children in a fixed order, and __Rendermaster_Head renders those five by index
 * before emitting its scripts, so the two must change together. The HeadContent and MainContent
 * placeholders are filled from the content page's templates. For helpdesk agents the render step
 * also inlines recent ticket notifications and tab counts, and RenderShortcuts emits keyboard
 * handlers when shortcuts are enabled.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;
using Newtonsoft.Json;
// LS.Enums.Notification holds the installation notices' headings; the helpdesk notification is this one.
using Notification = LS.Models.Notification;

namespace ASP {
    public partial class main_master : global::main {
        /// <summary>
        /// Hold the templates the content page supplies for each placeholder; the build methods
        /// overwrite them from ContentTemplates whenever that dictionary exists.
        /// </summary>
        private ITemplate headContentTemplate;
        private ITemplate mainContentTemplate;
        private static bool __initialized;

        /// <summary>
        /// Registers the placeholder names that content pages may fill; a Content control that
        /// names a placeholder not in this list cannot be matched to it.
        /// </summary>
        public main_master() {
            this.AppRelativeVirtualPath = "~/main.master";
            if (!__initialized) {
                __initialized = true;
            }
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }

        /// <summary>
        /// TemplateInstance.Single means the template is instantiated once, so controls inside it
        /// can be reached as fields of the page.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_HeadContent {
            get { return headContentTemplate; }
            set { headContentTemplate = value; }
        }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(MasterPage))]
        public virtual ITemplate Template_MainContent {
            get { return mainContentTemplate; }
            set { mainContentTemplate = value; }
        }

        /// <summary>
        /// Builds the X-UA-Compatible meta that asks Internet Explorer for its newest engine (and
        /// Chrome Frame when installed), keeps it in master_xuaCompatibleMeta, and is the first
        /// head child rendered.
        /// </summary>
        private HtmlMeta __BuildControlmaster_xuaCompatibleMeta() {
            HtmlMeta meta = new HtmlMeta();
            master_xuaCompatibleMeta = meta;
            meta.ID = "master_xuaCompatibleMeta";
            meta.Name = "master_xuaCompatibleMeta";
            meta.HttpEquiv = "X-UA-Compatible";
            meta.Content = "IE=edge,chrome=1";
            return meta;
        }

        /// <summary>
        /// Declares UTF-8 for the page; unlike the other head children it gets no ID and is kept in
        /// no field.
        /// </summary>
        private HtmlMeta BuildContentTypeMeta() {
            HtmlMeta meta = new HtmlMeta();
            meta.HttpEquiv = "Content-Type";
            meta.Content = "text/html; charset=utf-8";
            return meta;
        }

        /// <summary>
        /// Empty placeholder, exposed through the metatags field, that renders whatever controls
        /// are added to it as the third head child.
        /// </summary>
        private PlaceHolder __BuildControlmetatags() {
            PlaceHolder holder = new PlaceHolder();
            metatags = holder;
            holder.ID = "metatags";
            return holder;
        }

        /// <summary>
        /// Placeholder whose render delegate writes the link and script tags, so the path prefix,
        /// version and user values are read at render time on each request.
        /// </summary>
        private PlaceHolder BuildHeadLinks() {
            PlaceHolder holder = new PlaceHolder();
            holder.SetRenderMethodDelegate(new RenderMethod(RenderHeadLinks));
            return holder;
        }

        /// <summary>
        /// Writes the head's stylesheet and script tags in load order: jQuery comes before jQuery
        /// UI, the validation plugin and the other plugins that attach to it. Most URLs carry the
        /// HTML-encoded web version as query string, so a version change gives browsers a new URL
        /// to fetch.
        /// </summary>
        private void RenderHeadLinks(HtmlTextWriter writer, Control container) {
            string prefix = LS.General.PathPrefix();
            string version = HttpUtility.HtmlEncode(LS.General.GetWebversion(false));
            var currentUser = LS.User.Current();

            writer.Write("\r\n    <link rel=\"shortcut icon\" href=\"" + prefix + "favicon.ico\" type=\"image/x-icon\" />");
            writer.Write("\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"" + prefix + "css/style.aspx?" + version + "\" />");
            writer.Write("\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"" + prefix + "css/ralvorix/jquery-ui-1.10.1.custom.css?" + version + "\" />");
            writer.Write("\r\n    <link href=\"" + prefix + "cleditor/jquery.cleditor.css\" rel=\"stylesheet\" type=\"text/css\"/>");
            writer.Write("\r\n    <link href=\"" + prefix + "css/bootstrap-select.css?" + version + "\" rel=\"stylesheet\" type=\"text/css\"/> ");
            writer.Write("\r\n    <link href=\"" + prefix + "css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/enums.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery-1.9.1.min.js?" + version + "\" type=\"text/javascript\" language=\"javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.browser.min.js?" + version + "\" type=\"text/javascript\"></script> ");
            writer.Write("\r\n    <script type=\"text/javascript\" src=\"" + prefix + "cleditor/jquery.cleditor.min.js.aspx?" + version + "\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/DragUpload.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.MultiFile.js.aspx?" + version + "\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/visibility.fallback.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/visibility.core.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/visibility.timers.js\" type=\"text/javascript\"></script>");
            // This script URL also carries the user's language as its enum number and the
            // HTML-encoded date format in its query string.
            writer.Write("\r\n    \r\n    <script src=\"" + prefix + "js/ralvorix.js.aspx?" + version
                + "&lang=" + (int)currentUser.Lang
                + "&dateformat=" + HttpUtility.HtmlEncode(currentUser.DateFormat)
                + "\" type=\"text/javascript\" language=\"javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery-ui-1.10.1.custom.min.js?" + version + "\" type=\"text/javascript\" language=\"javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.dataTables.js?" + version + "\" type=\"text/javascript\" language=\"javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.validate_1-11-1.js.aspx?" + version + "\" type=\"text/javascript\" language=\"javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.form.min.js\" type=\"text/javascript\"></script>");
            // Sets window.dateFormat inline before the timepicker and datepicker scripts below are
            // loaded.
            writer.Write("\r\n    <script type=\"text/javascript\">\r\n        window.dateFormat = \"" + currentUser.DateFormat + "\";\r\n    </script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery-ui-timepicker-addon.js.aspx?" + version + "\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.numeric.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/TabsV.min.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/moment.min.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/bootstrap-select.js.aspx?" + version + "\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/dateFormat.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/jquery.dateFormat.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/moment.min.js\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script type=\"text/javascript\" src=\"" + prefix + "js/jquery.ui.datepicker-variable.js.aspx?" + version + "\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/Validate-additional-methods-v6.js?" + version + "\" type=\"text/javascript\"></script>");
            writer.Write("\r\n    <script src=\"" + prefix + "js/constants.js?" + version + "\" type=\"text/javascript\"></script>");
            // The master stylesheet is written after all other stylesheets, so its rules win over
            // earlier sheets at equal specificity; it takes the version under a named webversion
            // parameter.
            writer.Write("\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"" + prefix + "css/main.master.css.aspx?webversion=" + version + "\"/>\r\n    ");
        }

        /// <summary>
        /// Creates the HeadContent placeholder and, when the content page supplied a HeadContent
        /// template, instantiates it inside; without one the placeholder is returned empty and
        /// renders nothing.
        /// </summary>
        private ContentPlaceHolder __BuildControlHeadContent() {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            HeadContent = placeHolder;
            placeHolder.ID = "HeadContent";
            if (ContentTemplates != null) {
                headContentTemplate = (ITemplate)ContentTemplates["HeadContent"];
            }
            if (headContentTemplate != null) {
                InstantiateInContentPlaceHolder(placeHolder, headContentTemplate);
            }
            return placeHolder;
        }

        /// <summary>
        /// Assembles the head: the order of the AddParsedSubObject calls is the index order in
        /// which __Rendermaster_Head renders the children, since the render delegate replaces
        /// default child rendering.
        /// </summary>
        private HtmlHead __BuildControlmaster_Head() {
            HtmlHead head = new HtmlHead("head");
            master_Head = head;
            head.ID = "master_Head";
            IParserAccessor parser = head;
            parser.AddParsedSubObject(__BuildControlmaster_xuaCompatibleMeta());
            parser.AddParsedSubObject(BuildContentTypeMeta());
            parser.AddParsedSubObject(__BuildControlmetatags());
            parser.AddParsedSubObject(BuildHeadLinks());
            parser.AddParsedSubObject(__BuildControlHeadContent());
            head.SetRenderMethodDelegate(new RenderMethod(__Rendermaster_Head));
            return head;
        }

        /// <summary>
        /// Renders the head's children, then an inline script publishing server values on window,
        /// the main.master.js.aspx include with the user's flags in its query, notificationsInit,
        /// optional shortcut handlers and the IE version checks.
        /// </summary>
        private void __Rendermaster_Head(HtmlTextWriter writer, Control container) {
            // With a render delegate set, child controls are not rendered automatically, so the
            // five children added in __BuildControlmaster_Head are rendered here by hand; adding
            // or removing a head child requires changing this count.
            for (int i = 0; i < 5; i++) {
                container.Controls[i].RenderControl(writer);
            }

            string prefix = LS.General.PathPrefix();
            var currentUser = LS.User.Current();
            bool canConfigure = currentUser.IsInRole(Permission.Configure);

            writer.Write("\r\n        <script type=\"text/javascript\">\r\n            //path prefix set globally for use through entire website\r\n            window.pathPrefix = '");
            writer.Write(prefix);
            writer.Write("';\r\n\r\n            window.bannershown = '");
            // C# writes a bool as True or False, and the script compares it with 'True' to get a
            // JavaScript boolean; updatecheck, sendData, browsercheck and showrolechanges use the
            // same pattern. bannershown is True when the session has no bannershown entry and the
            // application banner is not empty.
            writer.Write(Session["bannershown"] == null && (string)Application["banner"] != "");
            writer.Write("' === 'True';\r\n            window.banner = '");
            // The banner is JavaScript-escaped for the quoted string and then HTML-encoded;
            // Application["banner"] must be set, as ToString on null throws.
            writer.Write(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(Application["banner"].ToString())));
            writer.Write("';\r\n            window.updatecheck = '");
            writer.Write(Updatecheck);
            writer.Write("' === 'True';\r\n            window.sendData = '");
            writer.Write(sendData);
            writer.Write("' === 'True';\r\n            window.browsercheck = '");
            writer.Write(browsercheck);
            writer.Write("' === 'True';\r\n            window.showrolechanges = '");
            writer.Write(showrolechanges);
            writer.Write("' === 'True';\r\n            window.checkorder = '");
            writer.Write(HttpUtility.HtmlEncode(license.UpdateCheckOrderReference));
            writer.Write("';\r\n            window.assetstate = '");
            writer.Write(HttpUtility.HtmlEncode(currentUser.AssetState));
            writer.Write("';\r\n            window.maxFileSize = '");
            // MaxRequestLength comes from the httpRuntime section in kilobytes; if reading it
            // throws, nothing is written and maxFileSize stays an empty string.
            try {
                writer.Write((ConfigurationManager.GetSection("system.web/httpRuntime") as HttpRuntimeSection).MaxRequestLength);
            } catch {
            }
            writer.Write("';\r\n            ");
            // Only users with Configure permission get serviceversions; the inline expression
            // yields an empty string when updatecheck is false and otherwise parses the serialized
            // object.
            if (canConfigure) {
                writer.Write("\r\n            window.serviceversions = !window.updatecheck ? '' : JSON.parse('");
                writer.Write(JsonConvert.SerializeObject(serviceversions));
                writer.Write("');\r\n            ");
            }
            writer.Write("\r\n            window.sqlv = '");
            // The mapping is inverted: a true SQLServer flag writes 0 and false writes 1;
            // IISServer at the next step works the same way.
            writer.Write(SQLServer ? "0" : "1");
            writer.Write("';\r\n            window.wserver = '");
            writer.Write(IISServer ? "0" : "1");
            writer.Write("';\r\n            window.OS = '");
            writer.Write(HttpUtility.JavaScriptStringEncode(OS));
            writer.Write("';\r\n            window.DotNetVersion = '");
            writer.Write(HttpUtility.JavaScriptStringEncode(DotNetVersion));
            writer.Write("';\r\n            \r\n            window.IsAutoUpdateEnabled = '");
            // Auto update counts as enabled when any ScanServers row has IsAutoUpdateFetcher true;
            // with no rows Any returns false and 0 is written. Field<bool> throws if that column
            // holds DBNull.
            bool autoUpdateEnabled = ScanServers.AsEnumerable().Any(row => row.Field<bool>("IsAutoUpdateFetcher"));
            writer.Write(HttpUtility.HtmlEncode(autoUpdateEnabled ? "1" : "0"));
            writer.Write("';\r\n        </script>\r\n        \r\n        <script type=\"text/javascript\" src=\"");
            writer.Write(prefix);
            // main.master.js.aspx receives canconfigure and agent as 1 or 0, the user ID, the
            // numeric language, the URL-encoded date format, the scan server count and the
            // application's LanguageUpdate value, which must be set.
            writer.Write("js/main.master.js.aspx?canconfigure=" + (canConfigure ? "1" : "0"));
            writer.Write("&agent=" + (currentUser.IsAgent() ? "1" : "0"));
            writer.Write("&uid=");
            writer.Write(currentUser.UserId);
            writer.Write("&lang=");
            writer.Write((int)currentUser.Lang);
            writer.Write("&dt=" + HttpUtility.UrlEncode(currentUser.DateFormat));
            writer.Write("&servers=");
            writer.Write(ScanServers.Rows.Count);
            writer.Write("&langupdate=" + Application["LanguageUpdate"].ToString());
            writer.Write("&webversion=" + HttpUtility.HtmlEncode(webversion));
            writer.Write("\"></script>\r\n        <script type=\"text/javascript\">\r\n\r\n            function notificationsInit() {\r\n                ");

            // Only agents get notification rows, taken from hdcache.Notifications and sorted
            // newest first.
            if (currentUser.IsAgent() && hdcache.Notifications.Count > 0) {
                writer.Write("\r\n                var text;\r\n                ");
                List<int> ownTickets = new List<int>();
                int shown = 1;
                List<Notification> notifications = hdcache.Notifications.Values.ToList().OrderByDescending(x => x.Date).ToList();
                foreach (Notification notification in notifications) {
                    // At most 200 notifications are written: shown starts at 1 and rises after
                    // each row, so after the 200th it is 201 and the rest are skipped. A
                    // notification by the current user puts its ticket into ownTickets, skipping
                    // it and every older one for that ticket; e.g. newest first B, user, C on
                    // ticket 7 shows only B's.
                    if (shown > 200 || ownTickets.Contains(notification.TicketID)) continue;
                    if (notification.UserID == currentUser.UserId) {
                        ownTickets.Add(notification.TicketID);
                        continue;
                    }
                    // Each notification is serialized to JSON, escaped as a JavaScript string and
                    // parsed in the browser, so makeTicketHistoryItem can read TypeID, Action and
                    // the other fields from noti.
                    writer.Write("\r\n                var noti = JSON.parse(\"");
                    writer.Write(HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(notification)));
                    writer.Write("\");\r\n                var tr = $('<tr class=\"popup\" rel=\"hdi||");
                    writer.Write(notification.TicketID);
                    writer.Write("\" data-tid=\"");
                    writer.Write(notification.TicketID);
                    writer.Write("\"><td valign=\"top\"><img alt=\"\" src=\"");
                    writer.Write(prefix);
                    writer.Write("images/notification.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");
                    writer.Write(prefix);
                    writer.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px 7px;\"\\/><\\/td><\\/tr>');\r\n                text = '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                    writer.Write(prefix);
                    writer.Write("helpdesk/Ticket.aspx?tid=");
                    writer.Write(notification.TicketID);
                    writer.Write("\"><div><b class=\"notificationtitle\" style=\"margin-bottom: 4px;\">#");
                    writer.Write(notification.TicketID);
                    writer.Write(": ");
                    // Subject and Name are HTML-encoded before JavaScript escaping because they
                    // sit in a quoted script string that becomes markup; closing tags are written
                    // as <\/ so the inline script block is not ended early.
                    writer.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(notification.Subject)));
                    writer.Write("<\\/b><\\/div><div>';\r\n                text += makeTicketHistoryItem(noti.TypeID, noti.Action, noti.ActionName, noti.Type, noti.IconColor, '', '', noti.RuleName);\r\n                text += '<\\/div><div class=\"notificationhistoryid\">");
                    writer.Write(notification.HistoryID);
                    writer.Write("<\\/div>';         \r\n                tr.append(text + '<div>' + ((");
                    writer.Write(notification.TypeID);
                    // TypeID is written as a bare number and compared in the browser against
                    // historyType, leaving out the translated by-author line for dispatcher-rule
                    // entries.
                    writer.Write(" == historyType.DispatcherRuleApplied ? '' : ' ' + htmlEncode('");
                    writer.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
                    writer.Write("') + ' <b>");
                    writer.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(notification.Name)));
                    writer.Write("<\\/b>') + '<\\/div><div style=\"font-size: 11px;\">@");
                    // The date uses the user's DateTimeFormat with the invariant culture, so month
                    // and day names do not depend on the server's culture.
                    writer.Write(notification.Date.ToString(currentUser.DateTimeFormat, CultureInfo.InvariantCulture));
                    writer.Write("<\\/div><\\/a><\\/td>') + '<\\/div>');\r\n                $('#notificationsdiv table tbody').append(tr);\r\n                ");
                    shown++;
                }
            }

            // For each filter tab, the script skips tabs missing from the page and the selected
            // tab; a tab without a count gets ' (n)', one with a count gets the change. E.g. shown
            // (5) with new value 7 gives ' +2', new value 3 gives ' -2', equal adds nothing; the
            // count span stays, only the change span is redrawn.
            if (currentUser.IsAgent()) {
                foreach (KeyValuePair<string, int> tab in hdcache.TabTicketCount) {
                    string selector = "#filtertab" + tab.Key;
                    writer.Write("\r\n                if($('" + selector + "').length > 0) if(!$('" + selector + "').parent().hasClass('selectedtab')) {");
                    writer.Write("\r\n                    if ($('" + selector + " .otherfilteramount').length === 0) {");
                    writer.Write("\r\n                        $('" + selector + "').append('<span class=\"otherfilteramount\"> (" + tab.Value + ")</span>');");
                    writer.Write("\r\n                    }\r\n                    else {");
                    writer.Write("\r\n                        var total = parseInt($('" + selector + " .otherfilteramount').html().replace('(', '').replace(')', ''));");
                    writer.Write("\r\n                        $('" + selector + " .otherfilteramountchange').remove();");
                    writer.Write("\r\n                        var addage = parseInt('" + tab.Value + "') - total;");
                    writer.Write("\r\n                        if (addage != 0) $('" + selector + "').append('<span class=\"otherfilteramountchange\"> ' + (addage > 0 ? '+' : '') + addage + '</span>');");
                    writer.Write("\r\n                    }\r\n                }\r\n                ");
                }
            }
            writer.Write("\r\n            }\r\n\r\n            ");

            // Shortcut handlers are emitted only when the helpdesk setting shortcuts is true;
            // non-agents need nothing more, while agents also need shortcuts true in the session's
            // agentconfig table. hdSettings, and agentconfig for agents, must each have a first
            // row.
            if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) {
                if (!currentUser.IsAgent() || currentUser.IsAgent() && bool.Parse(((DataTable)Session["agentconfig"]).Rows[0]["shortcuts"].ToString())) {
                    RenderShortcuts(writer, prefix, currentUser);
                }
            }

            // GetIEVersion returns the MSIE major version, 11 for a Trident/7 user agent and 0
            // otherwise; the warning flag is true for IE 9 and 10 while the session flag is still
            // false, and IE 8 gets the error flag instead.
            writer.Write("\r\n\r\n            function GetIEVersion() {\r\n                var sAgent = window.navigator.userAgent;\r\n                var Idx = sAgent.indexOf(\"MSIE\");\r\n \r\n                // If IE, return version number.\r\n                if (Idx > 0)\r\n                    return parseInt(sAgent.substring(Idx+ 5, sAgent.indexOf(\".\", Idx)));\r\n \r\n                // If IE 11 then look for Updated user agent string.\r\n                else if (!!navigator.userAgent.match(/Trident\\/7\\./))\r\n                    return 11;\r\n \r\n                else\r\n                    return 0; //It is not IE\r\n            }\r\n\r\n            window.ShowDeprecatedBrowerWarning = GetIEVersion() > 8 && GetIEVersion() < 11 && ");
            // Session["browserdeprecationshown"] must hold a bool, as unboxing null throws;
            // JsonConvert writes the negated value as a true or false JavaScript literal.
            writer.Write(HttpUtility.HtmlEncode(JsonConvert.SerializeObject(!(bool)Session["browserdeprecationshown"])));
            writer.Write(";\r\n            window.ShowDeprecatedBrowserError = GetIEVersion() === 8;\r\n        </script>\r\n    ");
        }

        /// <summary>
        /// Emits the keyboard shortcut handlers. Keydown or keyup with a modifier sets
        /// shorcutignore; keyup only acts when no input, textarea or select has focus, no
        /// bootstrap-select menu is open and no DialogLoader exists. Each entry in hdshortcuts
        /// becomes an if comparing e.which against its HTML-encoded Code.
        /// </summary>
        private void RenderShortcuts(HtmlTextWriter writer, string prefix, dynamic currentUser) {
            writer.Write("\r\n            $(document).on('keydown', 'body', function(e) {\r\n                if (e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n            });\r\n            $(document).on('keyup', 'body', function(e) {\r\n                if(e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n                if(!$(\"input,textarea,select\").is(\":focus\") && $('.bootstrap-select.open').length == 0 && $('#DialogLoader').length == 0 && !shorcutignore) {\r\n                    ");
            foreach (HDShortcut shortcut in hdshortcuts.Values) {
                writer.Write("\r\n                    if (e.which == '");
                writer.Write(HttpUtility.HtmlEncode(shortcut.Code));
                writer.Write("') {\r\n                        ");
                // ShortcutID picks the action; IDs with no case here, and cases whose condition
                // fails, leave an empty if block, so that key does nothing.
                switch (shortcut.ShortcutID) {
                    case 1:
                        writer.Write("window.location = '" + prefix + "Default.aspx';");
                        break;
                    case 2:
                        writer.Write("window.location = '" + prefix + "helpdesk/Tickets.aspx?fid=");
                        // Opens the ticket list on the first entry GetPrevTabs returns; that list
                        // must not be empty.
                        writer.Write(LS.WS.HelpdeskActions2.GetPrevTabs()[0]);
                        writer.Write("';");
                        break;
                    case 3:
                        // The calendar link is written only for agents with Calendar permission.
                        if (currentUser.IsAgent() && currentUser.IsInRole(Permission.Calendar)) {
                            writer.Write("\r\n                        window.location = '" + prefix + "Calendar/Default.aspx';\r\n                        ");
                        }
                        break;
                    case 4:
                        // The knowledge base link needs kbenabled, and when kbagentonly is set the
                        // user must also be an agent.
                        if (bool.Parse(hdSettings.Rows[0]["kbenabled"].ToString())) {
                            if (!bool.Parse(hdSettings.Rows[0]["kbagentonly"].ToString()) || currentUser.IsAgent()) {
                                writer.Write("\r\n                        window.location = '" + prefix + "Knowledgebase/Default.aspx';\r\n                        ");
                            }
                        }
                        break;
                    case 5:
                        writer.Write("window.location = '" + prefix + "helpdesk/NewTicket.aspx?tid=");
                        // The new-ticket ID is read from the current user's session objects under
                        // newticket, and the cast needs a stored int there.
                        writer.Write((int)LS.User.Current().SessionObjects["newticket"]);
                        writer.Write("';");
                        break;
                    case 6:
                        writer.Write("StandardDialog('" + prefix + "GlobalActions.aspx?action=shortcutinfo', '");
                        writer.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.JavaScript));
                        writer.Write("');");
                        break;
                    case 7:
                        // With Assets permission the script finds the previous tab through the
                        // selected tab's parent element; otherwise it uses the selected tab's
                        // direct sibling. Case 8 mirrors this for the next tab.
                        if (currentUser.IsInRole(Permission.Assets)) {
                            writer.Write("if($('.selectedtab').parent().prev().find('.notselectedtab').length > 0) { window.location = $('.selectedtab').parent().prev().find('a:first-child').attr('href'); } ");
                        } else {
                            writer.Write("if($('.selectedtab').prev().hasClass('notselectedtab')) { window.location = $('.selectedtab').prev().find('a:first-child').attr('href'); } ");
                        }
                        break;
                    case 8:
                        if (currentUser.IsInRole(Permission.Assets)) {
                            writer.Write("if($('.selectedtab').parent().next().find('.notselectedtab').length > 0) { window.location = $('.selectedtab').parent().next().find('a:first-child').attr('href'); } ");
                        } else {
                            writer.Write("if($('.selectedtab').next().hasClass('notselectedtab')) { window.location = $('.selectedtab').next().find('a:first-child').attr('href'); } ");
                        }
                        break;
                    case 9:
                        // Cases 9 and 10 click buttons by ID; on pages without those elements
                        // jQuery's trigger finds nothing and no action happens.
                        writer.Write("$('#closeticket2').trigger('click');");
                        break;
                    case 10:
                        writer.Write("$('#editticketdetails').trigger('click');");
                        break;
                    case 11:
                        // Opens a dialog asking for a ticket number; its JSON reply holds the
                        // ticket ID in Emsg when Error is false and a message otherwise. On error
                        // the message is appended to an existing .verror in the dialog's button
                        // pane, or a new .verror is prepended, and false is returned.
                        writer.Write("\r\n                        StandardDialog('" + prefix + "helpdesk/HelpdeskActions.aspx?action=jumptoticket', '");
                        writer.Write(LS.Tr.Do("Go to ticket nr", LS.Tr.TranslationEncoding.JavaScript));
                        writer.Write("', function (data) {\r\n                            var dat = JSON.parse(data);\r\n                            if (!dat.Error) {\r\n                                window.location = '");
                        writer.Write(prefix);
                        writer.Write("helpdesk/ticket.aspx?tid=' + dat.Emsg;\r\n                            }  \r\n                            else {\r\n                                $('.verror').html('');\r\n                                if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + dat.Emsg + '</span>');\r\n                                else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" data-cy=\"errormessage\" style=\"float: left;\"><span class=\"rred\">' + dat.Emsg + '</span><br></div>');\r\n                                return false;\r\n                            }\r\n                        });\r\n                        ");
                        break;
                }
                writer.Write("\r\n                    }\r\n                    ");
            }
            // Closes the keyup handler; the timer clears shorcutignore one second after each
            // keyup, so a key released within that second of a modifier combination triggers no
            // shortcut.
            writer.Write("\r\n                }\r\n                setTimeout(function() { shorcutignore = false; }, 1000);\r\n            });\r\n            ");
        }

        /// <summary>
        /// Mirrors the head placeholder for MainContent: the content page's MainContent template,
        /// if any, is instantiated into it, otherwise it stays empty.
        /// </summary>
        private ContentPlaceHolder __BuildControlMainContent() {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            MainContent = placeHolder;
            placeHolder.ID = "MainContent";
            if (ContentTemplates != null) {
                mainContentTemplate = (ITemplate)ContentTemplates["MainContent"];
            }
            if (mainContentTemplate != null) {
                InstantiateInContentPlaceHolder(placeHolder, mainContentTemplate);
            }
            return placeHolder;
        }
    }
}
