/*
 * Renders the master page body as one long HTML stream: a top bar with search, a license banner,
 * notification badges and the user area, then a second bar with per-server flyout lists and the
 * main dropdown menu, then the content page, hidden helper elements and a closing focus script.
 * Almost every piece of output is a direct write to the HtmlTextWriter, and branches read state
 * held by the partial class, such as license, hdcache, ScanServers, reportamounts and the menu
 * DataTables, which have to be filled before rendering begins. Three fragments come from other
 * pages run through Server.Execute at fixed points. What each user sees is decided by permission
 * checks on LS.User.Current(), agent status and the helpdesk-disabled flag in application state.
 * Several conditions that open a tag are repeated where that tag closes, so they must change
 * together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Extensions;
using LS.Models.Cloud;

namespace ASP
{
    public partial class main_master : global::main
    {
        /// <summary>
        /// Writes the whole frame around the content control in document order, so moving a write
        /// moves markup. The content page is the first child of parameterContainer and is rendered
        /// after the menus and before the info balloons, the snooze template and the inactive-agent
        /// popup. LS.User.Current() is called many times rather than once, and
        /// Application["hdsetup"] is read at three separate points. Any exception from these reads
        /// stops rendering partway through the page.
        /// </summary>
        private void __Render__control4(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n    ");
            // Runs the email capture page inside this request before any top bar markup. Its path
            // is built from LS.General.PathPrefix(), the same way the local URLs in this method
            // are built.
            Server.Execute(LS.General.PathPrefix() + "EmailCapture.aspx");
            // Opens the minwidth container and the first top bar. Two hidden elements,
            // hdsrchloading and hdsrchloading2, give client script a full-screen mask and a
            // "Processing" box. The search form sends a GET request to goto.aspx with the visible
            // field q and the hidden fields item, t, i, s, l and e. The autosuggest callback
            // copies the chosen suggestion's fields into t, i, s, l and e. It clears all five when
            // it receives null, so a search without a chosen suggestion submits them empty.
            __w.Write(@"
    <div id=""minwidth"">
<div class=""grtop"" id=""topMenu"">
    <div id='hdsrchloading' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
    <div id='hdsrchloading2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img style='float:left;margin-right:5px;' src='" + LS.General.PathPrefix() + @"images/loading.gif' width=""24"" height=""24""/><div style='float:left;'>Processing ...</div></div>   
<div class=""topbar"" style=""background-image: url(" + LS.General.PathPrefix() + @"images/bar1.png);background-repeat: repeat-x; height: 38px;"">
    <div style=""float:left;width:174px;"" class=""hidem""><a href=""" + LS.General.PathPrefix() + @"Default.aspx""><img src=""" + LS.General.PathPrefix() + @"images/logo.png"" alt="""" width=""165"" height=""38"" border=""0"" style=""padding-left:0px;padding-top:0px;"" /></a></div>
    <div style=""float:left;padding-top:6px;padding-left:6px;"" class=""hidem"">
        <form id=""formc"" name=""formc"" class=""searchform"" method=""get"" action=""" + LS.General.PathPrefix() + @"goto.aspx"" onsubmit=""return allowpost();"">
          <div class=""searchend"">     
            <input class=""searchfield"" type=""text"" id=""q"" name=""q"" autocomplete=""off"" value=""Search..."" onfocus=""if (this.value == 'Search...') {this.value = '';}"" onblur=""if (this.value == '') {this.value = 'Search...';}""/>
           <img src=""" + LS.General.PathPrefix() + @"images/searchicon.png"" width=""16"" height=""16"" style=""margin-bottom:-4px""/></div>
            <script type=""text/javascript"">
                var param = {
                    script: function (input) {
                    
                        return """ + LS.General.PathPrefix() + @"autosuggest.aspx?q="" + document.getElementById('q').value;
                    },
                    callback: function (sel) {
                        if (sel != null) {
                            $(""input[name=t]"").val(sel.t);
                            $(""input[name=i]"").val(sel.i);
                            $(""input[name=s]"").val(sel.s);
                            $(""input[name=l]"").val(sel.l);
                            $(""input[name=e]"").val(sel.e);
                        }
                        else {
                            $(""input[name=t]"").val('');
                            $(""input[name=i]"").val('');
                            $(""input[name=s]"").val('');
                            $(""input[name=l]"").val('');
                            $(""input[name=e]"").val('');
                        }
                    },
                    imageBase: """"
                };
                var as_xml = new hainraja.ajlist('q', param);
            </script>
            <input name=""item"" type=""hidden"" value=""quicksearch"" />
            <input type=""hidden"" name=""t"" />
            <input type=""hidden"" name=""i"" />
            <input type=""hidden"" name=""s"" />
            <input type=""hidden"" name=""l"" />
            <input type=""hidden"" name=""e"" />
        </form>
    </div>
    
");
            // The license banner is a single if/else-if chain, so at most one message appears and
            // the order sets the priority. The order is Invalid, then AlreadyUsed, then Rejected
            // or the post-expiry window, then any trial edition, then agent license errors for
            // users who may configure the server. For example, a trial license whose status is
            // Invalid shows only the invalid message.
            if (license.Status == LS.LicenseStatus.Invalid)
            {
                // The invalid-key message embeds license.OrderReference between two fixed sentence
                // halves. It links to the Configuration folder under the path prefix for details.
                __w.Write(@"
    <div style=""font-size: 13px;font-weight: bold;color:#ff2a00;padding-left:8px;padding-top:7px; margin-left: 10px; display: inline-block"">
        <img width=""16"" height=""16"" align=""absbottom"" alt="""" style=""margin-right: 5px;"" src=""" + LS.General.PathPrefix() + @"images/license_key.png"">Your license key with order reference number ");
                __w.Write(license.OrderReference);
                __w.Write(@" is invalid. <a href=""" + LS.General.PathPrefix() + @"Configuration/"">Click here for more information.</a>
    </div>
");
            }
            else if (license.Status == LS.LicenseStatus.AlreadyUsed)
            {
                // AlreadyUsed has no date logic. The message says the installation is back in
                // freeware mode and offers the purchase link, with no grace-day count.
                __w.Write(@"
    <div style=""font-size: 13px;font-weight: bold;color:#ff2a00;padding-left:8px;padding-top:7px; margin-left: 10px; display: inline-block"">
        <img width=""16"" height=""16"" align=""absbottom"" alt="""" style=""margin-right: 5px;"" src=""" + LS.General.PathPrefix() + @"images/license_key.png"">You already used a trial key. Ralvorix has reverted to freeware mode. <span style=""color: white"">Purchase Ralvorix <a href=""https://www.assetvendor.example/purchase.aspx"" target=""_blank"" style=""color: #ffffff; text-decoration: underline"">here</a></span>.
    </div>
");
            }
            //Show a message depending on the license status.
            else if (license.Status == LS.LicenseStatus.Rejected ||
                    (DateTime.Now > license.Validto && DateTime.Now < license.Validto.AddDays(10).Date))
            {
                // This branch is reached when the status is Rejected, or when the clock is past
                // Validto but before midnight at the start of the tenth day after it. Example:
                // Validto at 14:00 on day 0 gives Validto.AddDays(10).Date as 00:00 on day 10, so
                // the window lasts 9 days 10 hours. Trial editions get the expired-trial text and
                // all other editions get the update-required text. Both share the red div opened
                // here.
                __w.Write(@"
    <div style=""font-size: 13px;font-weight: bold;color:#ff2a00;padding-left:8px;padding-top:10px; display: inline-block; margin-left: 10px; "">
        ");
                if (license.Edition == LS.Enums.LicenseType.Trial)
                {
                    // The expired-trial text is followed by one of two sentences, chosen by
                    // comparing the clock with the same midnight cut-off used to enter this
                    // branch.
                    __w.Write(@"
            <img width=""16"" height=""16"" align=""absbottom"" alt="""" style=""margin-right: 5px;"" src=""" + LS.General.PathPrefix() + @"images/license_key.png""> Expired trial license. ");
                    // Uses a strict greater-than against the cut-off. If the branch was entered
                    // through the date window, Now is still before the cut-off, so the freeware
                    // sentence can appear here only for a Rejected license. Otherwise
                    // GraceDaysLeft is shown.
                    if (DateTime.Now > license.Validto.AddDays(10).Date)
                    {
                        __w.Write("Ralvorix has reverted to freeware mode. ");
                    }
                    else
                    {
                        __w.Write("<span style=\"color: white\">Reverting to Freeware mode within ");
                        // GraceDaysLeft is written as the license object provides it. This method
                        // does not derive it from Validto, so the shown day count and the cut-off
                        // test come from separate members.
                        __w.Write(license.GraceDaysLeft);
                        __w.Write(" days. </span>");
                    }
                    // Both trial sentences end with the same purchase link inside a white span.
                    __w.Write(@"<span style=""color: white"">Purchase Ralvorix <a href=""https://www.assetvendor.example/purchase.aspx"" target=""_blank"" style=""color: #ffffff; text-decoration: underline"">here</a>.</span>
           ");
                }
                else
                {
                    // Non-trial editions whose status is Rejected, or that are inside the window,
                    // get the update-required text and an assistance link instead of a purchase
                    // link.
                    __w.Write(@"
            <img width=""16"" height=""16"" align=""absbottom"" alt="""" style=""margin-right: 5px;"" src=""" + LS.General.PathPrefix() + @"images/license_key.png""> License update required. ");
                    // This comparison uses greater-or-equal, while the trial branch uses
                    // greater-than. So exactly at the cut-off instant, which only a Rejected
                    // license can reach here, this branch already shows the reverted sentence.
                    if (DateTime.Now >= license.Validto.AddDays(10).Date)
                    {
                        __w.Write(@"<span style=""color: white"">Installation reverted to Freeware mode – Get assistance <a href=""https://www.assetvendor.example/license-update-required/"" target=""_blank"" style=""color: #ffffff; text-decoration: underline"">here</a></span>");
                    }
                    else
                    {
                        // Inside the window, the remaining grace days are written between the
                        // fixed phrases, followed by the assistance link.
                        __w.Write("<span style=\"color: white\">Reverting to Freeware mode within ");
                        __w.Write(license.GraceDaysLeft);
                        __w.Write(@" days – Get assistance <a href=""https://www.assetvendor.example/license-update-required/"" target=""_blank"" style=""color: #ffffff; text-decoration: underline"">here</a>.</span>");
                    }
                }
                // Closes the red div opened before the edition check. Both edition branches rely
                // on it.
                __w.Write("\r\n    </div>\r\n");
            }
            else if (license.Edition == LS.Enums.LicenseType.Trial)
            {
                // A trial license that matched none of the earlier conditions gets a white
                // informational banner with its asset allowance and a purchase link.
                __w.Write(@"
    <div style=""font-size: 13px;font-weight: bold;color:#FFFFFF;padding-left:8px;padding-top:10px; display: inline-block; margin-left: 10px; "">
        <img width=""16"" height=""16"" align=""absbottom"" alt="""" style=""margin-right: 5px;"" src=""" + LS.General.PathPrefix() + @"images/license_key.png""> Trial license (");
                // An Assets value of 0 is shown as "Unlimited" and any other value as the number.
                // For example, 500 gives "Trial license (500 assets)".
                __w.Write(HttpUtility.HtmlEncode(license.Assets != 0 ? license.Assets.ToString() : "Unlimited"));
                __w.Write(@" assets). <span style=""color: white"">Purchase Ralvorix <a href=""https://www.assetvendor.example/purchase.aspx"" target=""_blank"" style=""color: #ffffff; text-decoration: underline"">here</a>.
    </div>
");
            }
            else if (license.AgentLicenseError > 0 && LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
            {
                // The agent license banner is white with the problem sentence in red, followed by
                // a renewal link.
                __w.Write(@"
    <div style=""font-size: 13px;font-weight: bold;color:#FFFFFF;padding-left:8px;padding-top:10px; display: inline-block; margin-left: 10px;"">
        <img width=""16"" height=""16"" align=""absbottom"" alt="""" style=""margin-right: 5px;"" src=""" + LS.General.PathPrefix() + @"images/license_key.png"">
        <span style=""color:#ff2a00"">
            ");
                // An AgentLicenseError of exactly 1 selects the about-to-expire sentence. Any
                // other positive value, such as 2, selects the expired sentence.
                if (license.AgentLicenseError == 1)
                {
                    __w.Write("\r\n                A helpdesk agent license is about to expire.    \r\n            ");
                }
                else
                {
                    __w.Write("\r\n                A helpdesk agent license has expired.\r\n            ");
                }
                __w.Write(@"
        </span>
        Renew your license <a href=""http://www.assetvendor.example/quotes/currentCustomer.aspx?customer=Current+Customer"" target=""_blank"" style=""color: #ffffff; text-decoration: underline"">here</a>.
    </div>
");
            }

            // Opens the right-aligned menunotifications strip. Everything from here up to the user
            // avatar sits inside it.
            __w.Write(@"
    <div style=""position: absolute; right: 5px; top: 0px;padding-top:6px; padding-right:5px;"" id=""menunotifications"">
       
        ");
            // The warnings page is executed first inside the strip, ahead of the
            // permission-dependent badges written after it.
            Server.Execute(LS.General.PathPrefix() + "MainMaster/WarningsFeaturesInfo.aspx");
            // The scan-server alert badge and its dropdown are built only for users with
            // Server_Configuration.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
            {
                // totalIssues starts at the number of cached scan-server notifications. It gains
                // one when the asset limit is exceeded and one for the cloud condition below.
                // Example: 3 notifications, over the limit, a cloud configuration row present and
                // no SyncServerDown entry gives 3 + 1 + 1 = 5.
                int totalIssues = hdcache.ScanServerNotifications.Count;
                if (license.AboveAssetLimit(assetCount))
                {
                    totalIssues += 1;
                }
                // The extra issue counts only when there is at least one notification, none of
                // them is SyncServerDown, and DsCloudConfig has rows. The row's Status is not
                // consulted here, unlike in the badge condition that follows.
                if (hdcache.ScanServerNotifications.Count > 0 && !hdcache.ScanServerNotifications.Contains(LS.ScanServerNotifications.SyncServerDown) && DsCloudConfig.Rows.Count > 0)
                {
                    totalIssues += 1;
                }
                // The badge is written when the asset limit is exceeded, when any notification
                // exists, or when the first cloud configuration row has a status in
                // CloudConfigurationErrorStatuses. The Status cell is unboxed straight to
                // CloudConfigurationStatus, so a DBNull there throws InvalidCastException. A cloud
                // error alone leaves totalIssues at 0, so the icon is drawn with no number.
                if (license.AboveAssetLimit(assetCount) || hdcache.ScanServerNotifications.Count > 0 || (DsCloudConfig.Rows.Count > 0 && DsCloudConfig.Rows[0] != null && CloudConfigurationErrorStatuses.Contains((CloudConfigurationStatus)DsCloudConfig.Rows[0]["Status"])))
                {
                    // The badge width is written as an inline style inside the opening div tag,
                    // which is closed by the next write.
                    __w.Write("\r\n               <div style=\"display: inline-block;margin-top: 4px; margin-right: 10px; ");
                    // The width grows with the digit count: 0 issues gives 20px for the icon
                    // alone, 1 to 9 gives 38px, and 10 or more gives 43px. Counts of 100 or more
                    // also get 43px.
                    if (totalIssues == 0)
                    {
                        __w.Write(" width: 20px;");
                    }
                    else if (totalIssues < 10)
                    {
                        __w.Write(" width: 38px;");
                    }
                    else
                    {
                        __w.Write(" width: 43px;");
                    }
                    // The icon link uses the class scanservernotifications, and the count span
                    // that follows is styled according to totalIssues.
                    __w.Write(@""" id=""scanservernotifications"">
                <a href=""#"" class=""scanservernotifications"">
                    <img src=""" + LS.General.PathPrefix() + @"images/alert.png"" align=""absbottom"" alt="""" width=""16"" height=""16""/>
                    <span ");
                    // With no issues, the count span is still written but hidden, and its text is
                    // empty.
                    if (totalIssues == 0)
                    {
                        __w.Write("style=\"display: none;\"");
                    }
                    else
                    {
                        // With one or more issues, the span gets only a 1px left margin and the
                        // count is written as text.
                        __w.Write(" style=\"margin-left: 1px;\" ");
                    }
                    __w.Write(">\r\n                        ");
                    __w.Write(totalIssues > 0 ? totalIssues.ToString() : "");
                    // The dropdown panel scanservernotificationsdiv starts hidden, has a minimum
                    // width of 380px and a maximum height of 490px. Its content is grouped by
                    // notification category in the loop below.
                    __w.Write(@"
                    </span>
                </a>
                   <div style=""min-width: 380px; max-height: 490px; background-color: #f2f2f2; border-radius:5px; display:none;"" id=""scanservernotificationsdiv"">
                <p class=""rightmenuitemarrow"" style=""background-image: url(" + LS.General.PathPrefix() + @"images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: 257px; padding: 0px; margin: 0px; border: none;""></p>
               
                ");
                    // Enum.GetValues returns the categories in ascending order of their underlying
                    // values, which fixes the group order in the dropdown. For each category the
                    // loop can write a header and the asset-limit card, the cached notifications
                    // of that category, and the cloud configuration card.
                    foreach (LS.Enums.Notification.Category category in Enum.GetValues(typeof(LS.Enums.Notification.Category)))
                    {
                        // The category header is written when this is the License category and the
                        // asset limit is exceeded, or when any cached notification belongs to the
                        // category. A category with neither produces no output here.
                        if ((category == LS.Enums.Notification.Category.License && license.AboveAssetLimit(assetCount)) || hdcache.ScanServerNotifications.Where(x => x.Category == category).Count() > 0)
                        {
                            // The header text comes from the category's GetDescription and is
                            // HTML-encoded.
                            __w.Write("\r\n                          <p style=\"background-color: #ffffff\">");
                            __w.Write(HttpUtility.HtmlEncode(category.GetDescription()));
                            __w.Write("</p>   \r\n                         ");
                        }
                        // The asset-limit card belongs only to the License category. It appears
                        // under that header even when no License notifications are cached.
                        if (category == LS.Enums.Notification.Category.License && license.AboveAssetLimit(assetCount))
                        {
                            // The card is a fixed error panel whose two buttons open the license
                            // page under the path prefix and an external upgrade page.
                            __w.Write(@"
                    <article>
                        <table  id=""aboveAssetLimitTable"" style=""background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate"">
                            <tr>
                                <td class=""NotificationBorderError"">
                                    <table style=""width: 100%"">
                                        <tr id=""aboveassetlimitdetails"">
                                            <td style=""padding-top: 10px; padding-bottom: 10px"">
                                                <img alt="""" src=""" + LS.General.PathPrefix() + @"images/Error.png"" width=""30"" height=""30"" />
                                            </td>
                                            <td style=""vertical-align: middle;"">
                                                <dl>
                                                    <dd class=""notificationTitle"">
                                                        <strong>Asset limit reached</strong>
                                                    </dd>
                                                    <dd class=""notificationDescription"">You've reached your asset limit. To continue scanning, please upgrade your license.
                                                    </dd>
                                                </dl>
                                            </td>
                                            <td></td>
                                        </tr>
                                        <tr id=""aboveassetlimitlinks"">
                                            <td colspan=""3"">
                                                <table>
                                                    <tr>
                                                        <td>
                                                            <table>
                                                                <tr>
                                                                    <td><a href=""" + LS.General.PathPrefix() + @"Configuration"" target=""_blank"" class=""btn""><b>View license</b></a></td>
                                                                    <td><a href=""https://assetvendor.example/upgradelicense/limit");
                            // The upgrade URL path ends in "exceeded" when
                            // Above10PercentOfAssetLimitMargin is true for assetCount, and in
                            // "reached" otherwise.
                            __w.Write(HttpUtility.HtmlEncode(license.Above10PercentOfAssetLimitMargin(assetCount) ? "exceeded" : "reached"));
                            __w.Write("?data=");
                            __w.Write(HttpUtility.HtmlEncode(FeatureWarningQuerystring));
                            // FeatureWarningQuerystring has already been appended as the data
                            // parameter. This write closes the Upgrade link and the nested tables
                            // of the card.
                            __w.Write(@""" target=""_blank"" class=""btn""><b>Upgrade</b></a></td>
                                                                </tr>
                                                            </table>
                                                        </td>
                                                    </tr>
                                                </table>
                                            </td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                        </table>
                    </article>
                ");
                        }
                        // The cached notifications of this category are listed inside a vertically
                        // scrolling article.
                        if (hdcache.ScanServerNotifications.Where(x => x.Category == category).Count() > 0)
                        {
                            // Each notification becomes its own bordered table inside the
                            // article's tbody.
                            __w.Write(@" 
                    
                <article style=""overflow-y: auto; overflow-x: hidden;"">
                    <table style=""border-collapse: collapse; width: 100%;"">
                        <tbody>
                            ");
                            if (hdcache.ScanServerNotifications.Count > 0)
                            {
                                // Filters the notifications to this category and sorts them by
                                // title ascending. The loop then walks from the last index to 0,
                                // so entries appear in descending title order. Example: titles A,
                                // B, C are written C, B, A.
                                List<LS.Models.Notification> filteredNotifications = hdcache.ScanServerNotifications.Where(x => x.Category == category).OrderBy(x => x.Title).ToList();
                                for (int i = filteredNotifications.Count - 1; i > -1; i--)
                                {
                                    __w.Write(@"
                                        <table style=""background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate"">
                                            <tr>
                                                <td class=""NotificationBorder");
                                    // Criticality is appended directly to the NotificationBorder
                                    // class name. A criticality of "Error" would therefore yield
                                    // NotificationBorderError, the class the asset-limit card
                                    // uses.
                                    __w.Write(HttpUtility.HtmlEncode(filteredNotifications[i].Criticality));
                                    __w.Write(@""">
                                                    <table style=""width: 100%"">
                                                        <tr id=""serverErrorDetails"">
                                                            <td style=""padding-top: 10px; padding-bottom: 10px"">
                                                                <img alt="""" src=""");
                                    // Icon is used as the image src after HTML encoding only.
                                    // Unlike the fixed images on this page, it is not prefixed
                                    // with PathPrefix.
                                    __w.Write(HttpUtility.HtmlEncode(filteredNotifications[i].Icon));
                                    __w.Write(@""" width=""30"" height=""30"" />
                                                            </td>
                                                            <td  style=""vertical-align: middle;"">
                                                                <dl>
                                                                    <dd class=""notificationTitle"">
                                                                        <strong>");
                                    // The title is HTML-encoded and shown in bold above the
                                    // description.
                                    __w.Write(HttpUtility.HtmlEncode(filteredNotifications[i].Title));
                                    __w.Write(@"</strong>
                                                                    </dd>
                                                                    <dd class=""notificationDescription"">
                                                                        ");
                                    __w.Write(filteredNotifications[i].FullDescription);
                                    __w.Write(@"
                                                                    </dd>
                                                                </dl>
                                                            </td>  
                                                            <td>
                                                            </td>
                                                        </tr>
                                                        <tr id=""serverErrorLinks"">
                                                            <td colspan=""3"">
                                                                <table>
                                                                    <tr>
                                                                        <td>
                                                                            <table>
                                                                                <tr>
                                                                                    ");
                                    // The More info button appears only when KbUrl is not blank.
                                    // When the notification's Tracking flag is set, "?data=" and
                                    // the encoded FeatureWarningQuerystring are appended to that
                                    // URL.
                                    if (!string.IsNullOrWhiteSpace(filteredNotifications[i].KbUrl))
                                    {
                                        __w.Write(" \r\n                                                                                        <td><a href=\"");
                                        // KbUrl is HTML-encoded for the attribute. The optional
                                        // data parameter is added after it, inside the same href.
                                        __w.Write(HttpUtility.HtmlEncode(filteredNotifications[i].KbUrl));
                                        if (filteredNotifications[i].Tracking)
                                        {
                                            __w.Write("?data=");
                                            __w.Write(HttpUtility.HtmlEncode(FeatureWarningQuerystring));
                                        }
                                        __w.Write("\" target=\"_blank\" class=\"btn\"><b>More info</b></a></td>\r\n                                                                                    ");
                                    }
                                    // The View config button appears only when MenuUrl is not
                                    // blank. A notification with neither URL gets an empty button
                                    // row.
                                    if (!string.IsNullOrWhiteSpace(filteredNotifications[i].MenuUrl))
                                    {
                                        __w.Write("  \r\n                                                                                        <td><a href=\"");
                                        // MenuUrl is written as given after HTML encoding, with no
                                        // path prefix added.
                                        __w.Write(HttpUtility.HtmlEncode(filteredNotifications[i].MenuUrl));
                                        __w.Write("\" target=\"_blank\" class=\"btn\"><b>View config</b></a></td>\r\n                                                                                    ");
                                    }
                                    __w.Write(@"
                                                                                </tr>
                                                                            </table>
                                                                        </td>
                                                                    </tr>
                                                                </table>
                                                            </td>
                                                        </tr>
                                                    </table>
                                                </td>
                                            </tr>
                                        </table>
                        ");
                                }
                            }
                            __w.Write(@"
                        </tbody>
                    </table>
                </article>
                    ");
                        }
                        // The cloud configuration card is tied to the CloudConfig category. It
                        // repeats the badge's row-count, null-row and status checks and writes its
                        // own category header.
                        if (category == LS.Enums.Notification.Category.CloudConfig && DsCloudConfig.Rows.Count > 0 && DsCloudConfig.Rows[0] != null && CloudConfigurationErrorStatuses.Contains((CloudConfigurationStatus)DsCloudConfig.Rows[0]["Status"]))
                        {
                            // This header uses the same encoded description as the generic header
                            // above.
                            __w.Write("\r\n                                <p style=\"background-color: #ffffff\">");
                            __w.Write(HttpUtility.HtmlEncode(category.GetDescription()));
                            // The card is a fixed error panel titled "Configuration Error", with
                            // the feedback message as its description.
                            __w.Write(@"</p>   
            
                                <article style=""overflow-y: auto; overflow-x: hidden;"">
                                    <table style=""border-collapse: collapse; width: 100%;"">
                                        <tbody>
                                            <table style=""background-color: #f2f2f2; width: 100%; border-spacing: 5px; border-collapse: separate"">
                                                <tr>
                                                    <td class=""NotificationBorderError"">
                                                        <table style=""width: 100%"">
                                                            <tr id=""cloudConfigErrorDetails"">
                                                                <td style=""padding-top: 10px; padding-bottom: 10px"">
                                                                    <img alt="""" src=""" + LS.General.PathPrefix() + @"images/Error.png"" width=""30"" height=""30"" />
                                                                </td>
                                                                <td style=""vertical-align: middle;"">
                                                                    <dl>
                                                                        <dd class=""notificationTitle"">
                                                                            <strong>Configuration Error</strong>
                                                                        </dd>
                                                                        <dd class=""notificationDescription"">
                                                                            ");
                            // Removes every "ERROR: " substring from FeedbackMessage before
                            // encoding. For example, "ERROR: token expired" is shown as "token
                            // expired".
                            __w.Write(HttpUtility.HtmlEncode(DsCloudConfig.Rows[0]["FeedbackMessage"].ToString().Replace("ERROR: ", "")));
                            __w.Write(@"
                                                                        </dd>
                                                                    </dl>
                                                                </td>  
                                                                <td>
                                                                </td>
                                                            </tr>
                                                            <tr id=""cloudConfigErrorLinks"">
                                                                <td colspan=""3"">
                                                                    <table>
                                                                        <tr>
                                                                            <td>
                                                                                <table>
                                                                                    <tr>
                                                                                        <td>
                                                                                            <a href=""" + LS.General.PathPrefix() + @"Configuration/");
                            // The View config button links to the configuration subpage named by
                            // the CloudPlatformPage constant, followed by a trailing slash.
                            __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));
                            __w.Write(@"/"" target=""_blank"" class=""btn""><b>View config</b></a>
                                                                                        </td>
                                                                                    </tr>
                                                                                </table>
                                                                            </td>
                                                                        </tr>
                                                                    </table>
                                                                </td>
                                                            </tr>
                                                    </table>
                                                </td>
                                            </tr>
                                        </table>
                                    </tbody>
                                </table>
                            </article>
                     ");
                        }
                    }
                    // Closes the dropdown panel and the badge container that were opened when the
                    // outer badge condition held.
                    __w.Write("\r\n                     </div>\r\n            </div>\r\n                ");
                }
            }

            // Agents get up to three more badges: unassigned tickets, notifications, and either
            // event reminders or a hidden placeholder.
            if (LS.User.Current().IsAgent())
            {
                // The unassigned badge's width is written into the style of its opening div, just
                // like the issue badge above.
                __w.Write("\r\n            \r\n\r\n            <div style=\"margin-top: 4px; margin-right: 30px; display: inline-block; ");
                // The unassigned badge is 11px wide when empty and 20px otherwise. Unlike the
                // issue badge, it does not widen for two-digit counts.
                if (hdcache.Unassigned.Count == 0)
                {
                    __w.Write(" width: 11px; ");
                }
                else
                {
                    __w.Write(" width: 20px;");
                }
                // The icon link has the class unassignedtickets. The span after it holds the
                // count.
                __w.Write(@""" id=""unassignedtickets"">
                <a href=""#"" class=""unassignedtickets""><img alt=""unassignedtickets"" src=""" + LS.General.PathPrefix() + @"images/full-star.png"" align=""absbottom"" alt="""" width=""16"" height=""16""/>
                    <span ");
                // With no unassigned tickets the count span is hidden. Otherwise it gets a 1px
                // left margin.
                if (hdcache.Unassigned.Count == 0)
                {
                    __w.Write("style=\"display: none;\"");
                }
                else
                {
                    __w.Write("style=\"margin-left: 1px;\"");
                }
                __w.Write(">\r\n                        ");
                // Writes an empty string instead of 0 when there are none, to match the hidden
                // span.
                __w.Write(hdcache.Unassigned.Count > 0 ? hdcache.Unassigned.Count.ToString() : "");
                __w.Write(@"
                    </span>
                </a>
                <div style=""display: none;border-radius:5px"" id=""unassignedticketsdiv"">
                    <p class=""rightmenuitemarrow"" style=""background-image: url(" + LS.General.PathPrefix() + @"images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: 212px; padding: 0px; margin: 0px; border: none;""></p>
                    <p>" + LS.Tr.Do("Unassigned tickets") + @":</p>
                    <div>
                        <table cellpadding=""1"" style=""width: 100%;"">
                            <tbody>
                                ");
                // Rows are written only when the cache has unassigned entries. Otherwise a single
                // translated placeholder row is written.
                if (hdcache.Unassigned.Count > 0)
                {
                    // The cache's Values are copied to a list and sorted by Date descending, so
                    // the most recent unassigned ticket is listed first.
                    foreach (LS.Models.Helpdesk.UnassignedNotification not in hdcache.Unassigned.Values.ToList().OrderByDescending(x => x.Date).ToList())
                    {
                        // Each row carries the ticket id twice: in rel as "hdi||" plus the id, and
                        // in data-tid.
                        __w.Write("\r\n                                        <tr class=\"popup\" rel=\"hdi||");
                        __w.Write(not.TicketID);
                        __w.Write("\" data-tid=\"");
                        __w.Write(not.TicketID);
                        // The row body links to the ticket page, with the ticket id as tid.
                        __w.Write(@""">
                                            <td valign=""top""><img style=""margin: 1px 7px 7px;"" src=""" + LS.General.PathPrefix() + @"images/full-star.png"" alt=""New""/></td>
	                                        <td width=""100%"">
	                                            <a class=""stoppropagation"" style=""display: block;"" href=""" + LS.General.PathPrefix() + @"helpdesk/Ticket.aspx?tid=");
                        __w.Write(not.TicketID);
                        // The link text is "#", the ticket id, a colon, and the HTML-encoded
                        // subject.
                        __w.Write("\"><b style=\"width: 100%;\">#");
                        __w.Write(not.TicketID);
                        __w.Write(": ");
                        __w.Write(HttpUtility.HtmlEncode(not.Subject));
                        __w.Write("</b>\r\n\t                                            <div style=\"margin-top: 5px; color:");
                        // TicketType.Color and Priority.Color are written directly into inline
                        // style values. The priority colour fills a 5px bar at the right edge of
                        // the row, used as both its background and its text colour.
                        __w.Write(not.TicketType.Color);
                        __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"" + LS.General.PathPrefix() + "helpdesk/icons/");
                        __w.Write(not.Icon);
                        __w.Write("\"/>&nbsp;");
                        __w.Write(HttpUtility.HtmlEncode(not.TicketType.Name));
                        // The small line under the type shows the ticket date, prefixed with "@".
                        __w.Write("</div>\r\n\t                                                <div style=\"font-size: 11px; margin-top: 5px;\">@");
                        // Dates are formatted with the current user's DateTimeFormat, the same as
                        // in the reminder rows.
                        __w.Write(not.Date.ToString(LS.User.Current().DateTimeFormat));
                        __w.Write(@"</div>
	                                            </a>
	                                        </td>
	                                        <td height=""100%""><div style=""min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ");
                        __w.Write(not.Priority.Color);
                        __w.Write("; color: ");
                        __w.Write(not.Priority.Color);
                        __w.Write("; margin: 0px;\">.</div>\r\n\t                                        </td>\r\n                                        </tr>\r\n                                    ");
                    }
                }
                else
                {
                    // With no unassigned tickets, one translated "No new tickets" row fills the
                    // table.
                    __w.Write("\r\n                                       <tr><td>");
                    __w.Write(LS.Tr.Do("No new tickets"));
                    __w.Write(".</td></tr>\r\n                                   ");
                }
                __w.Write(@" 
                            </tbody>
                        </table>
                    </div>
                </div>
            </div>
            
            <div style=""margin-top: 4px; margin-right: 19px; display: inline-block; ");
                // The notifications badge is 11px wide when empty and 30px otherwise. Only the
                // empty-state row is written here. When the count is nonzero, the table body is
                // left empty.
                if (hdcache.Notifications.Count == 0)
                {
                    __w.Write(" width: 11px;");
                }
                else
                {
                    __w.Write(" width: 30px;");
                }
                // The icon link has the class notifications. The count span follows it.
                __w.Write(@""" id=""notifications"">
                <a href=""#"" class=""notifications""><img alt=""notifications"" src=""" + LS.General.PathPrefix() + @"images/notification.png"" align=""absbottom"" alt="""" width=""16"" height=""16""/>
                    <span ");
                // The span is hidden only when there are no notifications. Otherwise it is written
                // with no style attribute.
                if (hdcache.Notifications.Count == 0)
                {
                    __w.Write("style=\"display: none;\"");
                }
                __w.Write(">");
                // Empty text instead of 0 when the count is zero.
                __w.Write(hdcache.Notifications.Count > 0 ? hdcache.Notifications.Count.ToString() : "");
                __w.Write(@"</span>
                </a>

                <div style=""display: none;border-radius:5px"" id=""notificationsdiv"">
                    <p class=""rightmenuitemarrow"" style=""background-image: url(" + LS.General.PathPrefix() + @"images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;""></p>
                    <p>" + LS.Tr.Do("Notifications") + @": <a style=""float: right; margin-right: 10px; font-size: 12px; margin-top: -5px; color: #000000;"" href=""#"" id=""clearallnotifications"" class=""btn"">" + LS.Tr.Do("Clear all") + @"</a></p>
                    <div>
                        <table cellpadding=""0"" style=""width: 100%; border-collapse: collapse;"">
                            <tbody>
                                ");
                // The translated "No notifications" placeholder is the only row this method writes
                // into notificationsdiv.
                if (hdcache.Notifications.Count == 0)
                {
                    __w.Write("\r\n                                    <tr><td style=\"padding-left: 5px\">");
                    __w.Write(LS.Tr.Do("No notifications"));
                    __w.Write(".</td></tr>  \r\n                                ");
                }
                __w.Write(@"
                            </tbody>
                        </table>
                    </div>
                </div>
            </div>
            
            ");
                // The reminders badge and its list require Calendar_View. Agents without it get a
                // hidden placeholder div with the same id, eventreminders.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Calendar_View))
                {
                    // The reminders link has the class eventreminders and the same
                    // hidden-when-empty count span as the other badges.
                    __w.Write(@"
                <div style=""display: inline-block;margin-top: 4px; margin-right: 11px;"" id=""eventreminders"">
                    <a href=""#"" class=""eventreminders""><img alt=""tasks"" src=""" + LS.General.PathPrefix() + @"images/date-white.png"" align=""absbottom"" alt="""" width=""16"" height=""16""/>
                        <span ");
                    if (hdcache.EventReminders.Count == 0)
                    {
                        __w.Write("style=\"display: none;\"");
                    }
                    __w.Write(">");
                    // The count is written only when above zero.
                    __w.Write(hdcache.EventReminders.Count > 0 ? hdcache.EventReminders.Count.ToString() : "");
                    __w.Write(@"</span>
                    </a>

                <div style=""display: none; opacity: 1;border-radius:5px"" id=""eventremindersdiv"">
                        <p class=""rightmenuitemarrow"" style=""background-image: url(" + LS.General.PathPrefix() + @"images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;""></p>
                        <p>" + LS.Tr.Do("Events") + @":</p>
                        <div>
                            <table cellpadding=""0"" style=""width: 100%;"">
                                <tbody>
                                    ");
                    // The placeholder row is written when there are no reminders. The foreach
                    // after it then has nothing to iterate, so the two never appear together.
                    if (hdcache.EventReminders.Count == 0)
                    {
                        __w.Write("\r\n                                            <tr><td style=\"padding-left: 5px\">");
                        __w.Write(LS.Tr.Do("No events"));
                        __w.Write("</td></tr>  \r\n                                    ");
                    }
                    // Each reminder becomes one table row. Its classes, link and controls depend
                    // on which EventInfoType values the reminder carries.
                    foreach (LS.Models.Helpdesk.EventNotification evn in hdcache.EventReminders)
                    {
                        // icon is a CSS class suffix: "reminder" when the reminder types include
                        // Reminder, and "eventInfo" otherwise.
                        string icon = evn.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? "reminder" : "eventInfo";
                        // The row tooltip is the event title, encoded with HtmlAttributeEncode.
                        __w.Write("\r\n\t                                    <tr title=\"");
                        __w.Write(HttpUtility.HtmlAttributeEncode(evn.Event.Title));
                        __w.Write("\" ");
                        // Deleted or updated events become inert rows with the removedevent class
                        // and a default cursor. All other rows get the popup class and a rel of
                        // "cal||" plus the event id. The same two-flag test is repeated three more
                        // times below to open and close the edit link, and all copies must stay
                        // identical for the anchor tags to balance.
                        if (!evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventDeleted) && !evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventUpdated))
                        {
                            // Active rows carry the event id both in data-id and after "cal||" in
                            // rel.
                            __w.Write("class=\"popup eventRow ");
                            __w.Write(HttpUtility.HtmlEncode(icon));
                            __w.Write("\" data-id=\"");
                            __w.Write(evn.Event.EventID);
                            __w.Write("\" rel=\"cal||");
                            __w.Write(evn.Event.EventID);
                            __w.Write("\"");
                        }
                        else
                        {
                            // Inactive rows get a white background and no data attributes.
                            __w.Write("class=\"removedevent eventRow ");
                            __w.Write(HttpUtility.HtmlEncode(icon));
                            __w.Write("\" style=\"cursor: default; background-color: #ffffff;\"");
                        }
                        __w.Write(">\r\n                                            <td valign=\"top\"><img src=\"" + LS.General.PathPrefix() + "images/date");
                        // Builds the icon file name from "date" plus a suffix. Without Reminder,
                        // the suffix is "_delete" for a deleted event and "_edit" otherwise. With
                        // Reminder, it is "_repeat" for a repeating event and empty otherwise.
                        // Example: a reminder for a one-off event gives date.png.
                        __w.Write(!evn.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? (evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventDeleted) ? "_delete" : "_edit") : (evn.Event.IsRepeating ? "_repeat" : ""));
                        __w.Write(@".png"" align=""absbottom"" width=""16"" height=""16"" style=""padding-top: 1px;""/></td>
                                            <td style=""padding-right: 7px;white-space: nowrap;"">
                                                ");
                        if (!evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventDeleted) && !evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventUpdated))
                        {
                            // The edit link opens the calendar page with the event id in reid and
                            // edit=1. It is opened only for rows that are not deleted or updated.
                            __w.Write("\r\n                                                    <a class=\"stoppropagation\" style=\"display: inline-block;vertical-align: middle; width: 310px;\" href=\"" + LS.General.PathPrefix() + "Calendar/Default.aspx?reid=");
                            __w.Write(evn.Event.EventID);
                            __w.Write("&edit=1\">\r\n                                                ");
                        }
                        // Rows without the Reminder type are change notices: they show the title,
                        // the start, who changed the event and when, and a clear button. Reminder
                        // rows, in the else branch, show the due text with snooze and dismiss
                        // controls.
                        if (!evn.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder))
                        {
                            // In change notices, the title is limited to 310px and truncated with
                            // an ellipsis.
                            __w.Write(@"
                                                    <div style=""display: inline-block;max-width: 310px;width: 310px;vertical-align: middle"">
                                                        <div>
                                                            <b style=""white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden;display: inline-block;"">");
                            __w.Write(HttpUtility.HtmlEncode(evn.Event.Title));
                            __w.Write("</b>\r\n                                                        </div>\r\n                                                        <div style=\"max-width: 310px;\">");
                            // All-day events show only the date, in the user's DateFormat, plus a
                            // translated "(all day)". Timed events use DateTimeFormat. Repeating
                            // events get ", " and GetRepeatSummary() appended.
                            __w.Write((evn.Event.IsAllDay ? evn.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" : evn.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (evn.Event.IsRepeating ? ", " + evn.Event.GetRepeatSummary() : ""));
                            __w.Write(@" </div>
                                                        <div style=""max-width: 310px;white-space: normal"">
                                                            <b style=""color: #334499; font-weight: normal;"">
                                                                ");
                            // TranslateReminderTypes is called immediately before
                            // ReminderTypeString is read, once for each change-notice row.
                            evn.TranslateReminderTypes();
                            __w.Write(HttpUtility.HtmlEncode(evn.ReminderTypeString));
                            __w.Write(" ");
                            __w.Write(LS.Tr.Do("by"));
                            __w.Write(" ");
                            // A null User is shown as the translated "unknown".
                            __w.Write(HttpUtility.HtmlEncode(evn.User != null ? evn.User.Name : LS.Tr.Do("unknown")));
                            __w.Write(@".       
                                                            </b>
                                                            <b style=""color: #334499; font-weight: normal; font-size: 11px;"">
                                                                @");
                            // ChangeDate uses the user's DateTimeFormat, prefixed with "@".
                            __w.Write(evn.ChangeDate.ToString(LS.User.Current().DateTimeFormat));
                            __w.Write(@"
                                                            </b>
                                                        </div>
                                                    </div>
                                                    ");
                            // Closes the anchor under the same condition that opened it at the top
                            // of the cell.
                            if (!evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventDeleted) && !evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventUpdated))
                            {
                                __w.Write("\r\n                                                        </a>\r\n                                                    ");
                            }
                            __w.Write(@"
                                                    <div style=""text-align: right; width: 70px; vertical-align: middle; display: inline-block"">
                                                        <b class=""btn checkevent"" style=""display:inline-block;"" data-id=""");
                            // The clear button carries the event id in data-id and the reminder id
                            // in data-info.
                            __w.Write(evn.Event.EventID);
                            __w.Write("\" data-info=\"");
                            __w.Write(evn.ReminderID);
                            __w.Write("\" title=\"clear\"><img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/tick.png\"/></b>\r\n                                                    </div>\r\n                                                ");
                        }
                        else
                        {
                            // Reminder rows show the title at up to 300px, truncated with an
                            // ellipsis.
                            __w.Write("\r\n                                                    <b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;\">");
                            __w.Write(HttpUtility.HtmlEncode(evn.Event.Title));
                            // The start text is built the same way as in change-notice rows.
                            __w.Write("</b>\r\n                                                    <div style=\"max-width: 300px;\">");
                            __w.Write((evn.Event.IsAllDay ? evn.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" : evn.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (evn.Event.IsRepeating ? ", " + evn.Event.GetRepeatSummary() : ""));
                            __w.Write(" </div>\r\n                                                    <div style=\"max-width: 300px; ");
                            // The due text turns red once the event start is in the past.
                            if (evn.Event.Start < DateTime.Now)
                            {
                                __w.Write("color: red;");
                            }
                            __w.Write("\">");
                            __w.Write(evn.DueString);
                            __w.Write("</div>\r\n                                                    ");
                            if (!evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventDeleted) && !evn.ReminderTypes.Contains(LS.Enums.EventInfoType.EventUpdated))
                            {
                                __w.Write("\r\n                                                        </a>\r\n                                                    ");
                            }
                            // Reminder rows get their own snooze select, followed by Snooze and
                            // Dismiss controls.
                            __w.Write(@"
                                                    <div style=""width: 383px;"">
                                                        <select class=""snoozeselect stylish"" style=""width: 175px; float: left;"">
                                                            ");
                            // The two negative options, 5 and 10 minutes before the start, are
                            // offered only while the start is still in the future, because they
                            // count back from the start.
                            if (evn.Event.Start > DateTime.Now)
                            {
                                __w.Write(@"
                                                                <optgroup class=""removableoptgroup"">
                                                                    <option value=""-5"">5 " + LS.Tr.Do("minutes").ToLower() + " " + LS.Tr.Do("before start") + @"</option>
                                                                    <option value=""-10"">10 " + LS.Tr.Do("minutes").ToLower() + " " + LS.Tr.Do("before start") + @"</option>
                                                                </optgroup>
                                                            ");
                            }
                            // Option values are minutes, as the fixed entries show: 720 is half a
                            // day, 1440 one day, 10080 one week, and 20160 two weeks.
                            __w.Write(@"
                                                            <optgroup label=""--------------------"">
                                                                <option value=""5"">5 " + LS.Tr.Do("minutes").ToLower() + @"</option>
                                                                <option value=""10"">10 " + LS.Tr.Do("minutes").ToLower() + @"</option>
                                                                <option value=""15"">15 " + LS.Tr.Do("minutes").ToLower() + @"</option>
                                                                <option value=""30"">30 " + LS.Tr.Do("minutes").ToLower() + @"</option>
                                                            </optgroup>
                                                            <optgroup label=""--------------------"">
                                                                ");
                            // hrs doubles on each pass (hrs += hrs), giving 1, 2, 4 and 8 hours.
                            // The next value, 16, fails hrs < 9.
                            for (int hrs = 1; hrs < 9; hrs += hrs)
                            {
                                __w.Write("\r\n                                                                    <option value=\"");
                                // The option value is hrs times 60, so the hour options get 60,
                                // 120, 240 and 480.
                                __w.Write(hrs * 60);
                                __w.Write("\">");
                                __w.Write(hrs);
                                __w.Write(" ");
                                __w.Write(LS.Tr.Do("hours"));
                                __w.Write("</option>    \r\n                                                                ");
                            }
                            // After the hour options comes half a day, then groups of days and
                            // weeks, each value in minutes.
                            __w.Write(@"
                                                                <option value=""720"">0.5 " + LS.Tr.Do("days").ToLower() + @"</option>
                                                            </optgroup>
                                                            <optgroup label=""--------------------"">
                                                                <option value=""1440"">1 " + LS.Tr.Do("day").ToLower() + @"</option>
                                                                <option value=""2880"">2 " + LS.Tr.Do("days").ToLower() + @"</option>
                                                                <option value=""4320"">3 " + LS.Tr.Do("days").ToLower() + @"</option>
                                                                <option value=""5760"">4 " + LS.Tr.Do("days").ToLower() + @"</option>
                                                            </optgroup> 
                                                            <optgroup label=""--------------------"">
                                                                <option value=""10080"">1 " + LS.Tr.Do("week").ToLower() + @"</option>
                                                                <option value=""20160"">2 " + LS.Tr.Do("weeks").ToLower() + @"</option>
                                                            </optgroup>
                                                        </select>
                                                        <div style=""margin-left: 5px; float: left;"" href=""#"" rel=""");
                            // The snooze control carries the event id in rel and sits next to its
                            // own select.
                            __w.Write(evn.Event.EventID);
                            __w.Write("\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">");
                            __w.Write(LS.Tr.Do("Snooze"));
                            __w.Write(@"</b></div>
                                                        <div style=""text-align: right; float: right;"">
                                                            <div href=""#"" rel=""");
                            // The dismiss control also carries the event id in rel.
                            __w.Write(evn.Event.EventID);
                            __w.Write("\" class=\"dismissevent btn\">\r\n                                                                <b style=\"font-weight: normal;\">");
                            __w.Write(LS.Tr.Do("Dismiss"));
                            __w.Write(@"</b>
                                                            </div>
                                                        </div>
                                                    </div>
                                                ");
                        }
                        __w.Write(@"
                                            </td>
                                            <td><div style=""width: 10px;"">&nbsp;</div></td>
                                        </tr>
                                    ");
                    }
                    __w.Write(@"
                                </tbody>
                            </table>
                        </div>
                    </div>
                </div>
            ");
                }
                else
                {
                    // The hidden placeholder keeps an element with id eventreminders on the page
                    // for agents without Calendar_View.
                    __w.Write("\r\n                <div style=\"display: none; margin-top: 8px; margin-right: 11px; width: 20px; visibility: hidden;\" id=\"eventreminders\"></div>\r\n            ");
                }
            }

            // The avatar URL passes the user name and domain URL-encoded, a fixed size of 22, and
            // finally the value from GetUserImageVersion as a bare query part. The ampersands are
            // written as &amp; because they appear inside an HTML attribute.
            __w.Write("\r\n        <div style=\"display: inline-block;\">\r\n            <img src=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?user=");
            __w.Write(HttpUtility.UrlEncode(LS.User.Current().UserName));
            __w.Write("&amp;domain=");
            __w.Write(HttpUtility.UrlEncode(LS.User.Current().UserDomain));
            __w.Write("&amp;size=22&amp;");
            // UserId is turned into a string by concatenating it with an empty string.
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(LS.User.Current().UserId + "", LS.User.Current().UserDomain, LS.User.Current().UserName));
            __w.Write("\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n            ");
            // Application["hdsetup"] must be a DataTable with at least one row whose
            // disablehelpdesk cell is a bool, or the cast and unboxing throw. The inactive marker
            // is overlaid on the avatar only when the helpdesk is enabled and the user is flagged
            // Inactive.
            if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive)
            {
                // The marker is a 24px image positioned 24px to the left, so it covers the 22px
                // avatar written just before it.
                __w.Write("\r\n                <span style=\"position: relative; float: left;\"><img alt=\"I\" title=\"");
                __w.Write(LS.Tr.Do("Inactive helpdesk agent"));
                __w.Write("\" src=\"" + LS.General.PathPrefix() + "images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;\" width=\"24\" height=\"24\"/></span>    \r\n            ");
            }
            // Writes the encoded display name and the userdetails gear link, closes the user area,
            // the strip and the first top bar, and opens the second bar. ToString is called on
            // Application["webversion"], so that entry must not be null.
            __w.Write(@"
            <div style=""float:left;margin-left:4px;padding-top:6px;""> 
                <span style=""color: #cccccc; float: left;""><b>" + HttpUtility.HtmlEncode(LS.User.Current().Displayname) + @"</b></span>
                <a id=""userdetails"" class=""btn"" href=""#"" data-cy=""userdetails""><img width=""18"" height=""18"" alt="""" src=""" + LS.General.PathPrefix() + @"images/gearb24.png"" align=""absbottom""/>&nbsp;<span class=""unicodefont"">&#x25BE;</span></a>
              <div id=""userdetailsdiv"" style=""display: none;""></div>
            </div>
        </div>
    </div>
</div>

<div class=""topbar"" style=""background-image: url(" + LS.General.PathPrefix() + @"images/bar2.png);background-repeat: repeat-x; height: 33px;"">
<div>
    <div id=""menuwebversion""><span style=""float: right;"">v. " + HttpUtility.HtmlEncode(Application["webversion"].ToString()) + @"</span></div>
    
    ");

            // The blocks below build hidden flyout lists of scan servers for scanning targets,
            // asset radar, the asset radar log, server log, server options and e-mail alerts, and
            // only when there is more than one server. The matching menu items show a right arrow
            // under the same condition. Each list is split into columns of up to seven rows, each
            // column a separate table.
            if (ScanServers.Rows.Count > 1)
            {
                // The scanning targets flyout starts with a small white strip positioned at its
                // left edge.
                __w.Write(@"
            <div style=""z-index: 1001"" id=""scanningtargetstbl"">
                <div style=""color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; top: 5px; height: 20px;"">
                    .....
                </div>
                <table style=""background-color: #ffffff; ");
                // Lists of more than seven servers give every column table a fixed height of
                // 150px.
                if (ScanServers.Rows.Count > 7)
                {
                    __w.Write("height: 150px;");
                }
                __w.Write("\">\r\n                    ");
                // i counts the servers written so far. Before each server, when i is a nonzero
                // multiple of 7, the current table is closed and a new one is opened as the next
                // column. Example with 10 servers: servers 1 to 7 fill the first table, and i = 7
                // before server 8 triggers the break.
                int i = 0;
                foreach (DataRow drserver in ScanServers.Rows)
                {
                    if (i != 0 && i % 7 == 0)
                    {
                        // Every new column table repeats the fixed-height rule of the first one.
                        __w.Write("\r\n                            </table>\r\n                            <table style=\"background-color: #ffffff; ");
                        if (ScanServers.Rows.Count > 7)
                        {
                            __w.Write("height: 150px;");
                        }
                        __w.Write("\">\r\n                        ");
                    }
                    __w.Write(@"
                        <tr>
                            <td>&nbsp;</td>
                            <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/magnifier.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                            <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Scanning/ScanningMethods/Default.aspx?server=");
                    // The server name is URL-encoded for the query string and then HTML-encoded
                    // for the href attribute. The link text is only HTML-encoded.
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    __w.Write("</a></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr> \r\n                    ");
                    ++i;
                    // After the last server, when there are more than seven, blank rows pad the
                    // last column up to a multiple of seven. Example with 10 servers: i = 10 after
                    // the last one, so rows are added for i = 10 to 13 and the loop stops at 14.
                    // The second column then holds 3 servers and 4 blank rows.
                    if (i == ScanServers.Rows.Count && ScanServers.Rows.Count > 7)
                    {
                        for (; i % 7 != 0; i++)
                        {
                            __w.Write(@"
                            <tr>
                                <td>&nbsp;</td>
                                <td>&nbsp;</td>
                                <td>&nbsp;</td>
                                <td>&nbsp;</td>
                            </tr> 
                            ");
                        }
                    }
                }
                __w.Write("\r\n                </table> \r\n            </div> \r\n        ");
            }

            if (ScanServers.Rows.Count > 1)
            {
                // index starts at 1 because the "All Scanservers" row takes the first slot of the
                // first column. The first column therefore holds that row plus six servers before
                // index reaches 7 and a new table opens.
                int index = 1;
                __w.Write(@"
        <div style=""z-index: 1001"" id=""assetradartbl"">
            <div style=""color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; top: 5px; height: 20px;"">
                .....
            </div>
            <table style=""background-color: #ffffff; ");
                if (ScanServers.Rows.Count > 7)
                {
                    __w.Write("height: 150px;");
                }
                __w.Write(@""">
                <tr>
                    <td>&nbsp;</td>
                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/magnifier.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/AssetRadar/Default.aspx"">All Scanservers</a></td>
                    <td>&nbsp;</td>
                </tr>
                ");
                foreach (DataRow drserver in ScanServers.Rows)
                {
                    // Before server k, index equals k, so column breaks come before servers 7, 14,
                    // and so on.
                    if (index != 0 && index % 7 == 0)
                    {
                        __w.Write("\r\n                    </table>\r\n            <table style=\"background-color: #ffffff; ");
                        if (ScanServers.Rows.Count > 7)
                        {
                            __w.Write("height: 150px;");
                        }
                        __w.Write("\">\r\n                ");
                    }
                    __w.Write(@"
                <tr>
                    <td>&nbsp;</td>
                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/magnifier.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Scanning/AssetRadar/Default.aspx?server=");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    __w.Write("</a></td>\r\n                    <td>&nbsp;</td>\r\n                </tr> \r\n                ");
                    index++;
                    if (index == ScanServers.Rows.Count && ScanServers.Rows.Count > 7)
                    {
                        for (; index % 7 != 0; index++)
                        {
                            __w.Write(@"
                    <tr>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                    </tr> 
                ");
                        }
                    }
                }
                __w.Write("\r\n            </table> \r\n        </div> \r\n\r\n        ");

                // index is reset to 1 for the log flyout, which also begins with an "All
                // Scanservers" row that points to the all-servers log report.
                index = 1;
                __w.Write(@"
        <div style=""z-index: 1001"" id=""assetradarlogtbl"">
            <div style=""color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; top: 5px; height: 20px;"">
                .....
            </div>
            <table style=""background-color: #ffffff; ");
                if (ScanServers.Rows.Count > 7)
                {
                    __w.Write("height: 150px;");
                }
                __w.Write(@""">
                <tr>
                    <td>&nbsp;</td>
                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/report.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar+Log+For+All+Servers+&@server=All+Scanservers"">All Scanservers</a></td>
                    <td>&nbsp;</td>
                </tr>
                ");
                // Same column layout as the asset radar flyout, with report icons and per-server
                // log links.
                foreach (DataRow drserver in ScanServers.Rows)
                {
                    if (index != 0 && index % 7 == 0)
                    {
                        __w.Write("\r\n                    </table>\r\n            <table style=\"background-color: #ffffff; ");
                        if (ScanServers.Rows.Count > 7)
                        {
                            __w.Write("height: 150px;");
                        }
                        __w.Write("\">\r\n                ");
                    }
                    __w.Write(@"
                <tr>
                    <td>&nbsp;</td>
                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/report.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+");
                    // The server name appears twice in the log link: once in the title parameter,
                    // followed by "+" as an encoded space, and once as the @server parameter.
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("+&@server=");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    __w.Write("</a></td>\r\n                    <td>&nbsp;</td>\r\n                </tr> \r\n                ");
                    index++;
                    if (index == ScanServers.Rows.Count && ScanServers.Rows.Count > 7)
                    {
                        for (; index % 7 != 0; index++)
                        {
                            __w.Write(@"
                    <tr>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                    </tr> 
                ");
                        }
                    }
                }
                __w.Write("\r\n            </table> \r\n        </div> \r\n    ");
            }

            if (ScanServers.Rows.Count > 1)
            {
                // The server log flyout is not written hidden, while the server options flyout
                // after it has display:none. Both tables float left.
                __w.Write(@"
        <div id=""serverlogstbl"" style=""z-index: 1001"">
            <div style=""color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; top: 5px; height: 20px;"">
                .....
            </div>
            <table style=""background-color: #ffffff; float: left; ");
                if (ScanServers.Rows.Count > 7)
                {
                    __w.Write("height: 150px;");
                }
                __w.Write("\">\r\n                ");
                // One i serves both the server log and the server options loops. It is declared
                // here and reset to 0 before the second loop.
                int i = 0;
                foreach (DataRow drserver in ScanServers.Rows)
                {
                    // The column break and padding follow the same seven-row rule as the scanning
                    // targets flyout.
                    if (i != 0 && i % 7 == 0)
                    {
                        __w.Write("\r\n\t\t                </table>\r\n\t\t                <table style=\"background-color: #ffffff; float: left; ");
                        if (ScanServers.Rows.Count > 7)
                        {
                            __w.Write("height: 150px;");
                        }
                        __w.Write("\">\r\n\t                ");
                    }
                    __w.Write(@"
                    <tr>
                        <td>&nbsp;</td>
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/serverlog.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Configuration/ServerLog/Default.aspx?server=");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    __w.Write("</a></td>\r\n                        <td>&nbsp;</td>\r\n                    </tr> \r\n                ");
                    ++i;
                    if (i == ScanServers.Rows.Count && ScanServers.Rows.Count > 7)
                    {
                        for (; i % 7 != 0; i++)
                        {
                            __w.Write("\r\n\t\t                <tr>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t                </tr> \r\n\t\t                ");
                        }
                    }
                }
                __w.Write(@"
            </table> 
        </div> 
        <div id=""serveroptionstbl"" style=""display: none;z-index: 1001"">
            <div style=""color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; top: 5px; height: 20px;"">
                .....
            </div>
            <table style=""background-color: #ffffff; float: left; ");
                if (ScanServers.Rows.Count > 7)
                {
                    __w.Write("height: 150px;");
                }
                __w.Write("\">\r\n                ");
                // i is reset so the server options columns also break after every seven servers.
                i = 0;
                foreach (DataRow drserver in ScanServers.Rows)
                {
                    if (i != 0 && i % 7 == 0)
                    {
                        __w.Write("\r\n\t\t                </table>\r\n\t\t                <table style=\"background-color: #ffffff; float: left; ");
                        if (ScanServers.Rows.Count > 7)
                        {
                            __w.Write("height: 150px;");
                        }
                        __w.Write("\">\r\n\t                ");
                    }
                    __w.Write(@"
                    <tr>
                        <td>&nbsp;</td>
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/server.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Configuration/ServerOptions/Default.aspx?server=");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    __w.Write("</a></td>\r\n                        <td>&nbsp;</td>\r\n                    </tr> \r\n                ");
                    ++i;
                    if (i == ScanServers.Rows.Count && ScanServers.Rows.Count > 7)
                    {
                        for (; i % 7 != 0; i++)
                        {
                            __w.Write("\r\n\t\t                <tr>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t                </tr> \r\n\t\t                ");
                        }
                    }
                }
                __w.Write("\r\n            </table> \r\n        </div> \r\n    ");
            }

            // The e-mail alerts flyout is written hidden, and its white strip is anchored to the
            // bottom rather than the top.
            if (ScanServers.Rows.Count > 1)
            {
                __w.Write(@"
            <div id=""Emailalertstbl"" style=""display: none;z-index:1001"">
            <div style=""color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; bottom: 5px; height: 20px;"">
                .....
            </div>
            <table style=""background-color: #ffffff; float: left; ");
                if (ScanServers.Rows.Count > 7)
                {
                    __w.Write("height: 150px;");
                }
                __w.Write("\">\r\n                ");
                int i = 0;
                foreach (DataRow drserver in ScanServers.Rows)
                {
                    // Same seven-row columns, each linking to the e-mail alert settings for one
                    // server.
                    if (i != 0 && i % 7 == 0)
                    {
                        __w.Write("\r\n\t\t                </table>\r\n\t\t                <table style=\"background-color: #ffffff; float: left; ");
                        if (ScanServers.Rows.Count > 7)
                        {
                            __w.Write("height: 150px;");
                        }
                        __w.Write("\">\r\n\t                ");
                    }
                    __w.Write(@"
                    <tr>
                        <td>&nbsp;</td>
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/email_error.png"" width=""16"" height=""16"" align=""absbottom"" /></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Configuration/Emailalerts/Default.aspx?server=");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drserver["Servername"].ToString())));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    __w.Write("</a></td>\r\n                        <td>&nbsp;</td>\r\n                    </tr> \r\n                ");
                    ++i;
                    if (i == ScanServers.Rows.Count && ScanServers.Rows.Count > 7)
                    {
                        for (; i % 7 != 0; i++)
                        {
                            __w.Write("\r\n\t\t                <tr>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t\t                <td>&nbsp;</td>\r\n\t\t                </tr> \r\n\t\t                ");
                        }
                    }
                }
                __w.Write("\r\n            </table> \r\n        </div>\r\n    ");
            }

            // Starts the main menu list, which is 9999px wide and floated left. Each top-level li
            // with class maindropdown holds a menubox written with display:none.
            __w.Write(@"
    
    

    <div class=""menuitemstext"">
    <ul class=""navmenu"" style=""margin-left:0px; float: left; width: 9999px;"" id=""mainlsmenu"">
      <li class=""maindropdown"" data-type=""dashboard"" data-cy=""dropdown-dashboard""><a href=""" + LS.General.PathPrefix() + @"Default.aspx""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-dashboard.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Dashboard</span></a>
        <div class=""menubox"" style=""display:none;"">
            
            <table border=""0"" cellspacing=""0"" cellpadding=""2"" style=""background-color:#fff"">
                <tr>
                    <td>  
                        <div style=""overflow-y: auto;"">
                            <table border=""0"" cellspacing=""2"" cellpadding=""0"" style=""background-color:#fff"">
                                <tr>
                                    <td valign=""top"">
            
                                        <table border=""0"" cellpadding=""2"" cellspacing=""0"" >
                                            ");
            // One dashboard link per row of dsTabs, with tabid as the query value and the encoded
            // tabname as the link text.
            foreach (DataRow dr in dsTabs.Rows)
            {
                __w.Write(@"
                                                <tr>
                                                     <td align=""left"" ><img src=""" + LS.General.PathPrefix() + @"images/widget.png"" width=""16"" height=""16"" alt=""""/></td>
                                                    <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + "Default.aspx?tabid=");
                // tabid is written without encoding, so the column must hold a value that is safe
                // in a URL.
                __w.Write(dr["tabid"]);
                __w.Write("\" >");
                __w.Write(HttpUtility.HtmlEncode(dr["tabname"]));
                __w.Write("</a></td>\r\n                                                </tr>\r\n                                            ");
            }
            __w.Write(@"
                                        </table>
                                    </td>
                                </tr>
                            </table>
                        </div>
                    </td>
                </tr> 
            </table>
            
        </div>

      </li>
      <li class=""maindropdown"" data-type=""assets""><a href=""" + LS.General.PathPrefix() + @"Assets.aspx""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-asset.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Assets</span></a>
        <div class=""menubox"" style=""display:none;"">
          <table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color:#fff"">
            <tr>
              <td valign=""top"">");
            // The links for new assets, new locations, import and mass edit appear only with
            // Assets_Edit. The Domains section after them is unconditional.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Assets_Edit))
            {
                __w.Write(@"<div class=""menutopbox"">Assets</div>
                <div style=""padding:4px;"">
                    <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                       <tr>
                        <td width=""10"" align=""left""><img src=""" + LS.General.PathPrefix() + @"images/addtab.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"editasset.aspx?new=1"">New Asset</a></td>
                      </tr>
                      
                      <tr>
                        <td width=""10"" align=""left""><img src=""" + LS.General.PathPrefix() + @"images/addloc.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Map.aspx?new=1"">New Location</a></td>
                      </tr>
                      <tr>
                        <td width=""10"" align=""left""><img src=""" + LS.General.PathPrefix() + @"images/report.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel"">
                            <a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location"">Assets without a location</a>
                            <span class=""lgr"">(");
                // reportamounts[7] holds the count shown next to the assets-without-location
                // report.
                __w.Write(reportamounts[7]);
                __w.Write(@")</span>
                        </td>
                    </tr> 
                    <tr>
                        <td width=""10"" align=""left""><img src=""" + LS.General.PathPrefix() + @"images/runreport.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"AssetsImport.aspx"">Import Assets</a></td>
                    </tr>
                      <tr>
                        <td width=""10"" align=""left""><img src=""" + LS.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Assets.aspx?edit=1"">Mass Edit Assets</a></td>
                      </tr>
                    </table>
                </div>");
            }
            // The Domains & Workgroups, Asset Types, group, IP location and state boxes are always
            // written. Their rows come from the member tables and a query.
            __w.Write(@"
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Domains & Workgroups</div>
                      
                <div id=""domainsMenu"" class=""assetMenuItem"">
                <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" style=""padding:4px;"">
                    ");
            // Each domain row links to the domain report, with the domain URL-encoded in both the
            // @domain and title parameters. The link text goes through LS.General.MakeTextok
            // before HTML encoding, and the count comes from Total.
            foreach (DataRow dr in dsdomains.Rows)
            {
                __w.Write(@"
                    <tr>
                    <td width=""10"" align=""left"" ><img src=""" + LS.General.PathPrefix() + @"images/domain.gif"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdomain&amp;@domain=");
                __w.Write(HttpUtility.UrlEncode(dr["domain"].ToString()));
                __w.Write("&amp;title=Computers+in+");
                __w.Write(HttpUtility.UrlEncode(dr["domain"].ToString()));
                __w.Write("\" >");
                __w.Write(HttpUtility.HtmlEncode(LS.General.MakeTextok(dr["domain"])));
                __w.Write("</a> <span class=\"lgr\">(");
                __w.Write(HttpUtility.HtmlEncode(dr["Total"]));
                __w.Write(")</span></td>\r\n                    </tr>\r\n                    ");
            }
            __w.Write(@"
                </table>
                </div>  
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Asset Types</div>
              
                <div id=""assetTypesMenu"" class=""assetMenuItem"">
                  <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" style=""padding:4px;"">
                    ");
            // Asset type rows use the type's own 16px icon file from Assettypeicon16, placed under
            // the images folder.
            foreach (DataRow dr in dsdevices.Rows)
            {
                __w.Write(@"
                        <tr>
                          <td width=""10"" align=""left"" ><img src=""" + LS.General.PathPrefix() + "images/");
                __w.Write(HttpUtility.HtmlEncode(dr["Assettypeicon16"]));
                __w.Write("\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                          <td align=\"left\" class=\"stippel\"><a href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebytype&amp;title=All+");
                // Spaces in the type name are replaced by "+" for the report title, so a name like
                // "Some Type" gives "All+Some+Type+assets". The result is HTML-encoded for the
                // attribute, not URL-encoded.
                __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"].ToString().Replace(' ', '+')));
                __w.Write("+assets&amp;@devicetype=");
                // The numeric type value is passed as @devicetype after HTML encoding.
                __w.Write(HttpUtility.HtmlEncode(dr["AssetType"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dr["AssetTypename"]));
                __w.Write("</a> <span class=\"lgr\">(");
                __w.Write(HttpUtility.HtmlEncode(dr["Total"]));
                __w.Write(")</span></td>\r\n                        </tr>\r\n                    ");
            }
            __w.Write(@"
                  </table>
                </div>
              </td>
              <td valign=""top"" class=""stipleft"">
                ");
            // This permission controls the first box in the right-hand column of the Assets menu.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.DalteLorAssets_View))
            {
                __w.Write(@"
                        <div class=""menutopbox"">DalteLor</div>
                        <div style=""padding:4px;"">
                            <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                                <tr>
                                    <td>
                                        <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                                            <tr>
                                                <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/daltelor_asset16.png"" width=""16"" height=""16""/></td>
                                                <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Assets/Echo/EchoAssets.aspx"">DalteLor Assets</a></td>
                                            </tr>
                                        </table>
                                    </td>
                                </tr> 
                            </table>
                        </div>
                    ");
            }
            // Asset_Radar_1 controls both the detected-assets box and the box after it. Users
            // without it see neither.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Asset_Radar_1))
            {
                __w.Write(@"
                      <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Asset Radar</div>
                      <div style=""padding:4px;"">
                          <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                              <tr>
                                  <td>
                                      <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                                          <tr>
                                              <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/magnifier.png"" width=""16"" height=""16""/></td>
                                              <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=web50repallassetsdetectedbyassetradar&title=Assets%3a+Detected+by+Asset+Radar"">Asset Radar Assets</a></td>
                                          </tr>
                                      </table>
                                  </td>
                              </tr> 
                          </table>
                      </div>
                      <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">SCCM</div>
                      <div style=""padding:4px;"">
                          <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                              <tr>
                                  <td>
                                      <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                                          <tr>
                                              <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/Sccm16.png"" width=""16"" height=""16""/></td>
                                              <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=web50SccmAssets&title=SCCM+Assets"">SCCM Assets</a></td>
                                          </tr>
                                      </table>
                                  </td>
                              </tr> 
                          </table>
                      </div>
                  ");
            }
            // The group, IP location and state boxes follow regardless of permissions.
            __w.Write(@" 
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Asset Groups</div>
                     
                  <div id=""assetGroupsMenu"" class=""assetMenuItem"" style=""padding:4px;"">
                    <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                      ");
            // Static asset groups show a count from Total. Dynamic groups, below, show no count.
            foreach (DataRow dr in dsassetgroups.Rows)
            {
                __w.Write(@"
                      <tr>
                        <td width=""10"" align=""left"" ><img src=""" + LS.General.PathPrefix() + @"images/tag_green.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&amp;@assetgroupid=");
                // The group id is HTML-encoded in the query, while the group name is URL-encoded
                // into the title.
                __w.Write(HttpUtility.HtmlEncode(dr["assetgroupid"]));
                __w.Write("&amp;title=Assets+in+");
                __w.Write(HttpUtility.UrlEncode(dr["assetgroup"].ToString()));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dr["assetgroup"]));
                __w.Write("</a> <span class=\"lgr\">(");
                __w.Write(dr["Total"]);
                __w.Write(")</span></td>\r\n                      </tr>\r\n                      ");
            }
            __w.Write(@"
                    </table>
                  </div>
                   <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Dynamic Groups</div>
                     
                  <div id=""dynGroupsMenu"" class=""assetMenuItem"" style=""padding:4px;"">
                    <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                      ");
            // Dynamic group links use the report dynamicGroup, with the group id and the
            // URL-encoded group name in the title.
            foreach (DataRow dr in dsassetgroupsDynamic.Rows)
            {
                __w.Write(@"
                      <tr>
                        <td width=""10"" align=""left"" ><img src=""" + LS.General.PathPrefix() + @"images/tag_green.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?&det=dynamicGroup&@assetgroupid=");
                __w.Write(HttpUtility.HtmlEncode(dr["assetgroupid"]));
                __w.Write("&amp;title=Assets in ");
                __w.Write(HttpUtility.UrlEncode(dr["assetgroup"].ToString()));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dr["assetgroup"]));
                __w.Write("</a></td>\r\n                      </tr>\r\n                        \r\n                      ");
            }
            __w.Write("\r\n                    </table>\r\n                  </div>\r\n                    ");
            // This query runs on every render rather than reading a member table. It counts assets
            // per IP location, limited to assets with a non-empty, non-null IP address and
            // tblAssetCustom.State equal to 1, grouped and ordered by location name.
            DataTable dt = LS.DB.ExecuteDataset(@"SELECT        tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total
                    FROM            tblAssets JOIN
                                                tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID JOIN
                                                tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
                    WHERE        (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL)
                    GROUP BY tsysIPLocations.IPLocation
                    ORDER BY tsysIPLocations.IPLocation");
            // The IP Locations box is always written. Its table appears only when the query
            // returned rows.
            __w.Write(@"
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">IP Locations</div>
                <div id=""ipLocationsMenu"" class=""assetMenuItem"" style=""padding:4px;"">
                  ");
            // With no rows, the box stays empty and no table is written.
            if (dt.Rows.Count > 0)
            {
                __w.Write("\r\n                  <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                    ");
                foreach (DataRow dr in dt.Rows)
                {
                    __w.Write(@"
                    <tr>
                      <td width=""10"" align=""left"" ><img src=""" + LS.General.PathPrefix() + @"images/network.gif"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel"">");
                    // An empty location name gets a fixed "Undefined" link with an empty
                    // @iplocation parameter. Named locations are URL-encoded into both parameters.
                    if (dr["iplocation"].ToString() == "")
                    {
                        __w.Write("\r\n                        <a href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=&amp;title=Assets+in+IP+Location+Undefined\">Undefined</a>\r\n                        ");
                    }
                    else
                    {
                        __w.Write("\r\n                        <a href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=");
                        __w.Write(HttpUtility.UrlEncode(dr["iplocation"].ToString()));
                        __w.Write("&amp;title=Assets+in+IP+Location+");
                        __w.Write(HttpUtility.UrlEncode(dr["iplocation"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(dr["iplocation"]));
                        __w.Write("</a>\r\n                        ");
                    }
                    __w.Write("\r\n                        <span class=\"lgr\">(");
                    __w.Write(dr["Total"]);
                    __w.Write(")</span></td>\r\n                    </tr>\r\n                    ");
                }
                __w.Write("\r\n                  </table>\r\n                  ");
            }
            // The Asset States box lists only states that currently have assets.
            __w.Write(@"
                </div>
            
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Asset States</div>
                <div id=""assetStatesMenu"" class=""assetMenuItem"" style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                    ");
            foreach (DataRow dr in dsstates.Rows)
            {
                // States with a Total of zero are skipped. Total is parsed through ToString and
                // int.Parse, so a DBNull or any non-numeric value throws FormatException.
                if (int.Parse(dr["Total"].ToString()) > 0)
                {
                    __w.Write(@"
                            <tr>
                              <td width=""10"" align=""left"" ><img src=""" + LS.General.PathPrefix() + @"images/tag_purple.png"" width=""16"" height=""16"" alt=""""/></td>
                              <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=Web50getdevicebystate&amp;title=All+");
                    // The state name is URL-encoded into the title, and the state value into
                    // @state.
                    __w.Write(HttpUtility.UrlEncode(dr["Statename"].ToString()));
                    __w.Write("+assets&amp;@state=");
                    __w.Write(HttpUtility.UrlEncode(dr["State"].ToString()));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(dr["Statename"]));
                    __w.Write("</a> <span class=\"lgr\">(");
                    __w.Write(HttpUtility.HtmlEncode(dr["Total"]));
                    __w.Write(")</span></td>\r\n                            </tr>\r\n                    ");
                }
            }
            // Closes the Assets dropdown and opens the Reports dropdown, whose top link opens the
            // full report list.
            __w.Write(@"
                  </table>
                </div>

                </td>
            </tr>
          </table>
        </div>
      </li><li class=""maindropdown"" data-type=""reports""><a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=all""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-reports.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Reports</span></a>
        <div class=""menubox"" style=""display:none;"">
          <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""background-color:#fff"">
            <tr>
              <td valign=""top""><div style=""padding-left:4px; padding-top:4px;"">
                
                <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                  <tr>
                    <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/report.png"" width=""16"" height=""16"" alt=""""/></td>
                    <td align=""left"" class=""stippel"" style=""width: 100%;""><a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=all"">View All Reports</a></td>
                  </tr>
                  ");
            // Reports_New controls both Create New Report and Database Documentation. The download
            // link between them is written unconditionally.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Reports_New))
            {
                __w.Write(@"
                  <tr>
                    <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/report_add.png"" width=""16"" height=""16"" alt=""""/></td>
                    <td align=""left"" class=""stippel"" style=""width: 100%;""><a href=""" + LS.General.PathPrefix() + @"Report/editreport.aspx"">Create New Report</a></td>
                    </tr>
                  ");
            }
            __w.Write(@"
                  <tr>
                    <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/Download-icon.png"" width=""16"" height=""16"" alt=""""/></td>
                    <td align=""left"" class=""stippel"" style=""width: 100%;""><a href=""https://www.assetvendor.example/report/"" target=""_blank"">Download More Reports</a></td>
                  </tr>
                  ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Reports_New))
            {
                __w.Write(@"
                      <tr>
                          <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/database-info.png"" width=""16"" height=""16"" alt=""""/></td>
                          <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Report/DatabaseDocumentation.aspx"">Database Documentation</a></td>
                      </tr>
                  ");
            }
            __w.Write(@"
                  <tr>
                    <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/history.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Report/history.aspx"">Configuration History</a></td>
                  </tr>
                  <tr>
                    <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/clock.png"" width=""16"" height=""16"" alt=""""/></td>
                    <td align=""left"" class=""stippel"" ><a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=changes&amp;page=software"" >Changes By Type</a></td>
                  </tr>
                </table>
                
                <table border=""0"" cellspacing=""0"" cellpadding=""2"">
                  <tr>
                    <td class=""stippel"" style=""padding-top: 4px;"" >
                      <label style=""float: left;"">Search: </label>
                      <input type=""text"" name=""mainreportssearch"" id=""mainreportssearch"" style=""width: 270px;float: right;margin-right: 15px;""/>
                      </td>
                    </tr>
                  <tr>
                    <td style=""padding-right: 0px; padding-top: 0px;"">
                      <div id=""reportsonmenu"" style=""overflow-y: scroll; height: 450px; overflow-x: hidden;"">
                        <table class=""widget2table"" id=""mainreports"" border=""0"" cellpadding=""1"" cellspacing=""0"" style=""width: 330px;"">
                          <tbody>
                            ");
            // One row per report in dsreports, inside a scrolling list with a fixed height of
            // 450px.
            foreach (DataRow dr in dsreports.Rows)
            {
                __w.Write(@"
                            <tr>
                              <td width=""15"" align=""left"" valign=""middle"" ><img src=""" + LS.General.PathPrefix() + @"images/repsm.gif"" width=""10"" height=""10"" hspace=""2"" style=""margin-bottom:2px""/></td>
                              <td align=""left"" valign=""bottom"" class=""allreportstd"" style=""text-overflow: ellipsis; overflow: hidden;""><a title=""");
                // The tooltip combines the encoded report title with its Total in brackets.
                __w.Write(HttpUtility.HtmlEncode(dr["reporttitle"].ToString()));
                __w.Write(" (");
                __w.Write(dr["Total"]);
                __w.Write(")\" style=\"text-overflow: ellipsis; white-space: nowrap;\" href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=");
                // The link sends Reportquery as det and reporttitle as title, both URL-encoded.
                __w.Write(HttpUtility.UrlEncode(dr["Reportquery"].ToString()));
                __w.Write("&amp;title=");
                __w.Write(HttpUtility.UrlEncode(dr["reporttitle"].ToString()));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dr["reporttitle"]));
                __w.Write("</a>&nbsp;<span class=\"lgr\">(");
                __w.Write(dr["Total"]);
                __w.Write(")</span></td>\r\n                              </tr>\r\n                            ");
            }
            __w.Write(@"
                            </tbody>
                          </table>
                        </div>
                      </td>
                    </tr>
                  </table>
              </div></td>
              </tr>
          </table>
        </div>
      </li>
 
       <li class=""maindropdown""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50windowssoftware&title=Windows%20Software""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-software.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Software</span></a>
         <div class=""menubox"" style=""display:none;"">
           <table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color:#fff"">
             <tr>
               <td valign=""top""><div class=""menutopbox"">Windows</div>
                 <div style=""padding:4px;"">
                   <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                     <tr>
                       <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/software.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                         <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50windowssoftware&title=Windows%20Software"">Windows Software</a></td>
                     </tr>
                     ");
            // The software license editing, compliance and authorization links each check their
            // own permission, so any subset of them may appear.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Edit))
            {
                __w.Write(@"
                         <tr>
                           <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/editlicense.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/licenses/softwarelicenses.aspx"">Edit Purchased Licenses</a></td>
                         </tr>
                       ");
            }
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Calc))
            {
                __w.Write(@"
                         <tr>
                           <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/license.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/licenses/licensecalc.aspx"">License Compliance</a></td>
                         </tr>
                     ");
            }
            // Authorization is the only Windows software link gated on Server_Configuration.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
            {
                __w.Write(@"
                     <tr>
                       <td><img src=""" + LS.General.PathPrefix() + @"images/activexsoft.png"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/Authorization"">Authorization</a></td>
                     </tr>
                     ");
            }
            __w.Write(@"
                   </table>
                 </div>
                 <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Linux</div>
                 <div style=""padding:4px;"">
                   <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                     <tr>
                       <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/disc-blue-linux.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20Software"">Linux Software</a></td>
                     </tr>
                   </table>
                 </div>
                 <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Apple Mac</div>
                 <div style=""padding:4px;"">
                   <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                     <tr>
                       <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/disc-blue-mac.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20Software""> Apple Mac Software</a></td>
                     </tr>
                   </table>
                 </div>
                   ");
            // The License Keys box requires SoftwareLicense_Key. Inside it, the settings link also
            // requires Scanning_ProductKeyScanning.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Key))
            {
                __w.Write(@"
                 <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">License Keys</div>
                 <div style=""padding:4px;"">
                   <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                       ");
                if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Key))
                {
                    __w.Write(@"
                     <tr>
                       <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/key.png"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50scannedlicensekeys&title=Scanned%20License%20Keys"">Scanned License Keys</a></td>
                     </tr>
                     ");
                }
                // The key settings link needs both permissions, because the box around it is
                // already gated on the first.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Scanning_ProductKeyScanning))
                {
                    __w.Write(@"
                     <tr>
                       <td><img src=""" + LS.General.PathPrefix() + @"images/application_key.png"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/ProductKeys"">License Key Settings</a></td>
                     </tr>
                     ");
                }
                __w.Write("\r\n                   </table>\r\n                 </div>\r\n                   ");
            }
            // The anti-virus report link is unconditional. The settings link after it needs
            // Server_Configuration.
            __w.Write(@"
                   <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Anti-Virus</div>
                   <div style=""padding:4px;"">
                       <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                           <tr>
                               <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/tick-shield.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                               <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50scannedantivirus&title=Scanned%20Anti-virus"">Scanned Anti-virus</a></td>
                           </tr>
                           ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
            {
                __w.Write(@"
                               <tr>
                                   <td><img src=""" + LS.General.PathPrefix() + @"images/shield.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                                   <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/Antivirus"">Anti-Virus Settings</a></td>
                               </tr>
                           ");
            }
            __w.Write(@"
                       </table>
                   </div>
               </td>
               <td valign=""top"" class=""stipleft""><div class=""menutopbox"">Operating Systems</div>
                 <div style=""padding:4px;"">
                   <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                     <tr>
                       <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/Windows16.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50scannedos&title=Scanned%20OS"">Scanned OS</a></td>
                     </tr>
                     ");
            // The operating system section repeats the Windows section's pair of edit and
            // compliance checks, linking to its own license pages.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Edit))
            {
                __w.Write(@"
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/editlicense.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/licenses/windowslicenses.aspx"">Edit Purchased Licenses</a></td>
                         </tr>
                       ");
            }
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Calc))
            {
                __w.Write(@"
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/license.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/licenses/licensecalcOS.aspx"">License Compliance</a></td>
                         </tr>
                     ");
            }
            // The SQL server section repeats the same two checks again.
            __w.Write(@"
                     </table>
                 </div>
                 <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">SQL Servers</div>
                 <div style=""padding:4px;"">
                   <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                     <tr>
                       <td><img src=""" + LS.General.PathPrefix() + @"images/sqlserver16.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20Servers"">Scanned SQL Servers</a></td>
                     </tr>
                     ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Edit))
            {
                __w.Write(@"
                     <tr>
                       <td><img src=""" + LS.General.PathPrefix() + @"images/editlicense.png"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/licenses/sqllicenses.aspx"">Edit Purchased Licenses</a></td>
                     </tr>
                       ");
            }
            if (LS.User.Current().IsInRole(LS.Enums.Permission.SoftwareLicense_Calc))
            {
                __w.Write(@"
                     <tr>
                       <td><img src=""" + LS.General.PathPrefix() + @"images/license.png"" width=""16"" height=""16"" alt=""""/></td>
                       <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Software/licenses/licensecalcSQL.aspx"">License Compliance</a></td>
                     </tr>
                     ");
            }
            __w.Write("\r\n                     </table>\r\n                 </div>\r\n                    ");
            // The organization section appears only when the organization list has entries. The
            // box is capped at 140px high and scrolls.
            if (Office365Organizations.Count > 0)
            {
                __w.Write("\r\n                        <div class=\"menutopbox\" style=\"border-top:1px solid #CCCCCC;\">");
                __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
                __w.Write(@" Organizations</div>
                        <div style=""padding:4px; max-height: 140px; overflow-x:hidden; overflow-y: auto;"">
                            <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                                ");
                foreach (var org in Office365Organizations)
                {
                    __w.Write(@"
                                    <tr>
                                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/office365_16.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                                        <td class=""stippel"">
                                            <a href=""" + LS.General.PathPrefix() + "Software/OrganizationOffice365.aspx?tenantid=");
                    // TenantId is URL-encoded into the query, and Displayname is shown
                    // HTML-encoded.
                    __w.Write(HttpUtility.UrlEncode(org.TenantId.ToString()));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(org.Displayname));
                    __w.Write("</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
                }
                __w.Write("\r\n                            </table>\r\n                        </div>\r\n                    ");
            }
            // The next server list also appears only when it has entries. Each link opens the
            // asset page with the asset id and fixed maindet and subdet values.
            if (ExchangeServers.Count > 0)
            {
                __w.Write(@"
                       <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Exchange Servers</div>
                       <div style=""padding:4px; max-height: 140px; overflow-x:hidden; overflow-y: auto;"">
                           <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                               ");
                foreach (var exch in ExchangeServers)
                {
                    __w.Write(@"
                                   <tr>
                                       <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/exchange16.png"" align=""absbottom"" width=""16"" height=""16"" alt="""" style=""margin-top: -2px;""/></td>
                                       <td class=""stippel"">
                                           <a href=""" + LS.General.PathPrefix() + "AssetExchange.aspx?assetid=");
                    // AssetId is HTML-encoded into the href.
                    __w.Write(HttpUtility.HtmlEncode(exch.AssetId));
                    __w.Write("&maindet=exchange&subdet=server\">");
                    __w.Write(HttpUtility.HtmlEncode(exch.Name));
                    __w.Write("</a>\r\n                                       </td>\r\n                                   </tr>\r\n                               ");
                }
                __w.Write("\r\n                           </table>\r\n                       </div>\r\n                    ");
            }
            // Closes the Software dropdown and starts the Scanning item, whose top link target
            // depends on permission.
            __w.Write(@"
                </td>
             </tr>
           </table>
         </div>
        </li>
     
            <li class=""maindropdown"" id=""scanningMenuItem""><a href=""");
            // The Scanning top link goes to the scanning methods page for users with
            // Asset_Radar_1, and to the scanned-in-last-7-days report for everyone else.
            __w.Write(LS.User.Current().IsInRole(LS.Enums.Permission.Asset_Radar_1) ? LS.General.PathPrefix() + "Scanning/ScanningMethods/" : LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days");
            __w.Write(@"""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-scanning.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Scanning</span></a>
            <div id=""scanningmenubox"" class=""menubox"" style=""display:none;"">
           <table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color:#fff"">
             <tr>
               <td valign=""top"">
                   ");
            // The Scanning Options box appears when the user holds either permission. Each row
            // inside checks its own permission, so the box always has at least one row.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Asset_Radar_1) || LS.User.Current().IsInRole(LS.Enums.Permission.Scanning_CredentialSettings))
            {
                __w.Write(@"
                   <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Scanning Options</div>
                     <div style=""padding:4px;"">
                       <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                        ");
                // The scanning targets row carries the class scanningtargetsmenuitem, which
                // matches the flyout list written earlier.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Asset_Radar_1))
                {
                    __w.Write(@"
                        <tr class=""scanningtargetsmenuitem"">
                           <td><img src=""" + LS.General.PathPrefix() + @"images/magnifier.png"" width=""16"" height=""16"" alt=""""/></td>
                            <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/ScanningMethods/"" style=""float:left"">Scanning Targets</a>");
                    // The right arrow appears only with more than one server, the same condition
                    // under which the scanningtargetstbl flyout exists.
                    if (ScanServers.Rows.Count > 1)
                    {
                        __w.Write("<img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
                    }
                    __w.Write("</td>\r\n                         </tr>\r\n                        ");
                }
                // The credentials link needs its own permission, separate from the targets row.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Scanning_CredentialSettings))
                {
                    __w.Write(@"
                         <tr>
                           <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/key.png"" width=""16"" height=""16"" alt=""""/></td>
                             <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/Credentials/"">Scanning Credentials</a></td>
                         </tr>
                        ");
                }
                __w.Write("\r\n                         </table>\r\n                       </div>\r\n                    ");
            }
            // Scanning_DataSelection controls both the Data Selection box and the Custom OID
            // Scanning box.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Scanning_DataSelection))
            {
                __w.Write(@"
                         <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Data Selection</div>
                         <div style=""padding:4px;"">
                           <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                             <tr>
                               <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/magnifier_zoom_in.png"" width=""16"" height=""16"" alt=""""/></td>
                               <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/CustomScanning"">File &amp; Registry Scanning</a></td>
                             </tr>
                             <tr>
                               <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/lastseen.png"" width=""16"" height=""16"" alt=""""/></td>
                               <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/Itemwaittime"">Scanned Item Interval</a></td>
                             </tr>
                               <tr>
                                   <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/performance.png"" width=""16"" height=""16"" alt=""""/></td>
                                   <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/PerformanceScanning"">Performance Scanning</a></td>
                               </tr>
                       </table>
                       </div>
                       
                       <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Custom OID Scanning</div>
                       <div style=""padding:4px;"">
                            <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                                <tr>
                                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/node-design.png"" width=""16"" height=""16""/></td>
                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/CustomOidScanning/"">OID Scanning Targets</a></td>
                                </tr>
                                <tr>
                                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/node.png"" width=""16"" height=""16""/></td>
                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/CustomOidScanning/MibBrowser.aspx"">MIB Importer</a></td>
                                </tr>
                                <tr>
                                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/nodes.png"" width=""16"" height=""16""/></td>
                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/CustomOidScanning/OidExplorer.aspx"">MIB Library</a></td>
                                </tr>
                            </table>
                       </div>
                   ");
            }
            // Asset_Radar_1 also controls the settings and log rows. Both rows show an arrow when
            // there are several servers, matching the assetradartbl and assetradarlogtbl flyouts.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Asset_Radar_1))
            {
                __w.Write(@"
                            <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Asset Radar</div>
                            <div style=""padding:2px;"">
                                <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                                    <tr>
                                        <td>
                                            <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                                                <tr class=""assetradarmenuitem"">
                                                    <td><img src=""" + LS.General.PathPrefix() + @"images/magnifier.png"" width=""16"" height=""16"" alt=""""/></td>
                                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/AssetRadar/"" style=""float:left"">Compatibility & Settings</a>");
                // The arrow condition is the same as the flyout condition at the top of the second
                // bar.
                if (ScanServers.Rows.Count > 1)
                {
                    __w.Write("<img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
                }
                __w.Write(@"</td>
                                                </tr>
                                                <tr class=""assetradarlogmenuitem"">
                                                    <td><img src=""" + LS.General.PathPrefix() + @"images/report.png"" width=""16"" height=""16"" alt=""""/></td>
                                                    <td class=""stippel"">
                                                        <a href=""" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogFor");
                // With exactly one server, the log link targets that server's report, with its
                // name in title and @server. With any other count, including zero, it targets the
                // all-servers report. Rows[0] is read only in the single-server case.
                __w.Write(HttpUtility.HtmlEncode(ScanServers.Rows.Count != 1 ? "AllServers" : "Server"));
                __w.Write("&title=Asset+Radar+Log+For+");
                __w.Write(ScanServers.Rows.Count != 1 ? "All+Servers" : "Server+" + HttpUtility.UrlEncode(ScanServers.Rows[0]["Servername"].ToString()) + "+");
                __w.Write("&@server=");
                __w.Write(ScanServers.Rows.Count != 1 ? "All+Scanservers" : HttpUtility.UrlEncode(ScanServers.Rows[0]["Servername"].ToString()));
                __w.Write("\" style=\"float:left\">Asset Radar Logs</a>");
                if (ScanServers.Rows.Count > 1)
                {
                    __w.Write("<img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
                }
                __w.Write(@"                                                    </td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr> 
                                </table>
                            </div>
                        ");
            }
            // This permission also adds a scanning and cloud relay box to the Scanning menu.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.DalteLorAssets_View))
            {
                __w.Write(@"
                            <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">DalteLor</div>
                            <div style=""padding:4px;"">
                                <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                                    <tr>
                                        <td>
                                            <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">

                                                <tr>
                                                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/daltelor16.png"" width=""16"" height=""16""/></td>
                                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/Echo/"">DalteLor Scanning</a></td>
                                                </tr>
                                                <tr>
                                                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/daltelor_gear16.png"" width=""16"" height=""16""/></td>
                                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/Echo/CloudRelayConfiguration.aspx"">Cloud Relay Configuration</a></td>
                                                </tr>


                                            </table>
                                        </td>
                                    </tr> 
                                </table>
                            </div>
                        ");
            }
            // The right-hand column holds the scanning status and scanning issue counts.
            __w.Write(@"
                    </td>
                    <td valign=""top"" class=""stipleft"">
                        
                        <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Scanning Status</div>
                     <div style=""padding:4px;"">
                       <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                           ");
            // The queue link needs Asset_Radar_1. The status rows after it are always written.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Asset_Radar_1))
            {
                __w.Write(@"
                             <tr>
                               <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/queue.png"" width=""16"" height=""16"" alt=""""/></td>
                               <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Scanning/ScanningQueue"">Scanning Queue</a></td>
                             </tr>
                           ");
            }
            // Each status row switches between a link and grey text depending on its reportamounts
            // entry.
            __w.Write(@"
                         <tr>
                           <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/report.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel"">
                            ");
            // reportamounts[0] to [6] feed the status and issue rows. A zero count renders grey
            // text with "(0)" and no link. Any other count renders a link to the matching report
            // followed by the count in brackets.
            if (reportamounts[0] == 0)
            {
                __w.Write("\r\n                                <span style=\"color: #999;\">Scanned in last 7 days (0)</span>\r\n                            ");
            }
            else
            {
                __w.Write("\r\n                                <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days\">Scanned in last 7 days</a>\r\n                                <span class=\"lgr\">(");
                __w.Write(reportamounts[0]);
                __w.Write(")</span>\r\n                            ");
            }
            __w.Write(@"
                           </td>
                         </tr>
                         <tr>
                           <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/report.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel"">
                            ");
            // reportamounts[1] follows the same zero rule for the 24-hour row.
            if (reportamounts[1] == 0)
            {
                __w.Write("\r\n                                <span style=\"color: #999;\">Scanned in last 24 hours (0)</span>\r\n                            ");
            }
            else
            {
                __w.Write("\r\n                                <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours\">Scanned in last 24 hours</a>\r\n                                <span class=\"lgr\">(");
                __w.Write(reportamounts[1]);
                __w.Write(")</span>\r\n                            ");
            }
            __w.Write(@"
                           </td>
                         </tr>
                         </table>
                       </div>
                       
                       <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Scanning Issues</div>
                         <div style=""padding:4px;"">
                           <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                             <tr>
                               <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bugsmall.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                               <td class=""stippel"">
                                ");
            // The issue rows use reportamounts[2] to [6] in order, each with a plain grey span
            // when zero.
            if (reportamounts[2] == 0)
            {
                __w.Write("\r\n                                    <span class=\"lgr\">Never scanned OS (0)</span>\r\n                                ");
            }
            else
            {
                __w.Write("\r\n                                    <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS\">Never scanned OS</a>\r\n                                    <span class=\"lgr\">(");
                __w.Write(reportamounts[2]);
                __w.Write(")</span>\r\n                                ");
            }
            __w.Write(@"
                                </td>
                             </tr>
                             <tr>
                                <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bugsmall.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                                <td class=""stippel"">
                                ");
            // reportamounts[3] drives the DNS errors row.
            if (reportamounts[3] == 0)
            {
                __w.Write("\r\n                                    <span class=\"lgr\">DNS errors (0)</span>\r\n                                ");
            }
            else
            {
                __w.Write("\r\n                                    <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50dnserrors&title=DNS+errors\">DNS errors</a>\r\n                                    <span class=\"lgr\">(");
                __w.Write(reportamounts[3]);
                __w.Write(")</span>\r\n                                ");
            }
            __w.Write(@"
                                </td>
                             </tr>
                             <tr>
                                <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bugsmall.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                                <td class=""stippel"">
                                ");
            if (reportamounts[4] == 0)
            {
                __w.Write("\r\n                                    <span class=\"lgr\">Access denied issues (0)</span>\r\n                                ");
            }
            else
            {
                __w.Write("\r\n                                    <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+issues\">Access denied issues</a>\r\n                                    <span class=\"lgr\">(");
                __w.Write(reportamounts[4]);
                __w.Write(")</span>\r\n                                ");
            }
            __w.Write(@"
                                </td>
                             </tr>
                             <tr>
                                <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bugsmall.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                                <td class=""stippel"">
                                ");
            if (reportamounts[5] == 0)
            {
                __w.Write("\r\n                                    <span class=\"lgr\">Offline or firewall issues (0)</span>\r\n                                ");
            }
            else
            {
                __w.Write("\r\n                                    <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50offlineorfirewalled&title=Offline+or+firewall+issues\">Offline or firewall issues</a>\r\n                                    <span class=\"lgr\">(");
                __w.Write(reportamounts[5]);
                __w.Write(")</span>\r\n                                ");
            }
            __w.Write(@"
                                </td>
                             </tr>
                             <tr>
                               <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bugsmall.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                                <td class=""stippel"">
                                ");
            if (reportamounts[6] == 0)
            {
                __w.Write("\r\n                                    <span class=\"lgr\">Other scanning issues (0)</span>\r\n                                ");
            }
            else
            {
                __w.Write("\r\n                                    <a href=\"" + LS.General.PathPrefix() + "Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+issues\">Other scanning issues</a>\r\n                                    <span class=\"lgr\">(");
                __w.Write(reportamounts[6]);
                __w.Write(")</span>\r\n                                ");
            }
            __w.Write(@"
                                </td>
                             </tr>
                             </table>
                           </div> 
                    </td>
               </tr>
           </table>
         </div>
        </li>

            ");
            // The Helpdesk menu is left out entirely when disablehelpdesk is true in the first row
            // of Application["hdsetup"].
            if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"])
            {
                __w.Write(@"
              <li class=""maindropdown"">
                  <a href=""" + LS.General.PathPrefix() + @"helpdesk/""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/headphones-white-16.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>" + LS.Tr.Do("Helpdesk") + @"</span></a>
                <div class=""menubox"" style=""display:none;"">
                  <table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color:#fff"">
                    <tr>
                        <td valign=""top"" class=""stipleft"">
                            <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">" + LS.Tr.Do("Helpdesk Search") + @"</div>
                                <div style=""padding:4px;"">
                                    <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                                        <tr>
                                            <td style=""position: relative;"">
                                                <input type=""text"" id=""ticketsearchinmenu"" style=""width: 150px; padding-right: 30px;"" class=""stylish""/>
                                                <a id=""ticketsearchbtninmenu"" style=""float: right; margin-right: 7px; position: absolute; left: 132px; top: 4px; cursor: pointer;""><img width=""16"" height=""16"" align=""absbottom"" src=""" + LS.General.PathPrefix() + @"images/searchicon.png"" alt=""""></a>
                                                <label id=""ticketsearcherrinmenu"" style=""display: none; padding: 3px 5px; color: #ff0000; position: absolute; top: 25px; left: 85px; background-color: #ffffff; border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa;"">" + LS.Tr.Do("Empty") + @"!</label>
                                            </td>
                                        </tr>
                                    </table>
                                </div>
                            <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">" + LS.Tr.Do("Helpdesk") + @"</div>
                            <div style=""padding:4px; max-height: 500px; overflow-y: auto; overflow-x: hidden; padding-right: 20px;"">
                                <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                                    <tr>
                                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/startnew16.png"" width=""16"" height=""16"" alt=""""/></td>
                                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "helpdesk/NewTicket.aspx?tid=");
                // SessionObjects["newticket"] is unboxed to int for the new-ticket link's tid, so
                // that entry must exist and hold an int.
                __w.Write(HttpUtility.HtmlEncode((int)LS.User.Current().SessionObjects["newticket"]));
                __w.Write("\">");
                __w.Write(LS.Tr.Do("New Ticket"));
                __w.Write(@"</a></td>
                                    </tr>
                                    <tr>
                                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/layout--arrow.png"" width=""16"" height=""16"" alt=""""/></td>
                                        <td class=""stippel""><a href=""#"" id=""gototicket"">" + LS.Tr.Do("Go To Ticket") + @"</a></td>
                                    </tr>
                            </table>
                        </div>
                        <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">" + LS.Tr.Do("View Tickets") + @"</div>
                         <div style=""padding:4px;"">
                           <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                                ");
                // Non-agents get a single My Tickets link. Agents get one link per saved ticket
                // tab, plus a New Tab link.
                if (!LS.User.Current().IsAgent())
                {
                    __w.Write(@"
                                <tr>
                                    <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bookmark.png"" width=""16"" height=""16"" alt=""""/></td>
                                    <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"helpdesk/Tickets.aspx"">" + LS.Tr.Do("My Tickets") + @"</a></td>
                                </tr>
                                ");
                }
                else
                {
                    // The tabs are enumerated while holding TabsLock, so code that locks the same
                    // object cannot change the collection while the links are being written.
                    lock (LS.User.Current().TabsLock)
                    {
                        foreach (KeyValuePair<int, DataRow> kvp in LS.User.Current().Tabs)
                        {
                            __w.Write("\r\n                                            <tr class=\"hdfiltermenuitem\" data-id=\"");
                            // Each tab row carries its key in data-id and links to the ticket list
                            // with that key as fid.
                            __w.Write(kvp.Key);
                            __w.Write("\">\r\n                                                <td width=\"16\"><img width=\"16\" height=\"16\" src=\"" + LS.General.PathPrefix() + "images/");
                            // The open-book icon marks tabs whose filterid is non-empty and
                            // greater than 0. An empty filterid short-circuits before int.Parse
                            // runs.
                            __w.Write(kvp.Value["filterid"].ToString() != "" && int.Parse(kvp.Value["filterid"].ToString()) > 0 ? "book-open-bookmark.png" : "bookmark.png");
                            __w.Write("\" alt=\"\"/></td>\r\n                                                <td class=\"stippel\"><a href=\"" + LS.General.PathPrefix() + "helpdesk/Tickets.aspx?fid=");
                            __w.Write(kvp.Key);
                            __w.Write("\">");
                            // A title of "0" is shown as the translated "New tab". Any other title
                            // is HTML-encoded.
                            __w.Write(kvp.Value["title"].ToString() == "0" ? LS.Tr.Do("New tab") : HttpUtility.HtmlEncode(kvp.Value["title"].ToString()));
                            __w.Write("</a></td>  \r\n                                            </tr>   \r\n                                        ");
                        }
                    }
                    // The New Tab link sends newtab=1 to the ticket list page.
                    __w.Write(@"
                                    <tr>
                                        <td width=""16""><img width=""11"" height=""11"" src=""" + LS.General.PathPrefix() + @"images/plus.png"" alt="""" style=""margin-left: 2px;""/></td>
                                        <td class=""stippel""><a class=""newtablink""href=""" + LS.General.PathPrefix() + @"helpdesk/Tickets.aspx?newtab=1"">" + LS.Tr.Do("New Tab") + @"</a></td>
                                    </tr>
                                ");
                }
                __w.Write("\r\n                           </table>\r\n                         </div>\r\n                      </td>\r\n                      ");
                // The Last Viewed Tickets column is added only when lasttickets has entries.
                if (lasttickets.Count > 0)
                {
                    __w.Write(@"
                        <td valign=""top"" class=""stipleft"">
                             <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC; min-width: 115px;"">" + LS.Tr.Do("Last Viewed Tickets") + @"</div>
                             <div style=""padding:4px;"">
                               <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                                    ");
                    // The keys are copied into an array so that position i of ticketIds pairs with
                    // the value read by position as lasttickets[i]. Each value is a string array,
                    // with the icon file at [0] and the subject at [1]. The loop runs from the
                    // last position down to 0, so tickets appear in reverse of their stored order.
                    object[] ticketIds = new object[lasttickets.Keys.Count];
                    lasttickets.Keys.CopyTo(ticketIds, 0);
                    for (int i = lasttickets.Keys.Count - 1; i > -1; i--)
                    {
                        __w.Write("\r\n                                        <tr>\r\n                                            <td width=\"16\"><img width=\"16\" height=\"16\" src=\"" + LS.General.PathPrefix() + "helpdesk/icons/");
                        // The icon file name is placed under helpdesk/icons without encoding.
                        __w.Write(((string[])lasttickets[i])[0]);
                        __w.Write("\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a style=\"display: block; white-space: nowrap; max-width:300px; *width: 300px; overflow: hidden; text-overflow: ellipsis;\" title=\"");
                        __w.Write(HttpUtility.HtmlEncode(((string[])lasttickets[i])[1]));
                        __w.Write("\" href=\"" + LS.General.PathPrefix() + "helpdesk/ticket.aspx?tid=");
                        // The ticket id from the copied keys serves as both the tid value and the
                        // "#" label.
                        __w.Write(ticketIds[i]);
                        __w.Write("\">#");
                        __w.Write(ticketIds[i]);
                        __w.Write(":&nbsp;");
                        __w.Write(HttpUtility.HtmlEncode(((string[])lasttickets[i])[1]));
                        __w.Write("</a></td>\r\n                                        </tr>\r\n                                    ");
                    }
                    __w.Write("\r\n                               </table>\r\n                             </div>   \r\n                        </td>\r\n                      ");
                }
                __w.Write("\r\n                    </tr>\r\n                  </table>\r\n                </div>\r\n              </li>\r\n            ");
            }
            __w.Write("\r\n             <li class=\"maindropdown\" id=\"kbmenuli\" ");
            // The knowledge base item is always written and filled by the executed knowledge base
            // page. It is hidden when kbenabled is false and the user lacks Server_Configuration.
            if (!kbenabled && !LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
            {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n                ");
            Server.Execute(LS.General.PathPrefix() + "Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli");
            __w.Write("\r\n             </li>\r\n        ");
            // The Calendar menu requires both agent status and Calendar_View.
            if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.Calendar_View))
            {
                // The four view links select the day, week, month and list views through the view
                // parameter.
                __w.Write(@"
            <li class=""maindropdown""><a href=""" + LS.General.PathPrefix() + @"Calendar/Default.aspx""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-calendar.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>" + LS.Tr.Do("Calendar") + @"</span></a>
             <div class=""menubox"" style=""display:none;"">
               <table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color:#fff"">
                 <tr>
                   <td valign=""top"">  
                     <div style=""padding:4px;"">
                       <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                         
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/calendar_view_day.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Calendar/Default.aspx?view=agendaDay"">" + LS.Tr.Do("Today") + @"</a></td>
                         </tr>
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/calendar_view_month.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Calendar/Default.aspx?view=agendaWeek"">" + LS.Tr.Do("This week") + @"</a></td>
                         </tr>
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/calendar_view_month.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Calendar/Default.aspx?view=month"">" + LS.Tr.Do("This month") + @"</a></td>
                         </tr>
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/cal.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Calendar/Default.aspx?view=list"">" + LS.Tr.Do("Agenda") + @"</a></td>
                         </tr>
                         ");
                // The New event link also requires Calendar_Adjust.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Calendar_Adjust))
                {
                    __w.Write(@"
                         <tr>
                           <td><img src=""" + LS.General.PathPrefix() + @"images/cal_add.png"" width=""16"" height=""16"" alt=""""/></td>
                           <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Calendar/Default.aspx?new=1"">" + LS.Tr.Do("New event") + @"</a></td>
                         </tr>
                         ");
                }
                __w.Write(@"
                         </table>
                       </div>   
          
                  </td>
                   </tr>
               </table>
             </div>
            </li>
       ");
            }
            // The Deployment menu requires Deployment_View. Its three fixed links come before the
            // per-server log links.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Deployment_View))
            {
                __w.Write(@"
           <li class=""maindropdown""><a href=""" + LS.General.PathPrefix() + @"deployment/""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-deployment.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Deployment</span></a>
         <div class=""menubox"" style=""display:none;""><table border=""0"" cellspacing=""0"" cellpadding=""2"" style=""background-color:#fff"">
      <tr>
        <td>  
          <table border=""0"" cellspacing=""2"" cellpadding=""0"" style=""background-color:#fff"">
            <tr>
              <td valign=""top"">
                <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"" style=""background-color:#fff"" id=""deploymentmenu"">
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/package.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"deployment/"">Deployment packages</a></td>
                    </tr>

                    <tr>
                      <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/clock_yellow.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"deployment/deploymentSchedules.aspx"" >Scheduled deployments</a></td>
                    </tr>
                    <tr>
                      <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/lock.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"deployment/packageshares.aspx"">Security options</a></td>
                    </tr>
                    ");
                // With any server count other than one, each server gets its own deployment log
                // link labelled with its name, and zero servers produce no log links. With exactly
                // one server, a single "Deployment logs" link targets Rows[0].
                if (ScanServers.Rows.Count != 1)
                {
                    foreach (DataRow dr in ScanServers.Rows)
                    {
                        __w.Write(@"
                        <tr>
                            <td width=""16"" style=""vertical-align: top;""><img src=""" + LS.General.PathPrefix() + @"images/serverlog.png"" width=""16"" height=""16""/></td>
                            <td class=""stippel"" style=""max-width: 150px;overflow: hidden;text-overflow: ellipsis""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=");
                        // "Deployment logs: " and the server name are URL-encoded together as a
                        // single title value.
                        __w.Write(HttpUtility.UrlEncode("Deployment logs: " + dr["ServerName"]));
                        __w.Write("&@Servername=");
                        __w.Write(HttpUtility.UrlEncode(dr["ServerName"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(dr["ServerName"]));
                        __w.Write("</a></td>\r\n                        </tr>\r\n                    ");
                    }
                }
                else
                {
                    __w.Write(@"
                        <tr>
                        <td width=""16"" style=""vertical-align: top;""><img src=""" + LS.General.PathPrefix() + @"images/serverlog.png"" width=""16"" height=""16""/></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=");
                    // The single-server link builds its title the same way but uses a fixed link
                    // text.
                    __w.Write(HttpUtility.UrlEncode("Deployment logs: " + ScanServers.Rows[0]["ServerName"]));
                    __w.Write("&@Servername=");
                    __w.Write(HttpUtility.UrlEncode(ScanServers.Rows[0]["ServerName"].ToString()));
                    __w.Write("\">Deployment logs</a></td>\r\n                    </tr>\r\n                    ");
                }
                __w.Write(@"
                    
                </table>
              
              </td>
            </tr>
          </table>
          </td>
          </tr>
          </table>
        </div>
        </li>
        ");
            }
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration) || LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
            {
                __w.Write("  <li class=\"maindropdown\" id=\"configMenuItem\"><a href=\"" + LS.General.PathPrefix() + "Configuration/");
                __w.Write(LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration) ? "" : "MainPage/");
                __w.Write(@"""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/wh-configuration.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Configuration</span></a>
        <div id=""configmenubox"" class=""menubox"" style=""display:none;"">
          <table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color:#fff"">
            <tr>
              <td valign=""top"">
              ");
                // Installation settings, helpdesk settings and security settings are each wrapped
                // in their own Server_Configuration check.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
                {
                    __w.Write(@"
              <div class=""menutopbox"">Installation Settings</div>
                <div style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" >
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/license_key.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration"" data-cy=""configuration-yourralvorixlicense"">Your Ralvorix License</a></td>
                    </tr>
                    ");
                    // The cloud platform link is left out when HideCloudTab is true. Its page and
                    // label both come from constants.
                    if (!HideCloudTab)
                    {
                        __w.Write(@"
                        <tr>
                          <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/Cloud-Scanning-Icon-48x48.png"" align=""absbottom"" width=""16"" height=""16"" alt=""""/></td>
                          <td class=""stippel""><a href=""" + LS.General.PathPrefix() + "Configuration/");
                        __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPage));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformMenuItem));
                        __w.Write("</a></td>\r\n                        </tr>\r\n                    ");
                    }
                    __w.Write("\r\n                  </table>\r\n                </div>\r\n                ");
                }
                // The Helpdesk Settings box lists fixed configuration pages only.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
                {
                    __w.Write(@"
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Helpdesk Settings </div>
                <div style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bank--pencil.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/MainPage"">News Page</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/setup.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/HelpdeskSetup"">General Settings</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/email_edit.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/HelpdeskEmail"">E-mail Settings</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/layout.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent"">Ticket Content</a></td>
                    </tr>
                    
                    <tr>
                      <td width=""16""><img width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/palette.png""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/HelpdeskLook""> Look &amp; Feel</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/multigear.png""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/Api/HelpdeskApi.aspx"">Ticket API</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/link-comp.png""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/TicketTransfer/TicketTransfer.aspx"" id=""tickettransfer"">Import Tickets</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/translate.png""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/Translations/Translations.aspx"" id=""translations"">Translations</a></td>
                    </tr>
                  </table>
                </div> 
                ");
                }
                // The security box also closes the left column and opens the right one, which
                // holds scanning setup, asset management and the reports and alerts settings.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Server_Configuration))
                {
                    __w.Write(@"  
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Security Settings</div>
                <div style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                    <tr>
                      <td><img width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/user2.png""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/HelpdeskUsers"">User Access &amp; Roles</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/page_white_world.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/WebUsers"">Website Settings</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/shield.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/PrivacyOptions"">Privacy Settings</a></td>
                    </tr>
                  </table>
                </div> 
              </td>
              <td valign=""top"" class=""stipleft"">
              <div class=""menutopbox"">Scanning Setup</div>
                <div style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                    <tr class=""serveroptionsmenuitem"">
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/server.png"" width=""16"" height=""16"" /></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration/ServerOptions/"" style=""float: left;"">Server Options</a>");
                    // The Server Options and Server Log rows carry classes that match the
                    // serveroptionstbl and serverlogstbl flyouts, and show arrows only when there
                    // are several servers.
                    if (ScanServers.Rows.Count > 1)
                    {
                        __w.Write("<img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
                    }
                    __w.Write(@"</td>
                    </tr>
                    <tr class=""serverlogmenuitem"">
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/serverlog.png"" width=""16"" height=""16"" /></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration/ServerLog/"" style=""float: left;"">Server Log</a>");
                    if (ScanServers.Rows.Count > 1)
                    {
                        __w.Write("<img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
                    }
                    __w.Write("</td>\r\n                    </tr>\r\n                    ");
                    // The database tables link needs Database_Structure_View on top of the
                    // surrounding check.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Database_Structure_View))
                    {
                        __w.Write(@"
                        <tr>
                            <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/database.png"" width=""16"" height=""16"" /></td>
                            <td><a href=""" + LS.General.PathPrefix() + @"Configuration/DatabaseOptions/"">Database Tables</a></td>
                        </tr>
                    ");
                    }
                    __w.Write(@"
                  </table>
                </div>
              <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Asset Management</div>
                <div style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"">
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/tag_green.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/AssetGroups"">Asset Groups</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/page_white_wrench.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration/AssetPages"">Asset Pages</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/user.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration/UserPages"">User Pages</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/mapping.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration/AssetMapping"">Asset Mapping</a></td>
                    </tr>
                    <tr>
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/relationalmapping.png"" width=""16"" height=""16""/></td>
                        <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Configuration/RelationalMapping/"" id=""a1"">Relational Mapping</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/widget.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td ><a href=""" + LS.General.PathPrefix() + @"Configuration/Widgets"">Widgets</a></td>
                    </tr>
                  </table>
                </div>
                <div class=""menutopbox"" style=""border-top:1px solid #CCCCCC;"">Reports &amp; Alerts</div>
                <div style=""padding:4px;"">
                  <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"">
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/alertreport.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a href=""" + LS.General.PathPrefix() + @"configuration/Reports"">Report Options</a></td>
                    </tr>
                    <tr class=""Emailalertsmenuitem"">
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/email_error.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td class=""stippel""><a style=""float: left;"" href=""" + LS.General.PathPrefix() + @"Configuration/Emailalerts"">E-mail Alerts</a>");
                    // The E-mail Alerts arrow follows the same server count rule and matches the
                    // Emailalertstbl flyout.
                    if (ScanServers.Rows.Count > 1)
                    {
                        __w.Write("<img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
                    }
                    __w.Write(@"</td>
                    </tr>
                    <tr class=""Notificationsmenuitem"">
                        <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/bell_bright.png"" width=""16"" height=""16"" alt=""""/></td>
                        <td class=""stippel""><a style=""float: left;"" href=""" + LS.General.PathPrefix() + @"Configuration/Notifications"">In-app Notifications</a></td>
                    </tr>
                  </table>
                </div>
              ");
                }
                // Closes the configuration dropdown and its list item. This closing write sits
                // inside the outer check, so it runs only when the item was opened.
                __w.Write("\r\n              </td>\r\n            </tr>\r\n          </table>\r\n        </div>\r\n      </li>");
            }
            // The Community menu is static apart from image paths, and the final li is a fixed
            // 80px spacer. The closing tags end the menu list and the second bar's containers.
            __w.Write(@"

      <li class=""maindropdown""><a href=""http://www.assetvendor.example/forum/"" target=""_blank""><span class=""wspan""><img src=""" + LS.General.PathPrefix() + @"images/Community.png"" width=""12"" height=""12"" border=""0"" style=""margin-right:4px;vertical-align: middle;""/>Community</span></a>
         <div class=""menubox"" style=""display:none;""><table border=""0"" cellspacing=""0"" cellpadding=""2"" style=""background-color:#fff"">
  <tr>
    <td>  
          <table border=""0"" cellspacing=""2"" cellpadding=""0"" style=""background-color:#fff"">
            <tr>
              <td valign=""top"">
  
                    <table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""2"" style=""background-color:#fff"">
                    <tr>
                      <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/community2.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""http://www.assetvendor.example/kb/"" target=""_blank"">Knowledge base</a></td>
                    </tr>
                    <tr>
                      <td width=""16""><img src=""" + LS.General.PathPrefix() + @"images/community2.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""http://www.assetvendor.example/forum"" target=""_blank"">Forum</a></td>
                    </tr>
                    <tr>
                      <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/community2.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""https://www.assetvendor.example/report/"" target=""_blank"">Report library</a></td>
                    </tr>
                    <tr>
                      <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/community2.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""http://www.assetvendor.example/forum/yaf_topics28.aspx"" target=""_blank"">Installer packages</a></td>
                    </tr>
                    <tr>
                      <td align=""center""><img src=""" + LS.General.PathPrefix() + @"images/community2.png"" width=""16"" height=""16"" alt=""""/></td>
                      <td align=""left"" class=""stippel""><a href=""http://www.assetvendor.example/forum/yaf_topics29.aspx"" target=""_blank"">Custom actions</a></td>
                    </tr>
                    </table>
              </td>
            </tr>
          </table></td></tr></table>
        </div>
    </li>
    <li>
        <div style=""width: 80px;"">&nbsp;</div>
    </li>
    </ul>
    </div>   
</div></div></div>
");
            // The content page is rendered here as the first child control of parameterContainer,
            // so that child must exist. It stays inside the minwidth container, which is closed
            // immediately after.
            parameterContainer.Controls[0].RenderControl(__w);
            // Writes two hidden info balloon containers and a hidden template select with id
            // snoozeselect, holding the same snooze values as the per-row selects.
            __w.Write(@"
    </div>
    <div id=""infoBalloon"" style=""display: none;"">
        <div style=""width: 16px; height: 16px; position: fixed""></div>
        <p style=""padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;""></p>
    </div>
    <div id=""infoBalloonImage"" style=""max-width: 570px; position: fixed; display: none; z-index:1001; background-color: white; border: 1px solid #016799; box-shadow: 0 4px 8px #888888;"">
        <div style=""width: 16px; height: 16px; position: fixed""></div>
        <p style=""padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;""></p>
    </div>
    <select id=""snoozeselect"" style=""display: none;"" class=""stylish"">
        <optgroup class=""removableoptgroup"">
            <option value=""-5"">5 " + LS.Tr.Do("minutes").ToLower() + " " + LS.Tr.Do("before start") + @"</option>
            <option value=""-10"">10 " + LS.Tr.Do("minutes").ToLower() + " " + LS.Tr.Do("before start") + @"</option>
        </optgroup>
        <optgroup label=""--------------------"">
            <option value=""5"">5 " + LS.Tr.Do("minutes").ToLower() + @"</option>
            <option value=""10"">10 " + LS.Tr.Do("minutes").ToLower() + @"</option>
            <option value=""15"">15 " + LS.Tr.Do("minutes").ToLower() + @"</option>
            <option value=""30"">30 " + LS.Tr.Do("minutes").ToLower() + @"</option>
        </optgroup>
        <optgroup label=""--------------------"">
            ");
            for (int hrs = 1; hrs < 9; hrs += hrs)
            {
                // The hours loop doubles as in the reminder rows, giving options of 60, 120, 240
                // and 480 minutes. The unit text is lowercased here.
                __w.Write("\r\n                <option value=\"" + hrs * 60 + "\">" + hrs + " " + LS.Tr.Do("hours").ToLower() + "</option>    \r\n            ");
            }
            // The remaining groups repeat the half-day, day and week values, in minutes.
            __w.Write(@"
            <option value=""720"">0.5 " + LS.Tr.Do("days").ToLower() + @"</option>
        </optgroup>
        <optgroup label=""--------------------"">
            <option value=""1440"">1 " + LS.Tr.Do("day").ToLower() + @"</option>
            <option value=""2880"">2 " + LS.Tr.Do("days").ToLower() + @"</option>
            <option value=""4320"">3 " + LS.Tr.Do("days").ToLower() + @"</option>
            <option value=""5760"">4 " + LS.Tr.Do("days").ToLower() + @"</option>
        </optgroup>
        <optgroup label=""--------------------"">
            <option value=""10080"">1 " + LS.Tr.Do("week").ToLower() + @"</option>
            <option value=""20160"">2 " + LS.Tr.Do("weeks").ToLower() + @"</option>
        </optgroup>
    </select>
    ");
            // The inactive-agent popup requires the helpdesk to be enabled, the user to be flagged
            // Inactive, and no "inactiveagenterror" entry in the session. This method only reads
            // that session key.
            if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive && Session["inactiveagenterror"] == null)
            {
                __w.Write(@"
        <div id=""inactiveagenterror"" style=""position: fixed; top: 40px; right:10px; padding: 10px; border-radius: 3px; background-color: #ffffff; color: #ff0000; cursor: pointer; box-shadow: 0 4px 8px #888888; border: 1px solid #b6b6b6; z-index: 1001;"">
            
            <span style=""float: left; margin-left: 4px;"">" + LS.Tr.Do("You are currently an inactive helpdesk agent") + @".</span><br class=""clear""/>
            <table>
                <tr>
                    <td><img width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/evinformation.png"" alt="""" align=""absbottom"" style=""float: left; margin-top: 2px;""></td>
                    <td><span style=""color: #000000; float: left; margin-top: 2px;""><a href=""http://www.assetvendor.example/kb/204/you-are-currently-an-inactive-helpdesk-agent.html"" target=""_blank"">" + LS.Tr.Do("Click here") + "</a> " + LS.Tr.Do("to resolve this notification") + @".</span></td>
                </tr>
            </table>
            <br class=""clear""/>
            <a href=""#"" class=""btn"" style=""margin-left: 3px;"">" + LS.Tr.Do("OK") + @"</a>
        </div>
    ");
            }

            // Focuses the search field q of formc at the end of the body. By that point, the form
            // written near the top of the page already exists.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    document.formc.q.focus();\r\n</script>\r\n    ");
        }
    }
}
