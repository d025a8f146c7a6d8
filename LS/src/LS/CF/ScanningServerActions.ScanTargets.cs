/*
 * Handles the server-side requests for the scanning targets of one scanning server: it loads a
 * target's data for its edit form, saves edits, toggles one or all targets on or off, flags
 * targets to be scanned now, and loads option lists for the filter dialogs. Each method reads its
 * inputs from the current HttpContext request rather than from parameters. The target kind picks
 * which table or controller does the work: an integer ScanningTargetType, a numeric string code or
 * a display name, depending on the method. Most writes are followed by an UpdateController.Update
 * call with the matching UpdateItem. Methods that answer the browser write a JsReturnObject as
 * JSON to the page response.
 */
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Enums;
using LS.Extensions;
using LS.WS.Exclude;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LS.CF {
    public static partial class ScanningServerActions {
        #region Methods

        /// <summary>
        /// Fills the ref arguments needed to show one scanning target's edit form. The asset group,
        /// asset type and report lookup tables are always loaded. CurrentInformation and the extra
        /// filters are only set for the target type given by the "type" request value. Any ref
        /// argument the chosen branch does not assign keeps whatever the caller passed in, and so
        /// does every type-specific one for an unmatched type.
        /// </summary>
        private static void GetScanTargetInformation(ref DataTable assettypes, ref DataTable assetGroups, ref DataTable reports, ref DataRow CurrentInformation, ref DataTable OUFilters, ref DataTable SiteFilters, ref List<Models.AWS.AwsRegion> awsRegions, ref Models.Azure.AzureFilter ResourceGroupFilter) {
            HttpContext context = HttpContext.Current;
            string servername = context.Request["servername"];
            assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups");
            assettypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon16 AS Icon FROM tsysAssetTypes");

            if ((Boolean)HttpContext.Current.Application["IsSqlServer"]) //SQL
            {
                // On SQL Server, only reports backed by a view (type 'v') that has a column whose
                // name contains AssetID are listed. Both sides of the name comparison are forced
                // to the database collation so that catalog names and report names with different
                // collations can be compared.
                reports = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r 
                                                JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT
                                                JOIN syscolumns c ON c.id = v.id 
                                                WHERE c.name LIKE '%AssetID%' AND v.type='v' 
                                                ORDER BY r.Reporttitle", DB.NewDBParameter("@servername", servername));
            }
            else {
                // On the other database engine, the catalog tables are not used; a report
                // qualifies when the stored query text in tsysDBobjects contains AssetID anywhere.
                reports = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE o.Query LIKE '%AssetID%'
                                            ORDER BY r.Reporttitle", DB.NewDBParameter("@servername", servername));
            }

            // "type" must be an integer string, or Int32.Parse throws. Each branch below that
            // reads Rows[0] throws if no matching row exists, so the target must still be present
            // for this server.
            switch ((LS.Enums.ScanningTargetType)Int32.Parse(context.Request["type"])) {
                case LS.Enums.ScanningTargetType.ADDomain:
                    // UniqueInfo for a domain has the form "domainname|||netbiosname", for example
                    // "corp.local|||CORP". The "|||" separator keeps the two parts apart even if
                    // either one contains other punctuation.
                    string domainname = context.Request["UniqueInfo"].Split(new string[] { "|||" }, StringSplitOptions.None)[0];
                    string netbiosname = context.Request["UniqueInfo"].Split(new string[] { "|||" }, StringSplitOptions.None)[1];
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysASDomains WHERE Servername=@servername AND Domainname=@domainname", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@domainname", context.Request["UniqueInfo"].Split(new string[] { "|||" }, StringSplitOptions.None)[0])).Rows[0];
                    // OU filters are matched by the first two labels of the domain name only. For
                    // "corp.local" the pattern is "%dc=corp,dc=local%", and for "a.corp.local" it
                    // is "%dc=a,dc=corp%". The domain name needs at least two dot-separated
                    // labels, or indexing [1] throws.
                    OUFilters = DB.ExecuteDataset("SELECT * FROM tsysASOU WHERE OU like @ou AND Servername=@servername", DB.NewDBParameter("@ou", "%dc=" + domainname.Split('.')[0] + ",dc=" + domainname.Split('.')[1] + "%"), DB.NewDBParameter("@servername", servername));
                    // Site filters are keyed by the NetBIOS part of UniqueInfo, not by the DNS
                    // domain name used for the OU filters.
                    SiteFilters = DB.ExecuteDataset("SELECT * FROM tsysASSites WHERE NetbiosName=@netbiosname AND Servername=@servername", DB.NewDBParameter("@netbiosname", netbiosname), DB.NewDBParameter("@servername", servername));
                    break;
                case LS.Enums.ScanningTargetType.Workgroup:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysASWorkgroups WHERE Servername=@servername AND Workgroup=@workgroup", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@workgroup", context.Request["UniqueInfo"])).Rows[0];
                    break;
                case LS.Enums.ScanningTargetType.IPRange:
                    string[] IPs = context.Request["UniqueInfo"].Split('-');
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE Servername=@servername AND Ipstart=@ipstart AND Ipend=@ipend", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@ipstart", IPs[0]), DB.NewDBParameter("@ipend", IPs[1])).Rows[0];
                    break;
                case LS.Enums.ScanningTargetType.AssetGroup:
                    // The asset group, asset type and report cases all read the same
                    // tsysAssetGroupScan row by AssetGroupScanID. The target kind is not part of
                    // this query.
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID=@assetGroupScanId AND Servername=@servername ",
                        DB.NewDBParameter("@assetGroupScanId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                case LS.Enums.ScanningTargetType.AssetType:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID=@assetGroupScanId AND Servername=@servername ",
                        DB.NewDBParameter("@assetGroupScanId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                case LS.Enums.ScanningTargetType.Report:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID=@assetGroupScanId AND Servername=@servername",
                        DB.NewDBParameter("@assetGroupScanId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                // Windows computer and AD computer path targets share the tsysAdsischedule table
                // and are both found by ScheduleID and server.
                case LS.Enums.ScanningTargetType.WindowsComputer:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysAdsischedule WHERE Servername = @servername AND ScheduleID = @scheduleId ",
                        DB.NewDBParameter("@scheduleId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                case LS.Enums.ScanningTargetType.ADComputerPath:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysAdsischedule WHERE Servername = @servername AND ScheduleID = @scheduleId ",
                        DB.NewDBParameter("@scheduleId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                // The user or group path schedule is looked up by ScheduleID alone, with no server
                // name condition.
                case LS.Enums.ScanningTargetType.ADUserOrGroupPath:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsysUserSchedule WHERE ScheduleID = @id",
                        DB.NewDBParameter("@id", context.Request["UniqueInfo"])).Rows[0];

                    break;
                // Both event-log-only target kinds share tsyslogschedule and are found by
                // ScheduleID and server.
                case LS.Enums.ScanningTargetType.WindowsComputerEventlog:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsyslogschedule WHERE Servername = @servername AND ScheduleID = @scheduleId",
                        DB.NewDBParameter("@scheduleId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                case LS.Enums.ScanningTargetType.ADPathEventlog:
                    CurrentInformation = DB.ExecuteDataset("SELECT * FROM tsyslogschedule WHERE Servername = @servername AND ScheduleID = @scheduleId",
                        DB.NewDBParameter("@scheduleId", context.Request["UniqueInfo"]),
                        DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                // The AWS region row is joined to its tsysScanSchedule row, so CurrentInformation
                // carries the region settings and the schedule columns together. Only regions that
                // have a schedule row are returned.
                case LS.Enums.ScanningTargetType.AwsRegion:
                    CurrentInformation = DB.ExecuteDataset(@"SELECT tsysAWSScanningRegion.*, tsysScanSchedule.* FROM tsysAWSScanningRegion 
                                                            INNER JOIN tsysScanSchedule ON tsysScanSchedule.ScheduleId = tsysAWSScanningRegion.ScheduleId 
                                                            WHERE Servername = @servername AND ScanningRegionId = @scanningRegionId",
                                                           DB.NewDBParameter("@scanningRegionId", context.Request["UniqueInfo"]),
                                                           DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];

                    // UniqueInfo must be numeric here, as it is parsed again to pass the scanning
                    // region ID to the region list lookup.
                    awsRegions = LS.Controllers.Aws.AwsConfigController.GetAllRegions(context.Request["Servername"], Int32.Parse(context.Request["UniqueInfo"]));
                    break;
                case LS.Enums.ScanningTargetType.Office365:
                    // The Office 365 target is joined through its credential link table to
                    // tsysCredentials so that the credential name (Credname) can be shown. A
                    // target without a linked credential gives no row, and Rows[0] then throws.
                    CurrentInformation = DB.ExecuteDataset(@"SELECT tsysO365ScanningTarget.*, tsysScanSchedule.*, tsysCredentials.Credname FROM tsysO365ScanningTarget
                                                            INNER JOIN tsysScanSchedule ON tsysScanSchedule.ScheduleId = tsysO365ScanningTarget.ScheduleId 
                                                            INNER JOIN tsysO365ScanningTargetCredential ON tsysO365ScanningTargetCredential.ScanningTargetId = tsysO365ScanningTarget.ScanningTargetId
                                                            INNER JOIN tsysCredentials ON tsysCredentials.CredID = tsysO365ScanningTargetCredential.CredId
                                                            WHERE tsysO365ScanningTarget.Servername = @servername AND tsysO365ScanningTarget.ScanningTargetId = @scanningTargetId",
                                                          DB.NewDBParameter("@scanningTargetId", context.Request["UniqueInfo"]),
                                                          DB.NewDBParameter("@servername", context.Request["Servername"])).Rows[0];
                    break;
                // For Azure, both the target row with its schedule and the resource group name
                // filter come from AzureConfigController, using the same parsed target ID.
                case LS.Enums.ScanningTargetType.Azure:
                    int scanningTargetId = Int32.Parse(context.Request["UniqueInfo"]);

                    CurrentInformation = AzureConfigController.GetScanningTargetWithSchedule(scanningTargetId, servername);
                    ResourceGroupFilter = AzureConfigController.GetSpecificAzureScanningTargetFilter(scanningTargetId, LS.Enums.AzureFilterType.ResourceGroupName);
                    break;
                // Intune loads only the target with its schedule; no filter output is set for this
                // type.
                case LS.Enums.ScanningTargetType.Intune:
                    int scanningTargetId_i = Int32.Parse(context.Request["UniqueInfo"]);

                    CurrentInformation = IntuneConfigController.GetScanningTargetWithSchedule(scanningTargetId_i, servername);
                    break;
                // Unknown types leave CurrentInformation and the other type-specific outputs as
                // the caller passed them.
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves a scanning target from the edit form and answers with JSON. The "ScanningTarget"
        /// request value picks the edit helper; each helper reads its own request fields and
        /// returns the JsReturnObject written back.
        /// </summary>
        private static void EditScanTarget() {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            // This reads the "ScanningTarget" key, while GetScanTargetInformation reads the "type"
            // key for the same kind of value. Non-numeric input throws before anything is saved.
            ScanningTargetType scanningTarget = (ScanningTargetType)int.Parse(context.Request["ScanningTarget"]);
            switch (scanningTarget) {
                case ScanningTargetType.ADDomain:
                    result = EditActiveScanning();
                    break;
                case ScanningTargetType.Workgroup:
                    result = EditWorkgroup();
                    break;
                case ScanningTargetType.IPRange:
                    result = EditIprange();
                    break;
                // The three asset-based kinds share EditAssetGroups and are told apart only by the
                // mode number 1, 2 or 3.
                case ScanningTargetType.AssetGroup:
                    result = EditAssetGroups(1);
                    break;
                case ScanningTargetType.AssetType:
                    result = EditAssetGroups(2);
                    break;
                case ScanningTargetType.Report:
                    result = EditAssetGroups(3);
                    break;
                // Windows computer (1) and AD computer path (2) share EditScheduledscan, and the
                // two event-log kinds below share EditEventlogscan in the same way.
                case ScanningTargetType.WindowsComputer:
                    result = EditScheduledscan(1);
                    break;
                case ScanningTargetType.ADComputerPath:
                    result = EditScheduledscan(2);
                    break;
                case ScanningTargetType.ADUserOrGroupPath:
                    result = Userscanning();
                    break;
                case ScanningTargetType.WindowsComputerEventlog:
                    result = EditEventlogscan(1);
                    break;
                case ScanningTargetType.ADPathEventlog:
                    result = EditEventlogscan(2);
                    break;
                case ScanningTargetType.AwsRegion:
                    result = EditAwsRegion();
                    break;
                case ScanningTargetType.Office365:
                    result = EditOffice365ScanningTarget();
                    break;
                case ScanningTargetType.Azure:
                    result = EditAzureScanningTarget();
                    break;
                case ScanningTargetType.Intune:
                    result = EditIntuneScanningTarget();
                    break;
            }

            //Log
            LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Scanning target' of type '" + scanningTarget.GetDescription() + "'. (Scanning target)", User.Current());

            // The change is logged before the response is written, and it is logged even when the
            // type matched no case. In that case the empty JsReturnObject created above is what
            // gets returned.
            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Sets the Enabled flag of one target from the scanning targets table. The branch is
        /// chosen by the trimmed display name in "TargetName", matched exactly and
        /// case-sensitively. A name that matches no case changes nothing, but the log entry at the
        /// end is still written.
        /// </summary>
        private static void EnabledScanningTarget() {
            HttpContext context = HttpContext.Current;
            string servername = context.Request["ScanServer"];
            string uniqueInfo = context.Request["UniqueInfo"];
            // "Enabled" must be an integer string. For the SQL tables the integer is stored as
            // given; the cloud controllers receive enabled == 1, so any other value such as 0 or 2
            // disables them.
            var enabled = int.Parse(context.Request["Enabled"]);

            var targetName = context.Request["TargetName"].Trim();
            switch (targetName) {
                // Only the DNS domain part of "domainname|||netbiosname" is used to pick the row
                // to update.
                case "Active Directory Domain":
                    //AD
                    DB.ExecuteNonQuery("UPDATE tsysASDomains SET Enabled=@Enabled WHERE Domainname=@Domainname AND servername=@servername",
                        DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@Domainname", uniqueInfo.Split(new string[] { "|||" }, StringSplitOptions.None)[0]), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.AsDomains);
                    break;
                case "Workgroup":
                    //Workgroup
                    DB.ExecuteNonQuery("UPDATE tsysASWorkgroups SET Enabled=@Enabled WHERE Workgroup=@Workgroup AND servername=@servername",
                        DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@Workgroup", uniqueInfo), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.AsWorkgroups);
                    break;
                // As in GetScanTargetInformation, UniqueInfo is "start-end" and the range is
                // matched by its address pair plus the server.
                case "IP Range":
                    //IP Range
                    string[] IPs = context.Request["UniqueInfo"].Split(new char[] { '-' });
                    DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Enabled=@Enabled WHERE ipstart = @ipstart AND ipend=@ipend AND servername = @servername"
                        , DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@ipstart", IPs[0]), DB.NewDBParameter("@ipend", IPs[1]), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.IpScanRanges);
                    break;
                // The three asset-based names fall through to one update, because they all live in
                // tsysAssetGroupScan under their AssetGroupScanID.
                case "Asset Group":
                case "Asset Type":
                case "Asset Report":
                    //Asset Groups
                    DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@Enabled WHERE AssetGroupScanID=@AssetGroupScanID AND servername=@servername",
                        DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@AssetGroupScanID", uniqueInfo), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.AssetGroupScan);
                    break;
                case "Windows Computer":
                case "Active Directory Computer Path":
                    //Scheduled
                    DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Enabled=@Enabled WHERE ScheduleID=@ScheduleID AND servername=@servername",
                        DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@ScheduleID", uniqueInfo), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.ScheduledComputerScanning);
                    break;
                case "Active Directory User Path":
                    //User
                    DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET Enabled=@Enabled WHERE ScheduleID=@ScheduleID AND servername=@servername",
                        DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@ScheduleID", uniqueInfo), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.DomainUserScanning);
                    break;
                case "Windows Computer (Eventlog only)":
                case "Active Directory Path (Eventlog only)":
                    //Log
                    DB.ExecuteNonQuery("UPDATE tsyslogschedule SET Enabled=@Enabled WHERE ScheduleID=@ScheduleID AND servername=@servername",
                        DB.NewDBParameter("@Enabled", enabled), DB.NewDBParameter("@ScheduleID", uniqueInfo), DB.NewDBParameter("@servername", servername));
                    LS.Controllers.UpdateController.Update(UpdateItem.LogSchedule);
                    break;
                // For the four cloud target kinds, UniqueInfo must be a numeric ID, and the
                // controller call is followed by that kind's own UpdateItem.
                case "AWS Region":
                    LS.Controllers.Aws.AwsConfigController.EnableDisableScanningRegion(Int32.Parse((uniqueInfo)), enabled == 1);
                    LS.Controllers.UpdateController.Update(UpdateItem.AwsScanningRegions);
                    break;
                case "Office 365":
                    LS.Controllers.Office365.Office365ScanningTargetController.EnableDisableScanningTarget(Int32.Parse(uniqueInfo), enabled == 1);
                    LS.Controllers.UpdateController.Update(UpdateItem.Office365ScanningTargets);
                    break;
                case "Azure":
                    AzureConfigController.EnableDisableScanningTarget(Int32.Parse(uniqueInfo), enabled == 1);
                    LS.Controllers.UpdateController.Update(UpdateItem.AzureScanningTargets);
                    break;
                case "Intune":
                    IntuneConfigController.EnableDisableScanningTarget(Int32.Parse(uniqueInfo), enabled == 1);
                    LS.Controllers.UpdateController.Update(UpdateItem.IntuneScanningTargets);
                    break;
                default:
                    break;
            }

            // This log line is written for every call, whichever branch ran.
            LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Enabled' checkbox in Scanning targets table. (Scanning targets)", User.Current());
        }

        /// <summary>
        /// On first load only, not on postback, loads the rows for a target's options dialog into
        /// OptionInformations and, for Active Directory, the site rows into SiteInformation. The
        /// "type" keys are compared case-sensitively, so "azure" is lower case while the others are
        /// capitalised. An unknown type leaves both ref arguments as the caller passed them.
        /// </summary>
        public static void LoadOptions(object sender, EventArgs e, ref DataTable OptionInformations, ref DataTable SiteInformation) {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            page = (Page)HttpContext.Current.Handler;
            context = HttpContext.Current;
            // Skipping postbacks keeps the loaded tables from overwriting what the user has edited
            // on the page.
            if (!page.IsPostBack) {
                var type = context.Request["type"];

                switch (type) {
                    case "IPrange":
                        var iprangeId = Int32.Parse(context.Request["IprangeID"]);
                        OptionInformations = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID=@iprangeId", DB.NewDBParameter("@iprangeId", iprangeId));
                        break;

                    case "AssetGroup":
                        var assetgroupScanId = context.Request["AssetGroupScanID"];
                        OptionInformations = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID = @assetGroupScanId", DB.NewDBParameter("@assetGroupScanId", assetgroupScanId));
                        break;

                    case "ActiveScanning":
                        var domain = context.Request["Domain"].Split(new string[] { "|||" }, StringSplitOptions.None)[0];
                        // Same OU pattern as in GetScanTargetInformation. "Domain" is
                        // "domainname|||netbiosname", and only the first two labels of the DNS
                        // name are used. For example, "corp.local|||CORP" gives
                        // "%dc=corp,dc=local%" for the OUs and "CORP" for the site lookup.
                        OptionInformations = DB.ExecuteDataset("SELECT * FROM tsysASOU WHERE OU like @ou AND Servername=@servername", DB.NewDBParameter("@ou", "%dc=" + domain.Split('.')[0] + ",dc=" + domain.Split('.')[1] + "%"), DB.NewDBParameter("@servername", context.Request["Servername"]));
                        SiteInformation = DB.ExecuteDataset("SELECT * FROM tsysASSites WHERE Netbiosname=@netbiosname AND Servername=@servername", DB.NewDBParameter("@netbiosname", context.Request["Domain"].Split(new string[] { "|||" }, StringSplitOptions.None)[1]), DB.NewDBParameter("@servername", context.Request["Servername"]));

                        break;

                    // For Azure the dialog rows are all filters stored for the target, not only
                    // the resource group filter that the edit form loads.
                    case "azure":
                        var targetId = Int32.Parse(context.Request["targetId"]);
                        OptionInformations = AzureConfigController.GetAzureScanningTargetFilters(targetId);

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Enables or disables every scanning target of one server at once. It writes the seven
        /// SQL-backed target tables directly, then calls the four cloud controllers, then sends one
        /// Update call listing all eleven affected items.
        /// </summary>
        internal static void EnableAllScanningTargets() {
            HttpContext context = HttpContext.Current;
            string servername = context.Request["Servername"];
            // The action defaults to enabling. Any request that carries a "disable" key, whatever
            // its value, disables instead.
            var reenable = context.Request["disable"] == null;

            // The same boolean goes to every table and controller below, so after the call all
            // targets of this server share one Enabled state. Nothing wraps these statements in
            // one transaction.
            DB.ExecuteNonQuery("UPDATE tsysASDomains SET Enabled=@Enabled WHERE servername=@servername"
                , DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));
            DB.ExecuteNonQuery("UPDATE tsysASWorkgroups SET Enabled=@Enabled WHERE servername=@servername"
                , DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));
            DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Enabled=@Enabled WHERE  servername = @servername",
                DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));
            DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@Enabled WHERE servername=@servername",
                DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));
            DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Enabled=@Enabled WHERE servername=@servername",
                DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));
            DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET Enabled=@Enabled WHERE servername=@servername",
                DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));
            DB.ExecuteNonQuery("UPDATE tsyslogschedule SET Enabled=@Enabled WHERE servername=@servername",
                DB.NewDBParameter("@Enabled", reenable), DB.NewDBParameter("@servername", servername));

            AzureConfigController.EnableDisableScanningTarget(servername, reenable);
            IntuneConfigController.EnableDisableScanningTarget(servername, reenable);
            LS.Controllers.Aws.AwsConfigController.EnableDisableAwsScanningTarget(servername, reenable);
            LS.Controllers.Office365.Office365ScanningTargetController.EnableDisableOffice365ScanningTarget(servername, reenable);

            // A single Update call with an array covers all eleven target kinds changed above,
            // rather than one call per kind.
            LS.Controllers.UpdateController.Update(new UpdateItem[] {
                UpdateItem.AsDomains,
                UpdateItem.AsWorkgroups,
                UpdateItem.IpScanRanges,
                UpdateItem.AssetGroupScan,
                UpdateItem.ScheduledComputerScanning,
                UpdateItem.DomainUserScanning,
                UpdateItem.LogSchedule,
                UpdateItem.AzureScanningTargets,
                UpdateItem.IntuneScanningTargets,
                UpdateItem.AwsScanningRegions,
                UpdateItem.Office365ScanningTargets
            });
        }

        /// <summary>
        /// Flags one target to be scanned at the next opportunity by setting ScanNow=1, or through
        /// the matching controller for cloud targets. "type" is matched as a numeric string code,
        /// not parsed into ScanningTargetType, so "03" or " 3" falls to the default branch and does
        /// nothing.
        /// </summary>
        internal static void ScanningTargetScanNow() {
            HttpContext context = HttpContext.Current;
            string servername = context.Request["Servername"];
            string uniqueInfo = context.Request["UniqueInfo"];
            string targetType = context.Request["type"].ToString();
            // The codes run from "1" to "15" and are grouped the way the comments name them. Codes
            // "4"–"6", "7"–"8" and "10"–"11" share one table each, as in the other methods.
            switch (targetType) {
                case "1":
                    //AD
                    DB.ExecuteNonQuery("UPDATE tsysASDomains SET ScanNow=1 WHERE servername = @servername AND Domainname=@Domainname", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@Domainname", uniqueInfo.Split(new string[] { "|||" }, StringSplitOptions.None)[0]));
                    LS.Controllers.UpdateController.Update(UpdateItem.AsDomains);
                    break;

                case "2":
                    //Workgroup
                    DB.ExecuteNonQuery("UPDATE tsysASWorkgroups SET ScanNow=1 WHERE servername = @servername AND Workgroup=@Workgroup", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@Workgroup", uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.AsWorkgroups);
                    break;

                // Unlike EnabledScanningTarget, an IP range here is found by its IprangeID, so
                // UniqueInfo must be the ID and not "start-end".
                case "3":
                    //Ip-Range
                    DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET ScanNow=1 WHERE servername = @servername AND IprangeID=@IprangeID",
                        DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@IprangeID", uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.IpScanRanges);
                    break;

                // For asset-based targets, UniqueInfo is parsed to an integer before the query, so
                // non-numeric input throws here. The other SQL branches pass the string through as
                // given.
                case "4":
                case "5":
                case "6":
                    //Assetgroups
                    DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE Servername = @Servername AND AssetGroupScanID=@AssetGroupScanID ", DB.NewDBParameter("@Servername", servername), DB.NewDBParameter("@AssetGroupScanID", Int32.Parse(uniqueInfo)));
                    LS.Controllers.UpdateController.Update(UpdateItem.AssetGroupScan);
                    break;

                case "7":
                case "8":
                    //Scheduled
                    DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow=1 WHERE servername = @servername AND ScheduleID=@ScheduleID", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@ScheduleID", uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.ScheduledComputerScanning);
                    break;

                case "9":
                    //User
                    DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET ScanNow=1 WHERE servername = @servername AND ScheduleID=@ScheduleID", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@ScheduleID", uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.DomainUserScanning);
                    break;

                case "10":
                case "11":
                    //Log
                    DB.ExecuteNonQuery("UPDATE tsyslogschedule SET ScanNow=1 WHERE servername = @servername AND ScheduleID=@ScheduleID", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@ScheduleID", uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.LogSchedule);
                    break;

                // The four cloud codes parse UniqueInfo as an integer target ID and let their
                // controller set the scan-now flag.
                case "12":
                    LS.Controllers.Aws.AwsConfigController.SetScanNow(Int32.Parse(uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.AwsScanningRegions);
                    break;

                case "13":
                    LS.Controllers.Office365.Office365ScanningTargetController.SetScanNow(Int32.Parse(uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.Office365ScanningTargets);
                    break;

                case "14":
                    AzureConfigController.EnableScanNowOnScanningTarget(Int32.Parse(uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.AzureScanningTargets);
                    break;

                case "15":
                    IntuneConfigController.EnableScanNowOnScanningTarget(Int32.Parse(uniqueInfo));
                    LS.Controllers.UpdateController.Update(UpdateItem.IntuneScanningTargets);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Flags every enabled Active Directory domain of the given server for scanning and answers
        /// with JSON. Disabled domains are left alone.
        /// </summary>
        internal static void ScanActiveScanning() {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            string servername = context.Request["Servername"];
            try {
                // Rows with Enabled=0 keep their ScanNow value, so only domains currently switched
                // on are queued.
                DB.ExecuteNonQuery("UPDATE tsysASDomains SET ScanNow=1 WHERE servername = @servername AND Enabled=1", DB.NewDBParameter("@servername", servername));
                LS.Controllers.UpdateController.Update(UpdateItem.EventsIgnore);
            }
            catch {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            // The JSON is written whether or not the update succeeded, so the browser always
            // receives a JsReturnObject.
            page.Response.Write(result.GetJson());
        }

        #endregion
    }
}
