/*
 * Builds one page of the scanning targets a scan server has, with their total count, from the
 * current request's filter, sort and page values, and hands everything back through the ref
 * parameters. Each target kind has its own SELECT with the same columns in the same order, so the
 * SELECTs can be joined with UNION. When a single type is asked for, that one SELECT is used
 * instead. The chosen SQL is wrapped as a derived table named targets, so the description and
 * enabled filters and the ORDER BY apply to every kind in the same way. Once the rows are back,
 * display columns are added and filled for the kinds that need them.
 */
using System;
using System.Data;
using LS.Models;
using System.Web;
using System.Collections.Generic;

namespace LS.CF
{
    public class ScanningTargets
    {
        public ScanningTargets() { }

        public static void Load(object sender,
                    EventArgs e,
                    ref string scanserver,
                    ref DataTable targets,
                    ref int enabled,
                    ref int type,
                    ref string target,
                    ref string description,
                    ref int selected,
                    ref int page,
                    ref int amount)
        {
            HttpContext context = HttpContext.Current;

            // The server comes from the "Server" request value. When that value is missing, the
            // first server by name in tsysASServers is used.
            scanserver = context.Request["Server"];

            if (scanserver == null)
            {
                DataTable servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers" + " ORDER BY Servername");
                scanserver = servers.Rows[0]["Servername"].ToString();
            }

            // Each missing value falls back to a default. For enabled, type and selected the
            // default is -1, meaning no filter or no selection. Page starts at 0. A value present
            // but not numeric makes int.Parse throw a FormatException.
            enabled = context.Request["f1"] == null ? -1 : int.Parse(context.Request["f1"]);
            type = context.Request["f2"] == null ? -1 : int.Parse(context.Request["f2"]);
            target = context.Request["f3"] == null ? "" : context.Request["f3"].ToString();
            description = context.Request["f4"] == null ? "" : context.Request["f4"].ToString();
            selected = context.Request["sel"] == null ? -1 : int.Parse(context.Request["sel"]);
            page = context.Request["page"] == null ? 0 : int.Parse(context.Request["page"]);
            // The default of 2 has no case in the switch below, so it reaches the default branch
            // and sorts by type name (stnm).
            int sort = context.Request["sort"] == null ? 2 : int.Parse(context.Request["sort"]);
            // The direction is pasted into the SQL text, so only two strings can come out of this
            // line. For example "DeSc" becomes "desc", while "up" or an empty value becomes "asc".
            string order = (context.Request["order"] ?? "asc").ToLower() == "desc" ? "desc" : "asc";

            // All four parameters are added whether or not the built SQL uses them. The same array
            // is passed to both the page query and the count query, so every @name in either query
            // must be in this list.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(DB.NewDBParameter("@enabled", enabled));
            // The LIKE patterns are wrapped in wildcards, so target "srv" becomes "%srv%" and
            // matches any value containing srv. An empty target adds no LIKE clause at all.
            parameters.Add(DB.NewDBParameter("@target", "%" + target + "%"));
            parameters.Add(DB.NewDBParameter("@description", "%" + description + "%"));
            parameters.Add(DB.NewDBParameter("@servername", scanserver));
            
            // Each array index equals the Targettype value its SELECT returns, from 0 to 14, so
            // queries[type] picks that kind. A type outside 0 to 14, other than -1, throws an
            // IndexOutOfRangeException. UNION matches columns by position and takes their names
            // from the first SELECT. Any column added to one SELECT must be added at the same
            // position in all fifteen. UNION also removes rows that are exact duplicates.
            string[] queries = {
            // Domains domain
            "SELECT 0 AS Targettype, [Enabled], ScanNow, Domainname, Netbiosname, Description, LastScanned, ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, '' AS ScheduleID, " +
                "'' AS AssetGroupID, '' AS Scantarget, '' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, " +
                "'Active Directory Domain' AS stnm, Domainname AS Target FROM tsysASDomains " +
                "WHERE Servername=@servername" +
                    (target == "" ? "" : " AND Domainname LIKE @target"),
          
            // Workgroup
            "SELECT 1 AS Targettype, [Enabled], ScanNow, '' AS Domainname, '' AS Netbiosname, Description, LastScanned, ErrorText, Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, '' AS ScheduleID, " +
                "'' AS AssetGroupID, '' AS Scantarget, '' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, " +
                "'Workgroup' AS stnm, Workgroup AS Target FROM tsysASWorkgroups " +
                "WHERE Servername=@servername" +
                    (target == "" ? "" : " AND Workgroup LIKE @target"),

            // IP Range
            "SELECT 2 AS Targettype, [Enabled], ScanNow, '' AS Domainname, '' AS Netbiosname, Description, LastIPscan AS LastScanned, '' AS ErrorText, " +
                "'' AS Workgroup, Ipstart, Ipend, IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, '' AS ScheduleID, " +
                "'' AS AssetGroupID, '' AS Scantarget, '' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'IP Range' AS stnm," +
                "Ipstart + '-' + Ipend AS Target FROM tsysIPScanRanges WHERE Servername=@servername" +
                    (target == "" ? "" : " AND Ipstart + '-' + Ipend LIKE @target"),

            // Asset Group
            "SELECT 3 AS Targettype, tsysAssetGroupScan.[Enabled], tsysAssetGroupScan.ScanNow, '' AS Domainname, '' AS Netbiosname, Description, " +
                "tsysAssetGroupScan.LastAssetTypescan AS LastScanned, '' AS ErrorText, '' AS Workgroup, '' AS Ipstart, '' ASIpend, '' AS IprangeID," +
                "tsysAssetGroupScan.AssetGroupScanID, tblAssetGroups.AssetGroup, tblAssetGroups.Dynamic, 0 AS Scantype, '' AS ScheduleID, tsysAssetGroupScan.AssetGroupID, " +
                "'' AS Scantarget, '' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'Asset Group' AS stnm, tblAssetGroups.AssetGroup AS Target" +
                " FROM tsysAssetGroupScan, tblAssetGroups WHERE tsysAssetGroupScan.Type='1' AND tsysAssetGroupScan.Servername=@servername" +
                " AND tsysAssetGroupScan.AssetGroupID=tblAssetGroups.AssetGroupID" +
                    (target == "" ? "" : " AND tblAssetGroups.AssetGroup LIKE @target"),

            // Asset Type
            "SELECT 4 AS Targettype, tsysAssetGroupScan.[Enabled], tsysAssetGroupScan.ScanNow, '' AS Domainname, '' AS Netbiosname, Description, " +
                "tsysAssetGroupScan.LastAssetTypescan AS LastScanned, '' AS ErrorText, '' AS Workgroup, '' AS Ipstart, '' ASIpend, '' AS IprangeID," +
                "tsysAssetGroupScan.AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, '' AS ScheduleID, tsysAssetGroupScan.AssetGroupID, " +
                "'' AS Scantarget, tsysAssetGroupScan.AssetType, tsysAssetTypes.AssetTypename, AssetTypeIcon16 AS Icon, tsysAssetGroupScan.Report, '' AS ReportTitle, " +
                "'Asset Type' AS stnm, tsysAssetTypes.AssetTypename AS Target" +
                " FROM tsysAssetGroupScan, tsysAssetTypes WHERE tsysAssetGroupScan.Type='2' AND tsysAssetGroupScan.Servername=@servername AND " +
                " tsysAssetGroupScan.AssetType=tsysAssetTypes.AssetType" +
                    (target == "" ? "" : " AND tsysAssetTypes.AssetTypename LIKE @target"),

            // Asset Report
            "SELECT 5 AS Targettype, tsysAssetGroupScan.[Enabled], tsysAssetGroupScan.ScanNow, '' AS Domainname, '' AS Netbiosname, Description, " +
                "tsysAssetGroupScan.LastAssetTypescan AS LastScanned, '' AS ErrorText, '' AS Workgroup, '' AS Ipstart, '' ASIpend, '' AS IprangeID," +
                "tsysAssetGroupScan.AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, '' AS ScheduleID, tsysAssetGroupScan.AssetGroupID, " +
                "'' AS Scantarget, '' AS AssetType, '' AS AssetTypename, '' AS Icon, tsysAssetGroupScan.Report, tsysReports.ReportTitle, 'Asset Report' AS stnm," +
                "tsysReports.ReportTitle AS Target FROM tsysAssetGroupScan, tsysReports WHERE tsysAssetGroupScan.Type='3' AND tsysAssetGroupScan.Servername=@servername " +
                "AND tsysAssetGroupScan.Report = tsysReports.ReportQuery" +
                    (target == "" ? "" : " AND tsysReports.ReportTitle LIKE @target"),

            // ADS Computer Domain
            "SELECT 6 AS Targettype, [Enabled], ScanNow, '' AS Domainname, Netbiosdomain AS Netbiosname, Description, LastScanned, ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, Scantype, ScheduleID, '' AS AssetGroupID, Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'Windows Computer' AS stnm, Netbiosdomain + ' (' +Netbiosdomain + ')' AS Target" +
                " FROM tsysAdsischedule WHERE Scantype = 1 AND Servername=@servername" +
                    (target == "" ? "" : " AND Netbiosdomain + ' (' +Netbiosdomain + ')' LIKE @target"),
             
            // ADS Computer Path
            "SELECT 7 AS Targettype, [Enabled], ScanNow, '' AS Domainname, Netbiosdomain AS Netbiosname, Description, LastScanned, ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, Scantype, ScheduleID, '' AS AssetGroupID, Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'Active Directory Computer Path' AS stnm, Scantarget + ' (' +Netbiosdomain + ')' AS Target" +
                " FROM tsysAdsischedule WHERE Scantype = 2 AND Servername=@servername" +
                    (target == "" ? "" : " AND Scantarget + ' (' +Netbiosdomain + ')' LIKE @target"),

            // ADS User Path
            "SELECT 8 AS Targettype, [Enabled], ScanNow, '' AS Domainname, Netbiosdomain AS Netbiosname, Description, LastScanned, ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, ScheduleID, '' AS AssetGroupID, " +
                "Scantarget, '' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'Active Directory User Path' AS stnm, Netbiosdomain AS Target" +
                " FROM tsysUserSchedule WHERE Servername=@servername" +
                    (target == "" ? "" : " AND Netbiosdomain LIKE @target"),
                    
            // Eventlogs (ADS Computers)
            "SELECT 9 Targettype, [Enabled], ScanNow, '' AS Domainname, Netbiosdomain AS Netbiosname, Description, LastScanned, '' AS ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, Scantype, ScheduleID, '' AS AssetGroupID, Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'Windows Computer (Eventlog only)' AS stnm, Netbiosdomain AS Target" +
                " FROM tsyslogschedule WHERE Scantype = 1 AND Servername=@servername" +
                    (target == "" ? "" : " AND Netbiosdomain LIKE @target"),

            // Eventlogs (ADS Path)
            "SELECT 10 AS Targettype, [Enabled], ScanNow, '' AS Domainname, Netbiosdomain AS Netbiosname, Description, LastScanned, '' AS ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, Scantype, ScheduleID, '' AS AssetGroupID, Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, '' AS Icon, '' AS Report, '' AS ReportTitle, 'Active Directory Path (Eventlog only)' AS stnm, Netbiosdomain AS Target" +
                " FROM tsyslogschedule WHERE Scantype = 2 AND Servername=@servername" +
                    (target == "" ? "" : " AND Netbiosdomain LIKE @target"),

            // AWS scanning configuration
            "SELECT 11 AS Targettype, tsysAWSScanningRegion.[Enabled], tsysAWSScanningRegion.ScanNow, '' AS Domainname, '' AS Netbiosname, " +
                "tsysAWSScanningRegion.Description, tsysAWSScanningRegion.LastScanned, tsysAWSScanningRegion.ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID, '' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, tsysAWSScanningRegion.ScanningRegionId AS ScheduleID, " +
                "'' AS AssetGroupID, tsysAWSRegion.Name AS Scantarget, '' AS AssetType, '' AS AssetTypename, tsysAWSRegion.Icon AS Icon, '' AS Report, " +
                "'' AS ReportTitle, 'AWS Region' AS stnm, '' AS Target " +
                "FROM tsysAWSScanningRegion " +
                "INNER JOIN tsysAWSRegion ON tsysAWSRegion.RegionId = tsysAWSScanningRegion.RegionId " +
                    "WHERE tsysAWSScanningRegion.Servername=@servername" +
                        (target == "" ? "" : " AND tsysAWSRegion.Name LIKE @target"),

            // O365 scanning configuration
            "SELECT 12 AS Targettype, tsysO365ScanningTarget.[Enabled], tsysO365ScanningTarget.ScanNow, '' AS Domainname, '' AS Netbiosname, " +
                "tsysO365ScanningTarget.Description, tsysO365ScanningTarget.LastScanned, tsysO365ScanningTarget.ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID,'' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, " +
                "tsysO365ScanningTarget.ScanningTargetId AS ScheduleID, '' AS AssetGroupID, tsysCredentials.Credname AS Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, 'office365_16.png' AS Icon, '' AS Report, '' AS ReportTitle, 'Office 365' AS stnm, " +
                "tsysCredentials.Credname AS Target " +
                "FROM tsysO365ScanningTarget " +
                "INNER JOIN tsysO365ScanningTargetCredential ON tsysO365ScanningTargetCredential.ScanningTargetId = tsysO365ScanningTarget.ScanningTargetId " +
                "INNER JOIN tsysCredentials ON tsysCredentials.CredID = tsysO365ScanningTargetCredential.CredId " +
                "WHERE tsysO365ScanningTarget.Servername = @servername",
 
            // Azure scanning configuration
            "SELECT 13 AS Targettype, tsysAzureScanningTarget.[Enabled], tsysAzureScanningTarget.ScanNow, '' AS Domainname, '' AS Netbiosname, " +
                "tsysAzureScanningTarget.Description, tsysAzureScanningTarget.LastScanned, tsysAzureScanningTarget.ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID,'' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, " +
                "tsysAzureScanningTarget.ScanningTargetId AS ScheduleID, '' AS AssetGroupID, tsysAzureScanningTarget.Name AS Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, 'azure16.png' AS Icon, '' AS Report, '' AS ReportTitle, 'Azure' AS stnm, " +
                "'' AS Target " +
                "FROM tsysAzureScanningTarget " +
                "WHERE tsysAzureScanningTarget.Servername = @servername",

            // Intune scanning configuration
            "SELECT 14 AS Targettype, tsysIntuneScanningTarget.[Enabled], tsysIntuneScanningTarget.ScanNow, '' AS Domainname, '' AS Netbiosname, " +
                "tsysIntuneScanningTarget.Description, tsysIntuneScanningTarget.LastScanned, tsysIntuneScanningTarget.ErrorText, '' AS Workgroup, " +
                "'' AS Ipstart, '' AS Ipend, '' AS IprangeID, '' AS AssetGroupScanID,'' AS AssetGroup, '' AS Dynamic, 0 AS Scantype, " +
                "tsysIntuneScanningTarget.Id AS ScheduleID, '' AS AssetGroupID, tsysCredentials.Credname AS Scantarget, " +
                "'' AS AssetType, '' AS AssetTypename, 'intune16.png' AS Icon, '' AS Report, '' AS ReportTitle, 'Intune' AS stnm, " +
                "tsysCredentials.Credname AS Target " +
                "FROM tsysIntuneScanningTarget " +
                "INNER JOIN tsysIntuneScanningTargetCredential ON tsysIntuneScanningTargetCredential.ScanningTargetId = tsysIntuneScanningTarget.Id " +
                "INNER JOIN tsysCredentials ON tsysCredentials.CredID = tsysIntuneScanningTargetCredential.CredId " +
                "WHERE tsysIntuneScanningTarget.Servername = @servername" };

            // Where query for the description and enabled filters
            string wquery = (description == "" ? "" : " WHERE Description LIKE @description") + (enabled == -1 ? "" : (description == "" ? " WHERE" : " AND")
                + " Enabled = @enabled");

            // Order By Query
            string oquery = "";
            // Every order adds stnm, Target and Enabled after its main column as tie-breakers, all
            // in the same direction. For example sort 4 with "desc" gives "Description desc, stnm
            // desc, Target desc, Enabled desc".
            switch (sort)
            {
                case 1: // Enabled
                    oquery = "Enabled " + order + ", stnm " + order + ", Target " + order;
                    break;
                case 3: // Target
                    oquery = "Target " + order + ", stnm " + order + ", Enabled " + order;
                    break;
                case 4: // Description
                    oquery = "Description " + order + ", stnm " + order + ", Target " + order + ", Enabled " + order;
                    break;
                case 5: // LastScanned
                    oquery = "LastScanned " + order + ", stnm " + order + ", Target " + order + ", Enabled " + order;
                    break;
                case 6: // Error
                    oquery = "ErrorText " + order + ", stnm " + order + ", Target " + order + ", Enabled " + order;
                    break;
                default: // Type
                    oquery = "stnm " + order + ", Target " + order + ", Enabled " + order;
                    break;
            }

            // The filters in wquery work on the outer targets table, which is why they can name
            // Description and Enabled without a table prefix. For example, description "x" with
            // enabled 1 gives " WHERE Description LIKE @description AND Enabled = @enabled".
            // Enabled 0 with no description gives " WHERE Enabled = @enabled". The values page*100
            // and 100 go with the SQL, so page 3 passes 300 and 100.
            targets = DB.ExecuteDataset("SELECT * FROM (" + (type == -1 ? string.Join(" UNION ", queries) : queries[type]) + ") targets" + wquery + 
                " ORDER BY " + oquery, page*100, 100, parameters.ToArray());
            // The count runs the same union and the same filters without the ORDER BY. This keeps
            // amount as the total over all pages, not the number of rows in this page.
            amount = int.Parse(DB.ExecuteScalar("SELECT COUNT(Targettype) FROM (" + 
                (type == -1 ? string.Join(" UNION ", queries) : queries[type]) + ") targets" + wquery, parameters.ToArray()).ToString());

            // These columns exist only in the DataTable and not in any query. They are added after
            // the fetch and stay empty on rows that are not filled below.
            targets.Columns.Add("scantime");
            targets.Columns.Add("color");
            targets.Columns.Add("TargetId"); // used for passing jquery data

            foreach (DataRow x in targets.Rows)
            {
                // IP range rows (Targettype 2) get their scan time and colour from one
                // comma-separated string returned by AddScanTime. The part before the first comma
                // becomes scantime and the second part becomes color.
                if (x["Targettype"].ToString() == "2")
                {
                    string st = ScanningServerActions.AddScanTime(x["Ipstart"].ToString(), x["Ipend"].ToString(), scanserver);
                    x["scantime"] = st.Split(',')[0];
                    x["color"] = st.Split(',')[1];
                }
                else if (x["Targettype"].ToString() == "13" ||
                        x["Targettype"].ToString() == "14")
                {
                    // Types 13 and 14 put their target's own id in the ScheduleID column, so it is
                    // copied to TargetId. DataTable finds "ScheduleId" because its column lookup
                    // ignores case.
                    x["TargetId"] = x["ScheduleId"];
                }
            }
        }
    }
}
