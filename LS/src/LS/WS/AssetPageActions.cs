/*
 * Gathers the data an asset page and a location map page show, and builds the HTML rows of the
 * asset summary table. Load expects dsAsset to be already filled with the asset's row. It decides
 * from that row's type, model, manufacturer and scan fields which extra queries to run, and hands
 * every result back through its ref and out tables. LocationPins lists the assets placed on a
 * location's map with their related users. LoadLocation finds the location that holds the
 * requested asset and loads that location's pins, data and offset through LocationPins. The
 * remaining helpers turn values into markup or image numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Management;
using System.Web.UI.WebControls;
using System.Data;
using LS.Enums;

namespace LS.WS
{
    public static class AssetPageActions
    {
        /// <summary>
        /// Reads only the first row of dsAsset, so the caller must pass a table with at least one
        /// row that has Assettype, Model, Manufacturer, AssetID, sshserver, lastdaltelor and
        /// LastSeen columns. Tables whose branch is not taken keep whatever the caller passed in.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable dsEvents, ref DataTable dsEvents1Comp, ref DataTable dsGroups,
            out bool assetDashboard, ref DataTable dsWhichVmwareHost, ref DataTable dsWhichHyperVHost, 
            ref DataTable DsSSHvolumes, ref DataTable dsMacPartition, ref DataTable dsHyperVGuest, ref DataTable dsWarranty, ref DataTable dsAsset, ref DataTable dsUps, ref DataTable dsAntivirus, ref DataTable dsAntivirusSoftware)
        {
            // The check runs before any query, even though dsGroups is replaced by a fresh table
            // at the end.
            if (dsGroups == null)
                throw new ArgumentNullException("dsGroups");

            HttpContext context = HttpContext.Current;
            // The access check comes before any query, so a refused request reads no data.
            General.CheckWebsiteAccess();
            // Set first so the out parameter has a value on every path; only the type -1 branch
            // can change it.
            assetDashboard = false;


            // The cast needs Assettype to hold a boxed int. A DBNull or another numeric type would
            // throw here.
            if ((int)dsAsset.Rows[0]["Assettype"] == -1)
            {
                dsEvents = DB.ExecuteObject("web50eventsummary", true,
                        DB.NewDBParameter("@comp", context.Request["AssetID"]));

                dsEvents1Comp = DB.ExecuteObject("web50getEvent1comp", true,
                        DB.NewDBParameter("@comp", context.Request["AssetID"]));
                // If the value does not parse, TryParse leaves assetDashboard false.
                bool.TryParse(DB.ExecuteScalar("select top 1 assetdashboard from tsysconfig").ToString(), out assetDashboard);

                // Either test is enough. A model of "Virtual Machine" or a manufacturer of
                // "Microsoft Corporation" matches in any letter case.
                if (dsAsset.Rows[0]["Model"].ToString().ToLowerInvariant() == "virtual machine" || dsAsset.Rows[0]["manufacturer"].ToString().ToLowerInvariant() == "microsoft corporation")
                {

                    // Finds the Hyper-V guest records whose network MAC address equals one of this
                    // asset's MAC addresses, newest change first. It is keyed on the loaded row's
                    // AssetID, not the request value.
                    dsWhichHyperVHost = DB.ExecuteDataset(
                                        @"SELECT tblAssets.AssetID AS hyperid, tblAssets.AssetName AS hypername, tblAssets_1.AssetID, tblAssets_1.AssetName 
                                                                    FROM tblAssets INNER JOIN tblHyperVGuest ON tblAssets.AssetID = tblHyperVGuest.AssetID INNER JOIN 
                                                                    TblHyperVGuestNetwork ON tblHyperVGuest.hypervguestID = TblHyperVGuestNetwork.HyperVGuestID INNER JOIN 
                                                                    tblAssetMacAddress ON TblHyperVGuestNetwork.MacAddress = tblAssetMacAddress.Mac INNER JOIN 
                                                                    tblAssets AS tblAssets_1 ON tblAssetMacAddress.AssetID = tblAssets_1.AssetID  WHERE tblAssets_1.AssetID=@assetid 
                                                                    ORDER BY tblHyperVGuest.Lastchanged DESC",true,DB.NewDBParameter("@assetid", dsAsset.Rows[0]["AssetID"].ToString()));
                }
                dsHyperVGuest = DB.ExecuteObject("web50HyperVguests", true,
                        DB.NewDBParameter("@assetid", context.Request["AssetID"]));
                // One row per product name, scanning flag and up-to-date state, with the latest
                // change and latest scan time. Products whose up-to-date state is unknown are left
                // out.
                dsAntivirus = DB.ExecuteDataset(@"SELECT tblAntivirus.DisplayName, max(tblAntivirus.LastChanged) as LastChanged, tblAntivirus.onAccessScanningEnabled , tblAntivirus.productUpToDate, max(TsysLastscan.Lasttime) As LastScantime 
                                            FROM tblAntivirus INNER JOIN TsysLastscan on tblAntivirus.AssetID = TsysLastscan.AssetID 
                                            WHERE TsysLastscan.AssetID = @assetID and tblAntivirus.productUpToDate is not null 
                                            group by tblAntivirus.DisplayName,tblAntivirus.onAccessScanningEnabled , tblAntivirus.productUpToDate", true, DB.NewDBParameter("@assetID", context.Request["AssetID"]));

                // Lists installed software whose name matches a pattern in tsysantivirus.Software
                // through LIKE, so wildcards stored there apply.
                dsAntivirusSoftware = DB.ExecuteDataset(@"SELECT tblSoftwareUni.softwareName
            FROM tblSoftware INNER JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID 
            INNER JOIN tsysantivirus ON tblSoftwareUni.softwareName LIKE tsysantivirus.Software 
            WHERE (tblSoftware.AssetID = @assetID)", true, DB.NewDBParameter("@assetID", context.Request["AssetID"]));
            }

            // Runs for any asset type whose manufacturer contains "vmware" in any case.
            if (dsAsset.Rows[0]["Manufacturer"].ToString().ToLowerInvariant().Contains("vmware"))
            {
                // Joins this asset's MAC addresses to VMware guest network entries and returns the
                // guest record's asset ID and name as vmassetid and vmname, latest change first.
                dsWhichVmwareHost = DB.ExecuteDataset(
                                        @"SELECT tblAssets.AssetID, tblAssets.AssetName, tblVmwareGuest.AssetID AS vmassetid, tblAssets_1.AssetName AS vmname
                                                                FROM tblVmwareGuestNetwork right outer JOIN tblVmwareGuest ON tblVmwareGuestNetwork.GuestID = tblVmwareGuest.GuestID INNER JOIN
                                                                tblAssets INNER JOIN tblAssetMacAddress ON tblAssets.AssetID = tblAssetMacAddress.AssetID ON tblVmwareGuestNetwork.MacAddress = tblAssetMacAddress.Mac
                                                                INNER JOIN tblAssets AS tblAssets_1 ON tblVmwareGuest.AssetID = tblAssets_1.AssetID WHERE tblAssets.AssetID=@assetid
                                                                ORDER BY tblVmwareGuest.lastchanged DESC",true,DB.NewDBParameter("@assetid", dsAsset.Rows[0]["AssetID"].ToString()));
            }

            // Because && binds tighter than ||, this holds when sshserver is non-empty, or when
            // lastdaltelor and LastSeen are both non-empty and equal as DateTime values. Both
            // casts run only after the empty-string checks pass.
            if (dsAsset.Rows[0]["sshserver"].ToString() != "" || dsAsset.Rows[0]["lastdaltelor"].ToString() != "" && dsAsset.Rows[0]["LastSeen"].ToString() != "" && (DateTime)dsAsset.Rows[0]["LastDalteLor"] == (DateTime)dsAsset.Rows[0]["LastSeen"])
            {

                // Assets of any type except 13 get the disk partition query. The next block
                // repeats the same test for type 13.
                if (dsAsset.Rows[0]["Assettype"].ToString() != "13")
                {
                    DsSSHvolumes = DB.ExecuteObject("web50hwlinuxDiskpartition", true,
                            DB.NewDBParameter("@AssetID", context.Request["AssetID"]));
                }

            }

            if (dsAsset.Rows[0]["sshserver"].ToString() != "" || dsAsset.Rows[0]["lastdaltelor"].ToString() != "" && dsAsset.Rows[0]["LastSeen"].ToString() != "" && (DateTime)dsAsset.Rows[0]["LastDalteLor"] == (DateTime)dsAsset.Rows[0]["LastSeen"])
            {
                if (dsAsset.Rows[0]["Assettype"].ToString() == "13")
                {
                    // For type 13 the partitions come from tblMacPartitions instead.
                    dsMacPartition = DB.ExecuteDataset("select * from tblMacPartitions where assetid=@assetid",true,DB.NewDBParameter("@assetid", context.Request["AssetID"]));
                }
            }

            // Loaded for every asset type, ordered by group ID.
            dsGroups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroup, tblAssetGroups.AssetGroupID FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID WHERE (tblAssetGroupLink.AssetID = @assetid) ORDER BY tblAssetGroups.AssetGroupID",true,DB.NewDBParameter("@assetid", context.Request["AssetID"]));

            // Only warranties with a recorded LastWarrantySuccess are included, with the
            // latest-ending entry first.
            dsWarranty = DB.ExecuteDataset(@"SELECT tblWarranty.PurchaseCountry, tblWarranty.ShipDate, tblWarrantyDetails.WarrantyStartDate, tblWarrantyDetails.WarrantyEndDate,tblWarrantyDetails.ServiceType FROM tblWarranty INNER JOIN tblWarrantyDetails ON tblWarranty.WarrantyId = tblWarrantyDetails.WarrantyId WHERE (NOT (tblWarranty.LastWarrantySuccess IS NULL)) AND (tblWarranty.AssetId = @assetid) ORDER BY tblWarrantyDetails.WarrantyEndDate DESC",true,DB.NewDBParameter("@assetid", context.Request["AssetID"]));

            // Loaded for every asset. Assets with no UPS data get an empty table.
            dsUps = DB.ExecuteDataset(@"SELECT UpsSoftwareVersion, AgentSoftwareVersion, BatteryStatus, SecondsOnBattery, EstimatedMinutesRemaining, EstimatedChargeRemaining, BatteryVoltage, BatteryCurrent, BatteryTemperature, AlarmsPresent FROM tblUps WHERE AssetId=@assetid",true,DB.NewDBParameter("@assetid", context.Request["AssetID"]));
        }

        /// <summary>
        /// Returns the toner colour number as a string, falling back to "1". For example, 3 gives
        /// "3", 12 gives "1", and "" or any other non-numeric value makes int.Parse throw, which
        /// the empty catch turns into "1". A null argument throws on ToString inside the try and
        /// also gives "1". Zero and negative numbers pass through unchanged.
        /// </summary>
        public static string GetTonerImg(object tonercolornr)
        {
            string colornr = "1";

            try
            {
                int tcolornr = int.Parse(tonercolornr.ToString()); //will thow exeception whpn tcolornr = ""
                if (tcolornr > 9)
                {
                    tcolornr = 1;
 
                }

                colornr = tcolornr.ToString();

            }
            catch
            {

            }

           return (colornr);
        }

        /// <summary>
        /// A row of an asset summary table: the title, the value with its extra labelled values, the explanation and the
        /// warning as info balloons (as the asset master shows its scan-issue warning), on grey when asked.
        /// </summary>
        public static string MakeSummaryRow(LS.Models.Assets.AssetSummaryRow row)
        {
            // Each image path starts from this prefix, so the row works from pages at any folder
            // depth.
            string prefix = General.PathPrefix();
            // The title and the value are HTML-encoded. The grey background is the only style that
            // changes between rows.
            var html = new StringBuilder("\r\n<tr" + (row.BackgroundColor ? " style=\"background-color: #f2f2f2;\"" : "") + ">\r\n<td width=\"250\" align=\"right\" valign=\"top\"><strong>"
                + HttpUtility.HtmlEncode(row.Title) + ":</strong>&nbsp;</td>\r\n<td class=\"stippel\">" + HttpUtility.HtmlEncode(row.Data));
            // Extras come out in enumeration order as " - key: value" after the main value.
            // Entries with a null or empty value are skipped.
            if (row.Extras != null)
                foreach (KeyValuePair<string, string> extra in row.Extras)
                    if (!string.IsNullOrEmpty(extra.Value))
                        html.Append(" - " + HttpUtility.HtmlEncode(extra.Key) + ": " + HttpUtility.HtmlEncode(extra.Value));
            // The balloon text goes into the rel attribute, encoded, after a literal "1".
            if (!string.IsNullOrEmpty(row.Info))
                html.Append("&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"" + prefix + "images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1" + HttpUtility.HtmlEncode(row.Info) + "\"/>");
            if (!string.IsNullOrEmpty(row.Warning))
                html.Append("&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"" + prefix + "images/warning-orange16.png\" width=\"16\" height=\"16\" rel=\"1" + HttpUtility.HtmlEncode(row.Warning) + "\"/>");
            return html.Append("</td>\r\n</tr>").ToString();
        }

        /// <summary>The heading row of a group of summary rows, in bold when asked.</summary>
        public static string MakeSummaryHeaderRow(string title, bool bold)
        {
            string text = HttpUtility.HtmlEncode(title);
            // The title is encoded once and then wrapped in strong only when bold is true.
            return "\r\n<tr>\r\n<td colspan=\"2\" class=\"summaryGroupHeader\">" + (bold ? "<strong>" + text + "</strong>" : text) + "</td>\r\n</tr>";
        }

        /// <summary>
        /// The assets placed on a location's map (relation type 14), with their position, icon, last user and the
        /// other users related to each: the location page and the pins page (Asset/Location/LocationPins.aspx) show them.
        /// </summary>
        public static DataTable LocationPins(object locationAssetId)
        {
            // Returns at most 500 pins. The asset ID and name columns describe the child asset.
            // The parent alias only serves to filter on the location. When the user has no AD
            // display name, Displayname falls back to the asset's domain and user name joined.
            DataTable childassets = DB.ExecuteDataset(
                    @"SELECT TOP 500 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssetRelations.posX, tblAssetRelations.posY, 
                                                tblAssetRelations.RelationID, tblAssets.Username, tblAssets.Userdomain, CASE WHEN tblAdusers.Displayname IS NULL OR tblAdusers.Displayname = '' THEN tblAssets.Userdomain + '\\' + tblAssets.Username ELSE tblAdusers.Displayname END AS Displayname
                                                FROM tblAssetRelations INNER JOIN
                                                      tblAssets AS tblAssets_1 ON tblAssetRelations.ParentAssetID = tblAssets_1.AssetID INNER JOIN
                                                      tblAssets ON tblAssetRelations.ChildAssetID = tblAssets.AssetID INNER JOIN
                                                      tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType LEFT OUTER JOIN
                                                      tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain
                                                WHERE (tblAssetRelations.Type = 14) AND (tblAssets_1.AssetID = @assetid)"
                    , true, DB.NewDBParameter("@assetid", locationAssetId));
            // The added column holds a whole DataTable per row, so each pin carries its own list
            // of related users.
            childassets.Columns.Add("relations", typeof(DataTable));

            foreach (DataRow row in childassets.Rows)
            {
                // Line breaks are stripped so each name stays on one line in the output.
                row["AssetName"] = row["AssetName"].ToString().Replace("\n", "").Replace("\r", "");
                // Runs one extra query per pin. It returns users with relation type 12 to that
                // asset and leaves out the asset's own last user. The comparison is on domain and
                // user name concatenated, so domain "D" with user "u" is excluded as "Du".
                row["relations"] = DB.ExecuteDataset(
                        @"SELECT DISTINCT tblAssetUserRelations.Userdomain, tblAssetUserRelations.Username, CASE WHEN tblAdusers.Displayname IS NULL OR tblAdusers.Displayname = '' THEN tblAdusers.Userdomain + '\\' + tblAdusers.Username ELSE tblAdusers.Displayname END AS Displayname
                                                        FROM tblAssetUserRelations INNER JOIN tblADusers ON tblAssetUserRelations.Userdomain = tblAdusers.Userdomain AND tblAssetUserRelations.Username = tblADusers.Username
                                                        WHERE tblAssetUserRelations.AssetID = @p1 AND tblAssetUserRelations.Type = 12 AND tblAdusers.Userdomain + tblAdusers.Username <> @userdomname",
                        true, DB.NewDBParameter("@p1", row["AssetID"]), DB.NewDBParameter("@userdomname", row["Userdomain"].ToString() + row["Username"].ToString()));
            }
            return childassets;
        }

        /// <summary>
        /// Called for an asset that sits on a location map. It returns the pins of the whole
        /// location, that location's name, description and last seen time, and this asset's own
        /// position as an "x;y" string.
        /// </summary>
        public static void LoadLocation(object sender, EventArgs e, ref DataTable childassets, ref DataTable assetdata, ref string relationoffset)
        {

           // The role check runs before anything else, so users without asset management rights
           // never reach the queries.
           User.Current().CheckRoleRedirect(Permission.AccessAssetManagement);

            HttpContext context = HttpContext.Current;
            Page page = (Page)context.Handler;

            // Sets IE7 emulation only for Trident/4.0 agents. Any failure, such as a missing
            // master page or meta control, is ignored so the page still loads.
            try
            {
                if (context.Request.Browser.Browser == "InternetExplorer" || context.Request.Browser.Browser == "IE")
                {
                    if (context.Request.UserAgent.Contains("Trident/4.0"))
                    {
                        ((System.Web.UI.HtmlControls.HtmlMeta)((System.Web.UI.HtmlControls.HtmlHead)page.Master.FindControl("master_Head")).FindControl("master_xuaCompatibleMeta")).Content = "IE=EmulateIE7,chrome=1";
                    }
                }
            }
            catch { }

            // Finds the location this asset is placed on, as the parent of a type 14 relation.
            DataTable dsRelation = DB.ExecuteDataset("SELECT ParentAssetID, RelationID FROM tblAssetRelations WHERE ChildAssetID = @p1 AND Type = 14", true,
                    DB.NewDBParameter("@p1", context.Request["AssetID"]));

            // An asset on no map is sent to its normal asset page. Response.Redirect(string) ends
            // the request, so the Rows[0] reads below are not reached.
            if (dsRelation.Rows.Count == 0)
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + context.Request["AssetID"]);

            // The pins come from the parent location, so they include this asset and all its
            // neighbours on the same map.
            childassets = LocationPins(dsRelation.Rows[0]["ParentAssetID"]);

            assetdata = DB.ExecuteDataset("SELECT tblAssets.AssetName, tblAssets.Description, LastSeen FROM tblAssets WHERE (tblAssets.AssetID = @id)",
                    true, DB.NewDBParameter("@id", dsRelation.Rows[0]["ParentAssetID"]));

            // Builds the position as "posX;posY", for example 120 and 45 give "120;45". If either
            // value is NULL the concatenation is NULL, and DBNull's ToString gives "".
            relationoffset = DB.ExecuteScalar(
                    "SELECT convert(nvarchar(10),posX) + ';' + convert(nvarchar(10),posY) AS [offset] FROM tblAssetRelations WHERE RelationID=@p1",
                    true, DB.NewDBParameter("@p1", dsRelation.Rows[0]["RelationID"])).ToString();

            // An empty offset becomes the origin "0;0".
            if (relationoffset == "")
                relationoffset = "0;0";
        }

    }
}
