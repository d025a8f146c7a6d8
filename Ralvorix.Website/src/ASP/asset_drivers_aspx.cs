/*
 * Renders an asset's driver inventory as HTML. The output holds two stylesheet links, an inline
 * jQuery tab script and then, only for users with View permission, three tab panels: system
 * drivers, PnP signed drivers and printer drivers. Each panel may show a "last scan attempt"
 * header, then a striped table of driver rows, or a fallback message when its list is empty. The
 * constructor fills two static fields once per type, and FrameworkInitialize later reads them.
 * FrameworkInitialize builds the control tree, which only installs __Render__control1 as the
 * render delegate, so all markup is written by that one method from the DriverInfo data inherited
 * through Asset_Drivers.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Page handler that extends Asset_Drivers and serves requests as an IHttpHandler; implementing
    /// IRequiresSessionState marks it as needing read/write session state, so the session is loaded
    /// before the page runs.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class asset_drivers_aspx : Asset_Drivers, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; it starts false and
        /// the first constructor sets it true after storing the dependency object, so later
        /// constructions skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency object built once by the first constructor from the markup and code
        /// file paths, and handed to AddWrappedFileDependencies on every FrameworkInitialize; it
        /// stays null until that first construction completes.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs for every request's page instance: the virtual path is set each time, while the
        /// dependency list is built only on the first construction, guarded by the static flag.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_drivers_aspx() {
            string[] dependencies;
            // Set before the static check so every instance, not just the first, knows the
            // app-relative path of the markup it renders.
            this.AppRelativeVirtualPath = "~/Asset/Drivers.aspx";
            // Nothing locks this check, so the flag is only a cheap guard against repeating the
            // work; building the list again would produce the same two paths.
            if ((ASP.asset_drivers_aspx.@__initialized == false)) {
                // Exactly two entries: the page markup and its code file, so both are recorded as
                // files this page depends on.
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Drivers.aspx";
                dependencies[1] = "~/Asset/Drivers.aspx.cs";
                ASP.asset_drivers_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Flag is raised only after the field holds the wrapped dependencies, so a later
                // instance that sees true also finds the stored object.
                ASP.asset_drivers_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Adds no child controls; it only runs culture initialisation and swaps in the custom
        /// render method, so the page's output is whatever __Render__control1 writes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.asset_drivers_aspx @__ctrl) {
            // Runs before the render delegate is installed, so any culture the page sets is
            // already in effect when dates and numbers are formatted during rendering.
            this.InitializeCulture();
            // With a render delegate set, the control renders by calling this method with the
            // writer instead of walking child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole page body straight to the writer in document order; parameterContainer
        /// is not read. The three panels repeat one pattern: optional scan-time header, table head
        /// written only when the list has items, striped rows, or a message row when the list is
        /// empty.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // PathPrefix is prepended to every site-relative URL written here, so links resolve
            // from wherever the application is mounted.
            @__w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The version value is appended as a query parameter, so the stylesheet URL changes
            // whenever GetWebversion(false) returns a different value.
            @__w.Write("css/Driver.css?webversion=");
            // HtmlEncode is needed because the value lands inside a quoted href attribute; a quote
            // or ampersand in it would otherwise break the attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            // This second stylesheet takes the version value as a bare query string with no
            // parameter name, unlike the first link.
            @__w.Write("css/style.aspx?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // The script picks the first main tab and its first sub cell on document ready, and
            // only if a first main tab cell exists. Click handlers are delegated through document
            // and skip cells that already have class selected. Example: clicking the cell with
            // data-id printerDrivers hides every .subTabRow, shows the row with data-parent-id
            // printerDrivers, shows the divider only if that row's .subTabTable has cells, then
            // marks the first such cell selected.
            @__w.Write("\" />\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n        initializeTabs();\r\n    });\r\n\r\n    function initializeTabs() {\r\n\r\n        var firstMainTab = $(\"#mainTabs tr:first-child td:first-child\");\r\n        if (firstMainTab.length !== 0) {\r\n            selectMainAndSubTab();\r\n        }\r\n    }\r\n\r\n\r\n    $(document).on('click', '#mainTabs tr td:not(.selected)', function () {\r\n        var id = $(this).data('id');\r\n        selectMainAndSubTab(id);\r\n    });\r\n\r\n    $(document).on('click', '.subTabTable tr td:not(.selected)', function () {\r\n        var mainTabId = $(this).parents(\".subTabRow\").data(\"parent-id\");\r\n        var subTabId = $(this).data('id');\r\n        selectSubTab(mainTabId, subTabId);\r\n    });\r\n\r\n    function selectMainAndSubTab(mainTabId, subTabId) {\r\n        if (!mainTabId) {\r\n            var firstMainTab = $(\"#mainTabs tr:first-child td:first-child\");\r\n            mainTabId = firstMainTab.data(\"id\");\r\n        }\r\n\r\n        selectMainTab(mainTabId);\r\n        var subTabRow = $('.subTabRow[data-parent-id=' + mainTabId + ']');\r\n        if (!subTabId) {\r\n            var firstSubTab = subTabRow.find(\".subTabTable tr:first-child td:first-child\");\r\n            subTabId = firstSubTab.data(\"id\");\r\n        }\r\n        selectSubTab(mainTabId, subTabId);\r\n    }\r\n\r\n    function selectMainTab(mainTabId) {\r\n        var mainTab = $('#mainTabs tr td[data-id=' + mainTabId + ']');\r\n        $('#mainTabs tr td').removeClass('selected');\r\n        selectTab(mainTab);\r\n        $('.subTabRow').hide();\r\n        var subTabRow = $('.subTabRow[data-parent-id=' + mainTabId + ']');\r\n        var subTabs = $(subTabRow.find('.subTabTable tr td'));\r\n        if (subTabs.length > 0) {\r\n            $(\"#mainTabsDivider\").show();\r\n            subTabRow.show();\r\n        } else {\r\n            $(\"#mainTabsDivider\").hide();\r\n        }\r\n    }\r\n\r\n    function selectSubTab(mainTabId, subTabId) {\r\n        var subTabRow = $('.subTabRow[data-parent-id=' + mainTabId + ']');\r\n        var subTab = subTabRow.find('tr td[data-id=' + subTabId + ']');\r\n        subTabRow.find('.subTabTable tr td').removeClass('selected');\r\n        selectTab(subTab);\r\n\r\n    }\r\n\r\n    function selectTab(tab) {\r\n        tab.addClass('selected');\r\n    }\r\n\r\n    </script>\r\n");
            // Without View permission nothing after the script is written: no tab strip, no tables
            // and no messages, although both stylesheets and the script are still sent.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.View)) {
                // The first main tab carries class selected in the markup, so it looks chosen
                // before the script runs; each tab's data-id must equal the data-parent-id of one
                // .subTabRow below, otherwise selectMainTab finds no row to show.
                @__w.Write("\r\n<tr>\r\n    <td>\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n            <tbody>\r\n                <tr>\r\n                    <td colspan=\"2\">\r\n                        <div id=\"mainTabs\" class=\"tabs\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\">\r\n                                <tbody>\r\n                                    <tr>\r\n                                        <td data-id=\"systemDrivers\" valign=\"top\" class=\"selected\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/services.png\">\r\n                                            System drivers\r\n                                        </td>\r\n                                        <td data-id=\"pnpSignedDrivers\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/services.png\">\r\n                                            Pnp signed drivers\r\n                                        </td>\r\n                                        <td data-id=\"printerDrivers\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/services.png\">\r\n                                            Printer drivers\r\n                                        </td>\r\n                                    </tr>\r\n                                </tbody>\r\n                            </table>\r\n                            <div id=\"mainTabsDivider\" class=\"lijntje\" style=\"display: none;\">\r\n                            </div>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n            <tbody>\r\n                <tr class=\"subTabRow\" data-parent-id=\"systemDrivers\" id=\"systemDrivers\">\r\n                    <td colspan=\"2\">\r\n                        <div>\r\n                            ");
                // The header is skipped entirely when no scan-time record exists; the record is
                // read positionally through ItemArray, with index 2 as the scan moment, 3 as the
                // duration and 1 as the wait time.
                if ((DriverInfo.SystemDriverScanTime != null)) {
                    @__w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                <tr>\r\n                                    <td class=\"mhead\">Last scan attempt:&nbsp;");
                    // An explicit unboxing cast, so index 2 must hold a boxed DateTime; it is
                    // formatted with the current user's DateTimeFormat pattern rather than a fixed
                    // one.
                    @__w.Write(((System.DateTime)(DriverInfo.SystemDriverScanTime.ItemArray[2])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write(" took \r\n                                            ");
                    try {
                        // "N2" gives two decimals with group separators in the current culture,
                        // e.g. 1234.5 becomes "1,234.50" under an English culture.
                        @__w.Write(System.Convert.ToDouble(DriverInfo.SystemDriverScanTime.ItemArray[3]).ToString("N2"));
                    }
                    catch (System.Exception ) {
                        @__w.Write("\r\n                                                &nbsp;\r\n                                            ");
                    }
                    @__w.Write(" seconds, \r\n                                            ");
                    // Compared as text, so -1 stored as a number or a string both match; -1 marks
                    // the item as disabled from scanning instead of showing a wait time.
                    if ((DriverInfo.SystemDriverScanTime.ItemArray[1].ToString() == "-1")) {
                        @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                    }
                    else {
                        @__w.Write("waittime is ");
                        // Written as an object, so the writer uses its ToString form without HTML
                        // encoding; e.g. a stored 7 produces "waittime is 7 days."
                        @__w.Write(DriverInfo.SystemDriverScanTime.ItemArray[1]);
                        @__w.Write(" days.");
                    }
                    @__w.Write("<br />\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                            ");
                }
                // The table opens on every path; when the list is empty the thead stays empty and
                // only the message row is written into tbody.
                @__w.Write("\r\n\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <thead>\r\n                                    ");
                // Any() is evaluated here for the header and again for the rows, so the sequence
                // is started twice per render.
                if (DriverInfo.SystemDrivers.Any()) {
                    @__w.Write("\r\n                                    <tr>\r\n                                        <th class=\"tblcell\">Caption</th>\r\n                                        <th class=\"tblcell\">Name</th>\r\n                                        <th class=\"tblcell\">PathName</th>\r\n                                        <th class=\"tblcell\">ServiceType</th>\r\n                                        <th class=\"tblcell\">StartMode</th>\r\n                                        <th class=\"tblcell\">State</th>\r\n                                    </tr>\r\n                                    ");
                }
                @__w.Write("\r\n                                </thead>\r\n                                <tbody>\r\n                                    ");
                if (DriverInfo.SystemDrivers.Any()) {
                    // Counter starts at 1, so row 1 gets driverTableBg, row 2
                    // driverTableAlternateBg, row 3 driverTableBg again; it is reset per panel
                    // because each panel declares its own counter.
                    int counter = 1;
                    
                    foreach (LS.Models.DriverScanning.SystemDriver driver in DriverInfo.SystemDrivers) 
                    {
                        @__w.Write("\r\n                                    <tr ");
                        if (((counter % 2) 
                                    == 0)) {
                            @__w.Write("class=\"driverTableAlternateBg\"\r\n                                        ");
                        }
                        else {
                            @__w.Write("class=\"driverTableBg\"\r\n                                        ");
                        }
                        @__w.Write(">\r\n                                        <td class=\"subTabTableCell\" title=\"");
                        // Each value is encoded twice, once for the title attribute and once for
                        // the cell text, so the tooltip shows the full text even when the cell is
                        // cut off visually.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Caption));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Caption));
                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Name));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Name));
                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.PathName));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.PathName));
                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.ServiceType));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.ServiceType));
                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.StartMode));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.StartMode));
                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.State));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.State));
                        @__w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
                        // Incremented after the row is closed, so the parity test for the next row
                        // sees the next number.
                        counter++;
                    }
                }
                else {
                    // Empty-list branch: when scanning is enabled the list is simply empty, while
                    // a disabled scan gets a red notice.
                    @__w.Write("\r\n                                    <tr>\r\n                                        ");
                    if (DriverInfo.IsSystemDriverScanningEnabled) {
                        @__w.Write("<td style=\"padding: 25px\">No information found\r\n                                            </td>\r\n                                        ");
                    }
                    else {
                        @__w.Write("\r\n                                        <td style=\"padding: 25px\">&nbsp;<span style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n                                            ");
                        
                        // Only users with Edit permission get the link to Scanning/Itemwaittime/;
                        // others see the disabled notice alone.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.Edit)) {
                            @__w.Write("<br />\r\n                                            &nbsp;<a class=\"btn\" href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;Edit scanned items</a>\r\n                                            ");
                        }
                    }
                    @__w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
                }
                // Closes the system-drivers panel and opens the PnP panel; its id and
                // data-parent-id both equal the main tab's data-id pnpSignedDrivers.
                @__w.Write("\r\n                                </tbody>\r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"subTabRow\" data-parent-id=\"pnpSignedDrivers\" id=\"pnpSignedDrivers\">\r\n                    <td colspan=\"2\">\r\n                        <div>\r\n\r\n                            ");
                // Same header logic as the system panel, reading the PnP scan-time record by the
                // same ItemArray positions.
                if ((DriverInfo.PnpSignedDriverScanTime != null)) {
                    @__w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                <tr>\r\n                                    <td class=\"mhead\">Last scan attempt:&nbsp;");
                    // Unboxing cast again: index 2 must be a DateTime, formatted with the current
                    // user's pattern.
                    @__w.Write(((System.DateTime)(DriverInfo.PnpSignedDriverScanTime.ItemArray[2])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write(" took \r\n                                            ");
                    try {
                        // Falls back to a non-breaking space on any conversion exception, as in
                        // the system panel.
                        @__w.Write(System.Convert.ToDouble(DriverInfo.PnpSignedDriverScanTime.ItemArray[3]).ToString("N2"));
                    }
                    catch (System.Exception ) {
                        @__w.Write("\r\n                                                &nbsp;\r\n                                            ");
                    }
                    @__w.Write(" seconds, \r\n                                            ");
                    // The text -1 again switches the header to the disabled notice instead of the
                    // wait time in days.
                    if ((DriverInfo.PnpSignedDriverScanTime.ItemArray[1].ToString() == "-1")) {
                        @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                    }
                    else {
                        @__w.Write("waittime is ");
                        @__w.Write(DriverInfo.PnpSignedDriverScanTime.ItemArray[1]);
                        @__w.Write(" days.");
                    }
                    @__w.Write("<br />\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                            ");
                }
                @__w.Write("\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <tbody>\r\n                                <thead>\r\n                                    ");
                // Nine header cells, written only when there is at least one PnP driver; the row
                // cells below follow the same order.
                if (DriverInfo.PnpSignedDrivers.Any()) {
                    @__w.Write("\r\n                                    <tr>\r\n                                        <th class=\"tblcell\">Device name</th>\r\n                                        <th class=\"tblcell\">Description</th>\r\n                                        <th class=\"tblcell\">Friendly name</th>\r\n                                        <th class=\"tblcell\">Device class</th>\r\n                                        <th class=\"tblcell\">Driver provider name</th>\r\n                                        <th class=\"tblcell\">Driver version</th>\r\n                                        <th class=\"tblcell\">Hardware Id</th>\r\n                                        <th class=\"tblcell\">PDO</th>\r\n                                        <th class=\"tblcell\">Device id</th>\r\n                                    </tr>\r\n                                    ");
                }
                @__w.Write("\r\n                                </thead>\r\n                                <tbody>\r\n                                    ");
                        // New block with its own counter, so striping restarts at driverTableBg
                        // for this table.
                        if (DriverInfo.PnpSignedDrivers.Any()) {
                            int counter = 1;
                            
                            foreach (LS.Models.DriverScanning.PnpSignedDriver driver in DriverInfo.PnpSignedDrivers) 
                            {
                                @__w.Write("\r\n                                    <tr ");
                                if (((counter % 2) 
                                            == 0)) {
                                    @__w.Write("class=\"driverTableAlternateBg\"\r\n                                        ");
                                }
                                else {
                                    @__w.Write("class=\"driverTableBg\"\r\n                                        ");
                                }
                                @__w.Write(">\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                // Cell order must stay aligned with the nine headers: device name,
                                // description, friendly name, device class, provider, version,
                                // hardware id, Pdo, device id.
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DeviceName));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DeviceName));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Description));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Description));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.FriendlyName));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.FriendlyName));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DeviceClass));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DeviceClass));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverProviderName));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverProviderName));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverVersion));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverVersion));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.HardwareId));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.HardwareId));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Pdo));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Pdo));
                                @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                // Last cell of the row; every value goes through HtmlEncode before
                                // it reaches both the title attribute and the cell text.
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DeviceId));
                                @__w.Write("\">\r\n                                            ");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DeviceId));
                                @__w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
                                counter++;
                            }
                        }
                        else {
                            // Empty PnP list: "No information found" when scanning is enabled,
                            // otherwise the disabled notice.
                            @__w.Write("\r\n                                    <tr>\r\n                                        ");
                            if (DriverInfo.IsPnpSignedDriverScanningEnabled) {
                                @__w.Write("<td style=\"padding: 25px\">No information found\r\n                                            </td>\r\n                                        ");
                            }
                            else {
                                @__w.Write("\r\n                                        <td style=\"padding: 25px\">&nbsp;<span style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n                                            ");
                                
                                // Edit link shown only to Edit holders, pointing at the same
                                // Scanning/Itemwaittime/ page as the other panels.
                                if (LS.User.Current().IsInRole(LS.Enums.Permission.Edit)) {
                                    @__w.Write("<br />\r\n                                            &nbsp;<a class=\"btn\" href=\"");
                                    @__w.Write(LS.General.PathPrefix());
                                    @__w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                                    @__w.Write(LS.General.PathPrefix());
                                    @__w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;Edit scanned items</a>\r\n                                            ");
                                }
                            }
                            @__w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
                        }
                        // Closes the PnP panel and opens the printer panel, matched to the main
                        // tab with data-id printerDrivers.
                        @__w.Write("\r\n                                </tbody>\r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"subTabRow\" data-parent-id=\"printerDrivers\" id=\"printerDrivers\">\r\n                    <td colspan=\"2\">\r\n                        <div>\r\n                            ");
                        // Printer scan-time header, read by the same ItemArray positions as the
                        // other two panels.
                        if ((DriverInfo.PrinterDriversScanTime != null)) {
                            @__w.Write("<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                   <tr>\r\n                                       <td class=\"mhead\">Last scan attempt:&nbsp;");
                            // Index 2 is cast straight to DateTime and formatted with the current
                            // user's DateTimeFormat.
                            @__w.Write(((System.DateTime)(DriverInfo.PrinterDriversScanTime.ItemArray[2])).ToString(LS.User.Current().DateTimeFormat));
                            @__w.Write(" took \r\n                                        ");
                            try {
                                @__w.Write(System.Convert.ToDouble(DriverInfo.PrinterDriversScanTime.ItemArray[3]).ToString("N2"));
                            }
                            catch (System.Exception ) {
                                @__w.Write("\r\n                                            &nbsp;\r\n                                        ");
                            }
                            @__w.Write(" seconds, \r\n                                        ");
                            // The text -1 means printer scanning is disabled, so the notice
                            // replaces the wait time.
                            if ((DriverInfo.PrinterDriversScanTime.ItemArray[1].ToString() == "-1")) {
                                @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                            }
                            else {
                                @__w.Write("waittime is ");
                                @__w.Write(DriverInfo.PrinterDriversScanTime.ItemArray[1]);
                                @__w.Write(" days.");
                            }
                            @__w.Write("<br />\r\n                                       </td>\r\n                                   </tr>\r\n                               </table>\r\n\r\n                            ");
                        }
                        @__w.Write("\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <tbody>\r\n                                <thead>\r\n                                    ");
                        // Seven header cells, written only when printer drivers exist.
                        if (DriverInfo.PrinterDrivers.Any()) {
                            @__w.Write("\r\n                                    <tr>\r\n                                        <th class=\"tblcell\">Name</th>\r\n                                        <th class=\"tblcell\">Driver path</th>\r\n                                        <th class=\"tblcell\">Provider</th>\r\n                                        <th class=\"tblcell\">Version</th>\r\n                                        <th class=\"tblcell\">Full version</th>\r\n                                        <th class=\"tblcell\">Print processor</th>\r\n                                        <th class=\"tblcell\">Hardware Id</th>\r\n                                    </tr>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </thead>\r\n                                <tbody>\r\n                                    ");
                                // Separate block and counter, so striping restarts for the printer
                                // table.
                                if (DriverInfo.PrinterDrivers.Any()) {
                                    int counter = 1;
                                    
                                    foreach (LS.Models.DriverScanning.PrinterDriver driver in DriverInfo.PrinterDrivers) 
                                    {
                                        @__w.Write("\r\n                                    <tr ");
                                        if (((counter % 2) 
                                                    == 0)) {
                                            @__w.Write("class=\"driverTableAlternateBg\"\r\n                                        ");
                                        }
                                        else {
                                            @__w.Write("class=\"driverTableBg\"\r\n                                        ");
                                        }
                                        @__w.Write(">\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Name));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Name));
                                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverPath));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverPath));
                                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Provider));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Provider));
                                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        // The Version property fills the "Version" column.
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Version));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.Version));
                                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        // The DriverVersion property fills the column headed "Full
                                        // version".
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverVersion));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.DriverVersion));
                                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.PrintProcessor));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.PrintProcessor));
                                        @__w.Write("\r\n                                        </td>\r\n                                        <td class=\"subTabTableCell\" title=\"");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.HardwareId));
                                        @__w.Write("\">\r\n                                            ");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(driver.HardwareId));
                                        @__w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
                                        // Advances the stripe counter after each printer row.
                                        counter++;
                                    }
                                }
                                else {
                                    @__w.Write("\r\n                                    <tr>\r\n                                        ");
                                    // Printer panel adds a third empty-list case: a non-empty
                                    // error text wins over the enabled or disabled check and is
                                    // shown HTML-encoded instead of either message.
                                    if ((string.IsNullOrEmpty(DriverInfo.PrinterDriverErrorText) == false)) {
                                        @__w.Write("\r\n                                            <td style=\"padding: 25px\">");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(DriverInfo.PrinterDriverErrorText));
                                        @__w.Write("</td>\r\n                                        ");
                                    }
                                    else {
                                        // With no error text, enabled scanning with an empty list
                                        // shows "No information found".
                                        if (DriverInfo.IsPrinterDriverScanningEnabled) {
                                            @__w.Write("<td style=\"padding: 25px\">No information found\r\n                                            </td>\r\n                                        ");
                                        }
                                        else {
                                            @__w.Write("\r\n                                        <td style=\"padding: 25px\">&nbsp;<span style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n                                            ");
                                            
                                            // Disabled printer scanning shows the Edit link only
                                            // to users with Edit permission.
                                            if (LS.User.Current().IsInRole(LS.Enums.Permission.Edit)) {
                                                @__w.Write("<br />\r\n                                            &nbsp;<a class=\"btn\" href=\"");
                                                @__w.Write(LS.General.PathPrefix());
                                                @__w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                                                @__w.Write(LS.General.PathPrefix());
                                                @__w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;Edit scanned items</a>\r\n                                        </td>\r\n                                        ");
                                            }
                                            @__w.Write("\r\n                                    </tr>\r\n                                    ");
                                        }
                                    }
                                }
                                // Closes the printer panel, the sub-tab table and the outer cell
                                // and row opened when the permission check passed.
                                @__w.Write("\r\n                                </tbody>\r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    </td>\r\n</tr>\r\n");
            }
        }
        
        /// <summary>
        /// Order matters: base initialisation first, then the control tree, which installs the
        /// render delegate, then the dependency object that the constructor stored, then input
        /// validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            // Reads the static field filled by the constructor; the constructor runs before
            // FrameworkInitialize on the same instance, so the field is set by the time it is read
            // here.
            this.AddWrappedFileDependencies(ASP.asset_drivers_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of form fields, query string and cookies
            // are checked for potentially dangerous input.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value, so every instance reports the same type hash to the page
        /// framework.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1318204510;
        }
        
        /// <summary>
        /// Hands the request straight to the base page handling, which runs the page lifecycle that
        /// ends in rendering through the installed delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
