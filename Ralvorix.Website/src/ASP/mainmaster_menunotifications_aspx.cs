/*
 * Builds the HTML for the top menu's notification area by writing markup straight to the response
 * through a render delegate, not through child controls. The constructor records the page's file
 * dependencies once per application domain in static fields. FrameworkInitialize must run before
 * rendering: it turns off view state, runs InitializeCulture, installs __Render__control1 as the
 * render method, attaches those dependencies and turns on request input validation.
 * __Render__control1 reads everything from ViewModel, its HdCache and the current user. It pulls
 * in another page's output, then writes an alert badge and dropdown for license, scan-server and
 * cloud-configuration problems to LicenseInfo holders. For agents it adds badges and dropdowns for
 * unassigned tickets, notifications and calendar events.
 */
namespace ASP {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Web;
    using System.Linq;
    
    
    /// <summary>
    /// Page handler whose whole output comes from __Render__control1. It inherits the ViewModel and
    /// page behaviour from MainMaster_MenuNotifications and is served as an IHttpHandler.
    /// </summary>
    public class mainmaster_menunotifications_aspx : global::MainMaster_MenuNotifications, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true by the first constructor call, so the dependency array is wrapped only once
        /// per application domain. Later instances reuse __fileDependencies as it stands.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped file dependencies built in the constructor. FrameworkInitialize hands
        /// them to every instance through AddWrappedFileDependencies, so it must be filled before
        /// FrameworkInitialize runs.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public mainmaster_menunotifications_aspx() {
            // Assigned on every construction, before the static check, so each instance knows its
            // own virtual path even after the dependencies are cached.
            this.AppRelativeVirtualPath = "~/MainMaster/MenuNotifications.aspx";
            // The check and the two static writes are not locked. Two requests that construct the
            // page at the same moment can both build the array; each builds the same two-entry
            // list.
            if ((global::ASP.mainmaster_menunotifications_aspx.__initialized == false)) {
                // Exactly two dependencies are tracked: the markup file and its code-behind. A
                // change to either is what the wrapped dependency object is built to watch.
                string[] dependencies = new string[2];
                dependencies[0] = "~/MainMaster/MenuNotifications.aspx";
                dependencies[1] = "~/MainMaster/MenuNotifications.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the object form that
                // AddWrappedFileDependencies expects later. It is stored before __initialized is
                // set to true.
                global::ASP.mainmaster_menunotifications_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.mainmaster_menunotifications_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.mainmaster_menunotifications_aspx __ctrl) {
            // With view state off, no hidden view-state field is emitted. Nothing on this page
            // keeps values between postbacks.
            __ctrl.EnableViewState = false;
            // Runs before the render delegate is attached, so any culture set here is already in
            // place when dates and text are written.
            this.InitializeCulture();
            // From here on, rendering the page calls __Render__control1 with the page's writer
            // instead of rendering child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole notification area in one pass, in this order: the included warnings
        /// page, the alert block for LicenseInfo holders, then the agent-only blocks for tickets,
        /// notifications and events. Each block is a badge link with a counter plus a hidden
        /// dropdown div. Counts and lists come from ViewModel.HdCache, and text passes through
        /// LS.Tr.Do. The method returns nothing and writes only to the writer it is given and to
        /// the response that Server.Execute writes into.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Opens the outer container div. It stays open until the last write at the end of this
            // method.
            __w.Write("\r\n\r\n<div id=\"menunotifications\">\r\n       \r\n    ");
            
            #line 4 ".\MenuNotifications.aspx"
            // Server.Execute runs the page at PathPrefix() +
            // "MainMaster/WarningsFeaturesInfo.aspx" inside this request, and its output goes into
            // the response at this point. It runs for every user, before any permission check.
            this.Server.Execute(((string)(LS.General.PathPrefix())) + "MainMaster/WarningsFeaturesInfo.aspx");
            
            #line default
            #line hidden
            
            #line 5 ".\MenuNotifications.aspx"
            
                // The badge count starts at the number of scan-server notifications. It is raised
                // below only for users who pass the LicenseInfo check, so for other users it stays
                // at this base value and is never written.
                int notificationsCount = ViewModel.HdCache.ScanServerNotifications.Count;
                
            
            #line default
            #line hidden
            
            #line 8 ".\MenuNotifications.aspx"
            // Everything in the alert block sits inside this permission check, including the
            // badge, the dropdown and the per-category loop. The matching two closing braces come
            // after the dropdown's closing divs.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.LicenseInfo)) {
            
            #line default
            #line hidden
            
            #line 9 ".\MenuNotifications.aspx"
                
                    // Being over the asset limit adds one to the badge, because the dropdown will
                    // show an extra License card for it. That card is not a scan-server
                    // notification.
                    if (ViewModel.License.AboveAssetLimit(ViewModel.AssetCount))
                    {
                        notificationsCount = notificationsCount + 1;
                    }    
                    
                    // Adds one more when there are scan-server notifications, none of them is
                    // SyncServerDown, and at least one cloud config entry exists. Example: 2
                    // notifications, over the asset limit, one DsCloudConfig entry, no
                    // SyncServerDown gives 2 + 1 + 1 = 4. This test does not look at the entry's
                    // status, unlike the block test below.
                    if (ViewModel.HdCache.ScanServerNotifications.Count > 0 && !ViewModel.HdCache.ScanServerNotifications.Contains(LS.ScanServerNotifications.SyncServerDown) && ViewModel.DsCloudConfig.Count > 0)
                    {
                        notificationsCount = notificationsCount + 1;
                    }    
                    
                
            
            #line default
            #line hidden
            
            #line 21 ".\MenuNotifications.aspx"
                // The badge and dropdown are written only if at least one of three holds: over the
                // asset limit, any scan-server notification, or a first cloud config entry whose
                // status is in CloudConfigurationErrorStatuses. The Count > 0 test comes before
                // DsCloudConfig[0] so the index is never read on an empty list.
                if (ViewModel.License.AboveAssetLimit(ViewModel.AssetCount) || ViewModel.HdCache.ScanServerNotifications.Count > 0 || (ViewModel.DsCloudConfig.Count > 0 && ViewModel.CloudConfigurationErrorStatuses.Contains(ViewModel.DsCloudConfig[0].Status)))
                {
            
            #line default
            #line hidden
            // Writes the clickable badge: an anchor with href "#", the alert icon and the counter
            // span that follows.
            __w.Write("\r\n            <div style=\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"scanserv" +
                    "ernotifications\">\r\n            <a href=\"#\" class=\"scanservernotifications\">\r\n    " +
                    "            <img src=\"");
            
            #line 78 ".\MenuNotifications.aspx"
            // PathPrefix() is prepended to every relative image and page URL in this method, so
            // all of them resolve from the same base.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/alert.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\"/>\r\n        " +
                    "        <span ");
            
            #line 79 ".\MenuNotifications.aspx"
            // A count of zero still writes the span, but hides it. Example: no notifications, not
            // over the limit, but a cloud config error gives a visible block with a hidden
            // counter, because the +1 above needs at least one notification.
            if (notificationsCount == 0) {
            
            #line default
            #line hidden
            __w.Write("style=\"display: none;\"");
            
            #line 79 ".\MenuNotifications.aspx"
                                                  
            } else {
            
            #line default
            #line hidden
            __w.Write(" style=\"margin-left: 1px;\" ");
            
            #line 79 ".\MenuNotifications.aspx"
                                                                                        
            }
            
            #line default
            #line hidden
            __w.Write(">\r\n                    ");
            
            #line 80 ".\MenuNotifications.aspx"
            // The counter text is left empty at zero and is otherwise the decimal count, for
            // example "4".
            __w.Write(notificationsCount > 0 ? notificationsCount.ToString() : "");
            
            #line default
            #line hidden
            // The dropdown div is written with display:none and a fixed min-width and max-height,
            // so it is not visible on page load.
            __w.Write("\r\n                </span>\r\n            </a>\r\n                <div style=\"min-" +
                    "width: 380px; max-height: 490px; background-color: #f2f2f2; border-radius:5px; d" +
                    "isplay:none;\" id=\"scanservernotificationsdiv\">\r\n            <p class=\"rightmenuite" +
                    "marrow\" style=\"background-image: url(");
            
            #line 82 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Writes the small arrow image at a fixed position (top 40px, right 257px) above this
            // dropdown. The ticket and notification dropdowns use their own right offsets further
            // down.
            __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:" +
                    " 40px; right: 257px; padding: 0px; margin: 0px; border: none;\"></p>\r\n               " +
                    "\r\n            ");
            
            #line 84 ".\MenuNotifications.aspx"
             // Enum.GetValues returns the Category values sorted by their underlying values, so
             // the dropdown's sections always appear in that order. Each pass may write a heading,
             // a license card, a list of notifications and a cloud config card for one category.
             foreach (var category in Enum.GetValues(typeof(LS.Enums.Notification.Category)))
            {
            
            #line default
            #line hidden
            __w.Write("\r\n                ");
            
            #line 86 ".\MenuNotifications.aspx"
                 // Because && binds tighter than ||, this reads as (License category and over the
                 // limit) or (any notification in this category). A category with nothing to show
                 // gets no heading at all.
                 if ((LS.Enums.Notification.Category)category == LS.Enums.Notification.Category.License && ViewModel.License.AboveAssetLimit(ViewModel.AssetCount)
                    || ViewModel.HdCache.ScanServerNotifications.Where(x => x.Category == (LS.Enums.Notification.Category)category).Count() >0)
                {
            
            #line default
            #line hidden
            // The heading paragraph has a white background, set apart from the grey cards under
            // it.
            __w.Write("\r\n                        <p style=\"background-color: #ffffff\">");
            
            #line 90 ".\MenuNotifications.aspx"
            // The heading text is the description GetDescription returns for the category value,
            // HTML-encoded before it is written.
            __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription((LS.Enums.Notification.Category)category)));
            
            #line default
            #line hidden
            __w.Write("</p>   \r\n                        ");
            
            #line 91 ".\MenuNotifications.aspx"
				}
			
            
            #line default
            #line hidden
            
            #line 93 ".\MenuNotifications.aspx"
						
				// Written only in the License pass and only when over the asset limit, so this
				// card appears at most once per page.
				if ((LS.Enums.Notification.Category)category == LS.Enums.Notification.Category.License && ViewModel.License.AboveAssetLimit(ViewModel.AssetCount))
                {
            
            #line default
            #line hidden
            // The asset-limit card is plain markup with the error icon and a "View license" button
            // that opens PathPrefix() + "Configuration" in a new tab.
            __w.Write("\r\n                <article>\r\n                    <table  id=\"aboveAssetLimitTa" +
                    "ble\" style=\"background-color: #f2f2f2; width: 100%; border-spacing: 5px; border" +
                    "-collapse: separate\">\r\n                        <tr>\r\n                         " +
                    "   <td class=\"NotificationBorderError\">\r\n                                <tabl" +
                    "e style=\"width: 100%\">\r\n                                    <tr id=\"aboveassetl" +
                    "imitdetails\">\r\n                                        <td style=\"padding-top: " +
                    "10px; padding-bottom: 10px\">\r\n                                            <img " +
                    "alt=\"\" src=\"");
            
            #line 104 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The title and description of this card are fixed English text and do not pass
            // through LS.Tr.Do.
            __w.Write("images/Error.png\" width=\"30\" height=\"30\" />\r\n                               " +
                    "         </td>\r\n                                        <td style=\"vertical-alig" +
                    "n: middle;\">\r\n                                            <dl>\r\n                " +
                    "                                <dd class=\"notificationTitle\">\r\n                   " +
                    "                                 <strong>Asset limit reached</strong>\r\n           " +
                    "                                     </dd>\r\n                                     " +
                    "               <dd class=\"notificationDescription\">You\'ve reached your asset li" +
                    "mit. To continue scanning, please upgrade your license.\r\n                         " +
                    "                           </dd>\r\n                                            </d" +
                    "l>\r\n                                        </td>\r\n                                 " +
                    "       <td></td>\r\n                                    </tr>\r\n                     " +
                    "               <tr id=\"aboveassetlimitlinks\">\r\n                                  " +
                    "      <td colspan=\"3\">\r\n                                            <table>\r\n     " +
                    "                                           <tr>\r\n                                " +
                    "                    <td>\r\n                                                        <" +
                    "table>\r\n                                                            <tr>\r\n         " +
                    "                                                       <td><a href=\"");
            
            #line 122 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The upgrade link is a fixed address whose path ends with one of two words, followed
            // by a data query value.
            __w.Write("Configuration\" target=\"_blank\" class=\"btn\"><b>View license</b></a></td>\r\n      " +
                    "                                                          <td><a href=\"https://ven" +
                    "dor.example/upgradelicense/limit");
            
            #line 123 ".\MenuNotifications.aspx"
            // Picks the last path word: "exceeded" when Above10PercentOfAssetLimitMargin is true
            // for the current asset count, and "reached" otherwise. HtmlEncode leaves both words
            // unchanged.
            __w.Write(HttpUtility.HtmlEncode(ViewModel.License.Above10PercentOfAssetLimitMargin(ViewModel.AssetCount) ? "exceeded" : "reached"));
            
            #line default
            #line hidden
            __w.Write("?data=");
            
            #line 123 ".\MenuNotifications.aspx"
                                                                                                                                                                                                                  // FeatureWarningQuerystring becomes the data
                                                                                                                                                                                                                  // parameter. It is HTML-encoded for the attribute,
                                                                                                                                                                                                                  // not URL-encoded.
                                                                                                                                                                                                                  __w.Write(HttpUtility.HtmlEncode(ViewModel.FeatureWarningQuerystring));
            
            #line default
            #line hidden
            __w.Write("\" target=\"_blank\" class=\"btn\"><b>Upgrade</b></a></td>\r\n                        " +
                    "                                    </tr>\r\n                                       " +
                    "                 </table>\r\n                                                    </" +
                    "td>\r\n                                                </tr>\r\n                      " +
                    "                      </table>\r\n                                        </td>\r\n    " +
                    "                                </tr>\r\n                                </table>\r\n  " +
                    "                          </td>\r\n                        </tr>\r\n                  " +
                    "  </table>\r\n                </article>\r\n            ");
            
            #line 136 ".\MenuNotifications.aspx"
            
				} 
				
            
            #line default
            #line hidden
            
            #line 138 ".\MenuNotifications.aspx"
				// Writes the notification list for this category only when at least one
				// scan-server notification has a matching Category. This is the same filter used
				// for the heading.
				if ( ViewModel.HdCache.ScanServerNotifications.Where(x => x.Category == (LS.Enums.Notification.Category)category).Count() >0)
				{
            
            #line default
            #line hidden
            // Opens a scrolling article (vertical only) and a table body that all of this
            // category's notification cards go into.
            __w.Write(" \r\n                    \r\n            <article style=\"overflow-y: auto; overflow-x" +
                    ": hidden;\">\r\n                <table style=\"border-collapse: collapse; width: 1" +
                    "00%;\">\r\n                    <tbody>\r\n                        ");
            
            #line 143 ".\MenuNotifications.aspx"
 // The list holds only this category's notifications, sorted by Title ascending, and the loop
 // walks it from the last index to 0. The cards therefore appear in descending title order.
 // Example: titles "Alpha", "Beta", "Gamma" are written as Gamma, Beta, Alpha. The outer Count > 0
 // test always holds here, since the enclosing check found at least one match.
 if (ViewModel.HdCache.ScanServerNotifications.Count > 0) { var list = new List<LS.Models.Notification>(ViewModel.HdCache.ScanServerNotifications.Where(x => x.Category == (LS.Enums.Notification.Category)category).OrderBy(x => x.Title)); for (int i = list.Count - 1; i > -1; i--) { 
            
            #line default
            #line hidden
            // Each notification gets its own card table. The cell's class name is finished by the
            // value written next.
            __w.Write("\r\n                                    <table style=\"background-color: #f2f2f2; width: 1" +
                    "00%; border-spacing: 5px; border-collapse: separate\">\r\n                          " +
                    "              <tr>\r\n                                            <td class=\"Notific" +
                    "ationBorder");
            
            #line 148 ".\MenuNotifications.aspx"
            // Criticality is appended to "NotificationBorder" to form one class name. Example: a
            // Criticality whose text is "Error" gives class NotificationBorderError, the same
            // class the fixed license and cloud cards use.
            __w.Write(HttpUtility.HtmlEncode(list[i].Criticality));
            
            #line default
            #line hidden
            __w.Write("\">\r\n                                                <table style=\"width: 100%\">" +
                    "\r\n                                                    <tr id=\"serverErrorDetails" +
                    "\">\r\n                                                        <td style=\"padding-to" +
                    "p: 10px; padding-bottom: 10px\">\r\n                                                 " +
                    "           <img alt=\"\" src=\"");
            
            #line 151 ".\MenuNotifications.aspx"
            // The notification's Icon is used as the image source as is, with no PathPrefix() in
            // front.
            __w.Write(HttpUtility.HtmlEncode(list[i].Icon));
            
            #line default
            #line hidden
            __w.Write("\" width=\"30\" height=\"30\" />\r\n                                               " +
                    "         </td>\r\n                                                        <td  styl" +
                    "e=\"vertical-align: middle;\">\r\n                                                   " +
                    "         <dl>\r\n                                                                <dd" +
                    " class=\"notificationTitle\">\r\n                                                      " +
                    "              <strong>");
            
            #line 156 ".\MenuNotifications.aspx"
            // The title is HTML-encoded and shown in bold as the card heading.
            __w.Write(HttpUtility.HtmlEncode(list[i].Title));
            
            #line default
            #line hidden
            __w.Write("</strong>\r\n                                                                </dd>\r\n   " +
                    "                                                             <dd class=\"notificat" +
                    "ionDescription\">\r\n                                                                 " +
                    "   ");
            
            #line 159 ".\MenuNotifications.aspx"
            // FullDescription is written without encoding, so any markup it holds is rendered as
            // HTML.
            __w.Write(list[i].FullDescription);
            
            #line default
            #line hidden
            __w.Write("\r\n                                                                </dd>\r\n            " +
                    "                                                </dl>\r\n                            " +
                    "                            </td>  \r\n                                               " +
                    "         <td>\r\n                                                        </td>\r\n   " +
                    "                                                 </tr>\r\n                            " +
                    "                        <tr id=\"serverErrorLinks\">\r\n                               " +
                    "                         <td colspan=\"3\">\r\n                                        " +
                    "        <table>\r\n                                                                <t" +
                    "r>\r\n                                                                    <td>\r\n    " +
                    "                                                                    <table>\r\n     " +
                    "                                                                           <t" +
                    "r>\r\n                                                                                " +
                    " ");
            
            #line 172 ".\MenuNotifications.aspx"
 // The "More info" button is written only when KbUrl has any non-whitespace text. A blank or null
 // KbUrl leaves it out entirely.
 if (!string.IsNullOrWhiteSpace(list[i].KbUrl)) {
            
            #line default
            #line hidden
            __w.Write(" \r\n                                                                          " +
                    "          <td><a href=\"");
            
            #line 173 ".\MenuNotifications.aspx"
            __w.Write(HttpUtility.HtmlEncode(list[i].KbUrl));
            
            #line default
            #line hidden
            
            #line 173 ".\MenuNotifications.aspx"
                                                       // For tracked notifications, "?data=" and the
                                                       // encoded FeatureWarningQuerystring are appended
                                                       // directly after KbUrl. A KbUrl that already has a
                                                       // query string gets a second "?".
                                                       if (list[i].Tracking) {
            
            #line default
            #line hidden
            __w.Write("?data=");
            
            #line 173 ".\MenuNotifications.aspx"
                                                                                                                                            __w.Write(HttpUtility.HtmlEncode(ViewModel.FeatureWarningQuerystring));
            
            #line default
            #line hidden
            
            #line 173 ".\MenuNotifications.aspx"
                                                                                                }
            
            #line default
            #line hidden
            __w.Write("\" target=\"_blank\" class=\"btn\"><b>More info</b></a></td>\r\n                      " +
                    "                                                          ");
            
            #line 174 ".\MenuNotifications.aspx"
            } if (!string.IsNullOrWhiteSpace(list[i].MenuUrl))  {
            
            #line default
            #line hidden
            __w.Write("  \r\n                                                                          " +
                    "          <td><a href=\"");
            
            #line 175 ".\MenuNotifications.aspx"
            // The "View config" button is independent of the "More info" button. A notification
            // can show both, either or neither, depending on which of KbUrl and MenuUrl are
            // non-blank.
            __w.Write(HttpUtility.HtmlEncode(list[i].MenuUrl));
            
            #line default
            #line hidden
            __w.Write("\" target=\"_blank\" class=\"btn\"><b>View config</b></a></td>\r\n                  " +
                    "                                                          ");
            
            #line 176 ".\MenuNotifications.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n                                                                            </" +
                    "tr>\r\n                                                                        </table" +
                    ">\r\n                                                                    </td>\r\n     " +
                    "                                                           </tr>\r\n                " +
                    "                                                    </table>\r\n                     " +
                    "                                       </td>\r\n                                     " +
                    "               </tr>\r\n                                                    </table>\r" +
                    "\n                                            </td>\r\n                               " +
                    "         </tr>\r\n                                    </table>\r\n                    " +
                    "");
            
            #line 191 ".\MenuNotifications.aspx"
       } } 
            
            #line default
            #line hidden
            // Closes the table and article opened for this category's list. It is written once per
            // category, after all of its cards.
            __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </article>" +
                    "\r\n                ");
            
            #line 195 ".\MenuNotifications.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 196 ".\MenuNotifications.aspx"
             // The cloud configuration card depends on the first DsCloudConfig entry only. It
             // appears in the CloudConfig pass when that entry exists and its Status is in
             // CloudConfigurationErrorStatuses. Count > 0 is tested first so index 0 is safe.
             if ((LS.Enums.Notification.Category)category == LS.Enums.Notification.Category.CloudConfig && ViewModel.DsCloudConfig.Count > 0 && ViewModel.CloudConfigurationErrorStatuses.Contains(ViewModel.DsCloudConfig[0].Status))
            {
            
            #line default
            #line hidden
            // This branch writes its own heading, separate from the heading check at the top of
            // the loop. If the CloudConfig category also has scan-server notifications, both
            // headings are written.
            __w.Write("\r\n                            <p style=\"background-color: #ffffff\">");
            
            #line 198 ".\MenuNotifications.aspx"
            // Uses the same GetDescription lookup and HTML encoding as the per-category heading
            // above.
            __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription((LS.Enums.Notification.Category)category)));
            
            #line default
            #line hidden
            __w.Write("</p>   \r\n            \r\n                            <article style=\"overflow-y: aut" +
                    "o; overflow-x: hidden;\">\r\n                                <table style=\"border-" +
                    "collapse: collapse; width: 100%;\">\r\n                                    <tbody>" +
                    "\r\n                                        <table style=\"background-color: #f2f2f" +
                    "2; width: 100%; border-spacing: 5px; border-collapse: separate\">\r\n                " +
                    "                            <tr>\r\n                                                <" +
                    "td class=\"NotificationBorderError\">\r\n                                            " +
                    "        <table style=\"width: 100%\">\r\n                                               " +
                    "         <tr id=\"cloudConfigErrorDetails\">\r\n                                        " +
                    "                        <td style=\"padding-top: 10px; padding-bottom: 10px\">\r\n    " +
                    "                                                                <img alt=\"\" src=" +
                    "\"");
            
            #line 212 ".\MenuNotifications.aspx"
            // The card uses the fixed error icon and the fixed title "Configuration Error".
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/Error.png\" width=\"30\" height=\"30\" />\r\n                                 " +
                    "                           </td>\r\n                                               " +
                    "             <td style=\"vertical-align: middle;\">\r\n                               " +
                    "                                 <dl>\r\n                                            " +
                    "                        <dd class=\"notificationTitle\">\r\n                           " +
                    "                                             <strong>Configuration Error</strong>" +
                    "\r\n                                                                    </dd>\r\n      " +
                    "                                                              <dd class=\"notificat" +
                    "ionDescription\">\r\n                                                                 " +
                    "       ");
            
            #line 220 ".\MenuNotifications.aspx"
            // Every "ERROR: " occurrence in FeedbackMessage is removed before encoding. Example:
            // "ERROR: Token expired" is shown as "Token expired". A message without that text is
            // shown unchanged.
            __w.Write(HttpUtility.HtmlEncode(ViewModel.DsCloudConfig[0].FeedbackMessage.Replace("ERROR: ", "")));
            
            #line default
            #line hidden
            __w.Write("\r\n                                                                    </dd>\r\n    " +
                    "                                                            </dl>\r\n               " +
                    "                                                 </td>  \r\n                       " +
                    "                                     <td>\r\n                                      " +
                    "                  </td>\r\n                                                        </" +
                    "tr>\r\n                                                        <tr id=\"cloudConfigE" +
                    "rrorLinks\">\r\n                                                            <td col" +
                    "span=\"3\">\r\n                                                                <table" +
                    ">\r\n                                                                    <tr>\r\n       " +
                    "                                                                 <td>\r\n             " +
                    "                                                               <table>\r\n            " +
                    "                                                                        <tr>\r\n      " +
                    "                                                                              <td>" +
                    "\r\n                                                                                  " +
                    "      <a href=\"");
            
            #line 239 ".\MenuNotifications.aspx"
            // Builds the button link as PathPrefix() + "Configuration/" + "LinkWithCloudSite" +
            // "/", opened in a new tab.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Configuration/");
            
            #line 239 ".\MenuNotifications.aspx"
                                                                      // The encoded value is a constant with no characters
                                                                      // HtmlEncode changes, so the literal text is written
                                                                      // as is.
                                                                      __w.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));
            
            #line default
            #line hidden
            __w.Write("/\" target=\"_blank\" class=\"btn\"><b>View config</b></a>\r\n                            " +
                    "                                                        </td>\r\n                   " +
                    "                                                             </tr>\r\n                " +
                    "                                                            </table>\r\n             " +
                    "                                                           </td>\r\n                " +
                    "                                                </tr>\r\n                            " +
                    "                                    </table>\r\n                                      " +
                    "                  </td>\r\n                                                        </" +
                    "tr>\r\n                                                </table>\r\n                    " +
                    "                        </td>\r\n                                            </tr>\r" +
                    "\n                                        </table>\r\n                               " +
                    "     </tbody>\r\n                                </table>\r\n                           " +
                    " </article>\r\n                    ");
            
            #line 256 ".\MenuNotifications.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 257 ".\MenuNotifications.aspx"
                         }      
            
            #line default
            #line hidden
            // Closes the alert dropdown and the badge container after the category loop. The two
            // closing braces that follow end the block check and the LicenseInfo check.
            __w.Write("\r\n                    </div>\r\n        </div>\r\n            ");
            
            #line 261 ".\MenuNotifications.aspx"
              } } 
            
            #line default
            #line hidden
            
            #line 262 ".\MenuNotifications.aspx"
           // Everything from here to the final closing div is written only for users where
           // IsAgent() returns true: the tickets, notifications and events blocks. Other users get
           // just the closing div.
           if(LS.User.Current().IsAgent()) {
            
            #line default
            #line hidden
            // Starts the unassigned-tickets badge, an anchor with href "#" plus the star icon.
            __w.Write("\r\n        \r\n\r\n        <div style=\"display: inline-block; margin-top: 4px; margin-righ" +
                    "t: 10px;\" id=\"unassignedtickets\">\r\n            <a href=\"#\" class=\"unassignedtic" +
                    "kets\"><img alt=\"unassignedtickets\" src=\"");
            
            #line 266 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/full-star.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\"/>\r\n     " +
                    "           <span ");
            
            #line 267 ".\MenuNotifications.aspx"
            // The counter span is hidden when Unassigned is empty. Otherwise it is nudged 1px to
            // the right and shows the count.
            if (ViewModel.HdCache.Unassigned.Count == 0) {
            
            #line default
            #line hidden
            __w.Write("style=\"display: none;\"");
            
            #line 267 ".\MenuNotifications.aspx"
                                                         
            } else {
            
            #line default
            #line hidden
            __w.Write("style=\"margin-left: 1px;\"");
            
            #line 267 ".\MenuNotifications.aspx"
                                                                                      
            }
            
            #line default
            #line hidden
            __w.Write(">\r\n                    ");
            
            #line 268 ".\MenuNotifications.aspx"
            // Shows nothing at zero, otherwise the number of unassigned tickets as a decimal
            // string.
            __w.Write(ViewModel.HdCache.Unassigned.Count > 0 ? ViewModel.HdCache.Unassigned.Count.ToString() : "");
            
            #line default
            #line hidden
            __w.Write("\r\n                </span>\r\n            </a>\r\n            <div style=\"display: " +
                    "none;border-radius:5px\" id=\"unassignedticketsdiv\">\r\n                <p class=\"r" +
                    "ightmenuitemarrow\" style=\"background-image: url(");
            
            #line 270 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The arrow for this dropdown is fixed at right 212px. The notification and event
            // dropdowns both use 177px.
            __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top" +
                    ": 40px; right: 212px; padding: 0px; margin: 0px; border: none;\"></p>\r\n             " +
                    "   <p>");
            
            #line 271 ".\MenuNotifications.aspx"
            // The list's heading text comes from LS.Tr.Do and is written without HTML encoding.
            __w.Write(LS.Tr.Do("Unassigned tickets"));
            
            #line default
            #line hidden
            __w.Write(":</p>\r\n                <div>\r\n                    <table cellpadding=\"1\" styl" +
                    "e=\"width: 100%;\">\r\n                        <tbody>\r\n                            " +
                    "");
            
            #line 273 ".\MenuNotifications.aspx"
                            // With no unassigned tickets the else branch writes a single "No new
                            // tickets" row instead of the list.
                            if (ViewModel.HdCache.Unassigned.Count > 0)
                            {
                                // Copies Unassigned.Values and sorts by Date descending, so the
                                // newest ticket is written first. The extra ToList only turns the
                                // sorted sequence into a list that can be indexed.
                                var hdTicketList = ViewModel.HdCache.Unassigned.Values
                                    .ToList()
                                    .OrderByDescending(x => x.Date)
                                    .ToList();
                                for(int i=0; i<hdTicketList.Count; i++)
                                { 
            
            #line default
            #line hidden
            // Each ticket row carries "hdi||" plus the ticket id in rel and the bare id in
            // data-tid. The id is written without encoding.
            __w.Write("\r\n                                    <tr class=\"popup\" rel=\"hdi||");
            
            #line 280 ".\MenuNotifications.aspx"
            __w.Write(hdTicketList[i].TicketID);
            
            #line default
            #line hidden
            __w.Write("\" data-tid=\"");
            
            #line 280 ".\MenuNotifications.aspx"
                                                                                      __w.Write(hdTicketList[i].TicketID);
            
            #line default
            #line hidden
            __w.Write("\">\r\n                                        <td valign=\"top\"><img style=\"margin: " +
                    "1px 7px 7px;\" src=\"");
            
            #line 281 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/full-star.png\" alt=\"New\"/></td>\r\n\t                                    <td width=\"100%\">\r\n" +
                    "\t                                        <a class=\"stoppropagation\" style=\"display: block;\" href=\"");
            
            #line 283 ".\MenuNotifications.aspx"
            // The ticket link points to PathPrefix() + "helpdesk/Ticket.aspx?tid=" + the ticket
            // id. Its bold text is "#id: subject", with only the subject HTML-encoded.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/Ticket.aspx?tid=");
            
            #line 283 ".\MenuNotifications.aspx"
                                                                                                                                              __w.Write(hdTicketList[i].TicketID);
            
            #line default
            #line hidden
            __w.Write("\"><b style=\"width: 100%;\">#");
            
            #line 283 ".\MenuNotifications.aspx"
                                                                                                                                                                                                         __w.Write(hdTicketList[i].TicketID);
            
            #line default
            #line hidden
            __w.Write(": ");
            
            #line 283 ".\MenuNotifications.aspx"
                                                                                                                                                                                                                         __w.Write(HttpUtility.HtmlEncode(hdTicketList[i].Subject));
            
            #line default
            #line hidden
            __w.Write("</b>\r\n\t                                        <div style=\"margin-top: 5px; color:");
            
            #line 284 ".\MenuNotifications.aspx"
                                                                    // The ticket type's color goes into an inline style
                                                                    // and is attribute-encoded. The same type supplies
                                                                    // the icon file under helpdesk/icons/ and the
                                                                    // encoded type name.
                                                                    __w.Write(HttpUtility.HtmlAttributeEncode(hdTicketList[i].TicketType.Color));
            
            #line default
            #line hidden
            __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
            
            #line 284 ".\MenuNotifications.aspx"
                                                                                                         __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/icons/");
            
            #line 284 ".\MenuNotifications.aspx"
                                                                                                                               __w.Write(HttpUtility.HtmlAttributeEncode(hdTicketList[i].Icon));
            
            #line default
            #line hidden
            __w.Write("\"/>&nbsp;");
            
            #line 284 ".\MenuNotifications.aspx"
                                                                                                                                                    __w.Write(HttpUtility.HtmlEncode(hdTicketList[i].TicketType.Name));
            
            #line default
            #line hidden
            __w.Write("</div>\r\n\t                                            <div style=\"font-size: 11px; mar" +
                    "gin-top: 5px;\">@");
            
            #line 285 ".\MenuNotifications.aspx"
                                                                                 // The ticket date is formatted with the current
                                                                                 // user's DateTimeFormat, so its layout follows that
                                                                                 // user's setting.
                                                                                 __w.Write(hdTicketList[i].Date.ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            __w.Write("</div>\r\n\t                                        </a>\r\n\t                           " +
                    "         </td>\r\n\t                                    <td height=\"100%\"><div sty" +
                    "le=\"min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ");
            
            #line 288 ".\MenuNotifications.aspx"
            // Priority.Color is used for both the background and the text of a 5px-wide strip. The
            // "." inside takes the same color as the strip, and the strip marks priority by color
            // alone.
            __w.Write(HttpUtility.HtmlAttributeEncode(hdTicketList[i].Priority.Color));
            
            #line default
            #line hidden
            __w.Write("; color: ");
            
            #line 288 ".\MenuNotifications.aspx"
                                                                                                                                   __w.Write(HttpUtility.HtmlAttributeEncode(hdTicketList[i].Priority.Color));
            
            #line default
            #line hidden
            __w.Write("; margin: 0px;\">.</div>\r\n\t                                    </td>\r\n               " +
                    "     </tr>\r\n                                ");
            
            #line 291 ".\MenuNotifications.aspx"
                                } 
                            } else {
            
            #line default
            #line hidden
            __w.Write("\r\n                                    <tr><td>");
            
            #line 294 ".\MenuNotifications.aspx"
            // Empty-state row. Its text passes through LS.Tr.Do and gets a trailing period.
            __w.Write(LS.Tr.Do("No new tickets"));
            
            #line default
            #line hidden
            __w.Write(".</td></tr>\r\n                                ");
            
            #line 295 ".\MenuNotifications.aspx"
                            }
            
            #line default
            #line hidden
            // Closes the ticket dropdown and opens the notifications badge, which follows the same
            // badge-plus-hidden-div pattern.
            __w.Write(" \r\n                        </tbody>\r\n                    </table>\r\n             " +
                    "   </div>\r\n            </div>\r\n        </div>\r\n        \r\n        <div style=" +
                    "\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"notifications" +
                    "\">\r\n            <a href=\"#\" class=\"notifications\"><img alt=\"notifications\" sr" +
                    "c=\"");
            
            #line 305 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/notification.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\"/>\r\n    " +
                    "            <span ");
            
            #line 306 ".\MenuNotifications.aspx"
            // Unlike the ticket badge, there is no else branch here, so a non-zero counter has no
            // extra margin style.
            if (ViewModel.HdCache.Notifications.Count == 0) {
            
            #line default
            #line hidden
            __w.Write("style=\"display: none;\"");
            
            #line 306 ".\MenuNotifications.aspx"
                                                       
            }
            
            #line default
            #line hidden
            __w.Write(">");
            
            #line 306 ".\MenuNotifications.aspx"
                                                                                           // Shows the Notifications count, or nothing when it
                                                                                           // is zero.
                                                                                           __w.Write(ViewModel.HdCache.Notifications.Count > 0 ? ViewModel.HdCache.Notifications.Count.ToString() : "");
            
            #line default
            #line hidden
            __w.Write("</span>\r\n            </a>\r\n\r\n            <div style=\"display: none;border-radiu" +
                    "s:5px\" id=\"notificationsdiv\">\r\n                <p class=\"rightmenuitemarrow\" s" +
                    "tyle=\"background-image: url(");
            
            #line 309 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; to" +
                    "p: 40px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>\r\n           " +
                    "     <p>");
            
            #line 310 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("Notifications"));
            
            #line default
            #line hidden
            // Adds a "Clear all" button with id clearallnotifications on the heading line. Its
            // href is "#", so any action depends on client-side handlers.
            __w.Write(": <a style=\"float: right; margin-right: 10px; font-size: 12px; margin-top: -5px;" +
                    " color: #000000;\" href=\"#\" id=\"clearallnotifications\" class=\"btn\">");
            
            #line 310 ".\MenuNotifications.aspx"
                                                                                                                                                                                                                         __w.Write(LS.Tr.Do("Clear all"));
            
            #line default
            #line hidden
            __w.Write("</a></p>\r\n                <div>\r\n                    <table cellpadding=\"0\" styl" +
                    "e=\"width: 100%; border-collapse: collapse;\">\r\n                        <tbody>\r\n" +
                    "                            ");
            
            #line 312 ".\MenuNotifications.aspx"
                             // Only the empty case writes a row in this table. When there are
                             // notifications, this code leaves the table body empty.
                             if (ViewModel.HdCache.Notifications.Count == 0) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                                <tr><td style=\"padding-left: 5px\">");
            
            #line 313 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("No notifications"));
            
            #line default
            #line hidden
            __w.Write(".</td></tr>  \r\n                            ");
            
            #line 314 ".\MenuNotifications.aspx"
                            }
            
            #line default
            #line hidden
            __w.Write("\r\n                        </tbody>\r\n                    </table>\r\n               " +
                    " </div>\r\n            </div>\r\n        </div>\r\n        \r\n        ");
            
            #line 320 ".\MenuNotifications.aspx"
         // The event reminders block is written only for users in the Calendar_AccessEvents role.
         // Others get the empty placeholder in the else branch below.
         if(LS.User.Current().IsInRole(LS.Enums.Permission.Calendar_AccessEvents)) {
            
            #line default
            #line hidden
            __w.Write("\r\n            <div style=\"display: inline-block; margin-top: 4px; margin-right: 10" +
                    "px;\" id=\"eventreminders\">\r\n                <a href=\"#\" class=\"eventreminders\"" +
                    "><img alt=\"tasks\" src=\"");
            
            #line 322 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/date-white.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\"/>\r\n     " +
                    "               <span ");
            
            #line 323 ".\MenuNotifications.aspx"
            // The counter span is hidden when EventReminders is empty. No margin style is written
            // otherwise, the same as the notifications badge.
            if (ViewModel.HdCache.EventReminders.Count == 0) {
            
            #line default
            #line hidden
            __w.Write("style=\"display: none;\"");
            
            #line 323 ".\MenuNotifications.aspx"
                                                         
            }
            
            #line default
            #line hidden
            __w.Write(">");
            
            #line 323 ".\MenuNotifications.aspx"
                                                                                             __w.Write(ViewModel.HdCache.EventReminders.Count > 0 ? ViewModel.HdCache.EventReminders.Count.ToString() : "");
            
            #line default
            #line hidden
            // The events dropdown is hidden on load, like the others, and sets opacity 1
            // explicitly.
            __w.Write("</span>\r\n                </a>\r\n\r\n            <div style=\"display: none; opacity:" +
                    " 1;border-radius:5px\" id=\"eventremindersdiv\">\r\n                    <p class=\"ri" +
                    "ghtmenuitemarrow\" style=\"background-image: url(");
            
            #line 326 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; to" +
                    "p: 40px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>\r\n           " +
                    "         <p>");
            
            #line 327 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("Events"));
            
            #line default
            #line hidden
            __w.Write(":</p>\r\n                        <div>\r\n                            <table cellpadd" +
                    "ing=\"0\" style=\"width: 100%;\">\r\n                                <tbody>\r\n    " +
                    "                                ");
            
            #line 329 ".\MenuNotifications.aspx"
                                 // Empty-state row for events. The loop below writes nothing when
                                 // the collection is empty, so only this row appears.
                                 if (ViewModel.HdCache.EventReminders.Count == 0) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                                        <tr><td style=\"padding-left: 5px\">");
            
            #line 330 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("No events"));
            
            #line default
            #line hidden
            __w.Write("</td></tr>  \r\n                                ");
            
            #line 331 ".\MenuNotifications.aspx"
                                }
            
            #line default
            #line hidden
            
            #line 332 ".\MenuNotifications.aspx"
                                // Writes one table row per reminder, in the order EventReminders
                                // yields them, with no sorting here.
                                foreach (var remindEvent in ViewModel.HdCache.EventReminders) {
            
            #line default
            #line hidden
            
            #line 333 ".\MenuNotifications.aspx"
                                    // The row's extra class is "reminder" when the types include
                                    // Reminder and "eventInfo" otherwise. It is used in both row
                                    // variants below.
                                    string cssClass = remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? "reminder" : "eventInfo";
            
            #line default
            #line hidden
            __w.Write("\r\n\t                                <tr title=\"");
            
            #line 334 ".\MenuNotifications.aspx"
            // The event title is put into the row's title attribute with attribute encoding, so
            // hovering shows the full title even when the visible text is cut off.
            __w.Write(HttpUtility.HtmlAttributeEncode(remindEvent.Event.Title));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 334 ".\MenuNotifications.aspx"
                                                                                         
                                        // Rows whose types include neither CalendarUpdate nor
                                        // EventAssigned are clickable popup rows. They carry
                                        // data-id and rel "cal||" + EventID. The same test is
                                        // repeated at the anchor's opening and at both of its
                                        // closings so the a tag always balances.
                                        if(!remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.CalendarUpdate) 
                                        && !remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.EventAssigned)) 
                                        {
                        
            
            #line default
            #line hidden
            __w.Write("class=\"popup eventRow ");
            
            #line 338 ".\MenuNotifications.aspx"
            __w.Write(HttpUtility.HtmlEncode(cssClass));
            
            #line default
            #line hidden
            __w.Write("\" data-id=\"");
            
            #line 338 ".\MenuNotifications.aspx"
                                                                                             __w.Write(remindEvent.Event.EventID);
            
            #line default
            #line hidden
            __w.Write("\" rel=\"cal||");
            
            #line 338 ".\MenuNotifications.aspx"
                                                                                                                                               __w.Write(remindEvent.Event.EventID);
            
            #line default
            #line hidden
            __w.Write("\"");
            
            #line 338 ".\MenuNotifications.aspx"
                                      
                                        }
                                        else
                                        {
                    	    
            
            #line default
            #line hidden
            // Rows for calendar updates or assignments get the removedevent class, a default
            // cursor and a white background, with no data-id or rel.
            __w.Write("class=\"removedevent eventRow ");
            
            #line 341 ".\MenuNotifications.aspx"
            __w.Write(HttpUtility.HtmlEncode(cssClass));
            
            #line default
            #line hidden
            __w.Write("\" style=\"cursor: default; background-color: #ffffff;\"");
            
            #line 341 ".\MenuNotifications.aspx"
                                                                                                                                                      
                                        }
                        
                        
                        
            
            #line default
            #line hidden
            __w.Write(">\r\n                                        <td valign=\"top\"><img src=\"");
            
            #line 346 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/date");
            
            #line 346 ".\MenuNotifications.aspx"
                                                                                                        // Picks the icon suffix. When Reminder is not among
                                                                                                        // the types, CalendarUpdate gives "_delete" and
                                                                                                        // anything else gives "_edit". For a Reminder, a
                                                                                                        // repeating event gives "_repeat" and a single event
                                                                                                        // gives no suffix. Example: types {EventAssigned}
                                                                                                        // gives images/date_edit.png, and a non-repeating
                                                                                                        // Reminder gives images/date.png.
                                                                                                        __w.Write(!remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.CalendarUpdate) ? "_delete" : "_edit" : remindEvent.Event.IsRepeating ? "_repeat" : "");
            
            #line default
            #line hidden
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td>\r" +
                    "\n                                        <td style=\"padding-right: 7px;white-sp" +
                    "ace: nowrap;\">\r\n                                            ");
            
            #line 347 ".\MenuNotifications.aspx"
                                        // Opens a link to PathPrefix() +
                                        // "Calendar/Default.aspx?reid=" + EventID + "&edit=1" only
                                        // for clickable rows. It is closed by the matching check
                                        // in whichever branch follows.
                                        if(!remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.CalendarUpdate) && !remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.EventAssigned)) {
                                
            
            #line default
            #line hidden
            __w.Write("\r\n                                                <a class=\"stoppropagation\" style=" +
                    "\"display: inline-block;vertical-align: middle; width: 310px;\" href=\"");
            
            #line 349 ".\MenuNotifications.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Calendar/Default.aspx?reid=");
            
            #line 349 ".\MenuNotifications.aspx"
                                                                                                                                     __w.Write(remindEvent.Event.EventID);
            
            #line default
            #line hidden
            __w.Write("&edit=1\">\r\n                                            ");
            
            #line 350 ".\MenuNotifications.aspx"
                                        }
            
            #line default
            #line hidden
            
            #line 351 ".\MenuNotifications.aspx"
                                        // Picks between two layouts. Without Reminder, the row
                                        // shows what changed, who changed it and when, plus a tick
                                        // button. With Reminder, it shows the due text and snooze
                                        // and dismiss controls.
                                        if(!remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder)) {
                                
            
            #line default
            #line hidden
            __w.Write("\r\n                                                <div style=\"display: inline-block;" +
                    "max-width: 310px;width: 310px;vertical-align: middle\">\r\n                          " +
                    "          <div>\r\n                                                        <b styl" +
                    "e=\"white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden" +
                    ";display: inline-block;\">");
            
            #line 354 ".\MenuNotifications.aspx"
            // The visible title is HTML-encoded and cut off with an ellipsis beyond 310px. The
            // full text is still in the row's title attribute.
            __w.Write(HttpUtility.HtmlEncode(remindEvent.Event.Title));
            
            #line default
            #line hidden
            __w.Write("</b>\r\n                                                    </div>\r\n                  " +
                    "                                  <div style=\"max-width: 310px;\">");
            
            #line 355 ".\MenuNotifications.aspx"
            // All-day events show Start in the user's DateFormat followed by " (" + LS.Tr.Do("all
            // day") + ")". Other events show Start in the user's DateTimeFormat. Repeating events
            // then add ", " and GetRepeatSummary(). The result is written without encoding.
            __w.Write((remindEvent.Event.IsAllDay ? remindEvent.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" : remindEvent.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (remindEvent.Event.IsRepeating ? ", " + remindEvent.Event.GetRepeatSummary() : ""));
            
            #line default
            #line hidden
            __w.Write(" </div>\r\n                                                    <div style=\"max-wi" +
                    "dth: 310px;white-space: normal\">\r\n                                               " +
                    "         <b style=\"color: #334499; font-weight: normal;\">\r\n                          " +
                    "                                  ");
            
            #line 359 ".\MenuNotifications.aspx"
            // Called for its effect on remindEvent right before ReminderTypeString is written, so
            // the two calls stay in this order.
            remindEvent.TranslateReminderTypes();
            
            #line default
            #line hidden
            
            #line 360 ".\MenuNotifications.aspx"
            __w.Write(HttpUtility.HtmlEncode(remindEvent.ReminderTypeString));
            
            #line default
            #line hidden
            __w.Write(" ");
            
            #line 360 ".\MenuNotifications.aspx"
                                                                         __w.Write(LS.Tr.Do("by"));
            
            #line default
            #line hidden
            __w.Write(" ");
            
            #line 360 ".\MenuNotifications.aspx"
                                                                                                 // Falls back to LS.Tr.Do("unknown") when no User is
                                                                                                 // attached, so a missing user never dereferences
                                                                                                 // null here.
                                                                                                 __w.Write(HttpUtility.HtmlEncode((remindEvent.User != null ? remindEvent.User.Name : LS.Tr.Do("unknown"))));
            
            #line default
            #line hidden
            __w.Write(".       \r\n                                                        </b>\r\n        " +
                    "                                                <b style=\"color: #334499; font-" +
                    "weight: normal; font-size: 11px;\">\r\n                                             " +
                    "               @");
            
            #line 363 ".\MenuNotifications.aspx"
            // ChangeDate is formatted with the user's DateTimeFormat after an "@" prefix.
            __w.Write(remindEvent.ChangeDate.ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            __w.Write("\r\n                                                        </b>\r\n                " +
                    "                                    </div>\r\n                                    " +
                    "            </div>\r\n                                                ");
            
            #line 366 ".\MenuNotifications.aspx"
                                                // Closes the link opened above. It uses the same
                                                // two-condition test, so an a tag is closed only
                                                // where one was opened.
                                                if(
                                            !remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.CalendarUpdate) 
                                            && !remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.EventAssigned)) { 
                                
            
            #line default
            #line hidden
            __w.Write("\r\n                                                    </a>\r\n                 " +
                    "                               ");
            
            #line 371 ".\MenuNotifications.aspx"
                                                }    
                                
            
            #line default
            #line hidden
            // The tick button carries the event id in data-id and the reminder id in data-info, so
            // a handler can tell which reminder of which event to clear.
            __w.Write("\r\n                                                <div style=\"text-align: right; " +
                    "width: 70px; vertical-align: middle; display: inline-block\">\r\n                   " +
                    "                                 <b class=\"btn checkevent\" style=\"display:inline" +
                    "-block;\" data-id=\"");
            
            #line 373 ".\MenuNotifications.aspx"
            __w.Write(remindEvent.Event.EventID);
            
            #line default
            #line hidden
            __w.Write("\" data-info=\"");
            
            #line 373 ".\MenuNotifications.aspx"
                                                                                                                                                 __w.Write(remindEvent.ReminderID);
            
            #line default
            #line hidden
            __w.Write("\" title=\"clear\"><img alt=\"\" src=\"");
            
            #line 373 ".\MenuNotifications.aspx"
                                                                                                                                                                                                     __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick.png\"/></b>\r\n                                                </div>\r\n  " +
                    "                                          ");
            
            #line 375 ".\MenuNotifications.aspx"
                                        } else { 
                
            
            #line default
            #line hidden
            // Reminder layout: the title is cut off at 300px here, narrower than the 310px of the
            // info layout.
            __w.Write("\r\n                                                <b style=\"white-space: nowrap;te" +
                    "xt-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;\">");
            
            #line 377 ".\MenuNotifications.aspx"
            __w.Write(HttpUtility.HtmlEncode(remindEvent.Event.Title));
            
            #line default
            #line hidden
            __w.Write("</b>\r\n                                                <div style=\"max-width: 300p" +
                    "x;\">");
            
            #line 378 ".\MenuNotifications.aspx"
            // Builds the start text the same way as the info layout above.
            __w.Write((remindEvent.Event.IsAllDay ? remindEvent.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" : remindEvent.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (remindEvent.Event.IsRepeating ? ", " + remindEvent.Event.GetRepeatSummary() : ""));
            
            #line default
            #line hidden
            __w.Write(" </div>\r\n                                                <div style=\"max-width: " +
                    "300px; ");
            
            #line 379 ".\MenuNotifications.aspx"
            // Compares Start with the server's local DateTime.Now. An event that has already
            // started gets red due text.
            if(remindEvent.Event.Start < DateTime.Now) { 
            
            #line default
            #line hidden
            __w.Write("color: red;");
            
            #line 379 ".\MenuNotifications.aspx"
             } 
            
            #line default
            #line hidden
            __w.Write("\">");
            
            #line 379 ".\MenuNotifications.aspx"
            // DueString is written as is, without encoding.
            __w.Write(remindEvent.DueString);
            
            #line default
            #line hidden
            __w.Write("</div>\r\n                                                ");
            
            #line 380 ".\MenuNotifications.aspx"
                                                  // Closing counterpart of the conditional anchor for
                                                  // the reminder layout, tested the same way as its
                                                  // opening.
                                                  if(!remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.CalendarUpdate) 
                                            		&& !remindEvent.ReminderTypes.Contains(LS.Enums.EventInfoType.EventAssigned)) { 
                                            	
            
            #line default
            #line hidden
            __w.Write("\r\n                                                    </a>\r\n                 " +
                    "                               ");
            
            #line 383 ".\MenuNotifications.aspx"
                                                }    
                                            	
            
            #line default
            #line hidden
            // Opens the snooze picker. Each option's value is a number of minutes, matching its
            // label (60 is labelled 1 hour, 1440 is 1 day).
            __w.Write("\r\n                                                <div style=\"width: 383px;\">\r\n   " +
                    "                                                 <select class=\"snoozeselect styl" +
                    "ish\" style=\"width: 175px; float: left;\">\r\n                                     " +
                    "                   ");
            
            #line 386 ".\MenuNotifications.aspx"
                                                         // The two "before start" options with negative
                                                         // values (-5 and -10) are offered only while the
                                                         // event's Start is still in the future by server
                                                         // time.
                                                         if(remindEvent.Event.Start > DateTime.Now) { 
            
            #line default
            #line hidden
            __w.Write("\r\n                                                            <optgroup class=\"r" +
                    "emovableoptgroup\">\r\n                                                               " +
                    " <option value=\"-5\">5 ");
            
            #line 388 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("minutes").ToLower());
            
            #line default
            #line hidden
            __w.Write(" ");
            
            #line 388 ".\MenuNotifications.aspx"
                                                                                           __w.Write(LS.Tr.Do("before start"));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                                <optio" +
                    "n value=\"-10\">10 ");
            
            #line 389 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("minutes").ToLower());
            
            #line default
            #line hidden
            __w.Write(" ");
            
            #line 389 ".\MenuNotifications.aspx"
                                                                                                 __w.Write(LS.Tr.Do("before start"));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            </optgroup>" +
                    "\r\n                                                        ");
            
            #line 391 ".\MenuNotifications.aspx"
                                                         } 
            
            #line default
            #line hidden
            // The fixed short snooze options are 5, 10, 15 and 30 minutes.
            __w.Write("\r\n                                                        <optgroup label=\"------" +
                    "--------------\">\r\n                                                            <op" +
                    "tion value=\"5\">5 ");
            
            #line 393 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("minutes").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"10\">10 ");
            
            #line 394 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("minutes").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"15\">15 ");
            
            #line 395 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("minutes").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"30\">30 ");
            
            #line 396 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("minutes").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                        </optgroup>" +
                    "\r\n                                                        <optgroup label=\"------" +
                    "--------------\">\r\n                                                            ");
            
            #line 398 ".\MenuNotifications.aspx"
                                                         
                                                            // The step i += i doubles i, so the loop runs with i
                                                            // = 1, 2, 4 and 8. It stops once i reaches 16.
                                                            for(int i = 1; i < 9; i+=i) { 
                                                            	
            
            #line default
            #line hidden
            __w.Write("\r\n                                                                <option value=\"" +
                    "");
            
            #line 400 ".\MenuNotifications.aspx"
            // Each hour option's value is i * 60 minutes. Example: i = 4 writes value 240 with the
            // label "4" plus the "hours" text.
            __w.Write(i*60);
            
            #line default
            #line hidden
            __w.Write("\">");
            
            #line 400 ".\MenuNotifications.aspx"
                                               __w.Write(i);
            
            #line default
            #line hidden
            __w.Write(" ");
            
            #line 400 ".\MenuNotifications.aspx"
                                                              __w.Write(LS.Tr.Do("hours"));
            
            #line default
            #line hidden
            __w.Write("</option>    \r\n                                                            ");
            
            #line 401 ".\MenuNotifications.aspx"
                                                            } 
                                                        
            
            #line default
            #line hidden
            __w.Write("\r\n                                                            <option value=");
            
            #line 403 ".\MenuNotifications.aspx"
                                                // 720 minutes is twelve hours, labelled as 0.5 days.
                                                __w.Write("\"720\"");
            
            #line default
            #line hidden
            __w.Write(">0.5 ");
            
            #line 403 ".\MenuNotifications.aspx"
                                                                        __w.Write(LS.Tr.Do("days").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                        </optgroup>" +
                    "\r\n                                                        <optgroup label=\"------" +
                    "--------------\">\r\n                                                            <op" +
                    "tion value=\"1440\">1 ");
            
            #line 405 ".\MenuNotifications.aspx"
            // The day options are 1440, 2880, 4320 and 5760 minutes, which is 1 to 4 days at 1440
            // minutes per day.
            __w.Write(LS.Tr.Do("day").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"2880\">2 ");
            
            #line 406 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("days").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"4320\">3 ");
            
            #line 407 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("days").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"5760\">4 ");
            
            #line 408 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("days").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                        </optgroup> " +
                    "\r\n                                                        <optgroup label=\"------" +
                    "--------------\">\r\n                                                            <op" +
                    "tion value=\"10080\">1 ");
            
            #line 410 ".\MenuNotifications.aspx"
            // The week options are 10080 and 20160 minutes, which is 1 and 2 weeks at 10080
            // minutes per week.
            __w.Write(LS.Tr.Do("week").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                            <option va" +
                    "lue=\"20160\">2 ");
            
            #line 411 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("weeks").ToLower());
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                        </optgroup>" +
                    "\r\n                                                    </select>\r\n                "+
                    "                                    <div style=\"margin-left: 5px; float: left;\" hr" +
                    "ef=\"#\" rel=\"");
            
            #line 413 ".\MenuNotifications.aspx"
            // The Snooze button is a div with href "#" and rel set to the event id. It has no
            // form, so the chosen option is read from the sibling select on the client.
            __w.Write(remindEvent.Event.EventID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">");
            
            #line 413 ".\MenuNotifications.aspx"
                                                                                                                                                           __w.Write(LS.Tr.Do("Snooze"));
            
            #line default
            #line hidden
            __w.Write("</b></div>\r\n                                                    <div style=\"text-" +
                    "align: right; float: right;\">\r\n                                                  " +
                    "      <div href=\"#\" rel=\"");
            
            #line 415 ".\MenuNotifications.aspx"
            // The Dismiss button carries the event id in rel in the same way as Snooze.
            __w.Write(remindEvent.Event.EventID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"dismissevent btn\">\r\n                                                    " +
                    "        <b style=\"font-weight: normal;\">");
            
            #line 416 ".\MenuNotifications.aspx"
            __w.Write(LS.Tr.Do("Dismiss"));
            
            #line default
            #line hidden
            __w.Write("</b>\r\n                                                        </div>\r\n             " +
                    "                                       </div>\r\n                                 " +
                    "               </div>\r\n                                            ");
            
            #line 419 ".\MenuNotifications.aspx"
                                           } 
                                
            
            #line default
            #line hidden
            __w.Write("\r\n                                        </td>\r\n                                  " +
                    "      <td><div style=\"width: 10px;\">&nbsp;</div></td>\r\n                            " +
                    "        </tr>\r\n                                ");
            
            #line 422 ".\MenuNotifications.aspx"
                                }
            
            #line default
            #line hidden
            // Closes the events table, dropdown and badge container once the loop has written
            // every reminder row.
            __w.Write("\r\n                            </tbody>\r\n                        </table>\r\n" +
                    "                    </div>\r\n                </div>\r\n            </div>\r\n        ");
            
            #line 428 ".\MenuNotifications.aspx"
        } else {
            
            #line default
            #line hidden
            // Without calendar access, an empty hidden div with the same eventreminders id is
            // written, so an element with that id exists either way.
            __w.Write("\r\n            <div style=\"display: none; margin-top: 8px; margin-right: 11px; visib" +
                    "ility: hidden;\" id=\"eventreminders\"></div>\r\n        ");
            
            #line 430 ".\MenuNotifications.aspx"
        }
            
            #line default
            #line hidden
            
            #line 430 ".\MenuNotifications.aspx"
                   }

            
            #line default
            #line hidden
            // Closes the outer menunotifications div. It is written for every user, whatever the
            // permission checks above decided.
            __w.Write("\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Runs the base initialization first, then builds this page's control tree, attaches the
        /// file dependencies cached by the constructor, and finally turns on request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mainmaster_menunotifications_aspx.__fileDependencies);
            // ValidateInput makes later reads of the request's form, query string and cookies be
            // checked for dangerous input. A read that fails the check throws.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant that identifies this page type, the same for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1192733398;
        }
        
        /// <summary>
        /// Hands the request straight to the base page pipeline, which calls FrameworkInitialize
        /// and then renders through the installed delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
